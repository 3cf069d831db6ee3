/*
 * Plays one scripted session with no engine running. Scenes.Register gives Host a builder for
 * every scene, and each step then presses a script's button handler or sends a trigger. Frames are
 * then played through Host so that scene loads, Starts and timed calls happen. Scripts are looked
 * up again after each scene change, and every Say line reads state straight from fields,
 * PlayerPrefs and UI text.
 */
using System;
using UnityEngine;

/// <summary>
/// Starts the game from MainMenu and plays a first session as a player would, printing one line a
/// step with what the player sees. Every value printed is read from the game's scripts.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("MainMenu");
        // Host carries out a requested scene load at the end of a Frame and wakes the new objects
        // then; their Start runs only in the following frame, hence two frames before the menu is
        // read.
        Host.Frame();
        Host.Frame();
        MainMenuScript menu = Find<MainMenuScript>();
        Say("privacy dialog shown: " + menu.PrivacyDial.activeSelf + ", Music " + PlayerPrefs.GetInt("Music") + ", Sound " + PlayerPrefs.GetInt("Sound"));

        menu.PlayClicked();
        Say("Play: loading shown: " + menu.Loading.activeSelf);
        // Run(1.1f) plays ceil(1.1 / 0.02) = 55 frames of 0.02 s each; the single Frame after it
        // lets a scene loaded during the last of them run its Start.
        Host.Run(1.1f);
        Host.Frame();
        BusSelectionScript picker = Find<BusSelectionScript>();
        Say("showing vehicle 1: " + picker.Cars[0].activeSelf + ", select shown: " + picker.SelectButton.activeSelf);

        picker.RightClicked();
        Say("right: vehicle 2 shown: " + picker.Cars[1].activeSelf + ", locked: " + picker.Locked.activeSelf + ", price " + picker.BusPriceText.text + ", videos needed " + picker.vidText[0].text);
        picker.ShowRewardedVideoVehicle();
        Say("rewarded video finished: videos needed " + picker.vidText[0].text + ", locked: " + picker.Locked.activeSelf);
        picker.ShowRewardedVideoVehicle();
        Say("rewarded video finished: videos needed " + picker.vidText[0].text + ", locked: " + picker.Locked.activeSelf + ", select shown: " + picker.SelectButton.activeSelf);

        picker.SelectButtonClicked();
        Host.Run(1.1f);
        Host.Frame();
        LevelSelectionScript levels = Find<LevelSelectionScript>();
        int open = 0;
        // Counts the level slots whose Button is enabled; Scenes builds exactly 20 of them, Level1
        // to Level20, as the children of Locks in that order.
        for (int i = 0; i < 20; i++)
            if (levels.LocksParent.transform.GetChild(i).GetComponent<UnityEngine.UI.Button>().enabled) open++;
        Say("selected vehicle " + PlayerPrefs.GetInt("SelectedCar") + ": level 1 open: " + levels.LocksParent.transform.GetChild(0).GetComponent<UnityEngine.UI.Button>().enabled + ", levels open " + open + " of 20");

        levels.SelectLevel(0);
        Host.Run(1.1f);
        Host.Frame();
        GamePlayScript game = Find<GamePlayScript>();
        LevelsHandlerScript handler = Find<LevelsHandlerScript>();
        Say("vehicle " + VehicleManager.SelectedCar.name + " on spawn point " + SpawnOf(handler) + ", label " + game.levelText.text + ", tutorial shown: " + game.TutorialPanel.activeSelf);

        Find<ObjectiveScript>().OKClicked();
        Host.Run(2f);
        Say("OK on the objective: controls shown: " + game.Controls.activeSelf + ", clock " + game.TimeText.text);

        // The handler's first child is the Level1 layout; its children are Point1, Point2, then
        // Finish, whose second child is FinishLine.
        Transform layout = handler.transform.GetChild(0);
        // Host delivers a trigger only when both objects are active and the target has an enabled
        // collider, so the Point2 trigger below reaches the car only if passing Point1 made Point2
        // visible.
        Host.TriggerEnter(VehicleManager.SelectedCar, layout.GetChild(0).gameObject);
        Host.Frame();
        Say("checkpoint passed: it is hidden: " + !layout.GetChild(0).gameObject.activeSelf + ", next point shown: " + layout.GetChild(1).gameObject.activeSelf);
        Host.TriggerEnter(VehicleManager.SelectedCar, layout.GetChild(1).gameObject);
        Host.Frame();

        // Child 2 of the layout is Finish, and its child 1 is FinishLine; child 0 is the
        // Celebration object.
        Host.TriggerEnter(VehicleManager.SelectedCar, layout.GetChild(2).GetChild(1).gameObject);
        Host.Frame();
        Say("finish reached: controls shown: " + game.Controls.activeSelf);
        // Seven seconds is 350 frames.
        Host.Run(7f);
        Say("level complete: dialog shown: " + game.CompleteDialog.activeSelf + ", cash " + game.CashText.text + ", levels unlocked " + PlayerPrefs.GetInt("T_LevelsStunt"));

        Find<GameCompleteScript>().NextClicked();
        Host.Frame();
        Host.Frame();
        // Next loads a new scene, which destroys the old GamePlayScript, so it is looked up again.
        game = Find<GamePlayScript>();
        Say("Next: " + Application.loadedLevelName + " plays " + game.levelText.text + " on spawn point " + SpawnOf(Find<LevelsHandlerScript>()));

        game.pausebuttonclicked();
        Find<PauseScript>().GoToHome();
        Host.Frame();
        Host.Frame();
        Say("Home: " + Application.loadedLevelName + " shown, privacy dialog shown: " + Find<MainMenuScript>().PrivacyDial.activeSelf);
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>The number of the spawn point the chosen vehicle stands on, or 0.</summary>
    static int SpawnOf(LevelsHandlerScript handler)
    {
        // Spawns sit at (0, 0.5, 100 × n), so an exact position match identifies one: a car
        // standing at z = 200 gives 2.
        Transform spawns = handler.CarsPositions.transform;
        for (int i = 0; i < spawns.childCount; i++)
            if (spawns.GetChild(i).position.Equals(VehicleManager.SelectedCar.transform.position)) return i + 1;
        return 0;
    }

    static void Say(string line)
    {
        // Prefixes each line with the scene that is loaded at that moment.
        Console.WriteLine(Application.loadedLevelName + ": " + line);
    }
}
