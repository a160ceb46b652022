using System.Linq;
using System.Reflection;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new run: no objects, no saved prefs, the game's statics as at start, and a
/// main camera.
/// </summary>
public abstract class GameTest
{
    static readonly (FieldInfo, object)[] statics = typeof(next).Assembly.GetTypes()
        .Where(t => t.Namespace == null)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null)))
        .ToArray();

    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        OpenIAB.paid.Clear();
        OpenIAB.owned.Clear();
        AndroidJavaObject.installedPackages.Clear();
        AndroidJavaObject.galleryRefreshed.Clear();
        foreach (var (field, value) in statics)
        {
            field.SetValue(null, value);
        }
        Make<Camera>("Main Camera").gameObject.AddComponent<AudioListener>();
    }

    protected static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject.AddComponent<T>();
    }

    protected static GameObject Hidden(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    protected static void Run(float seconds)
    {
        for (int frame = 0; frame < System.Math.Round(seconds / 0.02f); frame++)
        {
            Host.Frame();
        }
    }

    protected static void Tap(Vector2 position, TouchPhase phase = TouchPhase.Began)
    {
        Input.touches.Add(new Touch { phase = phase, position = position });
        Host.Frame();
    }

    /// <summary>
    /// CrossPromotion with its three children (rate-us dialog, banner, interstitial) and the sample
    /// feed loaded; the packages named are installed on the device.
    /// </summary>
    protected static CrossPromotion Promote(params string[] installed)
    {
        AndroidJavaObject.installedPackages.UnionWith(installed);
        CrossPromotion promotion = Make<CrossPromotion>("CrossPromotion");
        foreach (string child in new[] { "RateUsDB", "Banner", "Interstitial" })
        {
            Make<Image>(child, promotion.gameObject).gameObject.SetActive(false);
        }
        promotion.rateUsDB = promotion.transform.GetChild(0).gameObject;
        promotion.feedUrl = "feed/crosspromotion.txt";
        Run(0.2f);
        return promotion;
    }

    /// <summary>
    /// Billing as the splash scene starts it: "OpenIAB" with InAppBtn and the "AdMob" object.
    /// </summary>
    protected static InAppBtn StartBilling()
    {
        Make<GoogleMobileAdsDemoScript>("AdMob");
        InAppBtn billing = Make<InAppBtn>("OpenIAB");
        Host.Frame();
        return billing;
    }

    /// <summary>
    /// A purchase that the test itself pays for, made through the game's store call.
    /// </summary>
    protected static void Buy(string sku)
    {
        OpenIAB.paid.Add(sku);
        GameObject billing = GameObject.Find("OpenIAB");
        (billing ? billing.GetComponent<InAppBtn>() : StartBilling()).PurchaseCall(sku);
    }
}
