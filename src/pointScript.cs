/*
 * Handles what the vehicle touches during a level. Hitting a hurdle sets the static over and
 * timlimit flags, plays the lose sound and shows the stunt-failed dialog; Update then fills
 * videoBar and calls the game-over screen once the bar is full while over is still set.
 * Checkpoints either raise the point count in LevelsHandlerScript or, in EndlessMode, record the
 * respawn transform. Reaching the final position disables the controls and runs StopVehicle, which
 * freezes the car and later shows the completion screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class pointScript : MonoBehaviour {
	private AudioSource checkPointSound;
	private AudioSource winnerSound;
    private AudioSource loseSound;
    int nextPoint;
    /// <summary>
    /// These static flags are shared with other scripts and survive scene reloads, so Start resets
    /// each one.
    /// </summary>
    public static bool over=false;
	LevelsHandlerScript lv;
    GamePlayScript gm;
    public GameObject StuntFailedDialouge;
    public Image videoBar;
    public static bool timlimit = false;
    public GameObject VideoBTN;
    public static bool rotat = false;
    GameObject car;
    GameObject hurdled;
	void Start ()
	{
		lv = FindObjectOfType<LevelsHandlerScript>();
       gm= FindObjectOfType<GamePlayScript>();
		checkPointSound = GameObject.Find("checkPointSoundEffect").GetComponent<AudioSource>();
		winnerSound = GameObject.Find("winerSoundEffect").GetComponent<AudioSource>();
        loseSound = GameObject.Find("LoseAudioEffect").GetComponent<AudioSource>();
        nextPoint = 0;
        over = false;
        timlimit = false;
        rotat = false;
        car = VehicleManager.SelectedCar.gameObject;
    }
	
	void Update ()
	{
        // Shows the video button as soon as Unity Ads has an ad ready.
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            VideoBTN.SetActive(true);

        }
        if (timlimit)
        {
            // At 0.1 per second, the bar goes from 0 to full in 10 seconds.
            videoBar.fillAmount += 0.1f * Time.deltaTime;
        }
        // Image.fillAmount is clamped to 1, so the exact comparison can be met; GameOverCall and
        // the line after it clear over, so this branch fires once.
        if (videoBar.fillAmount == 1 && over)
        {
            GameOverCall();
            StuntFailedDialouge.SetActive(false);
            over = false;
        }
	}
    /// <summary>
    /// Setting the bar back to 0 restarts the 10-second countdown while over stays set.
    /// </summary>
    public void FillTimeAgain()
    {
        videoBar.fillAmount = 0;
    }
	
     void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "hurdle" && over == false)
        {
            print("Collide Hurdle Trigger");
            hurdled = other.gameObject;
            other.GetComponent<Collider>().enabled = false;
            // The hurdle's collider is switched off for one second and then turned back on by
            // EnableColliderAgain through the hurdled field.
            Invoke("EnableColliderAgain",1f);
            over = true;
            timlimit = true;
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                loseSound.Play();
            }
            ShowStuntDialouge();
            GamePlayScript.GameComplete = true;
        }

        // Checkpoints are handled without checking over, so they still count after a hurdle hit.
        if (other.gameObject.tag == "CheckPoint")
        {
            if (Application.loadedLevelName != "EndlessMode")
            {
                other.gameObject.SetActive(false);
                // Outside EndlessMode, the count goes up and LevelsHandlerScript enables the next
                // checkpoint.
                LevelsHandlerScript.point++;
                lv.EnableNextPoint();
                if (PlayerPrefs.GetInt("Sound") == 1)
                {
                    checkPointSound.Play();
                }
            }
            else
            {
                other.gameObject.SetActive(false);
                // In EndlessMode, only the last checkpoint reached is kept, as a reference to its
                // transform.
                LevelsHandlerScript.lastCheckPointPosition = other.gameObject.transform;
                if (PlayerPrefs.GetInt("Sound") == 1)
                {
                    checkPointSound.Play();
                }
            }
        }
        
        
        if (other.gameObject.tag == "finalPos" && over == false)
        {
            other.gameObject.SetActive(false);
            if(PlayerPrefs.GetInt("Sound") == 1)
            { 
               winnerSound.Play();
            }
            FindObjectOfType<GamePlayScript>().Controls.SetActive(false);
            StartCoroutine(StopVehicle());
            // Activates the first child of the final point's parent.
            other.transform.parent.GetChild(0).gameObject.SetActive(true);
           
        }
    }
    void EnableColliderAgain()
    {
        hurdled.GetComponent<Collider>().enabled = true;
    }
    /// <summary>
    /// Waits 0.5 s, makes the car's Rigidbody kinematic so physics stops moving it, keeps rotat
    /// true for 3 s, then shows the completion screen, about 3.5 s in total.
    /// </summary>
    IEnumerator StopVehicle()
    {
        yield return new WaitForSeconds(0.5f);
        VehicleManager.SelectedCar.GetComponent<Rigidbody>().isKinematic = true;
        rotat = true;
        yield return new WaitForSeconds(3f);
        rotat = false;
        FindObjectOfType<GamePlayScript>().ShowGameComplete();
    }
    public void ShowStuntDialouge ()
    {
        StuntFailedDialouge.SetActive(true);
        print("Show failed Stunt");
    }
    void GameOverCall ()
    {
        if(over == true)
        {
            FindObjectOfType<GamePlayScript>().ShowGameOver();
            over = false;
        }
    }
    void OnCollisionEnter (Collision col)
    {
        // Same hurdle handling for solid collisions, except that the hurdle's collider is not
        // switched off.
        if (col.gameObject.tag == "hurdle" && over == false)
        {
            print("Collide Hurdle Collide");
            over = true;
            timlimit = true;
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                loseSound.Play();
            }
            ShowStuntDialouge();
            GamePlayScript.GameComplete = true;
        }
    }
}
