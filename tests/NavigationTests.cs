/*
 * Checks scene changes and what goes with them. Home and exit buttons load scenes by build index
 * and show the promotion interstitial unless ads are removed or the route rules it out. The
 * rate-us dialog depends on a count kept across exits and on the isRated and showRateUs prefs. The
 * camera button writes a numbered screenshot to a DCIM folder and refreshes the gallery.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class NavigationTests : GameTest
{
    [Theory]
    [InlineData(false, false, 2)]
    [InlineData(true, true, 1)]
    public void HomeButtonLoadsItsSceneWithAnAdUnlessAdsAreRemoved(bool removeAds, bool isLevelSelection, int scene)
    {
        // Promote must run here because the checks read CrossPromotion.cp.
        Promote();
        if (removeAds)
            Buy(InAppBtn.SKU_REMOVE_ADS);
        homeBtn home = Make<homeBtn>("Home");
        home.isLevelSelection = isLevelSelection;
        home.ClickHomeBtn();
        // Level selection loads scene 1, and otherwise scene 2 loads.
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(!removeAds, CrossPromotion.cp.InterstitialShowing());
    }

    [Theory]
    [InlineData(2, false, false, true)]
    [InlineData(2, true, false, false)]
    [InlineData(2, false, true, false)]
    [InlineData(3, false, false, false)]
    public void SceneExitLoadsTheNextSceneWithAnAdOnlyOnTheWayToTheShop(int nextScene, bool allowAd, bool removeAds, bool ad)
    {
        Promote();
        if (removeAds)
            Buy(InAppBtn.SKU_REMOVE_ADS);
        sceneEnd exit = Make<sceneEnd>("Next");
        exit.gameObject.AddComponent<Collider2D>();
        exit.nextScene = nextScene;
        exit.allowAd = allowAd;
        // The tap at the origin hits the exit's collider. Only scene 2, with allowAd false and ads
        // kept, shows an ad. allowAd true or removed ads suppress it, and scene 3 never shows one.
        Tap(new Vector2(0f, 0f));
        Assert.Equal(nextScene, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(ad, CrossPromotion.cp.InterstitialShowing());
    }

    /// <summary>
    /// Each call builds a new camera, exit and hidden dialog and taps once. The exit count lives
    /// outside these objects, so it builds up over calls.
    /// </summary>
    static GameObject ExitWithRateUs(int scene)
    {
        Make<Camera>("Main Camera");
        sceneEnd exit = Make<sceneEnd>("Next");
        exit.gameObject.AddComponent<Collider2D>();
        exit.nextScene = scene;
        exit.rateusDB = Hidden("RateUsDB");
        Tap(new Vector2(0f, 0f));
        return exit.rateusDB;
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void FifthExitShowsTheRateUsDialogWhileTheGameIsNotRated(int isRated, bool shows)
    {
        PlayerPrefs.SetInt("isRated", isRated);
        // Exits to scenes 3 to 6 load normally. The fifth exit, to scene 7, shows the dialog and
        // stays on scene 6 when isRated is 0, or loads scene 7 when it is 1.
        for (int scene = 3; scene < 7; scene++)
        {
            Assert.False(ExitWithRateUs(scene).activeSelf);
            Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        }
        Assert.Equal(shows, ExitWithRateUs(7).activeSelf);
        Assert.Equal(shows ? 6 : 7, SceneManager.GetActiveScene().buildIndex);
    }

    static RateUs RateUsButton(bool isclose)
    {
        RateUs button = Make<AudioSource>("RateUs").gameObject.AddComponent<RateUs>();
        button.GameId = "com.sample.shop";
        button.isclose = isclose;
        // One frame runs before the press. The press and release then act on the following frame.
        Host.Frame();
        button.OnPointerDown(new PointerEventData());
        button.OnPointerUp(new PointerEventData());
        Host.Frame();
        return button;
    }

    [Fact]
    public void RateButtonMarksTheGameRatedAndOpensItsStorePage()
    {
        // On its first frame a RateUs creates isRated as 0 if the key is missing.
        Make<RateUs>("Seed");
        Host.Frame();
        Assert.True(PlayerPrefs.HasKey("isRated"));
        Assert.Equal(0, PlayerPrefs.GetInt("isRated"));
        RateUsButton(false);
        Assert.Equal(1, PlayerPrefs.GetInt("isRated"));
        Assert.Equal(new[] { "market://details?id=com.sample.shop" }, Application.openedURLs);
    }

    [Theory]
    [InlineData(null, true)]
    [InlineData("unlock_all", false)]
    public void RateUsCloseLoadsTheShopWithAnAdUnlessOwned(string owned, bool ad)
    {
        Promote();
        if (owned != null)
            Buy(owned);
        RateUsButton(true);
        // Close loads scene 2, with an ad unless unlock_all is owned.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(ad, CrossPromotion.cp.InterstitialShowing());
    }

    [Theory]
    [InlineData(1, 0, true)]
    [InlineData(0, 0, false)]
    [InlineData(1, 1, false)]
    public void RateUsDialogShowsOnlyWhenAskedForAndNotRated(int showRateUs, int isRated, bool shows)
    {
        CrossPromotion promotion = Promote();
        PlayerPrefs.SetInt("showRateUs", showRateUs);
        PlayerPrefs.SetInt("isRated", isRated);
        // The dialog shows only when showRateUs is 1 and isRated is 0. Closing hides it in every
        // case.
        promotion.ShowRateUsDB();
        Assert.Equal(shows, promotion.rateUsDB.activeSelf);
        promotion.CloseRateUsDB();
        Assert.False(promotion.rateUsDB.activeSelf);
    }

    [Fact]
    public void CameraButtonTakesOneNumberedShotAndRefreshesTheGallery()
    {
        // The folder sits four levels above persistentDataPath. It is deleted first so the test
        // can see ClickCamera create it when the component is added.
        string folder = Application.persistentDataPath + "/../../../../DCIM/PrincessShoeBotique";
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
        // A counter of 3 names the file with 3 and moves the counter to 4.
        PlayerPrefs.SetInt("ScreenShot", 3);
        PlayerPrefs.Save();
        GameObject shot = Make<SpriteRenderer>("Camera").gameObject;
        shot.AddComponent<Collider2D>();
        AudioSource click = shot.AddComponent<AudioSource>();
        ClickCamera camera = shot.AddComponent<ClickCamera>();
        Assert.True(Directory.Exists(folder));
        camera.homeBtn = new GameObject("Home");
        camera.retryBtn = new GameObject("Retry");
        camera.bg = Make<SpriteRenderer>("Background").gameObject;

        Tap(new Vector2(0f, 0f));
        Assert.False(shot.GetComponent<SpriteRenderer>().enabled || camera.bg.GetComponent<SpriteRenderer>().enabled);
        Assert.False(camera.homeBtn.activeSelf || camera.retryBtn.activeSelf);
        Assert.True(File.Exists(folder + "/PrincessShoeBotique3.png"));
        Assert.Equal(4, PlayerPrefs.GetInt("ScreenShot"));
        // A second tap while the first shot is still showing writes no file for 4.
        Tap(new Vector2(0f, 0f));
        Assert.False(File.Exists(folder + "/PrincessShoeBotique4.png"));

        // After 100 frames the sprite and buttons come back and the click sound plays. The gallery
        // is refreshed once, with the file numbered 3.
        Run(2f);
        Assert.True(shot.GetComponent<SpriteRenderer>().enabled && camera.homeBtn.activeSelf && click.isPlaying);
        Assert.Equal(new[] { folder + "/PrincessShoeBotique3.png" }, AndroidJavaObject.galleryRefreshed);
    }
}
