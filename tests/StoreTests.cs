/*
 * Checks the Unity IAP purchaser: without payment, purchases only log failures, and with
 * UnityPurchasing.Pays set the two non-consumables unlock all vehicles or all levels. Restore and
 * the test-SKU validator are checked separately.
 */
using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : GameTest
{
    [Fact]
    public void UnpaidPurchasesOfTheFourProductsOnlyLogTheirFailure()
    {
        Load("MainMenu");
        Load("VehicleSelection");
        Purchaser store = Find<Purchaser>();
        store.BuyConsumable();
        store.BuyNonConsumable();
        store.BuyNonConsumable1();
        store.BuySubscription();

        // Each failure log holds the product id between its first two apostrophes, which
        // Split('\'')[1] extracts; the four ids must appear in call order.
        Assert.Equal(new[] { "consumable", Purchaser.kProductIDNonConsumable, Purchaser.kProductIDNonConsumable1, "com.unity3d.subscription.original" },
            Host.Log.FindAll(l => l.StartsWith("OnPurchaseFailed")).ConvertAll(l => l.Split('\'')[1]));
        // A failed purchase leaves vehicle 2 locked and the promo still showing.
        Assert.Equal(0, PlayerPrefs.GetInt("Bus2Status"));
        Assert.True(Find<BusSelectionScript>().Bmxdial.activeSelf);
    }

    [Fact]
    public void PaidUnlockAllVehiclesOwnsEveryVehicleAndHidesThePromo()
    {
        Load("MainMenu");
        Load("VehicleSelection");
        BusSelectionScript picker = Find<BusSelectionScript>();
        picker.RightClicked();
        UnityPurchasing.Pays = true;
        Find<Purchaser>().BuyNonConsumable();

        // Vehicles 1 to 7 are all saved as owned, the current locked vehicle becomes selectable,
        // and Alreadybmx records the unlock.
        for (int car = 1; car <= 7; car++) Assert.Equal(1, PlayerPrefs.GetInt("Bus" + car + "Status"));
        Assert.False(picker.Bmxdial.activeSelf);
        Assert.False(picker.UnlockBtn.activeSelf);
        Assert.False(picker.Locked.activeSelf);
        Assert.True(picker.SelectButton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Alreadybmx"));
    }

    [Fact]
    public void PaidUnlockAllLevelsOpensAllTwentyAndHidesTheUnlockButton()
    {
        Load("LevelSelection");
        LevelSelectionScript levels = Find<LevelSelectionScript>();
        UnityPurchasing.Pays = true;
        Find<Purchaser>().BuyNonConsumable1();

        // T_LevelsStunt is set to 20, and the first 20 level buttons under LocksParent are
        // enabled.
        Assert.Equal(20, PlayerPrefs.GetInt("T_LevelsStunt"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel"));
        Assert.False(levels.UnlockButton.activeSelf);
        Assert.False(levels.Unlockdial.activeSelf);
        for (int i = 0; i < 20; i++) Assert.True(levels.LocksParent.transform.GetChild(i).GetComponent<UnityEngine.UI.Button>().enabled);
    }

    [Fact]
    public void RestoreRunsOnApplePlatformsOnly()
    {
        Load("LevelSelection");
        Find<Purchaser>().RestorePurchases();

        // On Android, restore logs its not-supported message and never starts.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", Host.Log);
        Assert.DoesNotContain("RestorePurchases started ...", Host.Log);
    }

    [Fact]
    public void OnlyTheTestSkuIsAValidPurchase()
    {
        GoogleMobileAdsDemoHandler handler = new GameObject("Handler").AddComponent<GoogleMobileAdsDemoHandler>();

        // Validation is an exact, case-sensitive match: changed case, a trailing space or a real
        // product id all fail.
        Assert.True(handler.IsValidPurchase("android.test.purchased"));
        Assert.False(handler.IsValidPurchase("Android.test.purchased"));
        Assert.False(handler.IsValidPurchase("android.test.purchased "));
        Assert.False(handler.IsValidPurchase(Purchaser.kProductIDNonConsumable));
    }
}
