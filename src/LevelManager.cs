/*
 * Runs a play session as a scene-wide singleton. Mode 1 (challenge) hands enemy spawning to
 * WaveManager. Mode 2 (mission) picks the saved level, spawns enemies at random observe or patrol
 * nodes, and completes the level when no hostile NPCs remain. Kills and headshots update counters,
 * grant gold through DataManager, and refresh the state panel that matches the current ModeType.
 * Awake must run its setup in order: node lists and TotalLevel are filled before SetCurrLevel
 * indexes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.AI;
using Random = UnityEngine.Random;

public class LevelManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake, and read by the result panels and other scripts to get counters and report
	/// kills.
	/// </summary>
	public static LevelManager Instance;

	public int currHeadNum;
	public Level CurrLevel;
	public int CurrLevelIndex;
	public int DeadEnemyNum;
	public List<GameObject> EnemyList;
	public List<AI> EnemySpawnerList = new List<AI>();
	public List<Transform> ObserveNodeList;
	public Transform ObserveNodeParent;
	public List<Transform> PatrolNodeList;
	public Transform PatrolNodeParent;
	public int TotalEnemyNum;
	public List<Level> TotalLevel;
	public WaveManager WaveManager;

	public void Awake() {
		Instance = this;
		if (DataManager.Instance.ModeType == 1) {
			WaveManager.gameObject.SetActive(true);
		}
		else if (DataManager.Instance.ModeType == 2) {
			WaveManager.gameObject.SetActive(false);
			// InitLevel fills the node lists and GetTotalLevel fills TotalLevel, and SetCurrLevel
			// needs both. Swapping this order would leave it indexing empty lists.
			InitLevel();
			GetTotalLevel();
			SetCurrLevel();
		}
		else {
			Debug.LogError("Fail ModeType!");
		}
	}

	private void InitLevel() {
		DeadEnemyNum = 0;
		currHeadNum = 0;
		TotalEnemyNum = 0;

		for (var i = 0; i < ObserveNodeParent.childCount; i++) {
			ObserveNodeList.Add(ObserveNodeParent.GetChild(i));
		}

		for (var i = 0; i < PatrolNodeParent.childCount; i++) {
			PatrolNodeList.Add(PatrolNodeParent.GetChild(i));
		}

		// Hides the enemy entries in EnemyList, which SetCurrLevel then clones.
		EnemyList.ForEach(m =>
		{
			m.gameObject.SetActive(false);
		});
	}

	private void SetCurrLevel() {
		CurrLevelIndex = DataManager.Instance.LastSelectLevel;
		CurrLevel = TotalLevel[CurrLevelIndex];
		CurrLevel.gameObject.SetActive(true);

		// The enemy count grows with the level: index 0 spawns 1 enemy and index 4 spawns 5.
		for (var i = 0; i <= CurrLevelIndex; i++) {
			var prefabIndex = Random.Range(0, EnemyList.Count);
			var go = Instantiate(EnemyList[prefabIndex]);
			// Each enemy stays inactive while it is parented and placed, and is enabled only once
			// its final position and rotation are set.
			go.gameObject.SetActive(false);
			go.transform.SetParent(CurrLevel.transform, false);

			var ai = go.GetComponent<AI>();
			EnemySpawnerList.Add(ai);

			Vector3 spawnPos;
			Quaternion spawnRot;

			// About half the spawns become stationary watchers at an observe node. The rest patrol
			// the WaypointGroup on a random patrol node, which is added at run time if missing,
			// and start at that node's first child.
			if (Random.value > 0.5f) {
				ai.standWatch = true;
				ai.waypointGroup = null;
				var observeNodeIndex = Random.Range(0, ObserveNodeList.Count);
				var observeNodeTransform = ObserveNodeList[observeNodeIndex];
				spawnPos = observeNodeTransform.position;
				spawnRot = observeNodeTransform.rotation;
			}
			else {
				ai.standWatch = false;
				var patrolNodeIndex = Random.Range(0, PatrolNodeList.Count);
				if (PatrolNodeList[patrolNodeIndex].GetComponent<WaypointGroup>() == null)
					PatrolNodeList[patrolNodeIndex].gameObject.AddComponent<WaypointGroup>();
				ai.waypointGroup = PatrolNodeList[patrolNodeIndex].GetComponent<WaypointGroup>();
				spawnPos = PatrolNodeList[patrolNodeIndex].GetChild(0).position;
				spawnRot = PatrolNodeList[patrolNodeIndex].GetChild(0).rotation;
			}

			// A random offset of up to 2.5 units on X and Z spreads enemies that share a node.
			// NavMesh.SamplePosition then snaps the point onto the navmesh, within 500 units and
			// area mask 1, and the unjittered node position is used if that fails.
			var randomPos = spawnPos + new Vector3(Random.Range(-2.5f, 2.5f), 0, Random.Range(-2.5f, 2.5f));

			NavMeshHit hitInfo;
			if (NavMesh.SamplePosition(randomPos, out hitInfo, 500f, 1))
				go.transform.position = hitInfo.position;
			else {
				go.transform.position = spawnPos;
				Debug.Log("...");
			}
            
			go.transform.rotation = spawnRot;
			go.gameObject.SetActive(true);
		}

		// This is fixed after spawning and used as the denominator of the "killed / total"
		// display.
		TotalEnemyNum = EnemySpawnerList.Count;
	}

	private void GetTotalLevel() {
		// The true argument includes inactive children, so every Level object is collected before
		// all are hidden. Only CurrLevel is re-enabled afterwards.
		TotalLevel = GetComponentsInChildren<Level>(true).ToList();
		TotalLevel.ForEach(m => { m.gameObject.SetActive(false); });
	}

	public void CheckLevelComplete(List<AI> npcs, AI npcAi) {
		// Only NPCs whose faction is not 1 count as kills and pay 100 gold. A faction-1 death
		// changes no counter, but it can still trigger completion below.
		if (npcAi.factionNum != 1) {
			AddCoin(100);
			DeadEnemyNum++;
			UpdateDeadNumUI();
		}

		if (DataManager.Instance.ModeType == 1) {
			Debug.LogError("检测测试!");
		}
		else if (DataManager.Instance.ModeType == 2) {
			// The mission ends when the passed list is empty or holds only faction-1 NPCs. For
			// example, a list of two faction-1 allies counts as complete.
			if (npcs.Count == 0) {
				LevelComplete();
			}
			else if (npcs.All(m => m.factionNum == 1)) {
				LevelComplete();
			}
		}
	}

	public void UpdateDeadNumUI() {
		if (DataManager.Instance.ModeType == 1) {
			GamePanelManager.Instance.ChallengeStatePanel.KillText.text = DeadEnemyNum.ToString();
		}
		else if (DataManager.Instance.ModeType == 2) {
			GamePanelManager.Instance.MissionStatePanel.KillText.text =
				string.Format("{0} / {1}", DeadEnemyNum, TotalEnemyNum);
		}
	}

	private void LevelComplete() {
		// Stopping the mission panel's coroutines halts its timer, so a countdown can't open the
		// lose screen after a win.
		GamePanelManager.Instance.MissionStatePanel.StopAllCoroutines();

		var totalLevel = DataManager.Instance.TotalLevel;

		// The next level is unlocked, and the saved maximum rises, only if a next level exists.
		// For example, with 10 levels, index 9 unlocks nothing and shows the pass panel.
		if (CurrLevelIndex + 1 < totalLevel) {
			var nextLevel = CurrLevelIndex + 1;
			DataManager.Instance.SetLevelLockState(nextLevel, false);
			if (nextLevel > DataManager.Instance.LastSelectScenePlayMaxLevel) {
				DataManager.Instance.LastSelectScenePlayMaxLevel = nextLevel;
			}
		}

		if (CurrLevelIndex + 1 == totalLevel) {
			GamePanelManager.Instance.MissionPassPanel.gameObject.SetActive(true);
		}
		else {
			GamePanelManager.Instance.MissionWinPanel.gameObject.SetActive(true);
		}
	}

	// Use this for initialization
	private void Start() {
		if (DataManager.Instance.ModeType == 1) {
		}
		else {
			UpdateKilledNum();
			UpdateDeadNumUI();
		}
	}

	private void UpdateKilledNum() {
		GamePanelManager.Instance.MissionStatePanel.KillText.text =
			string.Format("{0} /  {1}", DeadEnemyNum, TotalEnemyNum);
	}

	// Update is called once per frame
	private void Update() {
	}

	/// <summary>
	/// A headshot adds 50 gold on top of the 100 paid for the kill itself in CheckLevelComplete.
	/// </summary>
	public void HeadshotKillDownCount() {
		currHeadNum++;
		if (DataManager.Instance.ModeType == 1) {
			GamePanelManager.Instance.ChallengeStatePanel.HeadShotsText.text = string.Format("{0}", currHeadNum);
		}
		else if (DataManager.Instance.ModeType == 2) {
			GamePanelManager.Instance.MissionStatePanel.HeadShotsText.text = string.Format("{0}", currHeadNum);
		}

		AddCoin(50);
	}

	/// <summary>
	/// Gold is stored in DataManager, so it is kept beyond this scene. Only the coin label of the
	/// active mode's state panel is refreshed.
	/// </summary>
	public void AddCoin(int addNum) {
		DataManager.Instance.Gold += addNum;
		if (DataManager.Instance.ModeType == 1) {
			GamePanelManager.Instance.ChallengeStatePanel.CoinsText.text = DataManager.Instance.Gold.ToString();
		}
		else if (DataManager.Instance.ModeType == 2) {
			GamePanelManager.Instance.MissionStatePanel.CoinsText.text = DataManager.Instance.Gold.ToString();
		}
	}
}
