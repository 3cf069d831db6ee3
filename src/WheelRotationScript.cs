/*
 * Turns the object about its local Y axis at 10 degrees per second and sets X and Z to zero.
 */
using UnityEngine;

public class WheelRotationScript : MonoBehaviour {
    void Update()
    {
        transform.localEulerAngles = new Vector3(0, (transform.localEulerAngles.y + (Time.deltaTime) * 10), 0);
    }
}
