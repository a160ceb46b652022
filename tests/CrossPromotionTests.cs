/*
 * Checks the cross-promotion flow. Each test builds the promotion object with GameTest.Promote,
 * which loads the sample feed over ten frames of 0.02 seconds. It then drives that object with
 * UtilityAds calls, queued back-key presses and clicks, and checks which children show, the music
 * volume, the store URLs opened and whether a quit was requested. The constructor runs after the
 * base constructor has cleared engine state and prefs. It adds the Music, AdMob and Quit objects,
 * so every test sees the same scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrossPromotionTests : GameTest
{
    /// <summary>
    /// The tests read this source's volume to see muting: 0 while the interstitial shows and 1 once
    /// it closes.
    /// </summary>
    readonly AudioSource music;
    /// <summary>
    /// Child indices follow the creation order in Promote (0 rate-us dialog, 1 banner, 2
    /// interstitial). Each getter reads CrossPromotion.cp on every use, so Promote must have run
    /// first.
    /// </summary>
    GameObject banner => CrossPromotion.cp.transform.GetChild(1).gameObject;
    GameObject interstitial => CrossPromotion.cp.transform.GetChild(2).gameObject;

    public CrossPromotionTests()
    {
        music = Make<AudioSource>("Music");
        Make<GoogleMobileAdsDemoScript>("AdMob");
        Make<QuitAPP>("Quit");
    }

    [Fact]
    public void InterstitialShowsMutedThenOpensTheStoreAndMovesOn()
    {
        CrossPromotion promotion = Promote();
        Sprite first = (Sprite)CrossPromotion.interstitalLinks[0];

        UtilityAds.ShowAds();
        Assert.True(interstitial.activeSelf);
        Assert.Same(first, interstitial.GetComponent<Image>().overrideSprite);
        Assert.Equal(0f, music.volume);
        // Escape is pressed while the interstitial shows, and here no quit is expected, unlike
        // BackKeyQuitsWhenNoInterstitialShows.
        Input.keysDown.Add(KeyCode.Escape);
        Host.Frame();
        Assert.False(Application.quitRequested);

        promotion.ClickInterstitial();
        Assert.Equal(new[] { "market://details?id=com.sample.othergame1" }, Application.openedURLs);
        Assert.Equal(1f, music.volume);
        Assert.False(interstitial.activeSelf);
        // After one click the loaded interstitial is expected to be the second feed entry, so the
        // rotation moves on by one.
        Assert.Same(CrossPromotion.interstitalLinks[1], CrossPromotion.LoadedInst);
    }

    [Theory]
    [InlineData("true", true)]
    [InlineData("false", false)]
    public void BackKeyCancelsTheInterstitialAndRepeatDecidesWhetherTheRotationStartsAgain(string repeat, bool again)
    {
        Promote();
        // Repeat is set after Promote. With two feed entries the loop dismisses both, so the
        // setting is only tested once the rotation runs out.
        PlayerPrefs.SetString("Repeat", repeat);
        for (int link = 0; link < 2; link++)
        {
            UtilityAds.ShowAds();
            Assert.True(interstitial.activeSelf);
            Input.keysDown.Add(KeyCode.Escape);
            // Run(0.6f) is 30 frames of 0.02 seconds.
            Run(0.6f);
            Assert.False(interstitial.activeSelf);
            Assert.Equal(1f, music.volume);
        }
        Assert.Empty(Application.openedURLs);
        Assert.Equal(again, CrossPromotion.cp.InterstitialIsLoaded());
    }

    [Fact]
    public void InstalledGamesAreDroppedAndSkipped()
    {
        // The first game is installed before the feed loads, so it is expected to be missing from
        // both the interstitial and banner package lists.
        Promote("com.sample.othergame1");
        Assert.Equal(new ArrayList { "com.sample.othergame2" }, CrossPromotion.interstitialPackages);
        UtilityAds.ShowAds();
        CrossPromotion.cp.ClickInterstitial();
        Assert.Equal(new[] { "market://details?id=com.sample.othergame2" }, Application.openedURLs);
        Assert.Equal(new ArrayList { "com.sample.othergame2" }, CrossPromotion.bannerPackages);
    }

    [Fact]
    public void WithoutCpfTheAdMobInterstitialIsAskedFirst()
    {
        Promote();
        // CPF is set after Promote. AdMob is expected to get the first request, yet the own
        // interstitial still shows.
        PlayerPrefs.SetString("CPF", "false");
        UtilityAds.ShowAds();
        Assert.Equal("RequestInterstitial", GoogleMobileAdsDemoScript.adMob.asked[0]);
        Assert.True(interstitial.activeSelf);
    }

    [Fact]
    public void BannerRotatesOpensItsStorePageAndHides()
    {
        CrossPromotion promotion = Promote();
        Assert.True(banner.activeSelf);
        Sprite first = banner.GetComponent<Image>().sprite;
        Assert.NotNull(first);
        promotion.ClickBanner();

        // Run(2.1f) is 105 frames, long enough for the banner to switch sprites, so the second
        // click opens the second game's page.
        Run(2.1f);
        Assert.NotSame(first, banner.GetComponent<Image>().sprite);
        promotion.ClickBanner();
        Assert.Equal(new[] { "market://details?id=com.sample.othergame1", "market://details?id=com.sample.othergame2" }, Application.openedURLs);

        // Raising the AdMob banner flag is expected to hide the own banner within one frame.
        AppController.isAdMobBannerShowing = true;
        Host.Frame();
        Assert.False(banner.activeSelf);
        Assert.False(promotion.BannerShowing());
    }

    [Fact]
    public void RewardedVideoReachesAdMob()
    {
        UtilityAds.ShowRewardedVideo();
        Assert.Equal(new[] { "ShowRewardBasedVideo" }, GoogleMobileAdsDemoScript.adMob.asked);
    }

    [Fact]
    public void BackKeyQuitsWhenNoInterstitialShows()
    {
        Promote();
        Input.keysDown.Add(KeyCode.Escape);
        Host.Frame();
        Assert.True(Application.quitRequested);
    }
}
