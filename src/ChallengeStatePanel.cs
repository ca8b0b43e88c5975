/*
 * Drives the in-game status bar for challenge mode, showing coins, health and a clock that a
 * coroutine refreshes once a second. The clock either counts up from Start or counts down from a
 * given number of seconds. When a countdown runs out, it shows the mission lose panel through
 * GamePanelManager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeStatePanel : MonoBehaviour {
	public Text CoinsText;
	public Text HeadShotsText;
	public Image HpImage;
	public Text HpText;
	public Text KillText;
	public GameObject objBullNum;
	public Text Remaining;
	public float StartSecond;
	public Text TimeText;
	public Text txtBullNum;
	public Text txtWave;

	// Use this for initialization
	private void Start() {
		CoinsText.text = DataManager.Instance.Gold.ToString();
		// Saves the time the run began, which TimeCount subtracts from Time.time to get the
		// elapsed whole seconds.
		StartSecond = Time.time;
		StartCoroutine(TimeCount(0));
	}

	public void UpdateHP(float curr, float max) {
		// The value is clamped before the text and fill are set, so overheal or negative health
		// never shows. For example, 120 of 100 displays "100 / 100" with a full bar.
		curr = Mathf.Clamp(curr, 0, max);
		HpText.text = string.Format("{0} / {1}", (int) curr, (int) max);
		HpImage.fillAmount = curr / max;
	}

	// 倒计时
	private IEnumerator TimeCount(int t) {
		while (true) {
			yield return new WaitForSeconds(1);
			var curr = (int) (Time.time - StartSecond);
			if (t > 0) {
				curr = t - curr;
			}
			var hour = curr / 3600;
			var minute = (curr - hour * 3600) / 60;
			var second = curr - hour * 3600 - minute * 60;
			TimeText.text = string.Format("{0:D2}:{1:D2}", minute, second);

			if (t > 0 && curr <= 0) {
				StopAllCoroutines();
				GamePanelManager.Instance.MissionLosePanel.gameObject.SetActive(true);
			}
		}
	}
}
