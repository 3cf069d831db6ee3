/*
 * Drives the level-select screen. Start shows a one-time unlock dialog and shows the unlock button
 * only if all levels have not been bought. It then reads 20 lock buttons under LocksParent and
 * enables as many as T_LevelsStunt allows. SelectLevel stores the chosen 1-based level in
 * C_LevelStunt, shows the loading panel and an interstitial, and loads the "Level1" scene after 1
 * s, where LevelsHandlerScript reads the level back. A separate preview carousel moves
 * levelCounter through 1–20, showing one lvs entry and hiding an arrow at either end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{
    public GameObject LevelsPanel;

    private int selectedLevel;


    public GameObject LocksParent;
    public GameObject Loading;

    public GameObject Right;

    public GameObject Left;
    /// <summary>
    /// Filled by StuntMode; the unlock methods must not run before Start has filled them.
    /// </summary>
    Button[] locks;
    /// <summary>
    /// Lock overlay images, one per button, drawn opaque while the level is locked and transparent
    /// when it is open.
    /// </summary>
    Image[] locks_Img;

    public GameObject[] lvs;


    /// <summary>
    /// One-based number of the previewed level, kept between 1 and 20 by wrapping.
    /// </summary>
    int levelCounter;

    public Text LevelNo;

    public GameObject UnlockButton;
    public GameObject Unlockdial;


    public void HideUnlockButtoon()
    {

        UnlockButton.SetActive(false);
        Unlockdial.SetActive(false);
    }
    void Start()
    {

        // Reads 0 only while unset, so the unlock dialog appears on the first visit only.
        if (PlayerPrefs.GetInt("dial1") == 0)
        {
            PlayerPrefs.SetInt("dial1", 1);
            Unlockdial.SetActive(true);
        }

        if (PlayerPrefs.GetInt("UnlockLevel") == 0)
        {

            UnlockButton.SetActive(true);
        }
        else
        {

            UnlockButton.SetActive(false);
        }

        levelCounter = 1;
        LevelNo.text = string.Empty + levelCounter;

        Time.timeScale = 1;
        locks = new Button[20];
        locks_Img = new Image[20];

        StuntMode();
    }

    void HideLevels()
    {
        for (int i = 0; i < lvs.Length; i++)
        {

            lvs[i].SetActive(false);
        }

    }
    void Update()
    {

        // Hides the arrow that cannot move further, so Right is hidden at 20 and Left at 1.
        if (levelCounter == 20)
        {

            Right.SetActive(false);
        }
        else
        {
            Right.SetActive(true);

        }
        if (levelCounter == 1)
        {

            Left.SetActive(false);
        }
        else
        {
            Left.SetActive(true);

        }

    }

    public void NextLevel()
    {
        HideLevels();
        // levelCounter is 1-based, so lvs[levelCounter] is the next level's slot: at 3 it shows
        // lvs[3] (level 4), then the counter becomes 4.
        lvs[levelCounter].SetActive(true);
        if (levelCounter == 20)
        {

            levelCounter = 1;
        }
        else
        {
            levelCounter++;

        }
        LevelNo.text = string.Empty + levelCounter;
        Debug.Log("Level No : " + levelCounter);
    }
    public void PreviousLevel()
    {
        HideLevels();
        if (levelCounter == 1)
        {
            // Wraps from level 1 back to 20, which then shows lvs[19].
            levelCounter = 20;

        }
        else
        {
            levelCounter--;

        }

        lvs[levelCounter - 1].SetActive(true);

        LevelNo.text = string.Empty + levelCounter;
        Debug.Log("Level No : " + levelCounter);

    }
    void StuntMode()
    {
        int UnlockedLevels = PlayerPrefs.GetInt("T_LevelsStunt", 1);
        // Sets the current level to the highest unlocked one: T_LevelsStunt 5 gives selectedLevel
        // 4 and C_LevelStunt 5.
        selectedLevel = UnlockedLevels - 1;
        PlayerPrefs.SetInt("C_LevelStunt", selectedLevel + 1);

        // Needs at least 20 children under LocksParent, each with an Image as its first child.
        for (int i = 0; i < 20; i++)
        {
            locks[i] = LocksParent.transform.GetChild(i).gameObject.GetComponent<Button>();
            locks_Img[i] = LocksParent.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Image>();


        }



        for (int i = 0; i < 20; i++)
        {
            locks[i].enabled = false;

            locks_Img[i].color = new Color(1, 1, 1, 1);
        }


        // Bounded by the array length too, so a stored count above 20 still opens only the 20
        // buttons.
        for (int i = 0; i < UnlockedLevels && i < locks.Length; i++)
        {
            locks[i].enabled = true;
            locks_Img[i].color = new Color(1, 1, 1, 0);
        }


    }


    public void UnlockAllLevels()
    {

        PlayerPrefs.SetInt("UnlockLevel", 1);

        // Stores 20 so StuntMode opens every level on later visits, then updates the current
        // buttons at once.
        PlayerPrefs.SetInt("T_LevelsStunt", 20);

        for (int i = 0; i < 20; i++)
        {
            locks[i].enabled = true;
            locks_Img[i].color = new Color(1, 1, 1, 0);
        }

    }



    void DallaMode()
    {
        int UnlockedLevels = PlayerPrefs.GetInt("T_LevelsDalla", 1);
        selectedLevel = UnlockedLevels - 1;
        PlayerPrefs.SetInt("C_LevelDalla", selectedLevel + 1);

        for (int i = 0; i < 10; i++)
        {


        }



        for (int i = 0; i < 10; i++)
        {
            locks[i].enabled = false;

            locks_Img[i].color = new Color(1, 1, 1, 1);
        }


        for (int i = 0; i < UnlockedLevels; i++)
        {
            locks[i].enabled = true;
            locks_Img[i].color = new Color(1, 1, 1, 0);
        }


    }

    public void BackClicked()
    {
        Application.LoadLevel("VehicleSelection");
    }

    public void EndlessMode()
    {
        PlayerPrefs.SetInt("ModeSelection", 1);
        Application.LoadLevel("VehicleSelectionEndless");
    }


    public void StuntModeSelect()
    {
        StuntMode();
        PlayerPrefs.SetInt("ModeSelection", 0);
        LevelsPanel.SetActive(true);
    }


    /// <summary>
    /// The button index is 0-based, so index 0 stores level 1.
    /// </summary>
    public void SelectLevel(int level)
    {
        PlayerPrefs.SetInt("C_LevelStunt", level + 1);

        Debug.Log("Load : "+PlayerPrefs.GetInt("C_LevelStunt"));

        Loading.SetActive(true);

			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();


        Invoke("Loadll", 1f);
    }

    void Loadll()
    {
        // Every stunt level loads the same scene; which level plays is read from C_LevelStunt.
        Application.LoadLevel("Level1");
    }


}
