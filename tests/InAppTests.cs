/*
 * Tests purchases and restores through the billing object, which is "OpenIAB" with InAppBtn plus
 * the AdMob object. On its first frame the billing object maps the four SKUs, and purchases made
 * before that are expected to do nothing. A purchase succeeds only for SKUs the test adds to
 * OpenIAB.paid. Results are read back from the coin total and the RemoveAds and UnlockAll prefs,
 * the owned set and the list of AdMob requests.
 */
using System.Linq;
using OnePF;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class InAppTests : GameTest
{
    [Fact]
    public void TapsWaitForBillingWhichMapsTheFourSkus()
    {
        OpenIAB.paid.Add(InAppBtn.SKU_100_COINS);
        Make<GoogleMobileAdsDemoScript>("AdMob");
        InAppBtn billing = Make<InAppBtn>("OpenIAB");
        // The SKU is paid, but no frame has run yet, so coins stay 0. After one frame the same
        // call adds 100.
        billing.PurchaseCall(InAppBtn.SKU_100_COINS);
        Assert.Equal(0, PlayerPrefs.GetInt("Totalcoins"));

        Host.Frame();
        Assert.Equal(new[] { "buy_100_coins", "buy_250_coins", "unlock_all", "remove_ads" }, OpenIAB.mappedSkus.Keys);
        billing.PurchaseCall(InAppBtn.SKU_100_COINS);
        Assert.Equal(100, PlayerPrefs.GetInt("Totalcoins"));
    }

    [Theory]
    [InlineData(null, 0, 0)]
    [InlineData("remove_ads", 1, 0)]
    [InlineData("unlock_all", 1, 1)]
    public void RestoreSetsTheFlagsFromWhatIsOwnedAndConsumesCoinPacks(string owned, int removeAds, int unlockAll)
    {
        // Both flags start at 1, so the restore is seen resetting them. With nothing owned both
        // become 0. remove_ads gives 1 and 0, and unlock_all gives 1 and 1.
        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.SetInt("UnlockAll", 1);
        foreach (string sku in new[] { owned, InAppBtn.SKU_100_COINS, InAppBtn.SKU_250_COINS }.Where(sku => sku != null))
        {
            OpenIAB.paid.Add(sku);
            OpenIAB.purchaseProduct(sku, "");
        }

        StartBilling();
        Assert.Equal(removeAds, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Equal(unlockAll, PlayerPrefs.GetInt("UnlockAll"));
        Assert.Equal(removeAds == 1, GoogleMobileAdsDemoScript.adMob.asked.Contains("HideAdmobBanner"));
        // Only the non-coin SKU is expected to stay owned. The coin packs bought before billing
        // start add no coins.
        Assert.Equal(owned == null ? new string[0] : new[] { owned }, OpenIAB.owned.Keys);
        Assert.Equal(0, PlayerPrefs.GetInt("Totalcoins"));
    }

    [Fact]
    public void PaidPurchasesAddCoinsOrSetFlagsAndUnpaidOnesChangeNothing()
    {
        InAppBtn billing = StartBilling();
        PlayerPrefs.SetInt("Totalcoins", 40);
        // Neither SKU is in paid, so the coins stay at 40 and UnlockAll stays 0.
        billing.PurchaseCall(InAppBtn.SKU_250_COINS);
        billing.PurchaseCall(InAppBtn.SKU_UNLOCK_ALL);
        Assert.Equal(40, PlayerPrefs.GetInt("Totalcoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockAll"));

        Buy(InAppBtn.SKU_100_COINS);
        // 40 plus 100 gives 140, and the coin pack does not stay owned.
        Assert.Equal(140, PlayerPrefs.GetInt("Totalcoins"));
        Assert.Empty(OpenIAB.owned);
        Buy(InAppBtn.SKU_REMOVE_ADS);
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockAll"));
        Buy(InAppBtn.SKU_UNLOCK_ALL);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockAll"));
    }

    [Theory]
    [InlineData(0, "buy_100_coins", false)]
    [InlineData(1, "buy_250_coins", false)]
    [InlineData(2, "unlock_all", false)]
    [InlineData(3, "remove_ads", true)]
    public void StoreButtonBuysOnTheUpdateAfterAPressAndRelease(int inappNumber, string sku, bool panelStays)
    {
        StartBilling();
        OpenIAB.paid.Add(sku);
        Animator panel = Make<Animator>("Panel");
        panel.SetBool("Show", true);
        InAppPurchased button = Make<InAppPurchased>("Buy", panel.gameObject);
        button.gameObject.AddComponent<AudioSource>();
        button.inappNumber = inappNumber;
        button.myparent = panel.gameObject;

        string bought = null;
        OpenIABEventManager.purchaseSucceededEvent += purchase => bought = purchase.Sku;

        // A release with no press first is expected to buy nothing. After a press and release the
        // purchase only happens on the next frame. Only remove_ads (number 3) leaves the panel's
        // Show bool true.
        button.OnPointerUp(new PointerEventData());
        Host.Frame();
        Assert.Null(bought);

        button.OnPointerDown(new PointerEventData());
        button.OnPointerUp(new PointerEventData());
        Assert.Null(bought);
        Host.Frame();
        Assert.Equal(sku, bought);
        Assert.Equal(panelStays, panel.bools["Show"]);
    }

    [Fact]
    public void MainMenuStoreButtonHidesOnceAdsAreRemoved()
    {
        InAppPurchased button = Make<InAppPurchased>("RemoveAdsButton");
        button.isMM = true;
        Host.Frame();
        Assert.True(button.gameObject.activeSelf);
        // No "OpenIAB" object exists here, so Buy starts billing first. The button hides on the
        // frame after ads are removed.
        Buy(InAppBtn.SKU_REMOVE_ADS);
        Host.Frame();
        Assert.False(button.gameObject.activeSelf);
    }

    [Fact]
    public void NoAdsButtonBuysUntilAdsAreRemovedThenHidesItsPanelAndStops()
    {
        StartBilling();
        OpenIAB.paid.Add(InAppBtn.SKU_REMOVE_ADS);
        GameObject panel = new GameObject("Panel");
        NoAdsClick button = Make<NoAdsClick>("NoAds", panel);
        button.gameObject.AddComponent<Collider2D>();
        Animator pulse = button.gameObject.AddComponent<Animator>();
        button.inappNumber = 3;
        button.myparent = panel;
        // The scale starts at 1.2 so its reset to 1 after the purchase can be seen.
        button.transform.localScale = new Vector3(1.2f, 1.2f, 1f);

        // The tap lands on the button's collider. RemoveAds is set at once. The next frame hides
        // the panel, stops the pulse animator and resets the scale.
        Tap(new Vector2(0f, 0f));
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Host.Frame();
        Assert.False(panel.activeSelf);
        Assert.False(pulse.enabled);
        Assert.Equal(new Vector3(1f, 1f, 1f), button.transform.localScale);

        panel.SetActive(true);
        // Once unlock_all is bought, the next frame is expected to disable the collider so the
        // button takes no more taps.
        Buy(InAppBtn.SKU_UNLOCK_ALL);
        Host.Frame();
        Assert.False(button.GetComponent<Collider2D>().enabled);
    }
}
