/*
 * Shows the saved gold when woken, can mark weapon 0 unlocked in the save, and goes back to
 * LevelPanel by swapping which panel is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPanel : MonoBehaviour {
	public Text txtGold;

	public void Awake() {
		txtGold.text = DataManager.Instance.Gold.ToString();
	}

	/// <summary>
	/// The default weapon, index 0, is unlocked.
	/// </summary>
	public void InitFirstGameWeaponDefState() {
		DataManager.Instance.SetWeaponLockState(0, false);
	}

	public void OnBackClick() {
		MenuPanelManager.Instance.LevelPanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
