/*
 * Checks the level selection scene against the saved unlock count and the current level, and
 * checks the unlock prompt and purchase, the preview browser and the buttons that leave the scene.
 * Each test opens the scene with Load and then works through the LevelSelectionScript found there.
 * PlayerPrefs live in memory and are reset for each test, so a key set before Open acts as a saved
 * value.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : GameTest
{
    static LevelSelectionScript Open()
    {
        Load("LevelSelection");
        return Find<LevelSelectionScript>();
    }

    /// <summary>
    /// Reads all 20 slots. A slot counts as open when its Button is enabled, and its first child's
    /// lock image must then be fully transparent (alpha 0); a locked slot must show alpha 1.
    /// </summary>
    static bool[] OpenSlots(LevelSelectionScript levels)
    {
        bool[] open = new bool[20];
        for (int i = 0; i < 20; i++)
        {
            Transform slot = levels.LocksParent.transform.GetChild(i);
            open[i] = slot.GetComponent<Button>().enabled;
            Assert.Equal(open[i] ? 0f : 1f, slot.GetChild(0).GetComponent<Image>().color.a);
        }
        return open;
    }

    [Fact]
    public void SlotsPastTheUnlockedLevelsAreLockedAndTheCurrentLevelIsTheHighest()
    {
        PlayerPrefs.SetInt("T_LevelsStunt", 3);
        LevelSelectionScript levels = Open();

        bool[] open = OpenSlots(levels);
        // With T_LevelsStunt at 3, exactly slots 0 to 2 are open, and the current level becomes 3.
        Assert.Equal(3, System.Array.FindAll(open, o => o).Length);
        Assert.True(open[0] && open[2] && !open[3]);
        Assert.Equal(3, PlayerPrefs.GetInt("C_LevelStunt"));

        // A count of 21, as saved after level 20 is beaten, must open all 20 slots without running
        // past the last one.
        PlayerPrefs.SetInt("T_LevelsStunt", 21);
        Assert.All(OpenSlots(Open()), Assert.True);
    }

    [Fact]
    public void FirstVisitShowsTheUnlockPromptAndTheUnlockButtonStaysUntilLevelsAreBought()
    {
        LevelSelectionScript levels = Open();
        Assert.True(levels.Unlockdial.activeSelf);
        Assert.True(levels.UnlockButton.activeSelf);

        // The prompt shows only on the first visit; the unlock button stays until UnlockAllLevels
        // is called.
        levels = Open();
        Assert.False(levels.Unlockdial.activeSelf);
        Assert.True(levels.UnlockButton.activeSelf);

        levels.UnlockAllLevels();
        levels.HideUnlockButtoon();
        Assert.All(OpenSlots(levels), Assert.True);
        Assert.False(Open().UnlockButton.activeSelf);
        Assert.Equal(20, PlayerPrefs.GetInt("T_LevelsStunt"));
    }

    [Fact]
    public void PreviewsBrowseWithArrowsHiddenAtTheEndsAndWrapBackToTwenty()
    {
        LevelSelectionScript levels = Open();
        Assert.False(levels.Left.activeSelf);
        Assert.True(levels.Right.activeSelf);

        levels.NextLevel();
        Host.Frame();
        Assert.Equal("2", levels.LevelNo.text);
        Assert.True(levels.lvs[1].activeSelf);
        Assert.True(levels.Left.activeSelf);

        // Two steps back from level 2 wrap past level 1 to 20. There the right arrow hides and
        // only the last preview stays active.
        levels.PreviousLevel();
        levels.PreviousLevel();
        Host.Frame();
        Assert.Equal("20", levels.LevelNo.text);
        Assert.True(levels.lvs[19].activeSelf);
        Assert.Single(levels.lvs, l => l.activeSelf);
        Assert.False(levels.Right.activeSelf);
    }

    [Fact]
    public void PickingASlotStoresItsLevelShowsAnAdAndLoadsLevel1()
    {
        PlayerPrefs.SetInt("T_LevelsStunt", 5);
        LevelSelectionScript levels = Open();
        // Slot index 4 is stored as level 5. Every level is played in the one scene named Level1,
        // which takes its number from C_LevelStunt, after a delay that Host.Run(1.1f) covers.
        levels.SelectLevel(4);

        Assert.Equal(5, PlayerPrefs.GetInt("C_LevelStunt"));
        Assert.True(levels.Loading.activeSelf);
        Assert.Equal(1, GoogleMobileAdsDemoScript.Shown);
        Host.Run(1.1f);
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal("Level5", Find<GamePlayScript>().levelText.text);
    }

    [Fact]
    public void StuntModeStoresItsModeAndBackOpensTheVehiclePicker()
    {
        LevelSelectionScript levels = Open();
        levels.LevelsPanel.SetActive(false);
        levels.StuntModeSelect();
        Assert.Equal(0, PlayerPrefs.GetInt("ModeSelection"));
        Assert.True(levels.LevelsPanel.activeSelf);

        levels.BackClicked();
        Host.Frame();
        Assert.Equal("VehicleSelection", Application.loadedLevelName);
    }
}
