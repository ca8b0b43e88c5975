using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The button of one level in LevelPanel.
/// </summary>
public class LevelItem : MonoBehaviour {
	private Action<LevelItem> clickEvent;
	public int LevelIndex;
	public bool Lock;
	public GameObject objLock;
	public GameObject objSelect;
	public Text txtLevel;

	public void SetLevelIndex(int index) {
		LevelIndex = index;
		// The index is 0-based, so index 0 is shown as 1.
		txtLevel.text = (index + 1).ToString();
	}

	public void SetLock(bool isLock) {
		Lock = isLock;
		objLock.SetActive(isLock);
	}

	public void SetSelect(bool isSelect) {
		objSelect.SetActive(isSelect);
	}

	public void InitEvent(Action<LevelItem> onClick) {
		clickEvent = onClick;
	}

	public void OnClick() {
		if (clickEvent != null) {
			clickEvent(this);
		}
	}
}
