/*
 * Gives Host one builder per scene name. When a scene loads, its builder creates the scene's
 * objects, attaches the game's scripts and sets the fields those scripts read. Fill then creates a
 * named placeholder for each public GameObject, Text or Image field still left empty, so it has to
 * come after the explicit assignments. Host skips Awake while a builder runs and wakes the whole
 * scene afterwards, so a script like VehicleManager can read arrays assigned after AddComponent.
 */
using System.Reflection;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene the game loads, in place of the engine's scene files: the objects the scripts
/// use, their public fields, and the names and tags they look up. Blank objects stand for art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registration order gives the scene indexes: MainMenu is 0, VehicleSelection 1,
    /// LevelSelection 2, Level1 3, and DallaMode 7. A repeated name drops its earlier entry and
    /// goes to the end, shifting the indexes after it.
    /// </summary>
    public static void Register()
    {
        Host.AddScene("MainMenu", MainMenu);
        Host.AddScene("VehicleSelection", VehicleSelection);
        Host.AddScene("LevelSelection", LevelSelection);
        // Level1 and EndlessMode get the same build; only DallaMode passes true.
        Host.AddScene("Level1", () => Level(false));
        Host.AddScene("VehicleSelectionEndless", VehicleSelectionEndless);
        Host.AddScene("EndlessMode", () => Level(false));
        // Nothing in the game loads this picker by name: the host loads it itself.
        Host.AddScene("VehicleSelectionDalla", VehicleSelectionDalla);
        Host.AddScene("DallaMode", () => Level(true));
    }

    static void MainMenu()
    {
        GameObject sound = Obj("MainmenuSound");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<musicScript>();
        // Only a field named MainmenuButtons starts shown; any other empty GameObject field of the
        // menu script starts hidden.
        Fill(Obj("MainMenu").AddComponent<MainMenuScript>(), "MainmenuButtons");
        Fill(Obj("Settings").AddComponent<MusicSettingsScript>());
    }

    static void VehicleSelection()
    {
        BusSelectionScript picker = Obj("VehicleSelection").AddComponent<BusSelectionScript>();
        // Car1 to Car7, all hidden at first.
        picker.Cars = Showroom(7);
        // Six buttons and texts, numbered 2 to 7, one for each vehicle after the first, matching
        // the six prices below: index 0 belongs to vehicle 2.
        picker.Btn = Many<GameObject>("VideoButton", 2, 6);
        picker.vidText = Many<Text>("VideoText", 2, 6);
        picker.busPrices = new[] { 500, 1000, 1500, 2000, 2500, 3000 };
        // Runs after the arrays are set, so it leaves them alone; a name in the shown list matters
        // only if the script has an empty GameObject field of exactly that name.
        Fill(picker, "SelectButton", "VideoButton");
        Obj("GoogleAds").AddComponent<GoogleMobileAdsDemoScript>();
        Obj("Purchaser").AddComponent<Purchaser>();
    }

    static void VehicleSelectionDalla()
    {
        BusSelectionScript1 picker = Obj("VehicleSelection").AddComponent<BusSelectionScript1>();
        // Four vehicles here, so three buttons, texts and prices for vehicles 2 to 4; DallaMode
        // builds four vehicles to match.
        picker.Cars = Showroom(4);
        picker.Btn = Many<GameObject>("VideoButton", 2, 3);
        picker.vidText = Many<Text>("VideoText", 2, 3);
        picker.busPrices = new[] { 800, 1600, 2400 };
        Fill(picker, "SelectButton", "VideoButton");
    }

    static void VehicleSelectionEndless()
    {
        BusSelectionScript2 picker = Obj("VehicleSelection").AddComponent<BusSelectionScript2>();
        picker.Cars = Showroom(7);
        picker.busPrices = new[] { 500, 1000, 1500, 2000, 2500, 3000 };
        // This picker gets no video buttons or texts from the builder.
        Fill(picker, "SelectButton");
    }

    static void LevelSelection()
    {
        LevelSelectionScript levels = Obj("LevelSelection").AddComponent<LevelSelectionScript>();
        levels.LocksParent = Obj("Locks");
        // Twenty slots, Level1 to Level20, become the children of Locks in order, each with a
        // Button and a Lock image below it.
        for (int i = 1; i <= 20; i++)
        {
            GameObject slot = Obj("Level" + i, levels.LocksParent);
            slot.AddComponent<Button>();
            Obj("Lock", slot).AddComponent<Image>();
        }
        // Preview1 to Preview20, all hidden.
        levels.lvs = Many<GameObject>("Preview", 1, 20);
        Fill(levels, "LevelsPanel", "Right", "Left");
        Obj("GoogleAds").AddComponent<GoogleMobileAdsDemoScript>();
        Obj("Purchaser").AddComponent<Purchaser>();
    }

    /// <summary>
    /// Level1, EndlessMode and DallaMode. Each of the 20 layouts holds two checkpoints, then the
    /// finish (its first child lights up when the finish line is crossed), then a hurdle.
    /// </summary>
    static void Level(bool dalla)
    {
        LevelsHandlerScript handler = Obj("Levels").AddComponent<LevelsHandlerScript>();
        handler.CarsPositions = Obj("CarsPositions");
        handler.CarsTrans = Obj("CarsTrans");
        // All 20 layouts are children of the handler, so child n-1 of its transform is layout n;
        // CarsPositions and CarsTrans are root objects and are not among them.
        for (int i = 1; i <= 20; i++)
        {
            GameObject layout = Obj("Level" + i, handler.gameObject);
            // Only Point1 starts shown; Point2 and Finish start hidden, and Host ignores triggers
            // on hidden objects.
            Obj("Point1", layout, true, "CheckPoint").AddComponent<BoxCollider>();
            Obj("Point2", layout, false, "CheckPoint").AddComponent<BoxCollider>();
            // Finish holds Celebration at index 0, hidden, and FinishLine at index 1, shown and
            // tagged finalPos.
            GameObject finish = Obj("Finish", layout, false);
            Obj("Celebration", finish, false);
            Obj("FinishLine", finish, true, "finalPos").AddComponent<BoxCollider>();
            Obj("Hurdle", layout, true, "hurdle").AddComponent<BoxCollider>();
            GameObject spawn = Obj("Spawn" + i, handler.CarsPositions);
            // Every spawn gets its own position and heading, so a vehicle's position tells which
            // spawn it was placed on; Spawn3, for example, is at z = 300 and turned 30 degrees.
            spawn.transform.position = new Vector3(0, 0.5f, 100 * i);
            spawn.transform.rotation = Quaternion.Euler(0, 10 * i, 0);
        }

        GamePlayScript game = Obj("GamePlay").AddComponent<GamePlayScript>();
        game.LevelTime = 120;
        // Controls start shown only in DallaMode.
        game.Controls = Obj("Controls", null, dalla);
        game.PauseDialouge = Obj("PauseDialouge", null, false);
        // Fields already set are kept; of the rest, only ObjectiveDial and FailedPOS start shown.
        Fill(game, "ObjectiveDial", "FailedPOS");
        game.completeImg.enabled = false;
        game.failedImg.enabled = false;
        // The pause and objective scripts sit on the GamePlay object and get the same dialog and
        // controls objects as GamePlayScript, so showing one of them shows it for all.
        PauseScript pause = game.gameObject.AddComponent<PauseScript>();
        pause.Pausedialouge = game.PauseDialouge;
        Fill(pause, "ButtonsTick", "Buttonss");
        ObjectiveScript objective = game.gameObject.AddComponent<ObjectiveScript>();
        objective.ObjDialouge = game.ObjectiveDial;
        objective.controls = game.Controls;
        objective.CAM = Obj("MainCamera");
        game.gameObject.AddComponent<GameCompleteScript>();
        Fill(game.gameObject.AddComponent<GameFailedScript>());
        foreach (string name in new[] { "checkPointSoundEffect", "winerSoundEffect", "LoseAudioEffect", "PauseMenuSound" })
            Obj(name).AddComponent<AudioSource>();
        Obj("GoogleAds").AddComponent<GoogleMobileAdsDemoScript>();

        // One hidden stunt-failed dialog, with its bar at zero and a hidden video button, is
        // shared by every vehicle's pointScript.
        GameObject stuntFailed = Obj("StuntFailedDialouge", null, false);
        Image videoBar = Obj("VideoBar", stuntFailed).AddComponent<Image>();
        videoBar.fillAmount = 0;
        GameObject videoButton = Obj("VideoBTN", stuntFailed, false);
        // Only DallaMode gets the fill bar, the parking zones, the checkpoint light and the wall,
        // each with its own tag and a collider.
        if (dalla)
        {
            Obj("FillBar").AddComponent<Image>().fillAmount = 0;
            Obj("WinnerAudioEffect");
            Obj("ParkingZone1", null, true, "FinalPosFirstPoint").AddComponent<BoxCollider>();
            Obj("ParkingZone2", null, true, "FinalPos2Point").AddComponent<BoxCollider>();
            Obj("ParkingZone3", null, true, "FinalPos3Point").AddComponent<BoxCollider>();
            Obj("CheckpointLight", null, true, "checkpointlight").AddComponent<BoxCollider>();
            Obj("Wall", null, true, "Hurdle").AddComponent<BoxCollider>();
        }

        VehicleManager vehicles = Obj("Vehicles").AddComponent<VehicleManager>();
        // Seven vehicles, or four in DallaMode, matching the number of cars the matching picker
        // shows.
        vehicles.Vehicles = new GameObject[dalla ? 4 : 7];
        for (int i = 0; i < vehicles.Vehicles.Length; i++)
        {
            GameObject car = Obj("Vehicle" + (i + 1), vehicles.gameObject);
            // Body and Wheels start shown; ParkedEffect, CrashEffect and ParkedLights start
            // hidden.
            foreach (string part in new[] { "Body", "Wheels", "ParkedEffect", "CrashEffect", "ParkedLights" })
                Obj(part, car, part == "Body" || part == "Wheels");
            // VehicleNitro reads the Rigidbody in its Start, so the Rigidbody has to exist.
            car.AddComponent<Rigidbody>();
            car.AddComponent<BoxCollider>();
            pointScript points = car.AddComponent<pointScript>();
            points.StuntFailedDialouge = stuntFailed;
            points.videoBar = videoBar;
            points.VideoBTN = videoButton;
            car.AddComponent<VehicleNitro>();
            if (dalla)
            {
                car.AddComponent<CheckPointsScript>();
                car.AddComponent<FinalPositionScript>();
            }
            // Index i holds vehicle i + 1, the numbering VehicleManager uses for SelectedCar.
            vehicles.Vehicles[i] = car;
        }
    }

    /// <summary>Showroom vehicles, each turning with its wheels.</summary>
    static GameObject[] Showroom(int count)
    {
        // Showroom cars come out hidden, and each Wheels child is added shown.
        GameObject[] cars = Many<GameObject>("Car", 1, count);
        foreach (GameObject car in cars)
        {
            car.AddComponent<VehicleRotationScript>();
            Obj("Wheels", car).AddComponent<WheelRotationScript>();
        }
        return cars;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        // The parent is set before SetActive, so a hidden parent also hides the new object.
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>Objects named name{first}, name{first+1}...; GameObjects start hidden.</summary>
    static T[] Many<T>(string name, int first, int count) where T : class
    {
        T[] items = new T[count];
        // Names count upward from first: Many("VideoText", 2, 6) gives VideoText2 to VideoText7.
        for (int i = 0; i < count; i++) items[i] = Make<T>(name + (first + i));
        return items;
    }

    /// <summary>
    /// Fills every public GameObject, Text or Image field that is still empty with a new object
    /// named after the field. GameObjects start hidden unless named in shown.
    /// </summary>
    static void Fill(MonoBehaviour script, params string[] shown)
    {
        // GetFields with no flags returns only public fields; private fields stay untouched.
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            // Skipping fields that are already set is what lets a builder assign some fields
            // before calling Fill.
            if (field.GetValue(script) != null) continue;
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Obj(field.Name, null, System.Array.IndexOf(shown, field.Name) >= 0));
            else if (field.FieldType == typeof(Text)) field.SetValue(script, Make<Text>(field.Name));
            else if (field.FieldType == typeof(Image)) field.SetValue(script, Make<Image>(field.Name));
        }
    }

    static T Make<T>(string name) where T : class
    {
        // GameObjects come out hidden and Text or Image objects shown; any other T gets an Image
        // object.
        if (typeof(T) == typeof(GameObject)) return Obj(name, null, false) as T;
        if (typeof(T) == typeof(Text)) return Obj(name).AddComponent<Text>() as T;
        return Obj(name).AddComponent<Image>() as T;
    }
}
