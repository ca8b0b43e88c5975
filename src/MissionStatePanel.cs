using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MissionStatePanel : MonoBehaviour {
	public Text CoinsText;
	public Text HeadShotsText;
	public Text KillText;
	public int LimitSecond = 300;
	public float StartSecond;
	public Text TimeText;

	// Use this for initialization
	private void Start() {
		CoinsText.text = DataManager.Instance.Gold.ToString();
		StartSecond = Time.time;
		StartCoroutine(TimeCount(LimitSecond));
	}

	// 倒计时: at zero the countdown stops and the mission lose panel opens.
	private IEnumerator TimeCount(int t) {
		while (true) {
			yield return new WaitForSeconds(1);
			var curr = t - (int) (Time.time - StartSecond);
			TimeText.text = string.Format("{0:D2}:{1:D2}", curr / 60, curr % 60);
			if (curr <= 0) {
				GamePanelManager.Instance.MissionLosePanel.gameObject.SetActive(true);
				yield break;
			}
		}
	}
}
