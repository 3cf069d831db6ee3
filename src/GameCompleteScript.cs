/*
 * Button handlers for the level-complete dialog. Each one resets Time.timeScale to 1 and reloads
 * the scene, advances to the next level, or goes to the main menu.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour
{

    public void NextClicked()
    {
        Time.timeScale = 1;
        int Level = PlayerPrefs.GetInt("C_LevelStunt");
        // Advances the stored level by one. Going from level 20 to 21 passes the last level, so
        // the player is sent to the main menu instead.
        Level += 1;
        PlayerPrefs.SetInt("C_LevelStunt", Level);

        Application.LoadLevel(Application.loadedLevel);

        if (Level > 20)
        {
            Application.LoadLevel("MainMenu");

        }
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
