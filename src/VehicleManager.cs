using UnityEngine;

/// <summary>
/// Holds the level's vehicles. Vehicles[n-1] is vehicle n, as the pickers number it in "SelectedCar".
/// </summary>
public class VehicleManager : MonoBehaviour {
    public GameObject[] Vehicles;

    public static GameObject SelectedCar;

    // Awake, so that every Start in the level already finds the chosen vehicle.
    void Awake()
    {
        int car = PlayerPrefs.GetInt("SelectedCar", 1);
        for (int i = 0; i < Vehicles.Length; i++)
        {
            Vehicles[i].SetActive(i == car - 1);
        }
        SelectedCar = Vehicles[car - 1];
    }
}
