/*
 * Exercises the main vehicle picker and its Dalla and endless variants. Each test steps through
 * vehicles with Right and Left, then checks locks, prices, cash, ownership flags in PlayerPrefs
 * and rewarded-video counters. In the main picker vehicle n is owned when BusnStatus is 1, and in
 * the Dalla picker when BusnStatusDalla is 1. Video counters drop by one per finished ad and
 * unlock the vehicle at 0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class PickerTests : GameTest
{
    /// <summary>
    /// Cash is set after the menu loads and before the picker scene opens, so the picker starts
    /// from the given amount.
    /// </summary>
    static BusSelectionScript OpenPicker(int cash = 0)
    {
        Load("MainMenu");
        PlayerPrefs.SetInt("Cash", cash);
        Load("VehicleSelection");
        return Find<BusSelectionScript>();
    }

    [Fact]
    public void BrowsingShowsEachVehicleOwnedOrLockedWithItsPriceAndHidesArrowsAtTheEnds()
    {
        BusSelectionScript picker = OpenPicker();
        Assert.False(picker.left.activeSelf);
        Assert.True(picker.right.activeSelf);

        // Vehicle numbers start at 1, but prices and buy buttons start at vehicle 2: for car 2 the
        // shown model is Cars[1] and the price is busPrices[0].
        for (int car = 2; car <= 7; car++)
        {
            picker.RightClicked();
            Assert.True(picker.Cars[car - 1].activeSelf);
            Assert.Single(picker.Cars, c => c.activeSelf);
            Assert.True(picker.Locked.activeSelf);
            Assert.False(picker.SelectButton.activeSelf);
            Assert.Equal(picker.busPrices[car - 2] + "$", picker.BusPriceText.text);
            Assert.Single(picker.Btn, b => b.activeSelf && b == picker.Btn[car - 2]);
        }
        // The arrows are checked after a frame runs, not right after the click; at vehicle 7 only
        // the left arrow shows.
        Host.Frame();
        Assert.False(picker.right.activeSelf);
        Assert.True(picker.left.activeSelf);

        // Going left from vehicle 7 shows vehicle 6, which is Cars[5] with price busPrices[4].
        picker.LeftClicked();
        Assert.True(picker.Cars[5].activeSelf);
        Assert.Equal(picker.busPrices[4] + "$", picker.BusPriceText.text);
    }

    [Fact]
    public void BuyingWithEnoughCashAsksThenTakesThePriceAndOwnsTheVehicle()
    {
        // Vehicle 2 costs 500: 600 cash leaves 100, which the cash text shows. No keeps the cash
        // untouched.
        BusSelectionScript picker = OpenPicker(600);
        picker.RightClicked();
        picker.BuyButtonClicked();
        Assert.True(picker.BuyDialog.activeSelf);

        picker.NoButtonClickedBuyDialog();
        Assert.False(picker.BuyDialog.activeSelf);
        Assert.Equal(600, PlayerPrefs.GetInt("Cash"));

        picker.BuyButtonClicked();
        picker.YesButtonClickedBuyDialog();
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("100", picker.cashText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Bus2Status"));
        Assert.False(picker.Locked.activeSelf);
        Assert.True(picker.SelectButton.activeSelf);
    }

    [Fact]
    public void TooLittleCashSaysSoAndSelectingALockedVehicleTriesToBuyIt()
    {
        // 499 is one short of 500, so Select on the locked vehicle opens the not-enough-cash
        // dialog instead of the buy dialog and keeps SelectedCar at 1.
        BusSelectionScript picker = OpenPicker(499);
        picker.RightClicked();
        picker.SelectButtonClicked();

        Assert.True(picker.NotEnoughCashDialog.activeSelf);
        Assert.False(picker.BuyDialog.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
        picker.OkButtonNotEnoughCash();
        Assert.False(picker.NotEnoughCashDialog.activeSelf);
        Assert.True(picker.Locked.activeSelf);
        Assert.Equal(499, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bus2Status"));
    }

    [Fact]
    public void SelectingAnOwnedVehicleSavesItShowsAnAdAndOpensLevelSelection()
    {
        PlayerPrefs.SetInt("Bus3Status", 1);
        BusSelectionScript picker = OpenPicker();
        picker.RightClicked();
        picker.RightClicked();
        picker.SelectButtonClicked();

        Assert.Equal(3, PlayerPrefs.GetInt("SelectedCar"));
        Assert.Equal(1, GoogleMobileAdsDemoScript.Shown);
        Assert.True(picker.Loading.activeSelf);
        // The level selection scene loads about a second after Select, behind the loading panel.
        Host.Run(1.1f);
        Assert.Equal("LevelSelection", Application.loadedLevelName);

        // Reopening the picker resets SelectedCar to 1, and Back returns to the menu after a
        // frame.
        picker = OpenPicker();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
        picker.BackButtonClicked();
        Host.Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void FinishedRewardedVideosCountDownAndUnlockAtZero()
    {
        BusSelectionScript picker = OpenPicker();
        // Starting counts for vehicles 2 to 7 are 2, 2, 3, 4, 3 and 2 finished videos.
        Assert.Equal(new[] { 2, 2, 3, 4, 3, 2 }, new[] { 2, 3, 4, 5, 6, 7 }.Select(n => PlayerPrefs.GetInt("Video" + n)));

        picker.RightClicked();
        picker.ShowRewardedVideoVehicle();
        Assert.Equal("1", picker.vidText[0].text);
        Assert.True(picker.Locked.activeSelf);
        // For vehicle 2 the count goes from 2 to 1, shown as text, then from 1 to 0, which saves
        // ownership; reopening the picker keeps 0 instead of restoring 2.
        picker.ShowRewardedVideoVehicle();

        Assert.Equal(0, PlayerPrefs.GetInt("Video2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bus2Status"));
        Assert.False(picker.Locked.activeSelf);
        Assert.True(picker.SelectButton.activeSelf);
        OpenPicker();
        Assert.Equal(0, PlayerPrefs.GetInt("Video2"));
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void SkippedOrFailedRewardedVideosChangeNothing(ShowResult result)
    {
        BusSelectionScript picker = OpenPicker();
        picker.RightClicked();
        // With the fake ad set to this result, two shows leave the count at 2 and the vehicle
        // locked.
        Advertisement.NextResult = result;
        picker.ShowRewardedVideoVehicle();
        picker.ShowRewardedVideoVehicle();

        Assert.Equal(2, PlayerPrefs.GetInt("Video2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bus2Status"));
        Assert.True(picker.Locked.activeSelf);
    }

    [Fact]
    public void PromoShowsOnEveryOtherVisitUntilDismissedAndPurchaseDialogOpensAndCloses()
    {
        bool[] shown = new bool[3];
        // The promo alternates the other way from the rate dialog: shown on visits 1 and 3, hidden
        // on visit 2.
        for (int visit = 0; visit < 3; visit++) shown[visit] = OpenPicker().Bmxdial.activeSelf;
        Assert.Equal(new[] { true, false, true }, shown);

        BusSelectionScript picker = Find<BusSelectionScript>();
        picker.UnlockBTN_Fun();
        Assert.False(picker.Bmxdial.activeSelf);
        // After the promo is dismissed, two visits cover both phases and it stays hidden.
        OpenPicker();
        Assert.False(OpenPicker().Bmxdial.activeSelf);

        picker = Find<BusSelectionScript>();
        picker.showPurchseDialouge();
        Assert.True(picker.PurchaseDialouge.activeSelf);
        picker.HidePurchseDialouge();
        Assert.False(picker.PurchaseDialouge.activeSelf);
    }

    [Fact]
    public void DallaPickerUsesItsOwnKeysBuysUnlocksByVideoAndLoadsDallaMode()
    {
        Load("MainMenu");
        Load("LevelSelection");
        PlayerPrefs.SetInt("Cash", 1000);
        Load("VehicleSelectionDalla");
        BusSelectionScript1 picker = Find<BusSelectionScript1>();
        // The Dalla picker uses Vide keys, starting at 2, 2 and 3 for vehicles 2 to 4; vehicle 2
        // costs 800, which leaves 200 of 1000.
        Assert.Equal(new[] { 2, 2, 3 }, new[] { 2, 3, 4 }.Select(n => PlayerPrefs.GetInt("Vide" + n)));

        picker.RightClicked();
        Assert.Equal("800$", picker.BusPriceText.text);
        picker.BuyButtonClicked();
        picker.YesButtonClickedBuyDialog();
        Assert.Equal(1, PlayerPrefs.GetInt("Bus2StatusDalla"));
        Assert.Equal(200, PlayerPrefs.GetInt("Cash"));

        picker.RightClicked();
        picker.ShowRewardedVideoVehicle();
        picker.ShowRewardedVideoVehicle();
        Assert.Equal(0, PlayerPrefs.GetInt("Vide3"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bus3StatusDalla"));

        // Selecting the video-unlocked vehicle 3 loads DallaMode within two frames and hands
        // Vehicle3 to VehicleManager.
        picker.SelectButtonClicked();
        Host.Frame();
        Host.Frame();
        Assert.Equal("DallaMode", Application.loadedLevelName);
        Assert.Equal("Vehicle3", VehicleManager.SelectedCar.name);
    }

    [Fact]
    public void EndlessPickerOwnsEveryVehicleSelectLoadsEndlessModeAndBackLevelSelection()
    {
        Load("MainMenu");
        Load("LevelSelection");
        // Endless mode saves ModeSelection 1 and opens its own picker, where all vehicles are
        // unlocked. Selecting the last vehicle loads EndlessMode with Vehicle7, and Back goes to
        // LevelSelection.
        Find<LevelSelectionScript>().EndlessMode();
        Host.Frame();
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("ModeSelection"));
        BusSelectionScript2 picker = Find<BusSelectionScript2>();
        Assert.Equal("VehicleSelectionEndless", Application.loadedLevelName);

        for (int car = 2; car <= 7; car++)
        {
            picker.RightClicked();
            Assert.False(picker.Locked.activeSelf);
            Assert.True(picker.SelectButton.activeSelf);
        }
        picker.SelectButtonClicked();
        Host.Frame();
        Host.Frame();
        Assert.Equal("EndlessMode", Application.loadedLevelName);
        Assert.Equal("Vehicle7", VehicleManager.SelectedCar.name);

        Load("VehicleSelectionEndless");
        Find<BusSelectionScript2>().BackButtonClicked();
        Host.Frame();
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void ShowroomVehicleAndWheelsTurnEachFrame()
    {
        BusSelectionScript picker = OpenPicker();
        Transform car = picker.Cars[0].transform;
        Transform wheels = car.GetChild(0);
        float carYaw = car.localEulerAngles.y, wheelYaw = wheels.localEulerAngles.y;
        // In one second the showroom car turns 4 degrees and its first child, the wheels, turns
        // 10, compared to two decimals.
        Host.Run(1f);

        Assert.Equal(carYaw + 4f, car.localEulerAngles.y, 2);
        Assert.Equal(wheelYaw + 10f, wheels.localEulerAngles.y, 2);
    }
}
