/*
 * Stores the chosen map number, which DataManager's level-lock and max-level keys then use, and
 * moves on to ModePanel or back to MainPanel by swapping the active panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map choice that Play opens.
/// </summary>
public class ScenePanel : MonoBehaviour {
	public Text txtGold;

	public void Awake() {
		txtGold.text = DataManager.Instance.Gold.ToString();
	}

	public void OnSceneClick(int scene) {
		DataManager.Instance.LastSelectScene = scene;
		MenuPanelManager.Instance.ModePanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	public void OnBackClick() {
		MenuPanelManager.Instance.MainPanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
