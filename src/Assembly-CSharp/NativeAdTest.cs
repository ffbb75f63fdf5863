using AudienceNetwork;
using AudienceNetwork.Utility;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/**
 * NativeAdTest can be assigned to a GameObject to handle loading, rendering
 * and clicking native ads.
 */

[RequireComponent (typeof(CanvasRenderer))]
[RequireComponent (typeof(RectTransform))]

public class NativeAdTest : MonoBehaviour
{

    private NativeAd nativeAd;
    private bool loggedImpression;

    private string placement_Id;

    /**
     * UI Elements to populate with native ad content e.g. images and text.
     */
    [Header("Text:")]
    public Text title;
    public Text callToAction;

    [Header("Images:")]
    public Image iconImage;

    [Header("Buttons:")]
    public Button callToActionButton;

    private bool firstDisable;
    private bool logInpressions;

    void Awake()
	{
        // Kept across scene loads so the ad and its delegates stay alive until OnDestroy disposes
        // them.
        DontDestroyOnLoad(this.gameObject);
	}
	

    void Update()
    {
        // firstDisable flips once the cover image has been applied, so the sprite and
        // SetNativeAdBtn run only once and later frames do nothing.
        if (this.firstDisable == false)
        {
               



            // CoverImage stays null until the LoadCoverImage coroutine started in NativeAdDidLoad
            // finishes, so this check repeats each frame until then.
            if (nativeAd != null && this.nativeAd.CoverImage != null)
            {
                this.iconImage.sprite = this.nativeAd.CoverImage;
                this.firstDisable = true;
                FacebookNativeManager.Instance.SetNativeAdBtn(this.gameObject);
            }


        }
    }

    /**
     * Destroy the native ad and its resources.
     */

    void OnDestroy()
    {
        if (this.nativeAd)
        {
            this.nativeAd.Dispose();

        }
        Debug.Log("NativeAdTest was destroyed!");
    }


    public void InitializeAD(string id)
    {

        this.placement_Id = id;

        // Create a native ad request with a unqiue placement ID (generate your own on the Facebook app settings).
        // Use different ID for each ad placement in your game.

        Debug.Log("Initialize NATIVE AD");

        this.nativeAd = new NativeAd(placement_Id);

        // The call-to-action button is the registered clickable view for impression and click
        // tracking.
        this.nativeAd.RegisterGameObjectForImpression(this.gameObject, new[] { this.callToActionButton });

        AdSettings.AddTestDevice("YOUR_TEST_DEVICE_HASH_1");
        AdSettings.AddTestDevice("YOUR_TEST_DEVICE_HASH_2");
        AdSettings.AddTestDevice("YOUR_TEST_DEVICE_HASH_3");
        AdSettings.AddTestDevice("YOUR_TEST_DEVICE_HASH_4");

        // Set delegates to get native ad events.

        this.nativeAd.NativeAdDidLoad = delegate ()
        {

            Debug.Log("Loading images...");
            // Use the CoverImageURL to load the native ad image using StartCoroutine
            StartCoroutine(this.nativeAd.LoadCoverImage(this.nativeAd.CoverImageURL));

            // Use native ad properties to populate UI elements



            string titleString = this.nativeAd.Title;


            // Titles longer than 20 characters keep their first 20 plus "...", so a 25-character
            // title shows as 23 characters.
            if (titleString.Length > 20)
            {
                titleString = titleString.Substring(0, 20) + "...";
            }

            this.title.text = titleString;

            LogImpression();
            this.callToAction.text = this.nativeAd.CallToAction;



        };

        this.nativeAd.NativeAdDidFailWithError = delegate (string error)
        {
            Debug.Log("ERROR SCROLLLLLLLLLLLLLLLLLLLLLLLLLLL "+error);
            // A load failure removes the whole GameObject, which also runs OnDestroy.
            Destroy(transform.gameObject);
        };

        this.nativeAd.NativeAdWillLogImpression = delegate ()
        {
            this.loggedImpression = true;
            Debug.Log("Native ad logged impression.");



        };

        this.nativeAd.NativeAdDidClick = delegate ()
        {
            Debug.Log("Native ad clickedaaaaaaaaaaaaaaaaaaaaaaa.");
            AdClicked();


        };

        this.nativeAd.LoadAd();

        Debug.Log("Native ad loading...");

        this.callToActionButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            AdClicked();

        });
    }

    private void AdClicked()
    {
        Debug.Log("Native ad clicked.");

        FacebookNativeManager.Instance.ClickedOdAD(this.gameObject);
    }


    /**
     * Simulates a click of the callToActionButton.
     */

    public void SimulateClick()
    {
        this.callToActionButton.onClick.Invoke();
    }

    /**
     * Open the AdChoices information.
     */

    public void AdChoices()
    {
        Application.OpenURL("https://m.facebook.com/ads/ad_choices");
    }


    public void LogImpression()
    {

        // The flag limits ExternalLogImpression to one call per component, even if NativeAdDidLoad
        // fires again.
        if (this.logInpressions == false)
        {
            this.nativeAd.ExternalLogImpression();
            this.logInpressions = true;
        }
        
    }







}
