/*
 * Fills in the result screen for a failed mission, showing the level number plus the kill,
 * headshot and coin totals read from LevelManager.Instance. Its buttons return to the menu or
 * reload the current scene. The values are read once, when Start first runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionLosePanel : MonoBehaviour {
	private InputControl InputComponent;
	public Text txtGetCoin;
	public Text txtHeadShots;
	public Text txtKilled;
	public Text txtLevel;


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

	public void OnEnable() {
	}

	public void InitView() {
		var level = DataManager.Instance.LastSelectLevel;
		// LastSelectLevel is zero-based, so index 0 is shown as level 1.
		txtLevel.text = string.Format("{0}", level + 1);

		txtHeadShots.text = string.Format("{0}", LevelManager.Instance.currHeadNum);
		txtKilled.text = string.Format("{0}", LevelManager.Instance.DeadEnemyNum);
		// The coins are 100 per kill plus 50 per headshot. For example, 4 kills and 3 headshots
		// give 550.
		txtGetCoin.text = (LevelManager.Instance.DeadEnemyNum * 100.0f + LevelManager.Instance.currHeadNum * 50.0f).ToString();
	}

	public void OnDisable() {
	}

	public void OnMenuClick() {
		SceneManager.LoadScene("Menu");
	}

	public void OnRestartClick() {
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
