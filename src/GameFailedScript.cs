/*
 * Button handlers for the failed dialog. Each one resets Time.timeScale to 1, then either reloads
 * the current scene or loads the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFailedScript : MonoBehaviour
{
    public GameObject VideoButton;

    public Text cashtext;




    void Start()
    {


    }




    public void RestartClicked()
    {
        Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = 1;
    }
    public void HomeClicked()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
}
