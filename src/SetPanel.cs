/*
 * Flips the saved music mute and has MenuPanelManager apply it; back returns to MainPanel.
 */
using UnityEngine;

public class SetPanel : MonoBehaviour {
	public void OnMusicClick() {
		DataManager.Instance.MusicMute = !DataManager.Instance.MusicMute;
		MenuPanelManager.Instance.SetMenuMusicState();
	}

	public void OnBackClick() {
		MenuPanelManager.Instance.MainPanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
