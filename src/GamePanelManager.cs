using UnityEngine;

public class GamePanelManager : MonoBehaviour {
	public static GamePanelManager Instance;
	public ChallengeStatePanel ChallengeStatePanel;
	public MissionLosePanel MissionLosePanel;
	public MissionPassPanel MissionPassPanel;
	public MissionStatePanel MissionStatePanel;
	public MissionWinPanel MissionWinPanel;

	public void Awake() {
		Instance = this;
		// Only the current mode's state panel is shown, so the mission countdown never runs in
		// challenge mode.
		ChallengeStatePanel.gameObject.SetActive(DataManager.Instance.ModeType == 1);
		MissionStatePanel.gameObject.SetActive(DataManager.Instance.ModeType == 2);
	}
}
