/*
 * Drives the DallaMode scene through its three parking zones, its checkpoint light and its wall,
 * checking the parking bar, the win and lose effects and the dialogs that follow. Each test starts
 * from Ride, which loads the scene and clicks OK on the objective. Stay then plays frames with the
 * vehicle held inside a zone, and Host.Run advances scaled time so that delayed effects fire.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DallaTests : GameTest
{
    static Image Bar { get { return GameObject.Find("FillBar").GetComponent<Image>(); } }

    /// <summary>
    /// Plays one frame before each stay contact, so a run of n frames gives the zone n stay calls.
    /// </summary>
    static void Stay(string zone, int frames)
    {
        GameObject other = GameObject.Find(zone);
        for (int i = 0; i < frames; i++)
        {
            Host.Frame();
            Host.TriggerStay(Car, other);
        }
    }

    [Fact]
    public void TheThreeZonesInOrderFillTheBarAndParkTheVehicle()
    {
        GamePlayScript game = Ride("DallaMode");
        GameObject camera = GameObject.Find("MainCamera");
        Assert.Null(GameObject.Find("WinnerAudioEffect"));

        // The expected fills give the per-frame rates: 25 frames in zone 1 reach 0.3, which is
        // 0.012 a frame. 15 frames in zone 2 add 0.15, which is 0.01 a frame.
        Stay("ParkingZone1", 25);
        Assert.Equal(0.3f, Bar.fillAmount);
        Stay("ParkingZone2", 15);
        Assert.Equal(0.45f, Bar.fillAmount, 2);
        Assert.False(GameObject.Find("ParkingZone1").GetComponent<BoxCollider>().enabled);
        // Sixteen frames would pass 1 at zone 2's rate, but the Image stub clamps fillAmount, so
        // the check below reads exactly 1.
        Stay("ParkingZone3", 16);

        Assert.Equal(1f, Bar.fillAmount);
        Assert.False(GameObject.Find("ParkingZone2").GetComponent<BoxCollider>().enabled);
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Car.transform.GetChild(2).gameObject.activeSelf && Car.transform.GetChild(4).gameObject.activeSelf);
        Assert.False(camera.activeSelf);
        Assert.NotNull(GameObject.Find("WinnerAudioEffect"));
        Assert.False(GamePlayScript.GameStart);
        Host.Run(0.4f);
        Assert.False(game.Controls.activeSelf);
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Host.Run(3.1f);
        Assert.True(game.CompleteDialog.activeSelf);
    }

    [Fact]
    public void LeavingAZoneDrainsTheBarAndTheThirdZoneBelowSixTenthsDoesNotPark()
    {
        Ride("DallaMode");
        Stay("ParkingZone1", 25);
        Host.TriggerExit(Car, GameObject.Find("ParkingZone1"));
        Host.Run(0.2f);
        // The bar drains at 0.7 a second once the zone is left: 0.3 − 0.14 gives 0.16 after 0.2 s.
        // The next 0.5 s would take it below zero, so the clamp holds it at 0.
        Assert.Equal(0.3f - 0.7f * 0.2f, Bar.fillAmount, 2);
        Host.Run(0.5f);
        Assert.Equal(0f, Bar.fillAmount);

        // With the bar near 0, one frame in each zone in order must not park the vehicle or end
        // the game.
        Stay("ParkingZone1", 1);
        Stay("ParkingZone2", 1);
        Stay("ParkingZone3", 1);
        Assert.False(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(GamePlayScript.GameStart);
    }

    [Fact]
    public void CheckpointLightsGoOutAndTheFirstHurdleHitEndsTheRun()
    {
        GamePlayScript game = Ride("DallaMode");
        GameObject light = GameObject.Find("CheckpointLight"), wall = GameObject.Find("Wall");
        Host.TriggerEnter(Car, light);
        Assert.False(light.activeSelf);
        Assert.True(GameObject.Find("checkPointSoundEffect").GetComponent<AudioSource>().isPlaying);

        Host.CollisionEnter(Car, wall);
        Assert.True(Car.transform.GetChild(3).gameObject.activeSelf);
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(GameObject.Find("LoseAudioEffect").GetComponent<AudioSource>().isPlaying);
        Assert.False(game.Controls.activeSelf);
        string clock = game.TimeText.text;
        // Running 0.9 s and then hitting the wall again must not bring the failed image forward.
        // It appears only after 1.1 s in all, and the log line appears once for the two hits.
        Host.Run(0.9f);
        Assert.False(game.failedImg.enabled);
        Host.CollisionEnter(Car, wall);
        Host.Run(0.2f);
        Assert.True(game.failedImg.enabled);
        Assert.Equal(clock, game.TimeText.text);
        Host.Run(3.1f);
        Assert.True(game.FailDialog.activeSelf);
        Assert.Single(Host.Log, line => line == "Failllll");
    }
}
