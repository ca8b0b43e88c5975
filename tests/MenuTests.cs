using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests {
	[Fact]
	public void FirstVisitShowsMainPanelAndLaterVisitsTheMapChoiceWithMusic() {
		// With the first-visit flag set, only MainPanel shows; on fresh data weapon 0 is unlocked
		// and weapon 1 is locked.
		Scenes.Menu(true);
		Assert.Equal(new[] { "MainPanel" }, Scenes.ShownPanels());
		Assert.False(DataManager.Instance.GetWeaponLockState(0));
		Assert.True(DataManager.Instance.GetWeaponLockState(1));
		Assert.True(MenuPanelManager.Instance.MenuBG.isPlaying);
		Assert.False(MenuPanelManager.Instance.MenuBG.mute);

		// The mute is set in DataManager before reloading, so the reload shows whether the menu
		// music picks it up. The same reload shows that a later visit opens on ScenePanel.
		DataManager.Instance.MusicMute = true;
		Scenes.Load("Menu");
		Assert.Equal(new[] { "ScenePanel" }, Scenes.ShownPanels());
		Assert.True(MenuPanelManager.Instance.MenuBG.mute);
	}

	[Fact]
	public void ButtonsLeadToLoadingAndEachBackGoesOneStepUp() {
		Scenes.Menu(true);
		// Step also asserts the exact array of shown panel types, so a panel left open or shown
		// twice fails the test.
		Scenes.Step("MainPanel.OnPlayClick", "ScenePanel");
		Scenes.Step("ScenePanel.OnSceneClick 1", "ModePanel");
		Scenes.Step("ModePanel.OnMissionClick", "LevelPanel");
		Scenes.Step("LevelPanel.OnWeaponsClick", "WeaponPanel");
		Scenes.Step("WeaponPanel.OnBackClick", "LevelPanel");
		Scenes.Step("LevelPanel.OnBackClick", "ModePanel");
		Scenes.Step("ModePanel.OnBackClick", "ScenePanel");
		Scenes.Step("ScenePanel.OnBackClick", "MainPanel");
		// Backing out does not clear the choices: scene 1 and the mission mode, stored as 2, are
		// kept.
		Assert.Equal(1, DataManager.Instance.LastSelectScene);
		Assert.Equal(2, DataManager.Instance.ModeType);

		Scenes.Step("MainPanel.OnPlayClick", "ScenePanel");
		Scenes.Step("ScenePanel.OnSceneClick 0", "ModePanel");
		Scenes.Step("ModePanel.OnMissionClick", "LevelPanel");
		Scenes.Step("LevelPanel.OnPlayClick", "LoadingPanel");
		// Reloads on fresh data without the first-visit flag, so the menu opens on ScenePanel,
		// where the next click starts.
		Scenes.Menu(false);
		Scenes.Step("ScenePanel.OnSceneClick 0", "ModePanel");
		Scenes.Step("ModePanel.OnChallengeClick", "LoadingPanel");
		Assert.Equal(0, DataManager.Instance.LastSelectScene);
		// The challenge mode is stored as 1, which sets it apart from the mission mode's 2.
		Assert.Equal(1, DataManager.Instance.ModeType);
	}

	[Fact]
	public void LevelPagesShowTenLevelsAndOnlyUnlockedOnesCanBeSelected() {
		Scenes.Menu(false);
		Program.Do("ScenePanel.OnSceneClick 1");
		// Only level 2 is unlocked by hand, so the test expects levels 0 and 2, and no others, to
		// be open on the first page.
		DataManager.Instance.SetLevelLockState(2, false);
		Program.Do("ModePanel.OnMissionClick");
		var panel = MenuPanelManager.Instance.LevelPanel;
		Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), panel.Items.Select(m => m.txtLevel.text));
		Assert.Equal(new[] { 0, 2 }, panel.Items.Where(m => !m.Lock).Select(m => m.LevelIndex));
		Assert.False(panel.PrePage.activeSelf);

		Program.Do("LevelItem#2.OnClick");
		Assert.Equal(0, DataManager.Instance.LastSelectLevel);
		Assert.Equal(new[] { 0 }, panel.Items.Where(m => m.objSelect.activeSelf).Select(m => m.LevelIndex));
		// The click moves the selection, so only one item at a time has objSelect active.
		Program.Do("LevelItem#3.OnClick");
		Assert.Equal(2, DataManager.Instance.LastSelectLevel);
		Assert.Equal(new[] { 2 }, panel.Items.Where(m => m.objSelect.activeSelf).Select(m => m.LevelIndex));

		Program.Do("LevelPanel.OnNextPageClick");
		Assert.Equal("11", panel.Items[0].txtLevel.text);
		Assert.True(panel.PrePage.activeSelf && panel.NextPage.activeSelf);
		// One earlier click plus three more reaches page 5, which shows levels 41 to 50, so
		// NextPage hides.
		for (var i = 0; i < 3; i++) Program.Do("LevelPanel.OnNextPageClick");
		Assert.Equal("50", panel.Items.Last().txtLevel.text);
		Assert.False(panel.NextPage.activeSelf);
		Program.Do("LevelPanel.OnPrePageClick");
		Assert.Equal("31", panel.Items[0].txtLevel.text);
		// The count stays at 10 after paging, so a page change does not add new children to
		// Container.
		Assert.Equal(10, panel.Container.childCount);

		// Level 2 was unlocked in scene 1 only, so it is still locked once scene 0 is selected.
		DataManager.Instance.LastSelectScene = 0;
		Assert.True(DataManager.Instance.GetLevelLockState(2));
	}

	[Fact]
	public void LoadingFillsTheBarThenOpensTheChosenMap() {
		Scenes.Menu(false);
		Program.Do("ScenePanel.OnSceneClick 1");
		Program.Do("ModePanel.OnChallengeClick");
		// At "100" the bar is at half and "Menu" is still active; by "110" the map for scene 1,
		// "Map2", has opened.
		Program.Do("100");
		Assert.Equal("50%", MenuPanelManager.Instance.LoadingPanel.txtSlider.text);
		Assert.Equal(0.5f, MenuPanelManager.Instance.LoadingPanel.LoadingSlider.value, 2);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Program.Do("110");
		Assert.Equal("Map2", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void MusicButtonMutesAndUnmutesTheMenuMusic() {
		Scenes.Menu(true);
		Scenes.Step("MainPanel.OnSetClick", "SetPanel");
		Program.Do("SetPanel.OnMusicClick");
		Assert.True(MenuPanelManager.Instance.MenuBG.mute);
		Program.Do("SetPanel.OnMusicClick");
		Assert.False(MenuPanelManager.Instance.MenuBG.mute);
		Scenes.Step("SetPanel.OnBackClick", "MainPanel");
	}

	[Fact]
	public void ExitOpensTheDialogOverMainWhereNoClosesAndYesQuits() {
		var quit = false;
		Scenes.Menu(true);
		// Handling Application.quitting records the quit so the test can check it.
		Application.quitting += () => quit = true;
		Assert.Contains("exit game com.counter.terrorist.shoot.fire.minigame", Scenes.Log("MainPanel.OnExitClick"));
		Assert.Equal(new[] { "MainPanel", "SharePanel" }, Scenes.ShownPanels());
		Scenes.Step("SharePanel.OnNoClick", "MainPanel");
		Assert.False(quit);
		Program.Do("MainPanel.OnExitClick");
		Program.Do("SharePanel.OnYesClick");
		Assert.True(quit);
	}

	[Fact]
	public void FreeGoldAddsFiveHundredToEveryGoldLabel() {
		Scenes.Menu(true);
		// The data was just cleared, so the gold starts at 0 and should read exactly 500 on every
		// panel afterward.
		Program.Do("AdsStart.OnFreeGold");
		Assert.Equal(500, DataManager.Instance.Gold);
		var menu = MenuPanelManager.Instance;
		Assert.All(new[] { menu.ModePanel.txtGold, menu.LevelPanel.txtGold, menu.WeaponPanel.txtGold, menu.ScenePanel.txtGold },
			label => Assert.Equal("500", label.text));
	}

	[Fact]
	public void RateShareAndDownloadReachTheAdsWithTheirPackage() {
		Scenes.Menu(true);
		Assert.Contains("rate com.counter.terrorist.shoot.fire.minigame", Scenes.Log("AdsStart.OnClickRate"));
		Assert.Contains("share com.counter.terrorist.shoot.fire.minigame", Scenes.Log("AdsStart.OnClickShare"));
		Assert.Contains("open download com.other.game", Scenes.Log("AdsStart.OnGameClick com.other.game"));
	}
}
