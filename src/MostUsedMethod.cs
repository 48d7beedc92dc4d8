/*
 * Lazily created singleton holding store, social and ad identifiers; it builds rating, more-apps,
 * like and share links and launches Android share intents. Link getters use the app-scheme form
 * when the matching package is installed, found by scanning the package manager through JNI, and
 * the http form otherwise, with the isAmazon flag picking the store family. Sharing runs as a
 * coroutine: optionally capture a screenshot, wait, load it back from persistentDataPath, then
 * share the image if it has bytes or plain text if not. The rate prompt rests on two PlayerPrefs
 * keys.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class MostUsedMethod : MonoBehaviour {

    /// <summary>
    /// Only Instance assigns this, so a copy of the component created any other way is not the one
    /// Instance returns.
    /// </summary>
    private static MostUsedMethod current = null;
    /// <summary>
    /// Copied from GlobalValues in Start, so these defaults hold until the created object's first
    /// frame.
    /// </summary>
    public bool isAmazon = false;
    public bool isAdsOn = false;
    /// <summary>
    /// Appended to the more-apps search links; empty by default, giving a search with no publisher.
    /// </summary>
    public string playStoreDeveloperName = string.Empty;


    public string iosMoreAppLink = "https://apps.example/us/developer/example-developer/id000000000";
    public string iosRateUsLink = "https://apps.example/us/app/sumotori-drunken-wrestle/id000000000?ls=1&mt=8";
    public string amazonRateUsLink = "amzn://apps/android?p=";
    public string amazonRateUsLinkHttp = "http://www.amazon.com/gp/mas/dl/android?p=";
    public string playRateUsLink = "market://details?id=";
    public string playRateUsLinkHttp = "https://play.google.com/store/apps/details?id=";
    public string playMoreAppLink = "market://search?q=pub:";
    public string playMoreAppLinkHttp = "http://play.google.com/store/search?q=pub:";
    /// <summary>
    /// getMoreAppLink replaces every x in these two links with Application.identifier.
    /// </summary>
    public string amazonMoreAppLink = "amzn://apps/android?p=x&showAll=1";
    public string amazonMoreAppLinkHttp = "http://www.amazon.com/gp/mas/dl/android?p=x&showAll=1";
    public string fb = "fb://page/000000000000000";
    public string facebook = "https://social.example/example-studio/";
    /// <summary>
    /// Read back from persistentDataPath by doSharing after capture.
    /// </summary>
    public string screenShotName = "screentoshare.png";
    /// <summary>
    /// Static, so it lasts for the run but not across launches; ShareUs uses it to capture a single
    /// screenshot per run.
    /// </summary>
    public static bool isTakenAlready;
    /// <summary>
    /// The getters below return only the android ids.
    /// </summary>
    public string IosBannerId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    public string IosInterId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    public string IosVideoId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    public string androidBannerId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    public string androidInterId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    public string androidVideoId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";


    void Start()
    {
        isAmazon = GlobalValues.isAmazon;
        isAdsOn = GlobalValues.isAdsOn;
    }
    public string getAdmobBannerId()
    {
        return androidBannerId;
    }
    public string getAdmobInterId()
    {
        return androidInterId;
    }
    public string getAdmobVideoId()
    {
        return androidVideoId;
    }

    /// <summary>
    /// First access creates a GameObject that survives scene loads and adds this component; the
    /// empty setter ignores assignments.
    /// </summary>
    public static MostUsedMethod Instance
    {
        get
        {
            if (current == null)
            {
                GameObject go = new GameObject();
                current = go.AddComponent<MostUsedMethod>();
                go.name = "MostUsedMethod";
                DontDestroyOnLoad(go);
            }

            return current;
        }
        set { }
    }

    /// <summary>
    /// With isAmazon false and a store package installed the result is playRateUsLink plus
    /// Application.identifier; with neither package present it is the http form plus the
    /// identifier.
    /// </summary>
    public string getRateUsLink()
    {
        if (isAmazon)
        {
            if (checkPackageAppIsPresent("com.amazon.venezia"))
            {
                return amazonRateUsLink + Application.identifier;
            }
            return amazonRateUsLinkHttp + Application.identifier;
        }
        if (checkPackageAppIsPresent("com.android.vending") || checkPackageAppIsPresent("com.google.market"))
        {
            return playRateUsLink + Application.identifier;
        }
        return playRateUsLinkHttp + Application.identifier;
    }

    /// <summary>
    /// Same package checks as getRateUsLink; the store-family links are keyed by the app id, the
    /// other links by the developer name.
    /// </summary>
    public string getMoreAppLink()
    {
        if (isAmazon)
        {
            if (checkPackageAppIsPresent("com.amazon.venezia"))
            {
                return amazonMoreAppLink.Replace("x", Application.identifier);
            }
            return amazonMoreAppLinkHttp.Replace("x", Application.identifier);
        }
        if (checkPackageAppIsPresent("com.android.vending") || checkPackageAppIsPresent("com.google.market"))
        {
            return playMoreAppLink + playStoreDeveloperName;
        }
        return playMoreAppLinkHttp + playStoreDeveloperName;
    }

    /// <summary>
    /// Uses the app-scheme page link when the social app package is installed, else the web link.
    /// </summary>
    public string getlikeUsLink()

    {
        if (checkPackageAppIsPresent("com.facebook.katana"))
        {
            return fb;
        }
        return facebook;
    }

    /// <summary>
    /// Always the http store page plus the app id, with no package check; only isAmazon picks the
    /// family.
    /// </summary>
    public string getshareUsLink()
    {
        if (isAmazon)
        {
            return amazonRateUsLinkHttp + Application.identifier;
        }
        return playRateUsLinkHttp + Application.identifier;
    }

    /// <summary>
    /// Lists every installed package through the current Unity activity's PackageManager and
    /// compares names exactly, so each link request scans all installed apps; it needs the Android
    /// player for AndroidJavaClass.
    /// </summary>
    public static bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");

        AndroidJavaObject packages = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int packSize = packages.Call<int>("size");

        for (int i = 0; i < packSize; i++)
        {
            AndroidJavaObject pack = packages.Call<AndroidJavaObject>("get", i);
            string packName = pack.Get<string>("packageName");
            if (packName.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Null or empty url and message fall back to getshareUsLink and the default text; the work
    /// happens in the doSharing coroutine, so this returns before anything is shared.
    /// </summary>
    public void shareMethod(string url = "", string message = "", bool takeScreenShot = true)
    {
        Debug.Log("OnShareCalled");
        if (String.IsNullOrEmpty(message))
        {
            message = "This Game is Awesome Play it and make your score best.";
        }

        if (String.IsNullOrEmpty(url))
        {
            url = getshareUsLink();
        }
        StartCoroutine(doSharing(url, message, takeScreenShot));
    }
    public void TakeScreenShotandSave()
    {
        // With a bare file name, the capture lands in persistentDataPath on mobile and is not
        // ready at once, hence the waits in doSharing.
        Application.CaptureScreenshot(screenShotName);
        isTakenAlready = true;
    }

    private IEnumerator doSharing(string url, string message, bool takeScreenShot)
    {
        if (takeScreenShot)
        {
            TakeScreenShotandSave();
        }
        yield return new WaitForSeconds(0.1f);
        string path = Path.Combine(Application.persistentDataPath, screenShotName);

        yield return new WaitForSeconds(0.2f);
        WWW loadedImage = new WWW("file://" + path);
        yield return loadedImage;
        if (loadedImage.bytes.Length > 0)
        {
            Texture2D sprite = loadedImage.texture;
            ShareImage(url, message, sprite);
        }
        else
        {
            ShareImage(url, message);
        }
    }

    public bool shouldShowRemoveAdsButton()
    {
        // True only when GlobalValues has both isAmazon and isAdsOn set.
        if (GlobalValues.isAmazon && GlobalValues.isAdsOn)
        {
            return true;
        }
        return false;
    }
    //rate Us
    public int gamePlayedCount
    {
        // Kept in PlayerPrefs, so a key never written reads as 0.
        set { PlayerPrefs.SetInt("gpcount", value); }
        get { return PlayerPrefs.GetInt("gpcount"); }
    }

    public bool isRated
    {
        // Stored as 1 or 0; any nonzero stored value reads as true.
        get { return PlayerPrefs.GetInt("israted1") != 0; }

        set
        {
            PlayerPrefs.SetInt("israted1", value ? 1 : 0);
        }
    }
    public bool ShouldShowRate()
    {
        // More than five games and not yet rated: a count of 6 with isRated false gives true, a
        // count of 5 gives false.
        if (gamePlayedCount > 5)
        {
            if (!isRated)
            {
                return true;
            }

            return false;
        }

        return false;
    }
    public bool shouldShowLeaderboard()
    {
        return false;
    }
    public void YesRateUs()
    {
        // Setting isRated first makes ShouldShowRate return false from then on.
        isRated = true;
        Application.OpenURL(getRateUsLink());
    }
    /// <summary>
    /// With a texture it saves a PNG under a timestamped name and sends an ACTION_SEND intent
    /// carrying the file URI and message plus url; if that throws, it sends the text-only intent
    /// instead. Without a texture it sends text only and ignores failures.
    /// </summary>
    void ShareImage(string url, string message, Texture2D texture = null)
    {

        if (texture != null)
        {
            try
            {
                byte[] dataToSave = texture.EncodeToPNG();
                // The name has one-second resolution, so two shares in the same second write to
                // the same file.
                string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

                File.WriteAllBytes(destination, dataToSave);

                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

                // The later setType call overrides this one, so the intent is sent as image/png.
                intentObject.Call<AndroidJavaObject>("setType", "text/plain");
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), string.Empty + message + "\n" + url);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
                intentObject.Call<AndroidJavaObject>("setType", "image/png");

                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intentObject);
            }
            catch
            {
                // Fallback after the image path throws: the same intent without the stream extra.
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

                intentObject.Call<AndroidJavaObject>("setType", "text/plain");
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), string.Empty + message + "\n" + url);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");

                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intentObject);

            }
        }
        else
        {
            try
            {
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                intentObject.Call<AndroidJavaObject>("setType", "text/plain");
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), string.Empty + message + "\n" + url);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");

                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intentObject);
            }
            catch
            {
            }
        }
    }
}
