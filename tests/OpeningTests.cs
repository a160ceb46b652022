/*
 * Tests for the opening flow: the splash loader and splash timer, the music toggle, the play
 * button, and the girl's walk into the shop with its interstitial ad. Each test builds objects
 * through the GameTest helpers, then advances time with Host.Frame or Run and taps positions with
 * Tap. It then checks the active scene, PlayerPrefs values, static flags and component state.
 */
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class OpeningTests : GameTest
{
    [Fact]
    public void SplashLoaderFadesIntoTheMenuAndHidesItsSprite()
    {
        GameObject canvas = new GameObject("Canvas");
        SpriteRenderer splash = Make<SpriteRenderer>("Splash");
        splash.gameObject.AddComponent<next>().splashTimer = 1f;

        // The 5-second cap stops the loop from spinning forever if the fade never spawns; the
        // range check then ties its arrival to the 1-second splashTimer.
        while (canvas.transform.childCount == 0 && Time.time < 5f)
        {
            Host.Frame();
        }
        Assert.InRange(Time.time, 1f, 1.1f);
        GameObject fadein = canvas.transform.GetChild(0).gameObject;
        Assert.Equal("Fadein(Clone)", fadein.name);
        // On the frame the fade appears, the scene has not changed yet; the single extra frame
        // below is what loads "01 menu".
        Assert.Equal("", SceneManager.GetActiveScene().name);

        Host.Frame();
        Assert.Equal("01 menu", SceneManager.GetActiveScene().name);
        // Unity's bool conversion makes this true only if the canvas was destroyed, while the
        // splash object survives with its renderer disabled.
        Assert.False(canvas);
        Assert.True(splash);
        Assert.False(splash.enabled);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void SplashTimerSetsShowRateUsFromIsFirstTimeAndLoadsTheMenu(int isFirstTime)
    {
        // Seeding 5 proves the value is overwritten, since both test cases expect 0 or 1
        // afterwards.
        PlayerPrefs.SetInt("showRateUs", 5);
        PlayerPrefs.SetInt("isFirstTime", isFirstTime);
        GameObject logo = Make<splashTimer>("Logo").gameObject;
        logo.SendMessage("ChangeScene");

        // 0.9 s then 0.2 s brackets the one-second delay: still build index 0 at 0.9 s, index 1 by
        // 1.1 s.
        Run(0.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run(0.2f);
        Assert.Equal(isFirstTime, PlayerPrefs.GetInt("showRateUs"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MusicButtonFlipsTheFlagTheSpriteAndTheSound()
    {
        Sprite on = new Sprite(), off = new Sprite();
        SpriteRenderer renderer = Make<SpriteRenderer>("Music");
        // The object stays inactive until both sprites are assigned, so its startup runs with them
        // set and the music is already playing.
        renderer.gameObject.SetActive(false);
        renderer.transform.position = new Vector3(5f, 4f, 0f);
        renderer.gameObject.AddComponent<Collider2D>();
        AudioSource music = renderer.gameObject.AddComponent<AudioSource>();
        btnMusicClick button = renderer.gameObject.AddComponent<btnMusicClick>();
        button.On = on;
        button.Off = off;
        renderer.gameObject.SetActive(true);
        Assert.True(music.isPlaying);

        Tap(new Vector2(5f, 4f));
        Assert.False(AppController.isMusic);
        Assert.Same(off, renderer.sprite);
        Assert.False(music.isPlaying);

        // A tap at the origin misses the collider at (5, 4), so the flag stays off; the nearby tap
        // at (5.2, 3.8) hits and turns it back on.
        Tap(new Vector2(0f, 0f));
        Assert.False(AppController.isMusic);
        Tap(new Vector2(5.2f, 3.8f));
        Assert.True(AppController.isMusic);
        Assert.Same(on, renderer.sprite);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void PlayOpensTheDoorAndShowsTheGirlUnlessADialogIsOpen()
    {
        Animator door = Make<Animator>("Door");
        door.enabled = false;
        GameObject girl = Hidden("Girl");
        playBtn play = Make<playBtn>("Play");
        play.gameObject.AddComponent<Collider2D>();
        play.door = door.gameObject;
        play.Girl = girl;
        GameObject dialog = Make<DbEnabled>("Dialog").gameObject;

        // While the active dialog object exists the tap is ignored; it only takes effect once the
        // dialog is deactivated.
        Tap(new Vector2(0f, 0f));
        Assert.True(play.gameObject.activeSelf);
        Assert.False(girl.activeSelf);

        dialog.SetActive(false);
        Tap(new Vector2(0f, 0f));
        Assert.Equal(1, PlayerPrefs.GetInt("isFirstTime"));
        Assert.True(door.enabled);
        Assert.True(girl.activeSelf);
        Assert.False(play.gameObject.activeSelf);
    }

    /// <summary>
    /// One walk: a single waypoint and 0.5 s bring the girl in, and the test checks the door
    /// "close" trigger and scene 2. It then reloads scene 1 with a listening camera so the next
    /// walk starts fresh.
    /// </summary>
    static void WalkInside()
    {
        GameObject girl = new GameObject("Girl");
        splineMove path = girl.AddComponent<splineMove>();
        path.waypoints = new[] { new Vector3(1f, 0f, 0f) };
        girInsideController shop = Make<girInsideController>("Shop");
        shop.door = Make<Animator>("Door").gameObject;
        shop.girl = girl;
        shop.splineM = path;
        Run(0.5f);
        Assert.Contains("close", shop.door.GetComponent<Animator>().triggers);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        SceneManager.LoadScene(1);
        Make<Camera>("Main Camera").gameObject.AddComponent<AudioListener>();
    }

    [Fact]
    public void GirlsArrivalLoadsTheShopWithAnAdFromTheSecondTripUntilAdsAreRemoved()
    {
        Promote();
        StartBilling();

        // Only the second trip shows the interstitial; buying the remove-ads SKU suppresses it on
        // later trips.
        WalkInside();
        Assert.False(CrossPromotion.cp.InterstitialShowing());
        WalkInside();
        Assert.True(CrossPromotion.cp.InterstitialShowing());
        CrossPromotion.cp.CancelInterstitial();

        Buy(InAppBtn.SKU_REMOVE_ADS);
        WalkInside();
        Assert.False(CrossPromotion.cp.InterstitialShowing());
    }
}
