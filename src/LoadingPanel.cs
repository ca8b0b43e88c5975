/*
 * Loads the next map scene in the background with activation held back, eases a displayed progress
 * value toward the load's progress each frame, and activates the scene once that value reaches 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingPanel : MonoBehaviour
{
    public float CurrSlider;
    public Slider LoadingSlider;
    public Text txtSlider;

    AsyncOperation OperaSync;
    // Start is called before the first frame update
    void Start()
    {
        // The scene name is one above the index, so a LastSelectScene of 0 loads "Map1".
        OperaSync = SceneManager.LoadSceneAsync(string.Format("Map{0}", DataManager.Instance.LastSelectScene+1));
        OperaSync.allowSceneActivation = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (OperaSync == null)
            return;

        // Unity holds progress at 0.9 while activation is withheld, so past 0.9 the value climbs
        // by itself to 1.
        if (CurrSlider > 0.9f) {
            if(CurrSlider < 1.0f)
                CurrSlider += 0.005f;
        }
        else if (CurrSlider < OperaSync.progress)
            CurrSlider += 0.005f;

        LoadingSlider.value = CurrSlider;
        txtSlider.text = string.Format("{0:F0}%", Mathf.Clamp01(CurrSlider) * 100);
    
        // Checking allowSceneActivation makes this block run only once.
        if (CurrSlider >= 1.0f && !OperaSync.allowSceneActivation)
        {
            GameAdsManager.LoadGame();
            OperaSync.allowSceneActivation = true;
            
        }
    }
}
