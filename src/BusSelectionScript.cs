/*
 * Drives a vehicle-picker screen where one model from Cars is shown at a time, tracked by the
 * 1-based currentCar. Ownership is saved in PlayerPrefs under "Bus" + number + "Status", alongside
 * a shared "Cash" balance. The arrow handlers swap the visible model, step currentCar with
 * wraparound and call BusStatus, which refreshes the lock overlay, price, buy/select buttons and
 * rewarded-video counter for that number. A locked vehicle is either bought through the buy and
 * confirm dialogs, which deduct busPrices[currentCar - 2], or unlocked once finished rewarded ads
 * bring its "Video" counter to zero. Selecting a usable vehicle saves "SelectedCar", shows an
 * interstitial and loads level selection one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;
using ChartboostSDK;

public class BusSelectionScript : MonoBehaviour {
    /// <summary>
    /// Counter labels for the rewarded-video buttons, indexed by vehicle number minus 2 like Btn.
    /// </summary>
    public Text[] vidText;
    /// <summary>
    /// Rewarded-video buttons, where Btn[k] belongs to vehicle k + 2, so vehicle 1 has no button.
    /// </summary>
    public GameObject[] Btn;
    public Text cashText;
    public GameObject BuyButton;
    public GameObject SelectButton;
    public GameObject BuyDialog;
    public GameObject NotEnoughCashDialog;
	public GameObject Locked;
	public GameObject VideoButton;	
	public GameObject Loading;
    public Text BusPriceText;
    public GameObject right;
    public GameObject left;
    public GameObject UnlockBtn;
    public GameObject Bmxdial;

    /// <summary>
    /// 1-based number of the vehicle on screen, with Cars[currentCar - 1] as its model. Vehicle 1
    /// is always treated as owned.
    /// </summary>
    int currentCar;

    /// <summary>
    /// Prices for vehicles 2 onward: vehicle n costs busPrices[n - 2], so vehicle 3 uses
    /// busPrices[1]. Vehicle 1 has no entry.
    /// </summary>
    public int[] busPrices;


    public GameObject[] Cars;


    public GameObject PurchaseDialouge;

    public void showPurchseDialouge()
    {
        PurchaseDialouge.SetActive(true);
    }
    public void HidePurchseDialouge()
    {
        PurchaseDialouge.SetActive(false);
    }

    void Awake()
    {
        Chartboost.showInterstitial(CBLocation.LevelStart);
        // Resets the saved choice to vehicle 1 each time the screen opens, so a pick only sticks
        // if the player selects again.
        PlayerPrefs.SetInt("SelectedCar", 1);
        // GetInt returns 0 for a missing key, so this block runs only on the first visit. The
        // video counts below are seeded once, and later progress is not overwritten.
        if (PlayerPrefs.GetInt("First") == 0)
        {
            Debug.Log("FIRSTPASSSS");
            PlayerPrefs.SetInt("Video2",2);
            PlayerPrefs.SetInt("Video3",2);
            PlayerPrefs.SetInt("Video4",3);
            PlayerPrefs.SetInt("Video5",4);
            PlayerPrefs.SetInt("Video6",3);
            PlayerPrefs.SetInt("Video7",2);
            PlayerPrefs.SetInt("First",1);

        }
        currentCar = 1;
        // Invoke in SelectButtonClicked runs on scaled time, so timeScale must be 1 here or the
        // delayed scene load would never fire.
        Time.timeScale = 1;
        HideAllVehicles();
        Cars[0].SetActive(true);
        cashText.text = " " + PlayerPrefs.GetInt("Cash");
        PlayerPrefs.SetInt("Bus" + 0 + "Status", 1);
        // Key 0 was just set to 1, so the first pass always clears the lock overlay and price,
        // leaving the unlocked look that vehicle 1 needs at start.
        for (int i = 0; i < Cars.Length; i++)
        {
            if (PlayerPrefs.GetInt("Bus" + i + "Status") == 1)
            {
                Locked.SetActive(false);
                BusPriceText.text = string.Empty;
            }
        }
    }
	// Use this for initialization
	void Start () {
        // The BMX dialog shows on visits where the saved counter "bmx" is even, until
        // UnlockBTN_Fun sets "Alreadybmx". For example, counter 0 shows it, 1 hides it and 2 shows
        // it again. The counter is incremented and saved after the check.
        int alreadyBmx = PlayerPrefs.GetInt("Alreadybmx", 0);
        int bmxDia = PlayerPrefs.GetInt("bmx", 0);
        if(bmxDia%2==0&&alreadyBmx==0)
            {
            Bmxdial.SetActive(true);
        }
        else
        {
            Bmxdial.SetActive(false);
        }
        bmxDia++;
        PlayerPrefs.SetInt("bmx", bmxDia);
    }
	
	// Update is called once per frame
	void Update () {
        // Arrow visibility is recomputed every frame: the right arrow hides when currentCar equals
        // Cars.Length, and the left arrow hides on vehicle 1.
        if (currentCar == Cars.Length)
        {
            right.SetActive(false);
        }
        else
        {
            right.SetActive(true);
        }
        if (currentCar == 1)
        {
            left.SetActive(false);
        }
        else
        {
            left.SetActive(true);

        }

    }

    /// <summary>
    /// Hides the unlock button and BMX dialog and saves "Alreadybmx", after which Start never shows
    /// the dialog again.
    /// </summary>
    public void UnlockBTN_Fun()
    {
        UnlockBtn.SetActive(false);
        Bmxdial.SetActive(false);

        PlayerPrefs.SetInt("Alreadybmx", 1);
    }

    /// <summary>
    /// Marks every vehicle owned through Cheat and at once shows the current one as unlocked. Cash
    /// is left untouched.
    /// </summary>
    public void UnlockAll_Vehicles()
	{
		 
		Cheat();
		Locked.SetActive(false);
			BusPriceText.text = string.Empty;
			SelectButton.SetActive (true);
			BuyButton.SetActive (false);
		
        
	}
    /// <summary>
    /// Writes status 1 for keys 1 through Cars.Length inclusive, using the same 1-based numbers
    /// that BusStatus reads.
    /// </summary>
    private void Cheat()
    {
        for (int i = 1; i <= Cars.Length; i++)
        {
            PlayerPrefs.SetInt("Bus" + i + "Status", 1);
        }
       
    }
    public void BackButtonClicked()
    {
        Application.LoadLevel("MainMenu");
    }
    void HideAllVehicles()
    {
        for (int i = 0; i < Cars.Length; i++)
        {
            Cars[i].SetActive(false);
        }
    }
    /// <summary>
    /// Before currentCar changes, this shows Cars[currentCar - 2], the model to the left. For
    /// example, from vehicle 3 it shows Cars[1] and currentCar becomes 2. The branch for vehicle 1
    /// changes no model.
    /// </summary>
    public void LeftClicked()
    {
        if (currentCar == 1)
        {
        }
        else if (currentCar == 2)
        {
            HideAllVehicles();
            Cars[0].SetActive(true);
            
        }
        else if (currentCar == 3)
        {
            HideAllVehicles();
            Cars[1].SetActive(true);
        }
        else if (currentCar == 4)
        {
            HideAllVehicles();
            Cars[2].SetActive(true);
        }
        else if (currentCar == 5)
        {
            HideAllVehicles();
            Cars[3].SetActive(true);
        }
        else if (currentCar == 6)
        {
            HideAllVehicles();
            Cars[4].SetActive(true);
        }
        else if (currentCar == 7)
        {
            HideAllVehicles();
            Cars[5].SetActive(true);
        }

        // The step comes after the model swap so the branches above read the old number. A value
        // of 1 wraps to 7.
        if (currentCar == 1)
        {
            currentCar = 7;
        }
        else
        {
            currentCar--;
        }
        // BusStatus reads the new currentCar to refresh the buttons, price and video counter.
        BusStatus(currentCar);
    }
    /// <summary>
    /// Mirror of LeftClicked: from vehicle n it shows Cars[n], the next model, then increments,
    /// wrapping 7 back to 1. For example, from 2 it shows Cars[2] and currentCar becomes 3.
    /// </summary>
    public void RightClicked()
    {
        if (currentCar == 1)
        {
            HideAllVehicles();
            Cars[1].SetActive(true);
        }
        else if (currentCar == 2)
        {
            HideAllVehicles();
            Cars[2].SetActive(true);
        }
        else if (currentCar == 3)
        {
            HideAllVehicles();
            Cars[3].SetActive(true);
        }
        else if (currentCar == 4)
        {
            HideAllVehicles();
            Cars[4].SetActive(true);
        }
        else if (currentCar == 5)
        {
            HideAllVehicles();
            Cars[5].SetActive(true);
        }
        else if (currentCar == 6)
        {
            HideAllVehicles();
            Cars[6].SetActive(true);
        }
        if (currentCar == 7)
        {
            currentCar = 1;
        }
        else
        {
            currentCar++;
        }
        BusStatus(currentCar);
    }
    /// <summary>
    /// Sets the UI for busNumber from its saved status. Status 0 (or a missing key) shows the lock,
    /// Buy, the unlock button and the price, while status 1 shows Select and clears the price.
    /// Vehicle 1 skips the lookup and is always shown as owned, with no video button. Any other
    /// stored value leaves the previous UI unchanged.
    /// </summary>
    public void BusStatus(int busNumber)
    {
        // SelectedVideStatus reads the field currentCar, not busNumber, so callers must update
        // currentCar first, as both arrow handlers do.
        SelectedVideStatus();
        if (busNumber != 1)
        {
            int BusStatus = PlayerPrefs.GetInt("Bus" + busNumber + "Status");
            if (BusStatus == 0)
            {
                Locked.SetActive(true);
                BuyButton.SetActive(true);
                UnlockBtn.SetActive(true);
                SelectButton.SetActive(false);
                // For example, vehicle 4 with busPrices {100, 200, 300} shows "300$".
                BusPriceText.text = busPrices[busNumber - 2] + "$";
            }
            else if (BusStatus == 1)
            {
                
                SelectButton.SetActive(true);
                Locked.SetActive(false);
                BuyButton.SetActive(false);
                BusPriceText.text = string.Empty;
            }
        }
        else if (busNumber == 1)
        {
            Locked.SetActive(false);
            BuyButton.SetActive(false);
            SelectButton.SetActive(true);
            BusPriceText.text =string.Empty;
            UnlockBtn.SetActive(false);
            HideVideoButtons();

        }

    }

    /// <summary>
    /// Compares saved Cash with the current vehicle's price: enough cash opens the confirm dialog
    /// and hides the lock, otherwise the not-enough-cash dialog opens. Needs currentCar of 2 or
    /// more, because the price index is currentCar - 2.
    /// </summary>
    public void BuyButtonClicked()
    {
        int CurrentCash = PlayerPrefs.GetInt("Cash");

        if (CurrentCash >= busPrices[currentCar-2])
        {
            BuyDialog.SetActive(true);
            HideLockedButtons();
        }
        else
        {
            NotEnoughCashDialog.SetActive(true);
            ShowLockedButtons();
        }


    }

    void HideLockedButtons()
    {
        BuyButton.SetActive(false);
        Locked.SetActive(false);
    }
    void ShowLockedButtons()
    {
        BuyButton.SetActive(true);
        Locked.SetActive(true);
    }
    /// <summary>
    /// Closing either dialog without buying restores the locked look through ShowLockedButtons.
    /// </summary>
    public void OkButtonNotEnoughCash()
    {
        NotEnoughCashDialog.SetActive(false);
        ShowLockedButtons();
    }
    public void NoButtonClickedBuyDialog()
    {
        BuyDialog.SetActive(false);
        ShowLockedButtons();
    }
    /// <summary>
    /// Completes a purchase by saving status 1 for currentCar, then subtracting its price from Cash
    /// and showing the new balance. For example, Cash 500 and price 300 leave 200. It relies on
    /// BuyButtonClicked having checked the balance before this dialog opened.
    /// </summary>
    public void YesButtonClickedBuyDialog()
    {
        BuyDialog.SetActive(false);
        PlayerPrefs.SetInt("Bus" + currentCar + "Status", 1);
        int Totalcash = PlayerPrefs.GetInt("Cash");
        Totalcash -= busPrices[currentCar - 2];
        PlayerPrefs.SetInt("Cash", Totalcash);
        cashText.text = Totalcash + string.Empty;
        BusPriceText.text = string.Empty;
        Locked.SetActive(false);
        SelectButton.SetActive(true);
    }
    /// <summary>
    /// Vehicle 1, or any vehicle with status 1, can be selected. Otherwise the click falls through
    /// to the buy flow.
    /// </summary>
    public void SelectButtonClicked()
    {
        int busStatus = PlayerPrefs.GetInt("Bus" + currentCar + "Status");
        if (busStatus == 1 || currentCar==1)
        {
            PlayerPrefs.SetInt("SelectedCar", currentCar);
            // FindObjectOfType returns null when no such component exists, so the scene needs a
            // GoogleMobileAdsDemoScript for the call below to run.
            GoogleMobileAdsDemoScript google =FindObjectOfType<GoogleMobileAdsDemoScript>();
            google.ShowInterstitial();
            Loading.SetActive(true);



            // Invoke looks the method up by name, so renaming LoadlNext stops the scene load
            // without a compile error.
            Invoke("LoadlNext", 1f);
        }
        else
        {
            BuyButtonClicked();
        }
    }
    void LoadlNext()
    {
        Application.LoadLevel("LevelSelection");
    }

    void HideVideoButtons()
    {
        foreach (GameObject item in Btn)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// When a rewarded ad is ready, this shows only Btn[currentCar - 2], labelled with the count
    /// saved under "Video" + currentCar. Vehicle 1 matches no branch here and BusStatus hides its
    /// buttons instead. When no ad is ready, the buttons keep their previous state and only a log
    /// line is written.
    /// </summary>
    void SelectedVideStatus()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            if (currentCar == 2)
            {
                HideVideoButtons();
                Btn[0].SetActive(true);
                vidText[0].text = PlayerPrefs.GetInt("Video" + (currentCar)) + string.Empty;

            }
            else if (currentCar == 3)
            {
                HideVideoButtons();
                Btn[1].SetActive(true);
                vidText[1].text = PlayerPrefs.GetInt("Video" + (currentCar)) + string.Empty;

            }
            else if (currentCar == 4)
            {
                HideVideoButtons();
                Btn[2].SetActive(true);
                vidText[2].text = PlayerPrefs.GetInt("Video" + (currentCar)) + string.Empty;

            }
            else if (currentCar == 5)
            {
                HideVideoButtons();
                Btn[3].SetActive(true);
                vidText[3].text = PlayerPrefs.GetInt("Video" + (currentCar)) + string.Empty;

            }
            else if (currentCar == 6)
            {
                HideVideoButtons();
                Btn[4].SetActive(true);
                vidText[4].text = PlayerPrefs.GetInt("Video" + (currentCar)) + string.Empty;

            }
            else if (currentCar == 7)
            {
                HideVideoButtons();
                Btn[5].SetActive(true);
                vidText[5].text = PlayerPrefs.GetInt("Video" + (currentCar)) + string.Empty;

            }
        }
        else
            Debug.Log(String.Format("Ads not ready for placement '{0}'", "rewardedVideo"));
    }



    /// <summary>
    /// Plays the "rewardedVideo" placement only if it is ready. The outcome arrives later through
    /// HandleShowResult.
    /// </summary>
    public void ShowRewardedVideoVehicle()
    {
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            Debug.Log(String.Format("Ads not ready for placement '{0}'", "rewardedVideo"));
            return;
        }

        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }




    /// <summary>
    /// Only a finished view counts toward unlocking, and it uses currentCar as it is when the
    /// callback runs. Skipped or failed views only log.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Unlock_On_Videos(currentCar);


                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    /// <summary>
    /// Lowers the saved video count for curr if it is positive, refreshes vidText[curr - 2], and
    /// unlocks once the count reads 0. For example, vehicle 5 is seeded with 4 and needs four
    /// finished views: 4, 3, 2, 1, 0. A count already at 0 unlocks on the next finished view.
    /// </summary>
    void Unlock_On_Videos(int curr)
    {
        print("CURRRRRr" + curr);
        int vid = PlayerPrefs.GetInt("Video"+curr);

        if (vid > 0)
        {
            vid--;
            PlayerPrefs.SetInt("Video" + curr, vid);
            vidText[curr - 2].text = PlayerPrefs.GetInt("Video" + (curr)) + string.Empty;
        }
        if (PlayerPrefs.GetInt("Video" + curr) == 0)
        {
            UnlockSelectedVehicle();

        }
    }
    /// <summary>
    /// Saves status 1 for currentCar and switches to the owned-vehicle buttons, the same end state
    /// as a purchase but with no cash change.
    /// </summary>
    void UnlockSelectedVehicle()
    {
        PlayerPrefs.SetInt("Bus" + currentCar + "Status", 1);
        BusPriceText.text = string.Empty;
        Locked.SetActive(false);
        SelectButton.SetActive(true);
        BuyButton.SetActive(false);
    }
}
