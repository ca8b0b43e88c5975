/*
 * Drives the map through Program.Do, the text commands the host reads, and checks HUDs, rewards,
 * unlocks, countdown, result panels and pause against fixed numbers. Each test builds a map with
 * Scenes.Map, whose first argument is the mode (2 shows the mission panel, 1 the challenge one)
 * and second the 0-based level, then reads panels through GamePanelManager.Instance and the save
 * through DataManager. A command that is not a number also runs one frame, so Start, Update and
 * coroutines advance between steps.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class MapTests {
	private static GamePanelManager Panels { get { return GamePanelManager.Instance; } }

	[Fact]
	public void MissionShowsTheChosenLevelWithOneEnemyMoreThanItsIndex() {
		Scenes.Map(2, 2);
		var manager = LevelManager.Instance;
		// Level index 2 leaves only the third Level active; its 3 enemies give the 0 / 3 kill
		// text.
		Assert.Equal(new[] { manager.TotalLevel[2] }, manager.TotalLevel.Where(m => m.gameObject.activeSelf));
		var enemies = Object.FindObjectsOfType<AI>();
		Assert.Equal(3, enemies.Length);
		foreach (var ai in enemies) {
			// A watching enemy must sit within 2.5 of an observe node, any other near the first
			// child of its waypoint group, and each hangs under the current level.
			var node = ai.standWatch ? manager.ObserveNodeList.FirstOrDefault(m => Near(m, ai)) : ai.waypointGroup.transform.GetChild(0);
			Assert.NotNull(node);
			Assert.True(Near(node, ai));
			Assert.Same(manager.CurrLevel.transform, ai.transform.parent);
		}
		Assert.Equal("0 / 3", Panels.MissionStatePanel.KillText.text);
		Assert.False(Panels.ChallengeStatePanel.gameObject.activeSelf);
	}

	[Fact]
	public void KillsAndHeadshotsGiveGoldAndCountButFactionOneGivesNothing() {
		Scenes.Map(2, 2);
		Program.Do("kill");
		Program.Do("headshot");
		// One kill and one headshot give 150; the pass panel below shows a kill alone as 100, so a
		// headshot adds 50.
		Assert.Equal(150, DataManager.Instance.Gold);
		Assert.Equal("1 / 3", Panels.MissionStatePanel.KillText.text);
		Assert.Equal("1", Panels.MissionStatePanel.HeadShotsText.text);
		Assert.Equal("150", Panels.MissionStatePanel.CoinsText.text);
		// The killed enemy is inactive, so this finds the one the next kill removes; as faction 1
		// it leaves gold and the count unchanged.
		Object.FindObjectOfType<AI>().factionNum = 1;
		Program.Do("kill");
		Assert.Equal(150, DataManager.Instance.Gold);
		Assert.Equal("1 / 3", Panels.MissionStatePanel.KillText.text);
		Assert.False(Panels.MissionWinPanel.gameObject.activeSelf);

		Scenes.Map(1, 0);
		Assert.False(Panels.MissionStatePanel.gameObject.activeSelf);
		Program.Do("kill");
		Program.Do("headshot");
		Assert.Equal("1", Panels.ChallengeStatePanel.KillText.text);
		Assert.Equal("1", Panels.ChallengeStatePanel.HeadShotsText.text);
		Assert.Equal("150", Panels.ChallengeStatePanel.CoinsText.text);
	}

	[Fact]
	public void LevelCompleteUnlocksTheNextLevelAndShowsTheWinOrOnTheLastLevelThePassPanel() {
		Scenes.Map(2, 0);
		Program.Do("headshot");
		Program.Do("kill");
		// Level 0 has one enemy, so one kill completes it: level 1 unlocks, the max level becomes
		// 1 and the win panel shows 1, 1, 1 and 150.
		Assert.False(DataManager.Instance.GetLevelLockState(1));
		Assert.Equal(1, DataManager.Instance.LastSelectScenePlayMaxLevel);
		var win = Panels.MissionWinPanel;
		Assert.True(win.gameObject.activeSelf);
		Assert.Equal(new[] { "1", "1", "1", "150" }, new[] { win.txtLevel, win.txtKilled, win.txtHeadShots, win.txtGetCoin }.Select(m => m.text));

		// Only faction 1 left on the last level.
		Scenes.Map(2, 49);
		// Level 49 is the last of 50; with every enemy but the first in faction 1, one kill
		// completes it and opens the pass panel, showing level 50.
		foreach (var ai in Object.FindObjectsOfType<AI>().Skip(1)) ai.factionNum = 1;
		Program.Do("kill");
		var pass = Panels.MissionPassPanel;
		Assert.True(pass.gameObject.activeSelf);
		Assert.False(Panels.MissionWinPanel.gameObject.activeSelf);
		Assert.Equal(new[] { "50", "1", "0", "100" }, new[] { pass.txtLevel, pass.txtKilled, pass.txtHeadShots, pass.txtGetCoin }.Select(m => m.text));
		Assert.Equal(0, DataManager.Instance.LastSelectScenePlayMaxLevel);
	}

	[Fact]
	public void NextLevelReloadsTheMapOnlyWhenTheNextLevelIsUnlocked() {
		Scenes.Map(2, 0);
		Program.Do("kill");
		// Next reloads Map1 at index 1, whose 2 enemies give 0 / 2.
		Program.Do("MissionWinPanel.OnNextLevelClick");
		Assert.Equal("Map1", SceneManager.GetActiveScene().name);
		Assert.Equal(1, LevelManager.Instance.CurrLevelIndex);
		Assert.Equal("0 / 2", Panels.MissionStatePanel.KillText.text);

		Program.Do("show MissionWinPanel");
		var manager = LevelManager.Instance;
		// Level 2 is still locked, so next only logs the failure and keeps the same LevelManager.
		Assert.Contains("Fail Level Next!", Scenes.Log("MissionWinPanel.OnNextLevelClick"));
		Assert.Same(manager, LevelManager.Instance);

		Scenes.Map(1, 49);
		manager = LevelManager.Instance;
		Program.Do("show ChallengeWinPanel");
		Assert.Contains("Fail Level Next!", Scenes.Log("ChallengeWinPanel.OnNextLevelClick"));
		// With the selected level at 0 and level 1 unlocked, next succeeds, so the check follows
		// LastSelectLevel plus one.
		DataManager.Instance.LastSelectLevel = 0;
		DataManager.Instance.SetLevelLockState(1, false);
		Program.Do("ChallengeWinPanel.OnNextLevelClick");
		Assert.NotSame(manager, LevelManager.Instance);
	}

	[Fact]
	public void MissionIsLostWhenTheCountdownEndsUnlessTheLevelIsComplete() {
		Scenes.Map(2, 1);
		Program.Do("kill");
		// 60 frames of 1/60 s are one second: the first tick shows 300 − 1 = 299 s as 04:59.
		Program.Do("60");
		Assert.Equal("04:59", Panels.MissionStatePanel.TimeText.text);
		// 18000 more frames are 300 s, so the count reaches 0, shows 00:00 and opens the lose
		// panel for level 2.
		Program.Do("18000");
		Assert.Equal("00:00", Panels.MissionStatePanel.TimeText.text);
		var lose = Panels.MissionLosePanel;
		Assert.True(lose.gameObject.activeSelf);
		Assert.Equal(new[] { "2", "1", "0", "100" }, new[] { lose.txtLevel, lose.txtKilled, lose.txtHeadShots, lose.txtGetCoin }.Select(m => m.text));

		Scenes.Map(2, 0);
		Program.Do("kill");
		// This kill completes level 0, so the countdown never writes TimeText and no lose panel
		// opens.
		Program.Do("18100");
		Assert.False(Panels.MissionLosePanel.gameObject.activeSelf);
		Assert.Equal("", Panels.MissionStatePanel.TimeText.text);
	}

	[Fact]
	public void ChallengeHudClampsHealthAndCountsTimeUp() {
		Scenes.Map(1, 0);
		var hud = Panels.ChallengeStatePanel;
		// The strings are converted to UpdateHP's parameter types; 140 of 100 clamps to a full
		// bar, −5 to 0, and 40 fills 0.4.
		Program.Do("ChallengeStatePanel.UpdateHP 140 100");
		Assert.Equal("100 / 100", hud.HpText.text);
		Assert.Equal(1f, hud.HpImage.fillAmount);
		Program.Do("ChallengeStatePanel.UpdateHP -5 100");
		Assert.Equal("0 / 100", hud.HpText.text);
		Assert.Equal(0f, hud.HpImage.fillAmount);
		Program.Do("ChallengeStatePanel.UpdateHP 40 100");
		Assert.Equal(0.4f, hud.HpImage.fillAmount);
		// 130 frames are about 2.17 s; the challenge timer counts up, so it shows 00:02.
		Program.Do("130");
		Assert.Equal("00:02", hud.TimeText.text);
	}

	[Theory]
	[InlineData("MissionWinPanel")]
	[InlineData("MissionLosePanel")]
	[InlineData("MissionPassPanel")]
	[InlineData("ChallengeWinPanel")]
	[InlineData("ChallengeLosePanel")]
	public void ResultPanelsRestartTheMapOrGoToTheMenu(string panel) {
		Scenes.Map(1, 0);
		Program.Do("kill");
		Program.Do("headshot");
		Program.Do("show " + panel);
		var view = Object.FindObjectsOfType<MonoBehaviour>().First(b => b.GetType().Name == panel);
		Assert.Equal("1", Field(view, "txtKilled"));
		Assert.Equal("1", Field(view, "txtHeadShots"));
		Assert.Equal("150", Field(view, "txtGetCoin"));
		// The mission win panel has no restart; its way on is the next level.
		if (panel != "MissionWinPanel") {
			var manager = LevelManager.Instance;
			// Restart builds a new LevelManager and the panel starts hidden again, hence the
			// second show.
			Program.Do(panel + ".OnRestartClick");
			Assert.Equal("Map1", SceneManager.GetActiveScene().name);
			Assert.NotSame(manager, LevelManager.Instance);
			Program.Do("show " + panel);
		}
		Program.Do(panel + ".OnMenuClick");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void PauseSetsPausePressOnOpenAndCloseAndGoesToTheMenu() {
		Scenes.Map(2, 0);
		var input = Object.FindObjectOfType<InputControl>();
		Program.Do("show PausePanel");
		// Opening the pause panel sets pausePress; after it is cleared, resuming sets it again.
		Assert.True(input.pausePress);
		input.pausePress = false;
		Scenes.Step("PausePanel.OnResume", "MissionStatePanel");
		Assert.True(input.pausePress);
		Program.Do("show PausePanel");
		Program.Do("PausePanel.OnMenuClick");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Observe nodes are 10 apart, so a tolerance of 2.5 on x and z matches one of them at most.
	/// </summary>
	private static bool Near(Transform node, AI ai) {
		return Math.Abs(node.position.x - ai.transform.position.x) <= 2.5f && Math.Abs(node.position.z - ai.transform.position.z) <= 2.5f;
	}

	/// <summary>
	/// Reads a public Text field by name, since each result panel is a different type.
	/// </summary>
	private static string Field(MonoBehaviour view, string name) {
		return ((UnityEngine.UI.Text) view.GetType().GetField(name).GetValue(view)).text;
	}
}
