/*
 * Watches the player vehicle's collisions. Entering a "checkpointlight" trigger hides that light,
 * plays a sound and sets checkPointPassed for one second. The first "Hurdle" hit freezes the
 * selected vehicle, plays the lose sound, hides the controls, clears GamePlayScript.GameStart and
 * shows game over one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPointsScript : MonoBehaviour
{
    private Text cashText;
    public static float cashPrice;

    private bool checkPointPassed;

    private GameObject Controls;

    AudioSource loseSound,checkPointSound;

    private bool gameEnd;

    // Use this for initialization
    void Start()
    {
        gameEnd = false;
        // GameObject.Find matches active objects by name, so these three objects must be active in
        // the scene when Start runs.
        loseSound = GameObject.Find("LoseAudioEffect").GetComponent<AudioSource>();
        checkPointSound = GameObject.Find("checkPointSoundEffect").GetComponent<AudioSource>();
        Controls = GameObject.Find("Controls");
        checkPointPassed = false;
        cashPrice = 0;

    }
    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "checkpointlight")
        {
            other.gameObject.SetActive(false);
            checkPointPassed = true;
            checkPointSound.Play();
            Invoke("ReseTimeFun", 1);

        }
    }

    void ReseTimeFun()
    {
        checkPointPassed = false;
    }



    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Hurdle"&&!gameEnd)
        {
            // Activates child 3 of the selected vehicle and makes its Rigidbody kinematic, so
            // physics no longer moves it.
            VehicleManager.SelectedCar.transform.GetChild(3).gameObject.SetActive(true);
            VehicleManager.SelectedCar.GetComponent<Rigidbody>().isKinematic = true;
            
            loseSound.Play();
            Controls.SetActive(false);
            // gameEnd stops later hurdle hits from repeating the lose sequence.
            gameEnd = true;
            GamePlayScript.GameStart = false;
            Invoke("GameFail", 1f);
        }
    }

    void GameFail()
    {
        print("Failllll");
        FindObjectOfType<GamePlayScript>().ShowGameOver();
       
    }

}
