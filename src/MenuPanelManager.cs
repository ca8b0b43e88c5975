/*
 * Scene singleton for the menu that owns every menu panel. It shows the main panel on the first
 * menu visit and the scene panel on later returns. It also applies the saved music mute setting
 * and refreshes gold labels when a video reward succeeds.
 */
using UnityEngine;

public class MenuPanelManager : MonoBehaviour {
	public static MenuPanelManager Instance;
	/// <summary>
	/// Because the flag is static, it keeps its value across scene loads, so returning to the menu
	/// from a game skips the main panel.
	/// </summary>
	private static bool IsFirstEnterMenu = true; //是否第一次进入菜单界面
	public LevelPanel LevelPanel;
	public LoadingPanel LoadingPanel;
	public MainPanel MainPanel;
	public AudioSource MenuBG;
	public ModePanel ModePanel;
	public ScenePanel ScenePanel;
	public SetPanel SetPanel;
	public SharePanel SharePanel;
	public WeaponPanel WeaponPanel;

	public void Awake() {
		Instance = this;
	}

	// Use this for initialization
	private void Start() {
		// Every panel is hidden first, so exactly one is enabled below, whatever state the scene
		// was saved in.
		MainPanel.gameObject.SetActive(false);
		ModePanel.gameObject.SetActive(false);
		LevelPanel.gameObject.SetActive(false);
		WeaponPanel.gameObject.SetActive(false);
		LoadingPanel.gameObject.SetActive(false);
        ScenePanel.gameObject.SetActive(false);
		SharePanel.gameObject.SetActive(false);


		// Time.timeScale is global and survives scene loads, so it is reset here.
		Time.timeScale = 1;
		if (IsFirstEnterMenu) {
			IsFirstEnterMenu = false;
			MainPanel.gameObject.SetActive(true);
			// Default weapon state is set up only on the first menu visit of the process.
			WeaponPanel.InitFirstGameWeaponDefState();
		}
		else {
            ScenePanel.gameObject.SetActive(true);
        }

        SetMenuMusicState();

		// This callback refreshes the four gold labels, since a successful video changes
		// DataManager.Instance.Gold while the menu is open.
		GameInterface.gameInterface.OnSeeVideoSuccess = OnSeeVideoSuccess;
		GameAdsManager.GameStart();
	}

	private void OnSeeVideoSuccess() {
		ModePanel.txtGold.text = DataManager.Instance.Gold.ToString();
        LevelPanel.txtGold.text = DataManager.Instance.Gold.ToString();
        WeaponPanel.txtGold.text = DataManager.Instance.Gold.ToString();
        ScenePanel.txtGold.text = DataManager.Instance.Gold.ToString();
	}

	public void SetMenuMusicState() {
		MenuBG.mute = DataManager.Instance.MusicMute;
		// Playback starts only when it isn't already running, so calling again after a mute change
		// doesn't restart the track.
		if (!MenuBG.isPlaying) {
			MenuBG.Play();
		}
	}
}
