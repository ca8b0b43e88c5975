/*
 * Unity component that, on Awake, exposes itself through a static Instance, configures
 * GameAdsManager and registers a GameInterfaceImp, then forwards UI clicks for rating, opening a
 * game, sharing and free gold to GameAdsManager.
 */
using UnityEngine;
using UnityEngine.UI;
public class AdsStart : MonoBehaviour
{
    public static AdsStart Instance;
    private void Awake()
    {
        // Each Awake overwrites Instance, so the most recently loaded AdsStart wins.
        Instance = this;
        GameAdsManager.SetPackage("com.counter.terrorist.shoot.fire.minigame");
        GameInterface gameInterface = new GameInterfaceImp();
        // The object is handed to its own SetInterface.
        gameInterface.SetInterface(gameInterface);
    }
    public void OnClickRate()
    {
        GameAdsManager.RateGame();
    }
    /// <summary>
    /// The caller supplies packageName, such as a string argument set on a button.
    /// </summary>
    public void OnGameClick(string packageName)
    {
        GameAdsManager.OpenDownload(packageName);
    }
    public void OnClickShare()
    {
        GameAdsManager.ShareOther();
    }
    public void OnFreeGold()
    {
        GameAdsManager.GetFreeCoint();
    }
}
