/*
 * Treats each child of this object as one level. Start reads the 1-based C_LevelStunt, turns off
 * every level and turns on child level-1. It then puts the selected car at the matching
 * CarsPositions child and records that spot as the respawn point. EnableNextPoint turns on
 * checkpoint number point within the active level and moves the respawn point to the checkpoint
 * before it, which GamePlayScript.ResetVehicle uses.
 */
using UnityEngine;

public class LevelsHandlerScript : MonoBehaviour {
   
	public GameObject CarsPositions;

    public GameObject CarsTrans;

 
    /// <summary>
    /// Index of the next checkpoint to turn on; Start resets it to 0 for each level.
    /// </summary>
    public static int point;

	private int currentLevel;
    /// <summary>
    /// Static so GamePlayScript can respawn the car here.
    /// </summary>
    public static Transform lastCheckPointPosition;
	// Use this for initialization
	void Start () {
    	point=0;

		currentLevel = PlayerPrefs.GetInt("C_LevelStunt");

	
		InitializeLevels();	
	}
	
	public void  InitializeLevels()
	{
		DeactiveAllLevels();
        Debug.Log("Current " + currentLevel);

		// Level 3 turns on child 2; a stored level of 0 has no matching child.
		this.transform.GetChild(currentLevel - 1).gameObject.SetActive(true);

		VehicleManager.SelectedCar.transform.position = CarsPositions.transform.GetChild (currentLevel - 1).transform.position;
		VehicleManager.SelectedCar.transform.rotation = CarsPositions.transform.GetChild (currentLevel - 1).transform.rotation;
        lastCheckPointPosition = CarsPositions.transform.GetChild(currentLevel - 1).transform;
	}

    public void EnableNextPoint()
    {
     
        this.transform.GetChild(currentLevel - 1).transform.GetChild(point).gameObject.SetActive(true);

        // At point 0 there is no earlier checkpoint, so the respawn point stays at the start
        // position; at point 2 it moves to checkpoint 1.
        if (point != 0)
        {

            lastCheckPointPosition = this.transform.GetChild(currentLevel - 1).transform.GetChild(point - 1).gameObject.transform;

        }

        Debug.Log("NEXT" + point);
    }


	private void DeactiveAllLevels()
	{
		int levelsCount = this.transform.childCount;
		for(int i=0; i<levelsCount; i++)
		{
			this.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
}
