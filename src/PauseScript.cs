/*
 * Handles the pause menu and the choice of control scheme. The chosen scheme is saved in
 * PlayerPrefs under Controls: 1 for buttons, 2 for steering and 3 for tilt. Start marks the saved
 * scheme with its tick. Resuming, restarting and going home all set Time.timeScale back to 1,
 * because the setting is global and would otherwise leave the next scene frozen.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

    public GameObject Pausedialouge;
    /// <summary>
    /// Static, so it outlives scene loads; Start resets it to false in each new scene.
    /// </summary>
    public static bool  gamePaused=false;
    public GameObject ButtonsTick;
    public GameObject SteeringTick;
    public GameObject TiltTick;
    public GameObject Buttonss;
    public GameObject Steering;
    // Use this for initialization
    void Start () {
       
        gamePaused = false;
        int contrl = PlayerPrefs.GetInt("Controls");
        // A value outside 1 to 3, such as 0 when the key was never set, leaves the ticks as they
        // were placed in the scene.
        if (contrl == 2)
        {
            print("Control 2");
            ButtonsTick.SetActive(false);
            SteeringTick.SetActive(true);
            TiltTick.SetActive(false);
        }
        else if (contrl == 1)
        {
            print("Control 1");
            TiltTick.SetActive(false);
            ButtonsTick.SetActive(true);
            SteeringTick.SetActive(false);
        }
        else if (contrl == 3)
        {
            print("Control 3");
            ButtonsTick.SetActive(false);
            SteeringTick.SetActive(false);
            TiltTick.SetActive(true);
        }
    }
	
    void ShowPauseDialouge()
    {
        Pausedialouge.SetActive(true);
        Time.timeScale = 0;
    }
    void HidePauseDialouge()
    {
        Pausedialouge.SetActive(false);
        Time.timeScale = 1;
    }
    public void RestartGame()
    {
        // The lines after the load request still run in this frame, so the time scale and the
        // paused flag are reset before the reloaded scene starts.
        Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = 1;
        gamePaused = false;
        HidePauseDialouge();
    }
    public void GoToHome()
    {
        gamePaused = false;
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
    public void ResumeGame()
    {
        gamePaused = false;
        Time.timeScale = 1;
        HidePauseDialouge();
    }
    /// <summary>
    /// Tilt shows neither the button controls nor the steering controls; only its tick is shown.
    /// </summary>
    public void SelectTilt()
    {
        PlayerPrefs.SetInt("Controls", 3);
        Buttonss.SetActive(false);
        ButtonsTick.SetActive(false);
        Steering.SetActive(false);
        SteeringTick.SetActive(false);
        TiltTick.SetActive(true);
    }
    public void SelectSteering()
    {
        PlayerPrefs.SetInt("Controls", 2);
        Buttonss.SetActive(false);
        ButtonsTick.SetActive(false);
        Steering.SetActive(true);
        TiltTick.SetActive(false);
        SteeringTick.SetActive(true);
    }
    public void ButtonOption()
    {
        PlayerPrefs.SetInt("Controls", 1);
        Buttonss.SetActive(true);
        ButtonsTick.SetActive(true);
        Steering.SetActive(false);
        TiltTick.SetActive(false);
        SteeringTick.SetActive(false);
    }
}
