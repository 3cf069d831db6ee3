/*
 * Turns the object about its local Y axis at 4 degrees per second and sets X and Z to zero.
 */
using UnityEngine;

public class VehicleRotationScript : MonoBehaviour {
    void Update()
    {
        transform.localEulerAngles = new Vector3(0, (transform.localEulerAngles.y + (Time.deltaTime) * 4), 0);
    }
}
