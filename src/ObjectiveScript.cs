/*
 * Freezes game time at start until the player dismisses the objective dialog, which restores time
 * and shows the controls.
 */
using UnityEngine;

public class ObjectiveScript : MonoBehaviour {
    public GameObject ObjDialouge;
    public GameObject controls;
    public GameObject CAM;
	// Use this for initialization
	void Start () {
        Time.timeScale = 0;
    }
	
    public void OKClicked ()
    {
        Time.timeScale = 1;
        controls.SetActive(true);
        ObjDialouge.SetActive(false);
    }
}
