using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes with fresh save data and plays them through the example's actions.
/// </summary>
public static class Scenes {
	static Scenes() {
		Program.AddScenes();
	}

	public static void Menu(bool firstVisit) {
		PlayerPrefs.DeleteAll();
		typeof(MenuPanelManager).GetField("IsFirstEnterMenu", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, firstVisit);
		Load("Menu");
	}

	public static void Map(int mode, int level) {
		PlayerPrefs.DeleteAll();
		DataManager.Instance.ModeType = mode;
		DataManager.Instance.LastSelectLevel = level;
		Load("Map1");
	}

	public static void Load(string scene) {
		SceneManager.LoadScene(scene);
		EngineLoop.Frame(1 / 60f);
	}

	public static string[] ShownPanels() {
		return Object.FindObjectsOfType<MonoBehaviour>().Select(b => b.GetType().Name).Where(n => n.EndsWith("Panel")).ToArray();
	}

	/// <summary>
	/// Runs the action and asserts which panels are shown after it.
	/// </summary>
	public static void Step(string action, params string[] panels) {
		Program.Do(action);
		Assert.Equal(panels, ShownPanels());
	}

	/// <summary>
	/// What the action logs.
	/// </summary>
	public static string Log(string action) {
		var before = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try {
			Program.Do(action);
		}
		finally {
			Console.SetOut(before);
		}
		return log.ToString();
	}
}
