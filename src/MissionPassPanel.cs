/*
 * Fills in the result screen shown after the last mission level is cleared, reached from
 * LevelManager.LevelComplete. It shows the level number and run totals from LevelManager.Instance,
 * and offers the menu or a replay. The summary is filled once, from Start, on first activation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionPassPanel : MonoBehaviour {
	private InputControl InputComponent;
	public Text txtGetCoin;
	public Text txtHeadShots;
	public Text txtKilled;
	public Text txtLevel;

	public void OnEnable() {
	}

	public void OnDisable() {
	}

	public void InitView() {
		var level = DataManager.Instance.LastSelectLevel;
		// The stored level index is zero-based, so 1 is added for display.
		txtLevel.text = string.Format("{0}", level + 1);

		txtHeadShots.text = string.Format("{0}", LevelManager.Instance.currHeadNum);
		txtKilled.text = string.Format("{0}", LevelManager.Instance.DeadEnemyNum);
		// These are the rates LevelManager pays during play: 100 per kill and 50 per headshot. For
		// example, 2 kills and 2 headshots give 300.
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

	public void OnRestartClick() {
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
