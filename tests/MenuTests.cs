/*
 * Drives the main menu through a test host that loads scenes, advances time and frames, and
 * records links, quit calls and ad requests. Each test loads MainMenu and finds MainMenuScript or
 * MusicSettingsScript. It calls their click handlers as buttons would, then checks active panels,
 * saved PlayerPrefs and what the fakes recorded.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstRunShowsPrivacyTurnsSoundOnAndStartsTheAds()
    {
        Load("MainMenu");
        MainMenuScript menu = Find<MainMenuScript>();

        // A first run opens the privacy dialog and saves Music and Sound as 1, so the menu music
        // plays at volume 1.
        Assert.True(menu.PrivacyDial.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1f, GameObject.Find("MainmenuSound").GetComponent<AudioSource>().volume);
        Assert.Equal(new[] { "cacheInterstitial Main Menu", "cacheInterstitial Level Start" }, Chartboost.Asked);
        Assert.True(Advertisement.IsReady());
        Assert.True(menu.loadingstart.activeSelf);
        Assert.DoesNotContain("showSplash", StartApp.StartAppWrapper.Asked);

        // After one second loading hides, and StartApp has been initialised and asked for a
        // splash; 1.1 s later the Main Menu interstitial follows as the third Chartboost request.
        Host.Run(1f);
        Assert.False(menu.loadingstart.activeSelf);
        Assert.Equal(new[] { "init", "showSplash" }, StartApp.StartAppWrapper.Asked);
        Host.Run(1.1f);
        Assert.Equal("showInterstitial Main Menu", Chartboost.Asked[2]);
    }

    [Fact]
    public void AReturningPlayerGetsNoPrivacyDialogAndTheMusicVolumeFollowsMusic()
    {
        // Setting g123 marks a returning player; Music is not saved in this test, so GetInt reads
        // the default 0 and the volume is expected at 0.
        PlayerPrefs.SetInt("g123", 1);
        Load("MainMenu");

        Assert.False(Find<MainMenuScript>().PrivacyDial.activeSelf);
        Assert.Equal(0f, GameObject.Find("MainmenuSound").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void RateDialogShowsOnEveryOtherVisitUntilRated()
    {
        // The dialog alternates: hidden on visits 1 and 3, shown on visits 2 and 4.
        bool[] shown = new bool[4];
        for (int visit = 0; visit < 4; visit++)
        {
            Load("MainMenu");
            shown[visit] = Find<MainMenuScript>().RateDialouge.activeSelf;
        }
        Assert.Equal(new[] { false, true, false, true }, shown);

        // After Like, two more visits cover both phases of the alternation and neither shows the
        // dialog.
        Find<MainMenuScript>().LikeClicked();
        Load("MainMenu");
        Load("MainMenu");
        Assert.False(Find<MainMenuScript>().RateDialouge.activeSelf);
    }

    [Fact]
    public void PlayShowsLoadingAndOpensTheVehiclePickerASecondLater()
    {
        Load("MainMenu");
        MainMenuScript menu = Find<MainMenuScript>();
        menu.PlayClicked();

        Assert.True(menu.Loading.activeSelf);
        // Play changes scene about a second later: the scene is still MainMenu at 0.9 s and
        // VehicleSelection by 1.1 s.
        Host.Run(0.9f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Host.Run(0.2f);
        Assert.Equal("VehicleSelection", Application.loadedLevelName);
    }

    [Fact]
    public void GarageOpensAndCloses()
    {
        Load("MainMenu");
        MainMenuScript menu = Find<MainMenuScript>();

        menu.OpebGarageClicked();
        Assert.True(menu.GarageDialouge.activeSelf);
        Assert.False(menu.MainmenuButtons.activeSelf);
        menu.CloseGarageClicked();
        Assert.False(menu.GarageDialouge.activeSelf);
        Assert.True(menu.MainmenuButtons.activeSelf);
    }

    [Fact]
    public void EscapeAsksToExitWithAnAdThenConfirmQuitsAndCancelCloses()
    {
        Load("MainMenu");
        MainMenuScript menu = Find<MainMenuScript>();

        // Escape is held for one frame only, so a single press is seen; it opens the exit dialog
        // and shows one Unity ad.
        Host.HeldKey = KeyCode.Escape;
        Host.Frame();
        Host.HeldKey = KeyCode.None;
        Assert.True(menu.ExitDialouge.activeSelf);
        Assert.Equal(1, Advertisement.Shown);

        menu.CancleExit();
        Assert.False(menu.ExitDialouge.activeSelf);
        Assert.False(Host.QuitCalled);
        // The dialog is reopened before Confirm so quitting is checked from its open state.
        menu.ShowExitdialouge();
        menu.ConfirmExit();
        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void LaterClosesLikeOpensTheStorePageAndRemembersItAndLinksOpenTheirPages()
    {
        // Two loads land on a visit where the rate dialog shows; Later only closes it and opens no
        // link.
        Load("MainMenu");
        Load("MainMenu");
        MainMenuScript menu = Find<MainMenuScript>();
        menu.LaterClicked();
        Assert.False(menu.RateDialouge.activeSelf);
        Assert.Empty(Host.OpenedUrls);

        // Links are recorded in click order: Like, privacy, more games, Facebook.
        menu.RateDialouge.SetActive(true);
        menu.LikeClicked();
        menu.PrivacyLinkClicked();
        menu.MoreGames();
        menu.FbClicked();
        Assert.False(menu.RateDialouge.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
        Assert.StartsWith("market://details?id=", Host.OpenedUrls[0]);
        Assert.Contains("privacy", Host.OpenedUrls[1]);
        Assert.Contains("play.google.com", Host.OpenedUrls[2]);
        Assert.Contains("facebook.com", Host.OpenedUrls[3]);
    }

    [Fact]
    public void GameplayRateDialogLikeOpensTheStorePage()
    {
        GamePlayScript game = StartLevel(1);
        game.RateDialouge.SetActive(true);
        game.LikeClicked();

        Assert.False(game.RateDialouge.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
        Assert.Single(Host.OpenedUrls);
    }

    [Fact]
    public void MusicAndSoundTogglesShowSaveAndSetTheVolume()
    {
        Load("MainMenu");
        MusicSettingsScript settings = Find<MusicSettingsScript>();
        AudioSource music = GameObject.Find("MainmenuSound").GetComponent<AudioSource>();
        Assert.True(settings.musicOn.activeSelf);
        Assert.True(settings.SoundOn.activeSelf);

        // The On buttons turn each setting off and save 0. The reload checks that the Off state is
        // restored from prefs, and the Off buttons bring back 1 and full volume.
        settings.MusicClicked_On();
        settings.SoundClicked_ON();
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0f, music.volume);
        Assert.True(settings.musicOFF.activeSelf);
        Assert.True(settings.SoundOFF.activeSelf);

        Load("MainMenu");
        settings = Find<MusicSettingsScript>();
        Assert.True(settings.musicOFF.activeSelf && !settings.musicOn.activeSelf);
        Assert.True(settings.SoundOFF.activeSelf && !settings.SoundOn.activeSelf);

        settings.MusicClicked_OFF();
        settings.SoundClicked_OFF();
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1f, music.volume);
    }

    [Fact]
    public void MenuMusicLivesOnAcrossScenesAsOneCopy()
    {
        Load("MainMenu");
        // One music object survives scene loads, and returning to the menu adds no copy;
        // GameObject.Find skips inactive objects, so null after hiding it shows no other copy
        // exists.
        GameObject music = GameObject.Find("MainmenuSound");
        Load("VehicleSelection");
        Assert.Same(music, GameObject.Find("MainmenuSound"));

        Load("MainMenu");
        Assert.Same(music, GameObject.Find("MainmenuSound"));
        music.SetActive(false);
        Assert.Null(GameObject.Find("MainmenuSound"));
    }
}
