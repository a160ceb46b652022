// The host's part, which Unity plays on a device: builds each scene's objects as the scene would
// hold them, runs frames and taps. The game's scripts do the rest.
using System;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Each object enters the scene as it is made, and AddComponent on an active object runs the
    /// script's Awake and OnEnable at once. A null parent leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }

    /// <summary>
    /// done is checked before each frame, so no frame runs if it already holds. With no limit on
    /// frames, the loop keeps running until done holds.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        while (!done())
        {
            Host.Frame();
        }
        Console.WriteLine("== " + Time.time.ToString("0.00") + " s: scene " + SceneManager.GetActiveScene().name + " " + SceneManager.GetActiveScene().buildIndex);
    }

    static void Main()
    {
        Console.WriteLine("== splash scene");
        Make("Main Camera").AddComponent<Camera>();
        Make("Canvas");
        GameObject splash = Make("Splash");
        splash.AddComponent<SpriteRenderer>();
        splash.AddComponent<next>().splashTimer = 2f;
        GameObject promotion = Make("CrossPromotion");
        // The object stays inactive while its children and fields are set. That way
        // CrossPromotion's Awake and OnEnable run only at SetActive(true) below, with rateUsDB and
        // feedUrl already in place.
        promotion.SetActive(false);
        GameObject rateUs = Make("RateUsDB", promotion);
        rateUs.SetActive(false);
        Make("Banner", promotion).AddComponent<Image>().gameObject.SetActive(false);
        Make("Interstitial", promotion).AddComponent<Image>().gameObject.SetActive(false);
        promotion.AddComponent<CrossPromotion>().rateUsDB = rateUs;
        promotion.GetComponent<CrossPromotion>().feedUrl = "feed/crosspromotion.txt";
        promotion.SetActive(true);
        Make("OpenIAB").AddComponent<InAppBtn>();
        Make("AdMob").AddComponent<GoogleMobileAdsDemoScript>();
        // A scene load destroys every root object that DontDestroyOnLoad did not keep, so the
        // menu's objects are built after it.
        RunUntil(() => SceneManager.GetActiveScene().name == "01 menu");

        Console.WriteLine("cross-promotion banner showing: " + CrossPromotion.cp.BannerShowing() + ", interstitial loaded: " + CrossPromotion.cp.InterstitialIsLoaded());
        Console.WriteLine("== menu scene");
        Make("Main Camera").AddComponent<Camera>().gameObject.AddComponent<AudioListener>();
        GameObject door = Make("Door");
        door.AddComponent<Animator>().enabled = false;
        GameObject girl = Make("Girl");
        girl.SetActive(false);
        girl.AddComponent<splineMove>().waypoints = new[] { new Vector3(2f, 0f, 0f), new Vector3(2f, 3f, 0f) };
        girInsideController shop = Make("Shop").AddComponent<girInsideController>();
        shop.door = door;
        shop.girl = girl;
        shop.splineM = girl.GetComponent<splineMove>();
        GameObject play = Make("Play");
        // Collider2D is a 1x1 box here, so the tap at (0, -3) hits it: both offsets are 0, within
        // half the size. Music at (5, 4) is outside it.
        play.transform.position = new Vector3(0f, -3f, 0f);
        play.AddComponent<Collider2D>();
        play.AddComponent<playBtn>().door = door;
        play.GetComponent<playBtn>().Girl = girl;
        GameObject music = Make("Music");
        music.transform.position = new Vector3(5f, 4f, 0f);
        music.AddComponent<SpriteRenderer>();
        music.AddComponent<AudioSource>();
        music.AddComponent<Collider2D>();
        music.AddComponent<btnMusicClick>();
        // One frame runs each new script's Start and Update before isPlaying is read.
        Host.Frame();
        Console.WriteLine("music playing: " + music.GetComponent<AudioSource>().isPlaying);

        Console.WriteLine("== tap Play");
        // Touches are cleared when the frame ends, so only this one frame sees the tap as Began.
        Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(0f, -3f) });
        Host.Frame();
        Console.WriteLine("door opening: " + door.GetComponent<Animator>().enabled + ", girl walking in: " + girl.activeSelf);
        // This waits on the build index because a scene loaded by name reports buildIndex -1 here.
        RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2);
        Console.WriteLine("girl at " + girl.transform.position + "; the shop scene is loaded");
    }
}
