/*
 * Runs the finish sequence as a fill bar that charges while the car stays in three trigger zones,
 * tagged in order. The first zone fills the bar up to 0.3 at one unit per second. The second fills
 * it up to 0.6 at half that rate and turns off the first zone's box collider. The third finishes
 * the level once the bar reaches 0.6: it freezes the car, swaps the camera, starts the winner
 * sound and stops the GamePlayScript timer. After 0.3 s it hands over to
 * GamePlayScript.ShowGameComplete. Leaving either of the first two zones turns the earlier
 * collider back on and makes Update drain the bar.
 */
using UnityEngine;
using DG.Tweening;
using ChartboostSDK;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FinalPositionScript : MonoBehaviour
{
    /// <summary>
    /// The fill bar found by name in Start; its fillAmount is the only progress value the three
    /// zones share.
    /// </summary>
    private Image filledImage;

    /// <summary>
    /// Set on leaving a zone and cleared only while staying in the first zone.
    /// </summary>
    private bool isDraining;

    private bool first;
    private bool second;
    private bool third;

    /// <summary>
    /// The first-zone object last touched; the second zone relies on it already being set.
    /// </summary>
    private GameObject firstGOB;
    private GameObject secondGOB;

    private GameObject MainCam;

    private GameObject Controls;

    private GameObject winnerSound;

    /// <summary>
    /// Latches once the level is finished so the third-zone branch runs only once.
    /// </summary>
    bool gameEnd;

    void Start()
    {
        gameEnd = false;
        winnerSound = GameObject.Find("WinnerAudioEffect");
        winnerSound.SetActive(false);

        Controls = GameObject.Find("Controls");
        MainCam = GameObject.Find("MainCamera");
        first = true;
        second = false;
        third = false;

        filledImage = GameObject.Find("FillBar").GetComponent<Image>();

        isDraining = false;
    }


    void Update()
    {

        if (isDraining)
        {

            // Drains at 0.7 per second, so a bar at 0.3 empties in about 0.43 s; Image keeps
            // fillAmount within 0 to 1, so it stops at empty.
            filledImage.fillAmount = filledImage.fillAmount - (Time.deltaTime * 0.7f);
        }


    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "FinalPosFirstPoint")
        {
            isDraining = false;
            filledImage.fillAmount = filledImage.fillAmount + (Time.deltaTime);

            // The first zone alone can never fill more than 0.3 of the bar; at 60 fps that takes
            // about 18 frames.
            if (filledImage.fillAmount >= 0.3f)
            {

                filledImage.fillAmount = 0.3f;

            }
            firstGOB = other.gameObject;
        }


        if (other.gameObject.tag == "FinalPos2Point")
        {
            filledImage.fillAmount = filledImage.fillAmount + (Time.deltaTime * 0.5f);

            if (filledImage.fillAmount >= 0.6f)
            {

                filledImage.fillAmount = 0.6f;

            }

            // Turns off the first zone's collider once the car has moved on.
            firstGOB.GetComponent<BoxCollider>().enabled = false;
            secondGOB = other.gameObject;
        }



        if (other.gameObject.tag == "FinalPos3Point" && !gameEnd)
        {

            secondGOB.GetComponent<BoxCollider>().enabled = false;


            filledImage.fillAmount = filledImage.fillAmount + (Time.deltaTime * 0.5f);
            third = true;
            // The third zone uses the same 0.6 threshold as the second zone's cap, then jumps the
            // bar straight to full.
            if (filledImage.fillAmount >= 0.6f)
            {

                filledImage.fillAmount = 1;
                VehicleManager.SelectedCar.GetComponent<Rigidbody>().isKinematic = true;
                VehicleManager.SelectedCar.transform.GetChild(2).gameObject.SetActive(true);
                VehicleManager.SelectedCar.transform.GetChild(4).gameObject.SetActive(true);

                MainCam.SetActive(false);
                winnerSound.SetActive(true);



                // Set before the delayed call, so staying in the zone on later frames cannot start
                // the finish again.
                gameEnd = true;
                GamePlayScript.GameStart = false;
                // The short delay lets the winner effects start before the controls are hidden and
                // the complete flow runs.
                Invoke("ShowGameFun", 0.3f);

            }

        }
    }


    void ShowGameFun()
    {
        Controls.SetActive(false);
        FindObjectOfType<GamePlayScript>().ShowGameComplete();
    }
    void GameComplete()
    {

    }

    void OnTriggerExit(Collider other)
    {

        if (other.gameObject.tag == "FinalPosFirstPoint")
        {
            // Turns back on the collider that a later zone turned off, and starts draining the
            // bar.
            firstGOB.GetComponent<BoxCollider>().enabled = true;
            isDraining = true;
        }
        if (other.gameObject.tag == "FinalPos2Point")
        {
            secondGOB.GetComponent<BoxCollider>().enabled = true;

            isDraining = true;
        }

    }

}
