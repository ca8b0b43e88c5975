using UnityEngine;

/// <summary>
/// The save data. Every value lives in PlayerPrefs and is read and written there on each use.
/// Level locks and the max level played are kept per selected scene.
/// </summary>
public class DataManager {
	private static DataManager instance;
	public int TotalLevel = 50;

	public static DataManager Instance {
		get {
			if (instance == null) {
				instance = new DataManager();
			}
			return instance;
		}
	}

	public int Gold {
		get { return PlayerPrefs.GetInt("Gold"); }
		set { PlayerPrefs.SetInt("Gold", value); }
	}

	public bool MusicMute {
		get { return PlayerPrefs.GetInt("MusicMute") == 1; }
		set { PlayerPrefs.SetInt("MusicMute", value ? 1 : 0); }
	}

	/// <summary>
	/// 1 challenge, 2 mission.
	/// </summary>
	public int ModeType {
		get { return PlayerPrefs.GetInt("ModeType"); }
		set { PlayerPrefs.SetInt("ModeType", value); }
	}

	public int LastSelectScene {
		get { return PlayerPrefs.GetInt("LastSelectScene"); }
		set { PlayerPrefs.SetInt("LastSelectScene", value); }
	}

	public int LastSelectLevel {
		get { return PlayerPrefs.GetInt("LastSelectLevel"); }
		set { PlayerPrefs.SetInt("LastSelectLevel", value); }
	}

	public int LastSelectScenePlayMaxLevel {
		get { return PlayerPrefs.GetInt("Scene" + LastSelectScene + "PlayMaxLevel"); }
		set { PlayerPrefs.SetInt("Scene" + LastSelectScene + "PlayMaxLevel", value); }
	}

	/// <summary>
	/// A level is locked until it is saved unlocked.
	/// </summary>
	public bool GetLevelLockState(int level) {
		return PlayerPrefs.GetInt(string.Format("Scene{0}Level{1}Lock", LastSelectScene, level), 1) == 1;
	}

	public void SetLevelLockState(int level, bool locked) {
		PlayerPrefs.SetInt(string.Format("Scene{0}Level{1}Lock", LastSelectScene, level), locked ? 1 : 0);
	}

	public bool GetWeaponLockState(int weapon) {
		return PlayerPrefs.GetInt("Weapon" + weapon + "Lock", 1) == 1;
	}

	public void SetWeaponLockState(int weapon, bool locked) {
		PlayerPrefs.SetInt("Weapon" + weapon + "Lock", locked ? 1 : 0);
	}
}
