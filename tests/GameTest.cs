using UnityEngine;

// The engine's state is static, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh install, with the example's scenes registered as the engine's.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Scenes.Register();
    }

    /// <summary>Loads a scene as the game does and plays a frame, so that every Start has run.</summary>
    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Host.Frame();
        Host.Frame();
    }

    protected static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    /// <summary>Opens the game, saves the vehicle as a picker does and picks the level.</summary>
    protected static GamePlayScript StartLevel(int level, int car = 1)
    {
        Load("MainMenu");
        Load("LevelSelection");
        PlayerPrefs.SetInt("SelectedCar", car);
        Find<LevelSelectionScript>().SelectLevel(level - 1);
        Host.Run(1.1f);
        return Find<GamePlayScript>();
    }

    /// <summary>Starts level 1 of the scene and clicks OK on the objective.</summary>
    protected static GamePlayScript Ride(string scene = "Level1")
    {
        if (scene == "Level1") StartLevel(1);
        else
        {
            Load("MainMenu");
            Load("LevelSelection");
            Load(scene);
        }
        Find<ObjectiveScript>().OKClicked();
        return Find<GamePlayScript>();
    }

    protected static GameObject Car { get { return VehicleManager.SelectedCar; } }

    /// <summary>Child of the chosen level's layout: 0, 1 points, 2 finish, 3 hurdle.</summary>
    protected static GameObject LayoutPart(int index)
    {
        return Find<LevelsHandlerScript>().transform.GetChild(PlayerPrefs.GetInt("C_LevelStunt") - 1).GetChild(index).gameObject;
    }
}
