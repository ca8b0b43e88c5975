/*
 * Result screen shown after a won challenge run, with the same kill, headshot and coin summary as
 * the lose panel. Its extra button moves play on to the next level. That button reloads the active
 * scene by build index after updating DataManager.Instance.LastSelectLevel, so the new level is
 * chosen when the scene starts again. The summary is filled once, from Start, on first activation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChallengeWinPanel : MonoBehaviour {
	private InputControl InputComponent;
	public Text txtGetCoin;
	public Text txtHeadShots;

	public Text txtKilled;

    public void OnEnable() {
	}

	public void OnDisable() {
	}

	public void OnRestartClick() {
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void InitView() {
		txtHeadShots.text = string.Format("{0}", LevelManager.Instance.currHeadNum);
		txtKilled.text = string.Format("{0}", LevelManager.Instance.DeadEnemyNum);
		// The coins are 100 per kill plus 50 per headshot, the same rates LevelManager pays during
		// play. For example, 5 kills and 1 headshot give 550.
		txtGetCoin.text = (LevelManager.Instance.DeadEnemyNum * 100.0f + LevelManager.Instance.currHeadNum * 50.0f).ToString();
	}

	// Use this for initialization
	private void Awake() {
		InputComponent = FindObjectOfType<InputControl>();
	}

	// Use this for initialization
	private void Start() {
		InitView();
        GameAdsManager.GameOver();
    }

	// Update is called once per frame
	private void Update() {
	}

	public void OnMenuClick() {
		SceneManager.LoadScene("Menu");
	}

	/// <summary>
	/// LastSelectLevel moves to the next index only when that level is unlocked and reloaded.
	/// </summary>
	public void OnNextLevelClick() {
		var currLevel = DataManager.Instance.LastSelectLevel;
		var totalLevel = DataManager.Instance.TotalLevel;
		// For example, with 10 levels, index 8 can advance to 9, but index 9 only logs an error.
		if (currLevel + 1 < totalLevel) {
			var nextLevel = currLevel + 1;

			var lockState = DataManager.Instance.GetLevelLockState(nextLevel);
			if (lockState) {
				Debug.LogError("Fail Level Next!");
			}
			else {
				DataManager.Instance.LastSelectLevel = nextLevel;
				// The scene reloads rather than switching levels in place, because
				// LevelManager.Awake reads LastSelectLevel to build the level.
				SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
			}
		}
		else {
			Debug.LogError("Fail Level Next!");
		}
	}
}
