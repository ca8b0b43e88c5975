// The host's part, which the Unity editor and player do for the game: builds each scene as the
// game's scene files hold it, runs the frame loop and passes on the user's actions, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {
	public static void Main() {
		var quit = false;
		Application.quitting += () => quit = true;
		AddScenes();
		SceneManager.LoadScene("Menu");
		EngineLoop.Frame(1 / 60f);
		Print();
		string line;
		while (!quit && (line = Console.ReadLine()) != null) {
			try {
				Do(line);
			}
			catch (Exception e) {
				Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
			}
			if (!quit) Print();
		}
	}

	public static void AddScenes() {
		EngineLoop.AddScene("Menu", Menu);
		EngineLoop.AddScene("Map1", Map);
		EngineLoop.AddScene("Map2", Map);
	}

	/// <summary>
	/// One user action, then one frame; a number N runs N frames.
	/// </summary>
	public static void Do(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames;
		if (words.Length == 0) return;
		if (int.TryParse(words[0], out frames)) {
			for (var i = 0; i < frames; i++) EngineLoop.Frame(1 / 60f);
			return;
		}
		if (words[0] == "show" || words[0] == "hide") {
			var roots = SceneManager.GetActiveScene().GetRootGameObjects();
			roots.Select(r => Find(r.transform, words[1])).First(t => t != null).gameObject.SetActive(words[0] == "show");
		}
		else if (words[0] == "kill") {
			// What the shooter kit reports when an enemy dies.
			var alive = Object.FindObjectsOfType<AI>().ToList();
			var dead = alive[0];
			dead.gameObject.SetActive(false);
			alive.Remove(dead);
			LevelManager.Instance.CheckLevelComplete(alive, dead);
		}
		else if (words[0] == "headshot") {
			LevelManager.Instance.HeadshotKillDownCount();
		}
		else {
			// Type.Method args, or Type#N.Method for the N-th active one of that type.
			var name = words[0].Split('.');
			var type = name[0].Split('#');
			var target = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetType().Name == type[0])
				.ElementAt(type.Length > 1 ? int.Parse(type[1]) - 1 : 0);
			var method = target.GetType().GetMethod(name[1]);
			var args = method.GetParameters()
				.Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			method.Invoke(target, args);
		}
		EngineLoop.Frame(1 / 60f);
	}

	/// <summary>
	/// The screen: the active scene and the text of every active Text.
	/// </summary>
	public static void Print() {
		Console.WriteLine("== " + SceneManager.GetActiveScene().name);
		foreach (var text in Object.FindObjectsOfType<Text>()) Console.WriteLine(text.gameObject.name + ": " + text.text);
	}

	private static Transform Find(Transform parent, string name) {
		if (parent.gameObject.name == name) return parent;
		for (var i = 0; i < parent.childCount; i++) {
			var found = Find(parent.GetChild(i), name);
			if (found != null) return found;
		}
		return null;
	}

	private static void Menu() {
		var menu = Add<MenuPanelManager>("MenuPanelManager", null);
		Add<AdsStart>("AdsStart", null);
		menu.MenuBG = menu.gameObject.AddComponent<AudioSource>();
		var canvas = new GameObject("Canvas").transform;
		menu.MainPanel = Panel<MainPanel>(canvas, true);
		menu.ScenePanel = Panel<ScenePanel>(canvas, true);
		menu.ModePanel = Panel<ModePanel>(canvas, true);
		menu.LevelPanel = Panel<LevelPanel>(canvas, true);
		menu.WeaponPanel = Panel<WeaponPanel>(canvas, true);
		menu.SetPanel = Panel<SetPanel>(canvas, false);
		menu.SharePanel = Panel<SharePanel>(canvas, true);
		menu.LoadingPanel = Panel<LoadingPanel>(canvas, true);
		menu.LoadingPanel.LoadingSlider = Add<Slider>("LoadingSlider", menu.LoadingPanel.transform);

		var levels = menu.LevelPanel;
		levels.Container = new GameObject("Container").transform;
		levels.Container.SetParent(levels.transform, false);
		levels.PrePage = Label("PrePage", levels.transform, "< previous page").gameObject;
		levels.NextPage = Label("NextPage", levels.transform, "next page >").gameObject;
		var item = Fill(Add<LevelItem>("LevelItem", Prefabs()));
		item.objLock = Label("objLock", item.transform, "locked").gameObject;
		item.objSelect = Label("objSelect", item.transform, "selected").gameObject;
		levels.LevelItemPrefab = item.gameObject;
	}

	private static void Map() {
		var manager = Add<LevelManager>("LevelManager", null);
		manager.EnemyList = new List<GameObject> { Add<AI>("Enemy", Prefabs()).gameObject };
		manager.ObserveNodeList = new List<Transform>();
		manager.PatrolNodeList = new List<Transform>();
		for (var i = 0; i < DataManager.Instance.TotalLevel; i++) Add<Level>("Level" + (i + 1), manager.transform);
		manager.ObserveNodeParent = new GameObject("ObserveNodes").transform;
		manager.PatrolNodeParent = new GameObject("PatrolNodes").transform;
		for (var i = 0; i < 3; i++) {
			Node("ObserveNode", manager.ObserveNodeParent, new Vector3(10 * i, 0, 0));
			Node("Waypoint", Node("PatrolNode", manager.PatrolNodeParent, new Vector3(0, 0, 10 * i)), new Vector3(5, 0, 10 * i));
		}
		// Challenge mode's enemies; the last one is of faction 1, which gives nothing when it dies.
		manager.WaveManager = Add<WaveManager>("WaveManager", null);
		for (var i = 0; i < 3; i++) Add<AI>("WaveEnemy", manager.WaveManager.transform).factionNum = i == 2 ? 1 : 0;
		manager.WaveManager.gameObject.SetActive(false);
		Add<InputControl>("InputControl", null);

		var canvas = new GameObject("Canvas").transform;
		var panels = Add<GamePanelManager>("GamePanelManager", canvas);
		panels.ChallengeStatePanel = Panel<ChallengeStatePanel>(canvas, true);
		panels.ChallengeStatePanel.HpImage = Add<Image>("HpImage", panels.ChallengeStatePanel.transform);
		panels.MissionStatePanel = Panel<MissionStatePanel>(canvas, true);
		panels.MissionWinPanel = Panel<MissionWinPanel>(canvas, false);
		panels.MissionLosePanel = Panel<MissionLosePanel>(canvas, false);
		panels.MissionPassPanel = Panel<MissionPassPanel>(canvas, false);
		Panel<PausePanel>(canvas, false);
		Panel<ChallengeWinPanel>(canvas, false);
		Panel<ChallengeLosePanel>(canvas, false);
	}

	private static T Add<T>(string name, Transform parent) where T : Component {
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	private static Text Label(string name, Transform parent, string text) {
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// A panel named after its class, with that name as its title.
	/// </summary>
	private static T Panel<T>(Transform parent, bool active) where T : MonoBehaviour {
		var panel = Fill(Add<T>(typeof(T).Name, parent));
		panel.gameObject.AddComponent<Text>().text = "[" + typeof(T).Name + "]";
		panel.gameObject.SetActive(active);
		return panel;
	}

	/// <summary>
	/// Gives each Text field a child label named after the field.
	/// </summary>
	private static T Fill<T>(T behaviour) where T : MonoBehaviour {
		foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(Text))) {
			field.SetValue(behaviour, Label(field.Name, behaviour.transform, ""));
		}
		return behaviour;
	}

	/// <summary>
	/// Prefabs are assets, not in the scene: they are kept under an inactive holder.
	/// </summary>
	private static Transform Prefabs() {
		var holder = new GameObject("Prefabs");
		holder.SetActive(false);
		return holder.transform;
	}

	private static Transform Node(string name, Transform parent, Vector3 position) {
		var node = new GameObject(name).transform;
		node.SetParent(parent, false);
		node.position = position;
		return node;
	}
}
