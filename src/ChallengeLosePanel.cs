/*
 * Fills in the result screen shown after a lost challenge run, and lets the player go to the menu
 * or replay the current scene. The kill and headshot counts are read from LevelManager.Instance
 * when Start first runs, so the level must still be loaded when the panel is first activated.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChallengeLosePanel : MonoBehaviour {
	private InputControl InputComponent;
	public Text txtGetCoin;
	public Text txtHeadShots;

	public Text txtKilled;

	// Use this for initialization
	private void Awake() {
		InputComponent = FindObjectOfType<InputControl>();
	}

	// Use this for initialization
	private void Start() {
		// The counts are read only once, on first activation, because this runs from Start and
		// OnEnable is empty.
		InitView();
        GameAdsManager.GameOver();
    }

	// Update is called once per frame
	private void Update() {
	}

	public void OnEnable() {
	}

	public void InitView() {
		txtHeadShots.text = string.Format("{0}", LevelManager.Instance.currHeadNum);
		txtKilled.text = string.Format("{0}", LevelManager.Instance.DeadEnemyNum);
		// The coins use the same rates that LevelManager.AddCoin applies during play: 100 per kill
		// and 50 per headshot. For example, 3 kills and 2 headshots give 300 + 100 = 400.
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
