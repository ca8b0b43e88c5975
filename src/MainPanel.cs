/*
 * Main menu screen. Its buttons open the settings or scene-selection panel through
 * MenuPanelManager and hide this one. The exit button notifies GameAdsManager and opens the share
 * panel while this panel stays visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : MonoBehaviour {
	// Use this for initialization
	private void Start() {
	}

	// Update is called once per frame
	private void Update() {
	}

	public void OnSetClick() {
		MenuPanelManager.Instance.SetPanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	public void OnExitClick() {
        GameAdsManager.ExitGame();
        MenuPanelManager.Instance.SharePanel.gameObject.SetActive(true);
    }

    public void OnPlayClick()
    {
        MenuPanelManager.Instance.ScenePanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
