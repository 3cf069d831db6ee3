/*
 * Drives the main menu. Awake caches two Chartboost interstitials, starts the StartApp SDK and
 * shows a loading panel for one second; on the first run it also shows the privacy dialog and
 * switches music and sound on. Start schedules an interstitial, applies the music setting to the
 * menu audio and shows the rate dialog on alternate visits. Buttons open the garage, load vehicle
 * selection, open store or web pages, or show the exit dialog with an ad.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;



public class MainMenuScript : MonoBehaviour {

    public GameObject ExitDialouge;
    public GameObject RateDialouge;
    public GameObject GarageDialouge;
    public GameObject MainmenuButtons;
    public GameObject Loading;
    public GameObject PrivacyDial;
    public GameObject loadingstart;
    void Awake() {


        Chartboost.cacheInterstitial(CBLocation.MainMenu);
        Chartboost.cacheInterstitial(CBLocation.LevelStart);
        {

            StartApp.StartAppWrapper.init();
            loadingstart.SetActive(true);
            Invoke("Hideddd", 1.0f);
            // GetInt returns 0 when the key is absent, so this branch runs on the first run;
            // setting the key to 1 stops it from running again.
            if (PlayerPrefs.GetInt("g123") == 0)
            {
                PlayerPrefs.SetInt("g123", 1);
                PrivacyDial.SetActive(true);
                PlayerPrefs.SetInt("Music", 1);
                PlayerPrefs.SetInt("Sound", 1);
            }
        }
    }
	void Hideddd ()
	{
		loadingstart.SetActive(false);
	    StartApp.StartAppWrapper.showSplash();
	}
    void showadd()
    {
        Chartboost.showInterstitial(CBLocation.MainMenu);
    }
    void Start()
    {

        Invoke("showadd", 2f);
        // Music is stored as 0 or 1, so the volume is either silent or full.
        GameObject.Find("MainmenuSound").GetComponent<AudioSource>().volume = PlayerPrefs.GetInt("Music");
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        int alreadyRated = PlayerPrefs.GetInt("AlreadyRated", 0);
        int count = PlayerPrefs.GetInt("RateCont", 0);
        // The counter is read and incremented each time Start runs: 0 hides the dialog and stores
        // 1, then 1 shows it and stores 2, and so on; once AlreadyRated is 1 the dialog stays
        // hidden.
        if (count % 2 == 1 && alreadyRated == 0)
        {
            RateDialouge.SetActive(true);
        }
        else
        {
            RateDialouge.SetActive(false);
        }
        count++;
        PlayerPrefs.SetInt("RateCont", count);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitdialouge();
        }
    }

    public void OpebGarageClicked()
    {
        GarageDialouge.SetActive(true);
        MainmenuButtons.SetActive(false);
    }
    public void CloseGarageClicked()
    {
        GarageDialouge.SetActive(false);
        MainmenuButtons.SetActive(true);
    }
    public void PlayClicked()
    {
        Loading.SetActive(true);
        // The one-second delay lets the Loading panel show before the scene load.
        Invoke("ActiveLevel", 1f);
    }
    void ActiveLevel()
    {
        Application.LoadLevel("VehicleSelection");
    }

    public void ConfirmExit()
    {
        Application.Quit();
    }
    public void CancleExit()
    {
        ExitDialouge.SetActive(false);
    }
    public void ShowExitdialouge()
    {
        ExitDialouge.SetActive(true);
        // Unity Ads is tried first, and Chartboost is used when no Unity ad is ready.
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {

            UnityEngine.Advertisements.Advertisement.Show();
        }
        else
        {
            Chartboost.showInterstitial(CBLocation.MainMenu);

        }
    }

    #region "RATE CLICKS"
    public void LikeClicked()
    {
        Application.OpenURL("market://details?id=com.games.bmx.stunts.racer2017");
        // Marks the app as rated so the check in Start no longer shows the dialog.
        PlayerPrefs.SetInt("AlreadyRated", 1);
        RateDialouge.SetActive(false);
    }
    public void PrivacyLinkClicked()
    {
        Application.OpenURL("http://privacy.example/2018/05/privacy-policy.html");
    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void FbClicked()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudioPage/");
    }
    public void LaterClicked()
    {
        RateDialouge.SetActive(false);
    }
    #endregion
}
