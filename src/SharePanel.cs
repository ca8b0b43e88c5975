using UnityEngine;

/// <summary>
/// The exit dialog, opened over MainPanel.
/// </summary>
public class SharePanel : MonoBehaviour {
	public void OnYesClick() {
		Application.Quit();
	}

	public void OnNoClick() {
		gameObject.SetActive(false);
	}
}
