/*
 * Shows the results of a won level and lets the player go back to the menu or move on. On Start it
 * fills the level, head-shot, kill and coin texts from the shared DataManager and LevelManager
 * singletons, then calls GameAdsManager.GameOver. The next-level handler stores the new selected
 * level and then reloads the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionWinPanel : MonoBehaviour {

    InputControl InputComponent;

    [Header("UIs")]
    public Text txtGetCoin;
    public Text txtHeadShots;
    public Text txtKilled;
    public Text txtLevel;

    public void OnEnable()
    {
       
    }
    public void OnDisable()
    {
       
    }
    public void InitView()
    {
        int selectLevel = DataManager.Instance.LastSelectLevel;
        // The stored level is zero-based, so index 0 is shown as 1.
        txtLevel.text = string.Format("{0}", selectLevel + 1);
        txtHeadShots.text = string.Format("{0}", LevelManager.Instance.currHeadNum);
        txtKilled.text = string.Format("{0}", LevelManager.Instance.DeadEnemyNum);
        // Coins are 100 per kill plus 50 per head shot, so 4 kills and 2 head shots give 500.
        txtGetCoin.text = (LevelManager.Instance.DeadEnemyNum * 100f + LevelManager.Instance.currHeadNum * 50f).ToString();
    }
    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        InputComponent = FindObjectOfType<InputControl>();
    }

    // Use this for initialization
    void Start()
    {
        InitView();
        GameAdsManager.GameOver();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnMenuClick()
    {
        SceneManager.LoadScene("Menu");
    }
    public void OnNextLevelClick()
    {
        int selectLevel = DataManager.Instance.LastSelectLevel;
        int totalLevel = DataManager.Instance.TotalLevel;
        // Only moves on when a next index exists. On the last level, or when the next level is
        // locked, it just logs an error and stays.
        if (selectLevel + 1 < totalLevel)
        {
            int nextLevel = selectLevel + 1;
            bool isLocked = DataManager.Instance.GetLevelLockState(nextLevel);
            if (isLocked)
            {
                Debug.LogError("Fail Level Next!");
            }
            else
            {
                DataManager.Instance.LastSelectLevel = nextLevel;
                // Reloads the active scene by build index rather than by name, after
                // LastSelectLevel has been set above.
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }
        else
        {
            Debug.LogError("Fail Level Next!");
        }
    }
}
