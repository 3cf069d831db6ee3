/*
 * Vehicle picker for the endless mode, with ownership saved under "Bus" + number + "StatusEndless"
 * and no rewarded-video path. Awake runs Cheat on every visit, marking keys 1 through Cars.Length
 * as owned, so BusStatus normally takes the owned branch. The buy methods and dialogs still work
 * from "Cash" and busPrices for any vehicle whose status reads 0. Arrows swap the visible Cars
 * entry and step the 1-based currentCar, wrapping at 7. Selecting a usable vehicle saves
 * "SelectedCar" and loads "EndlessMode".
 */
using UnityEngine;
using UnityEngine.UI;

public class BusSelectionScript2 : MonoBehaviour
{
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


    public Image speedBar;
    public Image HandlingBar;
    public Image EnginegBar;


    /// <summary>
    /// 1-based vehicle number, with Cars[currentCar - 1] as the visible model.
    /// </summary>
    int currentCar;

    /// <summary>
    /// Vehicle n costs busPrices[n - 2].
    /// </summary>
    public int[] busPrices;


    public GameObject[] Cars;



    void Awake()
    {
        // Resets the saved choice to vehicle 1 on each visit.
        PlayerPrefs.SetInt("SelectedCar", 1);
       
        // Runs before any status is read, so every vehicle up to Cars.Length counts as owned
        // whenever this screen opens.
        Cheat();
        currentCar = 1;
      
        // Resets time scale so the scene runs at normal speed.
        Time.timeScale = 1;
        HideAllVehicles();
        Cars[0].SetActive(true);
        cashText.text = " " + PlayerPrefs.GetInt("Cash");
        PlayerPrefs.SetInt("Bus" + 0 + "StatusEndless", 1);
        // Key 0 was just set to 1, so the lock overlay and price are always cleared for vehicle 1.
        for (int i = 0; i < Cars.Length; i++)
        {
            if (PlayerPrefs.GetInt("Bus" + i + "StatusEndless") == 1)
            {
                Locked.SetActive(false);
                BusPriceText.text = string.Empty;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The right arrow hides at currentCar equal to Cars.Length, and the left arrow hides at 1.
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
    /// Marks all vehicles owned and shows the current one unlocked, leaving Cash unchanged.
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
            PlayerPrefs.SetInt("Bus" + i + "StatusEndless", 1);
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
    /// Shows Cars[currentCar - 2] before decrementing. For example, from 3 it shows Cars[1] and
    /// currentCar becomes 2, while 1 wraps to 7 with no model change.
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
    /// Shows Cars[currentCar] and then increments, wrapping 7 to 1. For example, from 2 it shows
    /// Cars[2] and currentCar becomes 3.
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
    /// Reads only the saved status, as this screen has no video buttons. Status 0 shows the lock,
    /// Buy, the unlock button and the price, status 1 shows Select, and vehicle 1 is always shown
    /// as owned.
    /// </summary>
    public void BusStatus(int busNumber)
    {
        if (busNumber != 1)
        {
            int BusStatus = PlayerPrefs.GetInt("Bus" + busNumber + "StatusEndless");
            if (BusStatus == 0)
            {
                Locked.SetActive(true);
                BuyButton.SetActive(true);
                UnlockBtn.SetActive(true);
                SelectButton.SetActive(false);
                // For example, vehicle 3 with busPrices {100, 200} shows "200$".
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
            BuyButton.SetActive(false);
        }

    }

    /// <summary>
    /// Enough Cash for busPrices[currentCar - 2] opens the confirm dialog, otherwise the
    /// not-enough-cash dialog opens.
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
    /// Dismissing either dialog without buying restores the locked look.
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
    /// Saves the "StatusEndless" key and subtracts the price from the shared Cash. For example, 500
    /// minus 300 leaves 200.
    /// </summary>
    public void YesButtonClickedBuyDialog()
    {
        BuyDialog.SetActive(false);
        PlayerPrefs.SetInt("Bus" + currentCar + "StatusEndless", 1);
        int Totalcash = PlayerPrefs.GetInt("Cash");
        Totalcash -= busPrices[currentCar - 2];
        PlayerPrefs.SetInt("Cash", Totalcash);
        cashText.text = Totalcash + string.Empty;
        BusPriceText.text = string.Empty;
        Locked.SetActive(false);
        SelectButton.SetActive(true);
    }

 
    /// <summary>
    /// A vehicle with status 1, or vehicle 1, is saved as "SelectedCar" and the endless scene is
    /// requested. Any other vehicle falls through to the buy flow.
    /// </summary>
    public void SelectButtonClicked()
    {
        int busStatus = PlayerPrefs.GetInt("Bus" + currentCar + "StatusEndless");
        if (busStatus == 1||currentCar == 1)
        {
            PlayerPrefs.SetInt("SelectedCar", currentCar);
           
            Application.LoadLevel("EndlessMode");

            Loading.SetActive(true);

        }
        else
        {
            BuyButtonClicked();
        }
    }

 
}
