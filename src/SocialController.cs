/*
 * Handles Facebook SDK start-up, a persisted rate-the-app prompt and opening social pages,
 * preferring the native app over the web. Start subscribes to the rate-UI event and initializes
 * the SDK. Each rate-UI event counts a game and shows the dialog on the 30th and 90th game while
 * the prompt is still enabled. Links go through OpenAppUrl to the static OpenURL. On Android,
 * OpenURL checks asynchronously whether the app's package is installed and opens the app or web
 * URL from the callback.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;


public class SocialController : MonoBehaviour
{
    #region Singleton
    private static SocialController instance;
    public static SocialController Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(SocialController)) as SocialController;
            }
            return instance;
        }
    }
    #endregion

    #region CONSTANS
    private const string APPLE_ID = "YOUR_APPLE_APP_ID";
    private const string STORE_URL_ANDROID = "market://details?id=ch.dordeFen.EcoDriver";

    private const string APP_URL_FACEBOOK_ECODRIVER = "";
    private const string APP_URL_FACEBOOK_DRADELIX = "fb://page/YOUR_FACEBOOK_PAGE_ID";
    private const string APP_URL_TWITTER_ECODRIVER = "";
    private const string APP_URL_TWITTER_DRADELIX = "twitter://user?screen_name=dradelix";

    private const string WEB_URL_FACEBOOK_ECODRIVER = "";
    private const string WEB_URL_FACEBOOK_DRADELIX = "https://www.facebook.com/dradelix.ch";
    private const string WEB_URL_TWITTER_ECODRIVER = "https://twitter.com/talrivexrising";
    private const string WEB_URL_TWITTER_DRADELIX = "http://www.twitter.com/dradelix";

    private const string PACKAGE_NAME_FACEBOOK = "com.facebook.katana";
    private const string PACKAGE_NAME_TWITTER = "com.twitter.android";
    #endregion

    private int gamesPlayed;
    public Text displayText;
    /// <summary>
    /// Set on the first retry that InitCallback starts after a failed initialization.
    /// </summary>
    private bool fbInitretried = false;

    void Update()
    {
        // Pressing R runs FBInit again, which initializes the SDK if needed and otherwise
        // activates the app.
        if(Input.GetKeyDown(KeyCode.R))
        {
            FBInit();
        }
    }

    // generic initialization
    public void FBInit()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    /// <summary>
    /// Runs when FB.Init finishes. On success it activates the app; otherwise it calls FBInit
    /// again, setting fbInitretried on the first retry.
    /// </summary>
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else if (!fbInitretried)
        {
            fbInitretried = true;
            FBInit();
        }
        else
        {
            FBInit();
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
    }

    // Use this for initialization
    void Start()
    {
        EventManager.EventShowRateUI += HandleEventShowUI;
        FBInit();
    }

    void OnDestroy()
    {
        EventManager.EventShowRateUI -= HandleEventShowUI;
    }

    /// <summary>
    /// Dialog texts come from TextManager keys. Android gets the store URL and iOS the Apple id;
    /// other platforms set neither.
    /// </summary>
    void ShowRateDialog()
    {
        MobileNativeRateUs androidRateUs = new MobileNativeRateUs(TextManager.Get("rate_dialog_header"), TextManager.Get("rate_dialog_message"), TextManager.Get("rate_dialog_yes"), TextManager.Get("rate_dialog_later"), TextManager.Get("rate_dialog_no"));
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                androidRateUs.SetAndroidAppUrl(STORE_URL_ANDROID);
                break;
            case RuntimePlatform.IPhonePlayer:
                androidRateUs.SetAppleId(APPLE_ID);
                break;
        }

        // start listening to dialog events and load the dialog window
        androidRateUs.Start();

        // subscribe to on complete result callback
        androidRateUs.OnComplete += OnDialogComplete;

    }

    /// <summary>
    /// Takes the app URL first, but OpenURL takes the web URL first, so the order is swapped in
    /// these calls. Other platforms open only the web URL.
    /// </summary>
    public void OpenAppUrl(string appURL, string webURL, string packageName)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                OpenURL(webURL, appURL, packageName);
                break;
            case RuntimePlatform.IPhonePlayer:
                OpenURL(webURL, appURL, packageName);
                break;
            default:
                OpenURL(webURL);
                break;
        }
    }

    public void OpenAppUrl(string appURL, string webURL)
    {
        OpenAppUrl(appURL, webURL, string.Empty);
    }

    public void OpenFacebookDradelix()
    {
        OpenAppUrl(APP_URL_FACEBOOK_DRADELIX, WEB_URL_FACEBOOK_DRADELIX, PACKAGE_NAME_FACEBOOK);
    }

    void OpenFacebookTalrivex()
    {
        OpenAppUrl(string.Empty, string.Empty, PACKAGE_NAME_FACEBOOK);
    }

    public void OpenTwitterDradelix()
    {
        OpenAppUrl(APP_URL_TWITTER_DRADELIX, WEB_URL_TWITTER_DRADELIX, PACKAGE_NAME_TWITTER);
    }

    void OpenTwitterTalrivex()
    {
        OpenAppUrl(string.Empty, WEB_URL_TWITTER_ECODRIVER, PACKAGE_NAME_TWITTER);
    }

    /// <summary>
    /// The game counter is read, incremented and stored only while show_rate_dialog is exactly
    /// "true". For example, the 30th counted game shows the dialog and the 31st does not.
    /// </summary>
    void HandleEventShowUI()
    {
        if (CryptoPlayerPrefs.GetString("show_rate_dialog", "true") == "true")
        {
            gamesPlayed = CryptoPlayerPrefs.GetInt("games_played", 0);
            gamesPlayed++;

            if (gamesPlayed == 30 || gamesPlayed == 90)
            {
                ShowRateDialog();
            }

            CryptoPlayerPrefs.SetInt("games_played", gamesPlayed);
        }
    }

    /// <summary>
    /// Storing bool.FalseString ("False") turns the prompt off for good, because HandleEventShowUI
    /// compares the value with "true". Any other result leaves the prompt on.
    /// </summary>
    private void OnDialogComplete(MNDialogResult res)
    {
        // Dialog was completed and user rated or declined the game
        if (res == MNDialogResult.RATED || res == MNDialogResult.DECLINED)
        {
            CryptoPlayerPrefs.SetString("show_rate_dialog", bool.FalseString);
        }
    }

    /// <summary>
    /// An empty package name always opens the web URL. On Android the URLs are kept in static
    /// fields because the package check answers through a callback, and that callback reads the
    /// pair stored last.
    /// </summary>
    public static void OpenURL(string webURL, string appURL, string packageName)
    {
        if(string.IsNullOrEmpty(packageName))
        {
            Application.OpenURL(webURL);
        }
        else
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    _webURL = webURL;
                    _appURL = appURL;
                    AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;
                    AndroidNativeUtility.Instance.CheckIsPackageInstalled(packageName);
                    break;
                case RuntimePlatform.IPhonePlayer:
                    NativeBridge.OpenAppUrl(webURL, appURL);
                    break;
                default:
                    Application.OpenURL(webURL);
                    break;
            }
        }
    }

    public static void OpenURL(string webURL, string appURL)
    {
        OpenURL(webURL, appURL, string.Empty);
    }

    public static void OpenURL(string webURL)
    {
        Application.OpenURL(webURL);
    }

    static private string _webURL = string.Empty;
    static private string _appURL = string.Empty;
    /// <summary>
    /// Opens the app URL when the package check succeeded and the web URL otherwise, then
    /// unsubscribes so that each check opens one URL.
    /// </summary>
    static void OnPackageCheckResult(AN_PackageCheckResult res)
    {
        if (res.IsSucceeded == true)
        {
            Application.OpenURL(_appURL);
        }
        else
        {
            Application.OpenURL(_webURL);
        }
        AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
    }
}
