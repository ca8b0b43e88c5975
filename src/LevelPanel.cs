/*
 * Shows the level picker one page at a time. It builds LevelItem buttons for the current page and
 * shows or hides the page arrows. It also records the chosen unlocked level in
 * DataManager.Instance.LastSelectLevel for the game scene to read. The other buttons swap this
 * panel for another panel owned by MenuPanelManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : MonoBehaviour {
	public Transform Container;
	public int CurrPage;
	public List<LevelItem> Items;
	public GameObject LevelItemPrefab;
	public GameObject NextPage;
	public GameObject PrePage;
	public int SplitLevel = 10;
	public int TotalLevel = 50;
	public Text txtGold;

	// Use this for initialization
	public void Awake() {
		txtGold.text = DataManager.Instance.Gold.ToString();
		TotalLevel = DataManager.Instance.TotalLevel;
		Items = new List<LevelItem>();
	}

	// Use this for initialization
	private void Start() {
        InitLevelItem();
        
    }

    private void Update()
    {
    }

    /// <summary>
    /// Items from the previous page are destroyed and the list cleared first, so page changes don't
    /// stack buttons. With SplitLevel 10, TotalLevel 25 and CurrPage 2, the page runs from 20 up to
    /// 25, and NextPage is hidden.
    /// </summary>
    private void InitLevelItem() {
		Items.ForEach(m => { Destroy(m.gameObject); });
		Items.Clear();

		var currLevel = DataManager.Instance.LastSelectLevel;
		var beginLevel = SplitLevel * CurrPage;
		var endLevel = Mathf.Min(SplitLevel * (CurrPage + 1), TotalLevel);
		for (var i = beginLevel; i < endLevel; i++) {
			var itemGo = Instantiate(LevelItemPrefab);
			itemGo.transform.SetParent(Container, false);
			var item = itemGo.GetComponent<LevelItem>();
			item.SetSelect(currLevel==i);
			item.SetLevelIndex(i);
			// Clicks on each item come back to OnLevelClick with that item.
			item.InitEvent(OnLevelClick);

            if (i == 0)
            {
                // Level 0 is forced unlocked whenever the first page is built, so it always stays
                // playable.
                DataManager.Instance.SetLevelLockState(i, false);
            }
			var lockState = DataManager.Instance.GetLevelLockState(i);
			item.SetLock(lockState);

			Items.Add(item);
		}

		// CurrPage has no other bounds check: OnPrePageClick and OnNextPageClick stay in range
		// only because these arrows are hidden at the first and last page.
		if (beginLevel <= 0) {
			PrePage.SetActive(false);
		}
		else {
			PrePage.SetActive(true);
		}
		if (endLevel >= TotalLevel) {
			NextPage.SetActive(false);
		}
		else {
			NextPage.SetActive(true);
		}
	}

	public void OnSetClick() {
		MenuPanelManager.Instance.SetPanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	public void OnWeaponsClick() {
		MenuPanelManager.Instance.WeaponPanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	public void OnModeClick() {
		MenuPanelManager.Instance.ModePanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	public void OnPlayClick() {
		MenuPanelManager.Instance.LoadingPanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	public void OnNextPageClick() {
		CurrPage++;
		InitLevelItem();
	}

	public void OnPrePageClick() {
		CurrPage--;
		InitLevelItem();
	}

	public void OnBackClick() {
		MenuPanelManager.Instance.ModePanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	public void OnLevelClick(LevelItem item) {
		// Clicks on locked items are ignored. Otherwise all items on the page are deselected
		// before this one is marked, so only one is selected.
		if (!item.Lock) {
			Items.ForEach(m => m.SetSelect(false));
			item.SetSelect(true);
			DataManager.Instance.LastSelectLevel = item.LevelIndex;
		}
	}
}
