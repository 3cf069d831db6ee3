/*
 * Plays level 1 and its neighbours through the shared Level1 scene and checks what the player
 * meets along the way. This covers the vehicle and layout chosen at start, the clock, the
 * checkpoints and the hurdle, the rewarded-video revive, the finish and its payout and unlock, and
 * pause, controls and nitro. Ride and StartLevel go through the menus as a player would.
 * Host.TriggerEnter and Host.CollisionEnter stand for contacts, and Host.Run advances scaled time,
 * so time passed while Time.timeScale is 0 leaves the game clock alone. LayoutPart indexes the
 * level's layout: 0 and 1 are points, 2 is the finish and 3 is the hurdle.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void ChosenVehicleAndLevelStartWithTheClockHeldUntilOK()
    {
        // Vehicle 3 maps to index 2 of Vehicles and level 2 to index 1 of the spawn points and
        // layouts. Only that one layout of the 20 is active.
        GamePlayScript game = StartLevel(2, 3);
        LevelsHandlerScript handler = Find<LevelsHandlerScript>();
        VehicleManager vehicles = Find<VehicleManager>();
        Assert.Same(vehicles.Vehicles[2], VehicleManager.SelectedCar);
        Assert.Single(vehicles.Vehicles, v => v.activeSelf);
        Transform spawn = handler.CarsPositions.transform.GetChild(1);
        Assert.Equal(spawn.position, VehicleManager.SelectedCar.transform.position);
        Assert.Equal(spawn.rotation, VehicleManager.SelectedCar.transform.rotation);
        for (int i = 0; i < 20; i++) Assert.Equal(i == 1, handler.transform.GetChild(i).gameObject.activeSelf);

        Assert.Equal("Level2", game.levelText.text);
        Assert.True(game.TutorialPanel.activeSelf);
        Assert.False(game.ObjectiveDial.activeSelf);
        // While the tutorial is shown, timeScale is 0, so a second of play leaves the clock where
        // it started.
        Host.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("1 : 59", game.TimeText.text);

        Find<ObjectiveScript>().OKClicked();
        Assert.True(game.Controls.activeSelf);
        // The clock keeps whole seconds. Half a second after OK it still reads 1 : 59, and 55 s
        // later it reads 1 : 04, a drop of exactly 55.
        Host.Run(0.5f);
        Assert.Equal("1 : 59", game.TimeText.text);
        Host.Run(55f);
        Assert.Equal("1 : 04", game.TimeText.text);

        // After a restart the tutorial is not shown again, and the objective dialog takes its
        // place.
        Find<GameCompleteScript>().RestartClicked();
        Host.Frame();
        Host.Frame();
        game = Find<GamePlayScript>();
        Assert.False(game.TutorialPanel.activeSelf);
        Assert.True(game.ObjectiveDial.activeSelf);
    }

    [Fact]
    public void PassingACheckpointHidesItShowsTheNextMakesItTheRespawnAndPlaysItsSound()
    {
        Ride();
        GameObject first = LayoutPart(0), second = LayoutPart(1);
        // Before any checkpoint, the level's own spawn point is the respawn point.
        Assert.Same(Find<LevelsHandlerScript>().CarsPositions.transform.GetChild(0), LevelsHandlerScript.lastCheckPointPosition);
        Host.TriggerEnter(Car, first);

        Assert.False(first.activeSelf);
        Assert.True(second.activeSelf);
        Assert.Same(first.transform, LevelsHandlerScript.lastCheckPointPosition);
        Assert.True(GameObject.Find("checkPointSoundEffect").GetComponent<AudioSource>().isPlaying);

        // Each checkpoint reveals the next part, and the second one reveals the finish at index 2.
        Host.TriggerEnter(Car, second);
        Assert.True(LayoutPart(2).activeSelf);
        Assert.Same(second.transform, LevelsHandlerScript.lastCheckPointPosition);
    }

    [Fact]
    public void EndlessCheckpointBecomesTheRespawnPointDirectly()
    {
        // In EndlessMode a checkpoint does not reveal the next part.
        Ride("EndlessMode");
        GameObject first = LayoutPart(0);
        Host.TriggerEnter(Car, first);

        Assert.False(first.activeSelf);
        Assert.False(LayoutPart(1).activeSelf);
        Assert.Same(first.transform, LevelsHandlerScript.lastCheckPointPosition);
        Assert.True(GameObject.Find("checkPointSoundEffect").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void WithSoundOffGameplaySoundsStaySilent()
    {
        Load("MainMenu");
        // SoundClicked_ON is the call that switches sound off here, and no gameplay sound may then
        // start.
        Find<MusicSettingsScript>().SoundClicked_ON();
        Load("LevelSelection");
        Find<LevelSelectionScript>().SelectLevel(0);
        Host.Run(1.1f);
        Find<ObjectiveScript>().OKClicked();

        Host.TriggerEnter(Car, LayoutPart(0));
        Host.TriggerEnter(Car, LayoutPart(3));
        Find<GamePlayScript>().pausebuttonclicked();

        foreach (string name in new[] { "checkPointSoundEffect", "LoseAudioEffect", "PauseMenuSound" })
            Assert.False(GameObject.Find(name).GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AHurdleShowsStuntFailedFillsTheVideoBarThenGameOver()
    {
        GamePlayScript game = Ride();
        pointScript points = Car.GetComponent<pointScript>();
        // The count is taken after the level has started, so only the interstitial shown on
        // failing is measured.
        int interstitials = GoogleMobileAdsDemoScript.Shown;
        Host.TriggerEnter(Car, LayoutPart(3));

        Assert.True(points.StuntFailedDialouge.activeSelf);
        Assert.True(GameObject.Find("LoseAudioEffect").GetComponent<AudioSource>().isPlaying);
        string clock = game.TimeText.text;
        // The video bar fills over about 10 s, since 5 s gives 0.5, while the clock stays frozen
        // behind the dialog.
        Host.Run(5f);
        Assert.Equal(0.5f, points.videoBar.fillAmount, 1);
        Assert.Equal(clock, game.TimeText.text);

        // About 10 s in, the dialog closes and the failed image shows. The interstitial comes 2 s
        // later, and the fail dialog 1.1 s after that.
        Host.Run(5.1f);
        Assert.False(points.StuntFailedDialouge.activeSelf);
        Assert.True(game.failedImg.enabled);
        Assert.False(game.Controls.activeSelf);
        Host.Run(2f);
        Assert.Equal(interstitials + 1, GoogleMobileAdsDemoScript.Shown);
        Assert.False(game.FailDialog.activeSelf);
        Host.Run(1.1f);
        Assert.True(game.FailDialog.activeSelf);

        Find<GameFailedScript>().RestartClicked();
        Host.Frame();
        Assert.Equal("Level1", Application.loadedLevelName);
        // Restart reloads Level1 with a new GamePlayScript rather than reusing the old one.
        Assert.NotSame(game, Find<GamePlayScript>());
        Find<GameFailedScript>().HomeClicked();
        Host.Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void AHurdleCountsOnceWhetherTriggeredOrHit()
    {
        Ride();
        GameObject hurdle = LayoutPart(3);
        Host.TriggerEnter(Car, hurdle);
        // The hurdle's collider is off for about a second after a hit. Even once it is back on, a
        // second trigger and a collision must not count again in the same run.
        Assert.False(hurdle.GetComponent<Collider>().enabled);
        Host.Run(1.1f);
        Assert.True(hurdle.GetComponent<Collider>().enabled);
        Host.TriggerEnter(Car, hurdle);
        Host.CollisionEnter(Car, hurdle);

        Assert.Single(Host.Log, line => line.StartsWith("Collide Hurdle"));
    }

    [Fact]
    public void WhenTheClockRunsOutGameOverWaitsForOK()
    {
        GamePlayScript game = Ride();
        pointScript points = Car.GetComponent<pointScript>();
        // Running out the 120 s clock shows the same stunt-failed dialog as a hurdle. After the
        // bar fills, the failed image waits for OK_Click instead of appearing by itself.
        Host.Run(120.1f);

        Assert.Equal("0 : 00", game.TimeText.text);
        Assert.True(points.StuntFailedDialouge.activeSelf);
        Host.Run(11f);
        Assert.Equal(1f, points.videoBar.fillAmount);
        Assert.False(game.failedImg.enabled);

        game.OK_Click();
        Host.Frame();
        Assert.True(game.failedImg.enabled);
        Host.Run(3.1f);
        Assert.True(game.FailDialog.activeSelf);
    }

    [Fact]
    public void AFinishedRewardedVideoPutsTheVehicleUprightOnTheLastCheckpointWithTwentySecondsMore()
    {
        GamePlayScript game = Ride();
        Host.TriggerEnter(Car, LayoutPart(0));
        Transform checkpoint = LayoutPart(0).transform;
        // The checkpoint is tilted on all three axes. The revive must keep only its yaw of 30 and
        // place the vehicle 1.6 up.
        checkpoint.rotation = Quaternion.Euler(10, 30, 5);
        Host.TriggerEnter(Car, LayoutPart(3));
        Rigidbody body = Car.GetComponent<Rigidbody>();
        body.velocity = new Vector3(3, 4, 5);
        body.angularVelocity = new Vector3(1, 1, 1);
        Car.transform.rotation = Quaternion.Euler(80, 0, 90);
        Host.Run(3f);
        float left = GamePlayScript.currentTime;

        // A skipped video must change nothing: velocity and clock stay as they were.
        Advertisement.NextResult = ShowResult.Skipped;
        game.ShowRewardedAd();
        Assert.Equal(new Vector3(3, 4, 5), body.velocity);
        Assert.Equal(left, GamePlayScript.currentTime);

        Advertisement.NextResult = ShowResult.Finished;
        game.ShowRewardedAd();
        Assert.Equal(checkpoint.position + Vector3.up * 1.6f, Car.transform.position);
        Assert.Equal(Quaternion.Euler(0, 30, 0), Car.transform.rotation);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.Equal(Vector3.zero, body.angularVelocity);
        // A finished video adds 20 s and empties the bar, and the clock then runs again: one
        // second later it reads left + 19.
        Assert.Equal(left + 20, GamePlayScript.currentTime);
        Assert.Equal(0f, Car.GetComponent<pointScript>().videoBar.fillAmount);
        Host.Run(1f);
        Assert.Equal(left + 19, GamePlayScript.currentTime, 2);
    }

    [Fact]
    public void TheFinishStopsTheVehiclePaysAndUnlocksTheNextLevel()
    {
        GamePlayScript game = Ride();
        Host.TriggerEnter(Car, LayoutPart(0));
        Host.TriggerEnter(Car, LayoutPart(1));
        GameObject finish = LayoutPart(2);
        // The finish reacts to its child 1 and shows its child 0.
        Host.TriggerEnter(Car, finish.transform.GetChild(1).gameObject);

        Assert.False(game.Controls.activeSelf);
        Assert.True(finish.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(GameObject.Find("winerSoundEffect").GetComponent<AudioSource>().isPlaying);
        // The vehicle is stopped within 0.6 s of the finish. The payout of 500 and the unlock of
        // level 2 are in place by about 3.6 s.
        Host.Run(0.6f);
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        Host.Run(3f);
        Assert.True(game.completeImg.enabled);
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("500", game.CashText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("T_LevelsStunt"));
        // The rewarded-ad counter rises 2 s after the complete image, and the complete dialog
        // opens 1.1 s later.
        Host.Run(2f);
        Assert.Equal(1, Advertisement.Shown);
        Assert.False(game.CompleteDialog.activeSelf);
        Host.Run(1.1f);
        Assert.True(game.CompleteDialog.activeSelf);

        Find<GameCompleteScript>().NextClicked();
        Host.Frame();
        Host.Frame();
        Assert.Equal("Level2", Find<GamePlayScript>().levelText.text);
        Find<GameCompleteScript>().HomeClicked();
        Host.Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ReplayingALowerLevelPaysButUnlocksNothing()
    {
        // Finishing level 1 with three levels unlocked pays the same 500 but leaves the unlock
        // count at 3.
        PlayerPrefs.SetInt("T_LevelsStunt", 3);
        GamePlayScript game = StartLevel(1);
        game.ShowGameComplete();

        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(3, PlayerPrefs.GetInt("T_LevelsStunt"));
        Find<GameCompleteScript>().RestartClicked();
        Host.Frame();
        Host.Frame();
        Assert.Equal("Level1", Find<GamePlayScript>().levelText.text);
    }

    [Fact]
    public void NextPastLevelTwentyGoesToTheMenu()
    {
        // Finishing level 20 raises the count to 21, and Next then has no level 21 to open, so it
        // goes to the menu.
        PlayerPrefs.SetInt("T_LevelsStunt", 20);
        StartLevel(20).ShowGameComplete();
        Assert.Equal(21, PlayerPrefs.GetInt("T_LevelsStunt"));

        Find<GameCompleteScript>().NextClicked();
        Host.Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TheFinishIsIgnoredAfterAHurdle()
    {
        GamePlayScript game = Ride();
        Host.TriggerEnter(Car, LayoutPart(0));
        Host.TriggerEnter(Car, LayoutPart(1));
        Host.TriggerEnter(Car, LayoutPart(3));
        // After the hurdle the finish trigger is ignored, even after 4 s of waiting: no stop and
        // no pay.
        Host.TriggerEnter(Car, LayoutPart(2).transform.GetChild(1).gameObject);
        Host.Run(4f);

        Assert.False(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void PauseFreezesTimeWithSoundAndAdThenResumeAndHome()
    {
        GamePlayScript game = Ride();
        game.pausebuttonclicked();

        // Pausing sets timeScale to 0, so the 3 s that follow leave the clock unchanged.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(game.PauseDialouge.activeSelf);
        Assert.True(GameObject.Find("PauseMenuSound").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, Advertisement.Shown);
        string clock = game.TimeText.text;
        Host.Run(3f);
        Assert.Equal(clock, game.TimeText.text);

        PauseScript pause = Find<PauseScript>();
        pause.ResumeGame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(game.PauseDialouge.activeSelf);

        game.pausebuttonclicked();
        // Going home from the pause menu must put timeScale back to 1, or the menu would start
        // frozen.
        pause.GoToHome();
        Host.Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ControlChoiceIsSavedAndTicked()
    {
        Ride();
        PauseScript pause = Find<PauseScript>();
        pause.SelectSteering();
        // The saved values are 1 for buttons, 2 for steering and 3 for tilt, and exactly one tick
        // is shown.
        Assert.Equal(2, PlayerPrefs.GetInt("Controls"));
        Assert.True(pause.Steering.activeSelf && pause.SteeringTick.activeSelf);
        Assert.False(pause.Buttonss.activeSelf || pause.ButtonsTick.activeSelf || pause.TiltTick.activeSelf);

        pause.SelectTilt();
        Assert.Equal(3, PlayerPrefs.GetInt("Controls"));
        Assert.True(pause.TiltTick.activeSelf);
        Assert.False(pause.Steering.activeSelf || pause.SteeringTick.activeSelf);

        // The choice is read back from PlayerPrefs after a restart, in a new PauseScript.
        pause.RestartGame();
        Host.Frame();
        Host.Frame();
        Assert.NotSame(pause, Find<PauseScript>());
        pause = Find<PauseScript>();
        Assert.True(pause.TiltTick.activeSelf);
        Assert.False(pause.ButtonsTick.activeSelf || pause.SteeringTick.activeSelf);

        pause.ButtonOption();
        Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
        Assert.True(pause.Buttonss.activeSelf && pause.ButtonsTick.activeSelf);
        Assert.False(pause.TiltTick.activeSelf);
    }

    [Fact]
    public void HoldingNitroPushesTheVehicleForward()
    {
        GamePlayScript game = Ride();
        Rigidbody body = Car.GetComponent<Rigidbody>();
        Vector3 forward = Car.transform.forward;
        game.NitroClicked(true);
        Host.Run(1f);
        game.NitroClicked(false);
        Vector3 pushed = body.velocity;

        // The push must have a forward part above 1 along forward. The y part of the cross product
        // of forward and the push must be near 0, so it points along forward in the horizontal
        // plane.
        Assert.True(pushed.x * forward.x + pushed.y * forward.y + pushed.z * forward.z > 1f);
        Assert.Equal(0f, pushed.x * forward.z - pushed.z * forward.x, 3);
        // The stub has no drag or physics, so once nitro is released the velocity must stay
        // exactly as it was.
        Host.Run(1f);
        Assert.Equal(pushed, body.velocity);
    }
}
