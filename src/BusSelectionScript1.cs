/*
 * Runs the same vehicle-picker flow as the main selection screen for another mode, with separate
 * save keys. Ownership is stored under "Bus" + number + "StatusDalla", and rewarded-video counts
 * are stored under "Vide" + number for vehicles 2 to 4. The arrow handlers swap the visible Cars
 * entry and step the 1-based currentCar, then BusStatus refreshes the lock, price, buy/select and
 * video buttons. Locked vehicles are bought from the shared "Cash" at busPrices[n - 2] or unlocked
 * by finished rewarded ads. Selecting a usable vehicle saves "SelectedCar" and loads "DallaMode"
 * right away.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class BusSelectionScript1 : MonoBehaviour
{
    /// <summary>
    /// Indexed by vehicle number minus 2, and only indexes 0 to 2 are written here.
    /// </summary>
    public Text[] vidText;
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

    /// <summary>
    /// 1-based vehicle number, where Cars[currentCar - 1] is the model on screen and vehicle 1 is
    /// always owned.
    /// </summary>
    int currentCar;

    /// <summary>
    /// Vehicle n costs busPrices[n - 2], and vehicle 1 has no entry.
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
        // Resets the saved choice to vehicle 1 on each visit.
        PlayerPrefs.SetInt("SelectedCar", 1);
        // "First1" is its own first-run flag, so this mode's video counts are seeded once on its
        // first visit, apart from the other screen's.
        if (PlayerPrefs.GetInt("First1") == 0)
        {
            Debug.Log("FIRSTPASSSS");

            PlayerPrefs.SetInt("Vide2", 2);
            PlayerPrefs.SetInt("Vide3", 2);
            PlayerPrefs.SetInt("Vide4", 3);

            PlayerPrefs.SetInt("First1", 1);

        }
        currentCar = 1;
        // Restores normal time in case the incoming scene state left it scaled.
        Time.timeScale = 1;
        HideAllVehicles();
        Cars[0].SetActive(true);
        cashText.text = " " + PlayerPrefs.GetInt("Cash");
        PlayerPrefs.SetInt("Bus" + 0 + "StatusDalla", 1);
        // Key 0 was just set, so this always clears the lock overlay and price for the starting
        // vehicle 1.
        for (int i = 0; i < Cars.Length; i++)
        {
            if (PlayerPrefs.GetInt("Bus" + i + "StatusDalla") == 1)
            {
                Locked.SetActive(false);
                BusPriceText.text = string.Empty;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The right arrow hides when currentCar equals Cars.Length, and the left arrow hides on
        // vehicle 1.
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
    /// Only hides the button; nothing is saved.
    /// </summary>
    public void UnlockBTN_Fun()
    {
        UnlockBtn.SetActive(false);
    }

    /// <summary>
    /// Marks every vehicle owned through Cheat and shows the current one unlocked, with no Cash
    /// change.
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
    /// Writes status 1 for keys 1 through Cars.Length, the 1-based numbers BusStatus reads.
    /// </summary>
    private void Cheat()
    {
        for (int i = 1; i <= Cars.Length; i++)
        {
            PlayerPrefs.SetInt("Bus" + i + "StatusDalla", 1);
        }
       
    }
    /// <summary>
    /// Returns to level selection.
    /// </summary>
    public void BackButtonClicked()
    {
        Application.LoadLevel("LevelSelection");
    }
    void HideAllVehicles()
    {
        for (int i = 0; i < Cars.Length; i++)
        {
            Cars[i].SetActive(false);
        }
    }
    /// <summary>
    /// Model branches exist for vehicles 2 to 4: from n it shows Cars[n - 2]. For example, from 4
    /// it shows Cars[2], and currentCar becomes 3.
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


        // The step comes after the swap so the branches read the old number.
        if (currentCar == 1)
        {
            currentCar = 7;
        }
        else
        {
            currentCar--;
        }
        BusStatus(currentCar);
    }
    /// <summary>
    /// From vehicles 1 to 3 this shows the next model, Cars[currentCar], and the counter wraps from
    /// 4 to 1. For example, from 3 it shows Cars[3] and currentCar becomes 4.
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






        if (currentCar == 4)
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
    /// Status 0 shows the lock, Buy and price busPrices[busNumber - 2] + "$", while status 1 shows
    /// Select. Vehicle 1 is always shown as owned and hides the video buttons. Unlike the main
    /// screen, the unlock button is not toggled here.
    /// </summary>
    public void BusStatus(int busNumber)
    {
        // This reads the field currentCar, so it must already hold busNumber, as both arrow
        // handlers ensure.
        SelectedVideStatus();
        if (busNumber != 1)
        {
            int BusStatus = PlayerPrefs.GetInt("Bus" + busNumber + "StatusDalla");
            if (BusStatus == 0)
            {
                Locked.SetActive(true);
                BuyButton.SetActive(true);
                SelectButton.SetActive(false);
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
            HideVideoButtons();

        }

    }

    /// <summary>
    /// Enough saved Cash for the current price opens the confirm dialog, otherwise the
    /// not-enough-cash dialog opens. Requires currentCar of 2 or more.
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
    /// Closing either dialog without buying restores the locked look.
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
    /// Saves ownership under the "StatusDalla" key and deducts the price from the shared Cash. For
    /// example, 500 minus 300 leaves 200. The balance was checked in BuyButtonClicked before this
    /// dialog opened.
    /// </summary>
    public void YesButtonClickedBuyDialog()
    {
        BuyDialog.SetActive(false);
        PlayerPrefs.SetInt("Bus" + currentCar + "StatusDalla", 1);
        int Totalcash = PlayerPrefs.GetInt("Cash");
        Totalcash -= busPrices[currentCar - 2];
        PlayerPrefs.SetInt("Cash", Totalcash);
        cashText.text = Totalcash + string.Empty;
        BusPriceText.text = string.Empty;
        Locked.SetActive(false);
        SelectButton.SetActive(true);
    }

 
    /// <summary>
    /// No interstitial is shown here. The scene load is requested first, and the loading panel is
    /// activated afterward in the same frame.
    /// </summary>
    public void SelectButtonClicked()
    {
        int busStatus = PlayerPrefs.GetInt("Bus" + currentCar + "StatusDalla");
        if (busStatus == 1||currentCar == 1)
        {
            PlayerPrefs.SetInt("SelectedCar", currentCar);
           
            Application.LoadLevel("DallaMode");

            Loading.SetActive(true);

        }
        else
        {
            BuyButtonClicked();
        }
    }


    void HideVideoButtons()
    {
        foreach (GameObject item in Btn)
        {
            item.SetActive(false);
        }
    }



    /// <summary>
    /// When a rewarded ad is ready, shows only Btn[currentCar - 2] with its count from "Vide" +
    /// currentCar, for vehicles 2 to 4. Otherwise the buttons keep their state and a line is
    /// logged.
    /// </summary>
    void SelectedVideStatus()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            if (currentCar == 2)
            {
                HideVideoButtons();
                Btn[0].SetActive(true);
                vidText[0].text = PlayerPrefs.GetInt("Vide" + (currentCar)) + string.Empty;

            }
            else if (currentCar == 3)
            {
                HideVideoButtons();
                Btn[1].SetActive(true);
                vidText[1].text = PlayerPrefs.GetInt("Vide" + (currentCar)) + string.Empty;

            }
            else if (currentCar == 4)
            {
                HideVideoButtons();
                Btn[2].SetActive(true);
                vidText[2].text = PlayerPrefs.GetInt("Vide" + (currentCar)) + string.Empty;

            }
        }
        else
            Debug.Log(String.Format("Ads not ready for placement '{0}'", "rewardedVideo"));
    }

    /// <summary>
    /// Plays the "rewardedVideo" placement if ready, and HandleShowResult receives the outcome.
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
    /// A finished view counts toward the vehicle on screen at callback time. Skipped or failed
    /// views only log.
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
    /// Lowers the "Vide" count for curr if positive and unlocks once it reads 0. For example,
    /// vehicle 4 is seeded with 3 and needs three finished ads. An unseeded or zero count unlocks
    /// on the next finished ad.
    /// </summary>
    void Unlock_On_Videos(int curr)
    {
        int vid = PlayerPrefs.GetInt("Vide" + curr);

        if (vid > 0)
        {
            vid--;
            PlayerPrefs.SetInt("Vide" + curr, vid);
            vidText[curr - 2].text = PlayerPrefs.GetInt("Vide" + (curr)) + string.Empty;
        }
        if (PlayerPrefs.GetInt("Vide" + curr) == 0)
        {
            UnlockSelectedVehicle();

        }
    }
    /// <summary>
    /// Saves status 1 under the "StatusDalla" key for currentCar and shows the owned-vehicle
    /// buttons.
    /// </summary>
    void UnlockSelectedVehicle()
    {
        PlayerPrefs.SetInt("Bus" + currentCar + "StatusDalla", 1);
        BusPriceText.text = string.Empty;
        Locked.SetActive(false);
        SelectButton.SetActive(true);
        BuyButton.SetActive(false);
    }
}
