using UnityEngine;

/// <summary>
/// Sits on each vehicle: while the nitro button is held, pushes the vehicle forward each frame.
/// </summary>
public class VehicleNitro : MonoBehaviour {
    public static bool isNitro;

    const float NitroAcceleration = 15f;

    Rigidbody body;

    void Start () {
        body = GetComponent<Rigidbody>();
    }

    void Update () {
        if (isNitro)
        {
            body.velocity = body.velocity + transform.forward * (NitroAcceleration * Time.deltaTime);
        }
    }
}
