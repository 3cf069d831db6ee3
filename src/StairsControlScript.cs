/*
 * Start and Update are empty, so this component does nothing.
 */
using UnityEngine;
using DG.Tweening;

public class StairsControlScript : MonoBehaviour {

        void Start () {
		
	}
	
	
	void Update ()
    {
		
	}
}
