/*
 * Checks the menu-side components: ad start-up and interstitial rotation, persistent music, the
 * splash fade, screenshot sharing, the +1 button, store links, the result screen and Play sign-in.
 * Each fact resets the host to the scene the component runs in, adds the component to a fresh
 * object and steps. Service effects are observed only through the log text captured by Log, and
 * saved state through PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static World;

// Menus, music, ads, sharing and sign-in.
public class MenuTests
{
    [Fact]
    public void AdInitArmsOneAdAndStartsTheAdServices()
    {
        // AdInit counts the first ad slot in AdShown, starts AppLovin with a preloaded
        // interstitial, and starts OneAudience.
        Host.Reset("Scene1Splash");
        Go("OneAudience").AddComponent<OneAudienceUnity>();
        Go("Ads").AddComponent<AdInit>();
        var log = Log(() => Host.Step());
        Assert.Equal(1, PlayerPrefs.GetInt("AdShown"));
        Assert.Contains("AppLovin initialised", log);
        Assert.Contains("AppLovin interstitial preloaded", log);
        Assert.Contains("OneAudience initialised with YOUR_ONEAUDIENCE_APP_KEY", log);
    }

    /// <summary>
    /// Sets the ad counter and the opt-out flag, adds an Ads component and returns the log of the
    /// step in which it runs, so each call is one fresh ad check.
    /// </summary>
    private static string Ads(int adShown, int noAds = 0)
    {
        PlayerPrefs.SetInt("AdShown", adShown);
        PlayerPrefs.SetInt("noAds", noAds);
        Go("Ads").AddComponent<Ads>();
        return Log(() => Host.Step());
    }

    [Fact]
    public void AnInterstitialShowsOnceFromTheFirstReadyService()
    {
        Host.Reset("Scene2Main");
        // A preloaded AppLovin interstitial makes AppLovin the first ready service.
        AppLovin.PreloadInterstitial();
        // noAds suppresses every ad. Otherwise a counter of 1 shows the AppLovin interstitial and
        // raises the counter to 2, and a counter of 2 shows nothing.
        Assert.DoesNotContain("shown", Ads(1, noAds: 1));
        Assert.Contains("AppLovin interstitial shown", Ads(1));
        Assert.Equal(2, PlayerPrefs.GetInt("AdShown"));
        Assert.DoesNotContain("shown", Ads(2));
        // With AppLovin spent, a loaded Unity ad comes next. Once both are spent, AdMob shows, a
        // new AppLovin interstitial is preloaded and the counter stays at 1.
        Advertisement.Load();
        Assert.Contains("Unity ad shown", Ads(1));
        Assert.Equal(2, PlayerPrefs.GetInt("AdShown"));
        var log = Ads(1);
        Assert.Contains("AdMob interstitial shown", log);
        Assert.Contains("AppLovin interstitial preloaded", log);
        Assert.Equal(1, PlayerPrefs.GetInt("AdShown"));
        AppLovin.ShowInterstitial();
    }

    [Fact]
    public void MusicIsKeptAcrossScenesAndFollowsTheSceneGroupAndTheSetting()
    {
        Host.Reset("Scene1Splash");
        var menuSong = new AudioClip();
        var raceSong = new AudioClip();
        var music = Go("Music").AddComponent<BGSound>();
        music.sound1 = menuSong;
        music.sound2 = raceSong;
        // Nothing plays until SoundON is 1.
        Host.Step();
        var source = music.GetComponent<AudioSource>();
        Assert.False(source.isPlaying);
        PlayerPrefs.SetInt("SoundON", 1);
        // The settings scene starts the music; after a manual stop, the level-select scene leaves
        // it silent.
        Application.LoadLevel("Scene7Setting");
        Assert.True(source.isPlaying);
        source.Stop();
        Application.LoadLevel("Scene3Level");
        Assert.False(source.isPlaying);
        // A second BGSound is destroyed at once, so the instance from the splash survives every
        // load.
        var copy = Go("Music").AddComponent<BGSound>();
        Assert.True(copy == null && BGSound.instance == music);
        // Level scenes switch to sound2 and the main menu back to sound1; with SoundON at 0, the
        // settings scene stops playback.
        Application.LoadLevel("Level1");
        Assert.True(source.isPlaying && source.clip == raceSong);
        Application.LoadLevel("Scene2Main");
        Assert.True(source.isPlaying && source.clip == menuSong);
        PlayerPrefs.SetInt("SoundON", 0);
        Application.LoadLevel("Scene7Setting");
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void TheSplashFadesThenOpensTheMainMenu()
    {
        Host.Reset("Scene1Splash");
        var splash = Go("Splash").AddComponent<Image>();
        // The fade is linear: alpha 0.5 after 60 steps and 0 after 121, and only then is the main
        // menu loaded.
        splash.gameObject.AddComponent<FadeOut>().fadeOutMethod();
        Host.Steps(60);
        Assert.Equal(0.5f, splash.color.a, 2);
        Assert.Equal("Scene1Splash", Application.loadedLevelName);
        Host.Steps(61);
        Assert.Equal(0f, splash.color.a);
        Assert.Equal("Scene2Main", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("networkedScene", "I Got V$ 5000")]
    [InlineData("Level1", "Hey! Friends")]
    public void AScreenshotIsSharedOnceAfterTheFrame(string scene, string text)
    {
        Host.Reset(scene);
        // A 64 by 32 screen sets the size expected in the share line.
        Screen.width = 64;
        Screen.height = 32;
        var capture = Go("Main Camera").AddComponent<CaptureAndShare>();
        capture.ScreenCapture();
        // Capture waits for the frame to end, so two steps are given. The text depends on the
        // scene, and exactly one share line must appear.
        var log = Log(() => Host.Steps(2));
        Assert.Single(log.Split('\n'), l => l.Contains(text) && l.Contains("64x32"));
    }

    [Fact]
    public void ThePlusOneButtonShowsOnceThenTheProxy()
    {
        Host.Reset("Scene2Main");
        // GP at 2 shows the real +1 button at the lower centre and counts it to 3; at 3 only the
        // proxy button is shown.
        PlayerPrefs.SetInt("GP", 2);
        Go("GP").AddComponent<GPlusButton>();
        Assert.Contains("shown at LowerCenter", Log(() => Host.Step()));
        Assert.Equal(3, PlayerPrefs.GetInt("GP"));
        // Tapping the last shown button thanks the player.
        Assert.Contains("Thank You For +1", Log(AN_PlusButton.shown.Last().Tap));
        Go("GP").AddComponent<GPlusButton>();
        Assert.Contains("+1 proxy button 1 shown", Log(() => Host.Step()));
        Go("HideGP").AddComponent<HideGP>();
        Assert.Contains("+1 proxy button 1 hidden", Log(() => Host.Step()));
    }

    [Fact]
    public void MoreGamesAndTheResultScreenButtons()
    {
        Host.Reset("Scene8Result");
        var more = Go("More").AddComponent<MoreGame>();
        Assert.Contains("id=com.example.CarSimulator3D", Log(more.GameCS));
        Assert.Contains("id=com.example.RacingCombat", Log(more.GameRC));
        Assert.Contains("id=com.example.SuvSimulator4X4", Log(more.GameSUV));

        // Back loads the level named in BackLevel and stores the result scene there in its place.
        PlayerPrefs.SetString("BackLevel", "Level3");
        var result = Go("Result").AddComponent<Scene8LevelManager>();
        result.star1UI = Hidden("Star1");
        result.star2UI = Hidden("Star2");
        Host.Step();
        // Star1, Star2 and their close methods show and hide the two star panels.
        result.Star1();
        result.Star2();
        Assert.True(result.star1UI.activeSelf && result.star2UI.activeSelf);
        result.CloseStar1();
        result.CloseStar2();
        Assert.False(result.star1UI.activeSelf || result.star2UI.activeSelf);
        Assert.Contains("id=com.Selrovia.CarSimulatorMW", Log(result.rateUs));
        result.back();
        Assert.Equal("Level3", Application.loadedLevelName);
        Assert.Equal("Scene8Result", PlayerPrefs.GetString("BackLevel"));
        result.menu();
        Assert.Equal("Scene2Main", Application.loadedLevelName);
        result.freeVD();
        Assert.Equal("Scene5FreeVD", Application.loadedLevelName);
    }

    [Fact]
    public void ConnectSignsInToThePlayService()
    {
        Host.Reset("Scene2Main");
        var play = Go("PlayService");
        play.AddComponent<JSUseExample>();
        play.AddComponent<PlayServiceConnection>();
        Assert.DoesNotContain("Connected", Log(() => Host.Step()));
        // The click at (20, 100) starts the connection; the step before it logs no connection.
        Host.Click(20, 100);
        Assert.Contains("Player Connected Event received", Log(() => Host.Step()));
    }
}
