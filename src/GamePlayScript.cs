/*
 * Runs one level session. The static flags GameStart and GameComplete gate a countdown from
 * LevelTime, shown as minutes and seconds. When the countdown reaches zero, the pointScript stunt
 * dialog appears and pointScript.timlimit is set. Completion and failure both set GameComplete,
 * show an ad after 2 s and open their dialog 1 s later. Completion also pays 500 cash and unlocks
 * the next level. A fully watched rewarded ad puts the car back at the last checkpoint with 20
 * more seconds, and pausing freezes time by setting timeScale to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class GamePlayScript : MonoBehaviour
{

    /// <summary>
    /// Static so FinalPositionScript can stop the countdown by clearing it.
    /// </summary>
    public static bool GameStart;
    public static bool GameComplete;
    public GameObject Controls;
    public Text TimeText;

    // score details
    public Text levelText;

    public float LevelTime;

    /// <summary>
    /// Static so ResetVehicle can add time and other scripts can read what remains.
    /// </summary>
    public static float currentTime;


    public GameObject PauseDialouge;
    public GameObject RateDialouge;

    public GameObject CompleteDialog;
    public GameObject FailDialog;

    public Text completeImg;
    public Text failedImg;


    GameObject environment;
    public Text CashText;
    // score details end
    VehicleNitro nitroObj;

    public GameObject FailedPOS;



    public GameObject ObjectiveDial;
    public GameObject TutorialPanel;
    void Awake()
    {
        Chartboost.cacheInterstitial(CBLocation.Pause);

        // Time.timeScale is global and stays 0 after pausing, so each scene start resets it.
        Time.timeScale = 1f;
    }

    // Use this for initialization
    void Start()
    {


        // Reads 0 only while the key is unset, so the tutorial shows on the first launch alone.
        if (PlayerPrefs.GetInt("f12") == 0)
        {
            PlayerPrefs.SetInt("f12", 1);

            ObjectiveDial.SetActive(false);
            TutorialPanel.SetActive(true);

        }
        GameStart = true;

        GameComplete = false;
        int Level = PlayerPrefs.GetInt("C_LevelStunt");
        // No space is added, so level 3 shows "Level3".
        levelText.text = "Level" + Level;



        currentTime = LevelTime;

    }

    public void LikeClicked()
    {
        Application.OpenURL("market://details?id=com.example.stuntgame");
        PlayerPrefs.SetInt("AlreadyRated", 1);
        RateDialouge.SetActive(false);
    }
    public void LaterClicked()
    {
        RateDialouge.SetActive(false);
    }




    // Update is called once per frame
    void Update()
    {



        if (GameStart == true && GameComplete == false)
        {

            if (currentTime > 0f)
            {
                currentTime -= Time.deltaTime;
                TimeText.text = ToMinuteSeconds(currentTime);


            }
            else if (currentTime <= 0f)
            {
                FindObjectOfType<pointScript>().ShowStuntDialouge();
                pointScript.timlimit = true;
                Debug.Log("CALLLLL");
                GameComplete = true;


            }


        }

    }

    public void OK_Click()
    {
        pointScript.over = true;
    }

    public void ShowGameOver()
    {

        failedImg.enabled = true;

        GameComplete = true;
        Controls.SetActive(false);
        // The overlay text shows at once, the ad after 2 s and the fail dialog 1 s after that. All
        // three delays are scaled time.
        Invoke("ShowAdGameOver", 2f);


    }

    void ShowAdGameOver()
    {

        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Invoke("GameOverFun", 1f);
    }
    void GameOverFun()
    {

        FailDialog.SetActive(true);
    }

    public void ShowGameComplete()
    {

        Debug.Log("Show Game Complete fun Call ");

        completeImg.enabled = true;

        int Cash = PlayerPrefs.GetInt("Cash");
        Cash += 500;

        // Shows the reward for this level, not the new cash total.
        CashText.text = "" + 500;
        PlayerPrefs.SetInt("Cash", Cash);



        int UnlockedLevels = PlayerPrefs.GetInt("T_LevelsStunt", 1);
        int CurrentLevel = PlayerPrefs.GetInt("C_LevelStunt");



        // Unlocks a level only when the player beats the highest unlocked one. With 3 unlocked,
        // finishing level 3 makes it 4, but finishing level 2 changes nothing.
        if (CurrentLevel == UnlockedLevels)
        {
            UnlockedLevels++;
            PlayerPrefs.SetInt("T_LevelsStunt", UnlockedLevels);
        }

        GameComplete = true;


        Invoke("ShowAdGameComplete", 2f);
    }

    void ShowAdGameComplete()
    {

        // Uses Unity Ads when one is ready and falls back to the AdMob interstitial otherwise.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();

        }
        else
        {

            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
        Invoke("GameCompleteFun", 1f);
    }
    void GameCompleteFun()
    {
        CompleteDialog.SetActive(true);
    }

    // score rendition details


    string ToMinuteSeconds(float time)
    {
        // The cast drops the fraction before dividing, so 75.8 gives "1 : 15" and 65.2 gives "1 :
        // 05".
        int minutes = (int)time / 60;
        int seconds = (int)time % 60;

        if (seconds < 10)
        {
            return minutes + " : 0" + seconds;
        }
        else
        {
            return minutes + " : " + seconds;
        }
    }




    public void pausebuttonclicked()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            GameObject.Find("PauseMenuSound").GetComponent<AudioSource>().Play();


        }
        // A time scale of 0 makes deltaTime zero, which stops the countdown and any pending Invoke
        // until the game resumes.
        Time.timeScale = 0;


        PauseDialouge.SetActive(true);

        if (Advertisement.IsReady())
        {
            Advertisement.Show();

        }
        else
        {
            Chartboost.cacheInterstitial(CBLocation.Pause);

        }


    }

    public void NitroClicked(bool status)
    {

        VehicleNitro.isNitro = status;
        Debug.Log("NitrO" + status);
    }




    public void ShowRewardedAd()
    {

        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);


        }
        else
        {
            Debug.Log(string.Format("Ads not ready for placement '{0}'", "rewardedVideo"));
        }


    }


    /// <summary>
    /// Only a fully watched ad brings the car back; a skipped or failed ad leaves the session over.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                ResetVehicle();

                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }



    public void ResetVehicle()
    {

        // The yaw comes from the respawn transform's local angles; pitch and roll are zeroed so
        // the car lands upright.
        Vector3 ang = LevelsHandlerScript.lastCheckPointPosition.localEulerAngles;


        Rigidbody Vehicle = VehicleManager.SelectedCar.GetComponent<Rigidbody>();

        Vehicle.MoveRotation(Quaternion.Euler(0, ang.y, 0));
        // Lifts the car 1.6 units above the checkpoint so it drops in rather than spawning inside
        // the track.
        Vehicle.MovePosition(LevelsHandlerScript.lastCheckPointPosition.position + Vector3.up * 1.6f);
        FindObjectOfType<pointScript>().FillTimeAgain();
        pointScript.timlimit = false;
        pointScript.over = false;

        // Adds 20 s to whatever is left, so a timer that stopped at -0.01 resumes at 19.99.
        currentTime = currentTime + 20;

        // Clearing this lets Update run the countdown again.
        GameComplete=false;
    

        // Clears momentum so the car does not keep the speed it had before the reset.
        Vehicle.velocity = Vector3.zero;
        Vehicle.angularVelocity = Vector3.zero;


    }
}
