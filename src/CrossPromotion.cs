/*
 * Downloads a line-based promotion feed, stores its key=value settings in PlayerPrefs, and builds
 * index-aligned lists of package names and images for full-screen and banner promotions. Once the
 * feed is parsed, RequestInterstitial and RequestBanner walk their lists with a cursor. They drop
 * entries whose package is already installed and prepare the next sprite. The show methods put
 * that sprite on child 2 (full-screen) or child 1 (banner) of this object and then clear it.
 * Clicking or cancelling advances the cursor and requests the next entry. All state is static and
 * reached through cp, and several branches hand over to the AdMob helper depending on
 * AppController flags.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
public class CrossPromotion : MonoBehaviour
{
    /// <summary>
    /// Set when ShowBanner puts a sprite on the banner Image, and cleared by HideBanner or when no
    /// sprite is waiting.
    /// </summary>
    private static bool BannerShowed = false;
    private static bool InterstitialShowed = false;
    /// <summary>
    /// Index of the banner on screen. ClickBanner needs it because ShowBanner's closing
    /// RequestBanner has already moved bannerlinkNumber to the next entry.
    /// </summary>
    public static int bannerShownID;
    /// <summary>
    /// Stays 0 until the first banner image arrives, so only that first download shows itself;
    /// later ones wait for the ShowBanner timer.
    /// </summary>
    private static int BannerFirstTime = 0;
    /// <summary>
    /// Banner cursor, starting at -1 so the first increment in RequestBanner lands on index 0.
    /// </summary>
    private static int bannerlinkNumber = -1;
    /// <summary>
    /// Interstitial cursor shared by both interstitial lists; advanced on click or cancel, then
    /// wrapped or stopped in RequestInterstitial.
    /// </summary>
    public static int linkNumber = 0;
    static ArrayList listOfGameAdsClicked;
    /// <summary>
    /// Sprite ready for the next full-screen promotion; null means none is ready.
    /// </summary>
    public static Sprite LoadedInst;
    /// <summary>
    /// Downloaded banner sprite not yet shown; ShowBanner moves it into the Image and clears it.
    /// </summary>
    public static Sprite LoadedBanner;
    public static int number;
    public static int totalInterstitialLinks;
    public static int totalBannerLinks;
    /// <summary>
    /// Set by the latest Awake so static callers can reach the component.
    /// </summary>
    public static CrossPromotion cp;
    static bool status = false;
    /// <summary>
    /// Package names, index for index with interstitalLinks, which holds Sprites; UpdateIntList
    /// removes from both together.
    /// </summary>
    public static ArrayList interstitialPackages;
    public static ArrayList interstitalLinks;

    //banner

    public static ArrayList bannerPackages;
    /// <summary>
    /// Image URLs, aligned with bannerPackages; each image is downloaded only when its banner comes
    /// up.
    /// </summary>
    public static ArrayList bannerLinks;

    //Other
    public GameObject rateUsDB;
    public string feedUrl;
    private void Awake()
    {
       
        // Keeps the object alive across scene loads so its Invoke timers and child panels persist
        // with the static state.
        DontDestroyOnLoad(this.gameObject);
        cp = this;
    }
    void Start()
    {
        StartCoroutine(LoadFeed());
    }
    // Feed, one entry a line: key=value settings, "interstitial <package> <image url>" and
    // "banner <package> <image url>".
    IEnumerator LoadFeed()
    {
        WWW www = new WWW(feedUrl);
        yield return www;
        interstitialPackages = new ArrayList();
        interstitalLinks = new ArrayList();
        bannerPackages = new ArrayList();
        bannerLinks = new ArrayList();
        // Each line is split on spaces and '=', so "Repeat=true" gives entry[0] "Repeat" and
        // entry[1] "true". Ad lines are matched by their first word.
        foreach (string line in www.text.Split('\n'))
        {
            string[] entry = line.Trim().Split(' ', '=');
            // The test looks at the raw line, so any line containing '=' anywhere is stored as a
            // setting.
            if (line.Contains("="))
            {
                PlayerPrefs.SetString(entry[0], entry[1]);
            }
            else if (entry[0] == "interstitial")
            {
                // Interstitial images download one at a time inside the loop, so parsing ends only
                // after every one has arrived.
                Texture2D texture = new Texture2D(1, 1);
                WWW image = new WWW(entry[2]);
                yield return image;
                image.LoadImageIntoTexture(texture);
                interstitialPackages.Add(entry[1]);
                interstitalLinks.Add(Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
            }
            else if (entry[0] == "banner")
            {
                bannerPackages.Add(entry[1]);
                bannerLinks.Add(entry[2]);
            }
        }
        // Counts are taken once the whole feed is processed; afterwards the Update*List methods
        // keep them in sync.
        totalInterstitialLinks = interstitalLinks.Count;
        totalBannerLinks = bannerLinks.Count;
        RequestInterstitial();
        RequestBanner();
    }
    void Update()
    {
       
        // Cancelling first means repeated presses within half a second queue just one
        // CancelInterstitial.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (InterstitialShowing())
            {
                CancelInvoke("CancelInterstitial");
                Invoke("CancelInterstitial", 0.5f);

            }
        }
        if (AppController.isAdMobBannerShowing)
        {
            HideBanner();
        }
    }
    /// <summary>
    /// At the end of the list the cursor wraps to 0 if the "Repeat" setting is "true"; otherwise
    /// the total is zeroed and every later call returns at once. With 3 entries, cursor 3 and
    /// Repeat "true", entry 0 is checked next.
    /// </summary>
    public void RequestInterstitial()
    {
        Debug.Log("Problem is here " + totalInterstitialLinks + "  " + linkNumber);
        if (totalInterstitialLinks > 0)
        {
            if (linkNumber == totalInterstitialLinks && totalInterstitialLinks > 0)
            {


                if (PlayerPrefs.GetString("Repeat") == "true")
                {

                    Debug.Log("Repeat is On");
                    
                    linkNumber = 0;
                }
                else
                {
                    Debug.Log("Repeat is offf");
                    totalInterstitialLinks = 0;
                    
                    return;
                }

            }
            else if (totalInterstitialLinks == 0)
            {
                return;
            }
            if (totalInterstitialLinks > 0)
            {
                // Removing an installed entry shifts the next one into this index, so the cursor
                // stays put and UpdateIntList re-enters here until an uninstalled entry is found
                // or the list empties.
                if (IsAppInstalled(interstitialPackages[linkNumber].ToString()))
                {


                    Debug.Log("if : " + linkNumber);
                    UpdateIntList(linkNumber);
                }
                else
                {
                   
                    Debug.Log("Interstitial : " + linkNumber);
                    LoadingInterstitial();
                }
            }
        }
       

    }
    void LoadingInterstitial()
    {
        LoadedInst = null;
       
        Debug.Log("Interstitial Loaded " + linkNumber + "   " + interstitalLinks.Count);
        // Outside the list LoadedInst stays null, so nothing is shown.
        if (linkNumber < interstitalLinks.Count)
        {
            LoadedInst = (Sprite)interstitalLinks[linkNumber];
        }


    }
    public bool InterstitialIsLoaded()
    {
        if (LoadedInst != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }



    /// <summary>
    /// With "CPF" set to "true" the custom promotion comes first. If no sprite is ready,
    /// RequestInterstitial only prepares one for a later call and AdMob covers this one. Otherwise
    /// AdMob comes first, with the custom sprite as the fallback.
    /// </summary>
    public void ShowInterstitial()
    {

        if (PlayerPrefs.GetString("CPF") == "true")
        {
            if (InterstitialIsLoaded())
            {
                ShowCustomInterstitial();
            }
            else
            {
                RequestInterstitial();
                if (GoogleMobileAdsDemoScript.adMob.interstitial.IsLoaded() && AppController.isAdmobIntLoading == false)
                {
                    GoogleMobileAdsDemoScript.adMob.ShowInterstitial();
                }
                else
                {
                    GoogleMobileAdsDemoScript.adMob.RequestInterstitial();
                }
            }
        }
        else
        {
            if (GoogleMobileAdsDemoScript.adMob.interstitial.IsLoaded() && AppController.isAdmobIntLoading == false)
            {
                GoogleMobileAdsDemoScript.adMob.ShowInterstitial();
            }
            else
            {
                GoogleMobileAdsDemoScript.adMob.RequestInterstitial();
                ShowCustomInterstitial();
            }

        }
    }
    /// <summary>
    /// Mutes every AudioSource, hides both banners, shows the panel, and clears LoadedInst so the
    /// same sprite needs a new request. Exceptions are logged and swallowed.
    /// </summary>
    void ShowCustomInterstitial()
    {
        Debug.Log("Problem is here");
        try
        {

            if (InterstitialIsLoaded())
            {
                Debug.Log("Custom InterstitialLog: market://details?id=" + interstitialPackages[linkNumber].ToString() + "    " + linkNumber);
                AudioSource[] audios = FindObjectsOfType<AudioSource>();
                foreach (AudioSource audio in audios)
                {
                    audio.GetComponent<AudioSource>().volume = 0;
                }
                InterstitialShowed = true;
                GoogleMobileAdsDemoScript.adMob.HideAdmobBanner();
                HideBanner();
                // Child order matters: index 2 is the full-screen panel and index 1 is the banner.
                transform.GetChild(2).gameObject.SetActive(true);// inter
                transform.GetChild(2).gameObject.GetComponent<Image>().overrideSprite = LoadedInst;

                LoadedInst = null;
            }


        }
        catch (System.Exception er)
        {
            Debug.Log("Error " + er);
        }
    }

    public bool InterstitialShowing()
    {
        return InterstitialShowed;
    }

    public void ClickInterstitial()
    {
        LoadedInst = null;
        // The package is read before linkNumber is incremented below; in the other order the next
        // entry's page would open.
        Application.OpenURL("market://details?id=" + interstitialPackages[linkNumber].ToString());
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        foreach (AudioSource audio in audios)
        {
            audio.GetComponent<AudioSource>().volume = 1;
        }
        // Expects Camera.main to exist and carry an AudioListener.
        Camera.main.GetComponent<AudioListener>().enabled = true;
        InterstitialShowed = false;
        linkNumber ++;
        if (AppController.isAdMobBannerShowing)
        {
            GoogleMobileAdsDemoScript.adMob.ShowAdmobBanner();
        }
        else if (BannerIsLoaded())
        {
            ShowBanner();
        }
        // The cursor has already advanced, so this prepares the following entry.
        RequestInterstitial();


        transform.GetChild(2).gameObject.SetActive(false);

       
      
    }
    public void CancelInterstitial()
    {
        // Does the same restore as ClickInterstitial without opening the store page.
        Debug.Log("Interstitial Value CLicked " + linkNumber + "    " + interstitialPackages[linkNumber].ToString());
        linkNumber++;
        LoadedInst = null;
        Debug.Log("Problem is here " + linkNumber);
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        foreach (AudioSource audio in audios)
        {
            audio.GetComponent<AudioSource>().volume = 1;
        }
        if (!AppController.PutOffLogs)
        {
            Debug.Log("Interstial is canceled");
        }
        Camera.main.GetComponent<AudioListener>().enabled = true;
        InterstitialShowed = false;
        if (AppController.isAdMobBannerShowing)
        {
            GoogleMobileAdsDemoScript.adMob.ShowAdmobBanner();
        }
        else if (BannerIsLoaded())
        {
            ShowBanner();
        }


       
        transform.GetChild(2).gameObject.SetActive(false);
        RequestInterstitial();
    }

    /// <summary>
    /// Hides the panel only; audio, cursor and InterstitialShowed are left as they are.
    /// </summary>
    public void HideInterstitial()
    {
        transform.GetChild(2).gameObject.SetActive(false);
    }





    // big banner activating method

    public void RequestBanner()
    {
        // Runs only while the AdMob banner is off. The cursor advances and wraps past the end:
        // with 4 banners, cursor 3 becomes 4 and then 0. An installed package is removed via
        // UpdateBannerList, otherwise the image download starts. Both branches break, so the loop
        // runs once.
        Debug.Log("Requesting Banner " + totalBannerLinks);
        if (totalBannerLinks > 0)
        {
            if (AppController.isAdMobBannerShowing == false)
            {
                bannerlinkNumber = bannerlinkNumber + 1;
                if (bannerlinkNumber >= totalBannerLinks && totalBannerLinks > 0)
                {
                    bannerlinkNumber = 0;
                }
                else if (totalBannerLinks == 0)
                {
                    return;
                }
                while (bannerlinkNumber < totalBannerLinks)
                {
                    if (IsAppInstalled(bannerPackages[bannerlinkNumber].ToString()))
                    {
                        UpdateBannerList(bannerlinkNumber);
                        break;

                    }
                    else
                    {
                        StartCoroutine(bannerImageLoading(bannerLinks[bannerlinkNumber].ToString()));
                        break;
                    }
                }
                
                
            }
        }
    }




    IEnumerator bannerImageLoading(string url)
    {
        {
            Texture2D texture = new Texture2D(1, 1);

            WWW www = new WWW(url);
            yield return www;

            www.LoadImageIntoTexture(texture);

            LoadedBanner = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            
            if (!AppController.PutOffLogs)
            {
                Debug.Log("Banner : " + texture.width);
            }


            // BannerFirstTime is static and never reset, so this happens once per app run.
            if (BannerFirstTime == 0)
            {
                BannerFirstTime = 1;

                if (!AppController.isAdMobBannerShowing && BannerIsLoaded())
                {
                    ShowBanner();
                }
            }
        }

    }

    public bool BannerIsLoaded()
    {
        if (LoadedBanner != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Puts any waiting sprite on the Image, records its index, and reschedules itself after
    /// BannerRefreshTime seconds. RequestBanner then fetches the next image ahead of that tick.
    /// BannerRefreshTime must hold a whole number from the feed, or int.Parse throws.
    /// </summary>
    public void ShowBanner()
    {
        if (totalBannerLinks > 0)
        {

            Debug.Log("Banner Link: market://details?id=" + bannerPackages[bannerlinkNumber]);
            Debug.Log(" BSShownTime Time :" + bannerlinkNumber);
            transform.GetChild(1).gameObject.SetActive(false);

            CancelInvoke("ShowBanner");
            if (BannerIsLoaded())
            {
                BannerShowed = true;
                bannerShownID = bannerlinkNumber;
                transform.GetChild(1).gameObject.GetComponent<Image>().sprite = LoadedBanner;
                LoadedBanner = null;
                // The sprite is assigned even while AdMob's banner shows; it just stays hidden.
                if (!AppController.isAdMobBannerShowing)
                {
                    ShowBannerVisual();
                }
                Invoke("ShowBanner", int.Parse(PlayerPrefs.GetString("BannerRefreshTime")));

            }
            else
            {
                BannerShowed = false;
            }
            RequestBanner();//Change Link to next Values here..
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }

    }
    void ShowBannerVisual()
    {
        transform.GetChild(1).gameObject.SetActive(true);
    }



    public bool BannerShowing()
    {
        return BannerShowed;
    }

    public void ClickBanner()
    {
        Debug.Log("BSClicked Time :" + bannerlinkNumber);
        Application.OpenURL("market://details?id=" + bannerPackages[bannerShownID].ToString());
    }

    /// <summary>
    /// Cancelling the timer stops banner rotation until ShowBanner is called again.
    /// </summary>
    public void HideBanner()
    {
        BannerShowed = false;
        CancelInvoke("ShowBanner");
        transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes the entry from both lists. The cursor steps back so RequestBanner's increment lands
    /// on the same index, which now holds the next entry: removing index 2 sets the cursor to 1,
    /// and RequestBanner makes it 2 again.
    /// </summary>
    public void UpdateBannerList(int index)
    {
        bannerLinks.RemoveAt(index);

        
        bannerPackages.RemoveAt(index);
        totalBannerLinks = bannerLinks.Count;
        bannerlinkNumber--;
        if (totalBannerLinks == 0)
        {
            CancelInvoke("ShowBanner");
            HideBanner();
        }
        RequestBanner();
        Debug.Log("Updating Banner list" + bannerLinks.Count);
        
    }
    /// <summary>
    /// The cursor is left alone because the next entry shifts into this index.
    /// </summary>
    public void UpdateIntList(int index)
    {
        interstitalLinks.RemoveAt(index);

       
        interstitialPackages.RemoveAt(index);
        totalInterstitialLinks = interstitalLinks.Count;
        RequestInterstitial();
        Debug.Log("Updating Banner list" + interstitalLinks.Count);
        
    }

    //other Methods

    //rating

    public void ShowRateUsDB()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a player with no "isRated" value
        // counts as unrated.
        if(PlayerPrefs.GetInt("showRateUs") == 1 && PlayerPrefs.GetInt("isRated") == 0)
        { rateUsDB.SetActive(true);
        }
        
    }

    public void CloseRateUsDB()
    {
        rateUsDB.SetActive(false);
    }
    //Installed Apps Check:
    public static bool IsAppInstalled(string bundleID)
    {
        // A package counts as installed only if PackageManager returns a launch intent for it.
        // Packages without a launchable activity, and calls that throw, count as not installed.
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        if (!AppController.PutOffLogs)
        {
            Debug.Log(" ********LaunchOtherApp ");
        }
        AndroidJavaObject launchIntent = null;

        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
            Debug.Log("App Is Installed");
        }
        catch (System.Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }

        if (launchIntent == null)
            return false;
        else
            return true;
    }

}
