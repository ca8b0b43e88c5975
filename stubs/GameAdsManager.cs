// Stand-in for the ads SDK's bridge: no ads network is reached. Each call logs what the SDK would
// do; a rewarded video is always watched to the end.
using System;
using UnityEngine;

public static class GameAdsManager {
	private static string package;

	public static void SetPackage(string packageName) {
		package = packageName;
	}

	public static void RateGame() {
		Report("rate", package);
	}

	public static void OpenDownload(string packageName) {
		Report("open download", packageName);
	}

	public static void ShareOther() {
		Report("share", package);
	}

	public static void GetFreeCoint() {
		Report("rewarded video watched", package);
		GameInterface.gameInterface.SeeVideoSuccess();
	}

	public static void GameStart() {
		Report("game start", package);
	}

	public static void GameOver() {
		Report("game over", package);
	}

	public static void LoadGame() {
		Report("load game", package);
	}

	public static void ExitGame() {
		Report("exit game", package);
	}

	private static void Report(string what, string packageName) {
		Debug.Log(string.Format("Ads SDK: {0} {1}", what, packageName));
	}
}

/// <summary>The SDK's callbacks into the game, which the game fills in.</summary>
public abstract class GameInterface {
	public static GameInterface gameInterface;
	public Action OnSeeVideoSuccess;

	public void SetInterface(GameInterface value) {
		gameInterface = value;
	}

	/// <summary>Called by the SDK when a rewarded video has been watched to the end.</summary>
	public abstract void SeeVideoSuccess();
}
