using UnityEngine;
using UnityEngine.SceneManagement;

public class PausePanel : MonoBehaviour {

    InputControl InputComponent;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        InputComponent = FindObjectOfType<InputControl>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnEnable()
    {
        // Awake runs before OnEnable, so InputComponent has already been looked up here.
        InputComponent.pausePress = true;
        // Ads are notified every time the panel opens.
        GameAdsManager.GameOver();
    }

    public void OnDisable()
    {
        InputComponent.pausePress = true;
    }

    public void OnMenuClick()
    {
        SceneManager.LoadScene("Menu");
    }
    public void OnResume()
    {
        gameObject.SetActive(false);
    }
}
