using UnityEngine;
using UnityEngine.UI;

public class ModePanel : MonoBehaviour {
	public Text txtGold;

	public void Awake() {
		txtGold.text = DataManager.Instance.Gold.ToString();
	}

	/// <summary>
	/// Challenge mode has no level choice, so it goes straight to loading.
	/// </summary>
	public void OnChallengeClick() {
		DataManager.Instance.ModeType = 1;
		MenuPanelManager.Instance.LoadingPanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	public void OnMissionClick() {
		DataManager.Instance.ModeType = 2;
		MenuPanelManager.Instance.LevelPanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	public void OnBackClick() {
		MenuPanelManager.Instance.ScenePanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
