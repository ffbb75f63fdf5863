/*
 * Loads one Audience Network native ad into a canvas card, fills its title, call-to-action text
 * and a single image, and drives an animator "Open" flag from the ad's state. SetId stores the
 * placement id, and Update starts the ad once, on the first frame the object is active. The load
 * callback starts an image coroutine, fills the text, logs an impression and sets opened. Update
 * then copies whichever image has arrived into the card and opens it. A button click clears
 * opened, which closes the card. DestryAfterDelete disposes the ad, takes the card out of layout,
 * calls FacebookNativeManager.Instance.UpdateCanasAds(1) and destroys the object.
 */
using AudienceNetwork;
using AudienceNetwork.Utility;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/**
 * NativeAdTestCanvas can be assigned to a GameObject to handle loading, rendering
 * and clicking native ads.
 */

[RequireComponent (typeof(CanvasRenderer))]
[RequireComponent (typeof(RectTransform))]
public class NativeAdTestCanvas : MonoBehaviour
{
    private NativeAd nativeAd;
    private string placement_Id;
    private bool loggedImpression;
    public Animator animator;

    /**
     * UI Elements to populate with native ad content e.g. images and text.
     */
    [Header("Text:")]
    public Text title;
    public Text callToAction;

    [Header("Images:")]
    public bool iconImage;
    public Image image;

    [Header("Buttons:")]
    public Button callToActionButton;

    /// <summary>
    /// Set by the load callback and cleared by a button click; together with loadedImages it
    /// decides the animator state.
    /// </summary>
    private bool opened;
    private bool initalized;
    private bool loadedImages;

    void Awake()
	{

        animator = GetComponent<Animator>();
        // Keeps the card and its ad alive across scene loads.
        DontDestroyOnLoad(transform.gameObject);
    }
	

    void Update()
    {
        if (this.initalized == false)
        {


            // The id is read only here, so SetId must run before the first frame in which the
            // object is active.
            if (this.placement_Id != string.Empty)
            {


                if (this.gameObject.activeSelf)
                {
                    this.initalized = true;
                    InitializeAD();
                }
            }
            // Skips the rest of Update until the ad has been started; while the object is
            // inactive, this check repeats every frame.
            return;
            
        }

        // Both flags are needed: between the load callback and the end of the image download,
        // opened is true but loadedImages is false, so "Open" stays false.
        if (this.opened && loadedImages)
        {
            if (animator!=null)
            animator.SetBool("Open", true);

            // Puts the card back into its parent's layout; DestryAfterDelete sets ignoreLayout to
            // true again.
            if (this.transform.parent.GetComponent<LayoutElement>() != null)
            {
                this.transform.parent.GetComponent<LayoutElement>().ignoreLayout = false;

         
            }
        }
        else
        {

            if (animator != null)
            animator.SetBool("Open", false);

        }

   

        if (nativeAd != null)
        {
            // The cover image wins when both exist. The sprite is reassigned every frame once an
            // image is present, and loadedImages is never cleared.
            if (this.nativeAd.CoverImage != null||this.nativeAd.IconImage!=null)
            {
                this.loadedImages = true;

                if (this.nativeAd.CoverImage != null)
                {
                    this.image.sprite = this.nativeAd.CoverImage;
                }
                else
                {
                    this.image.sprite = this.nativeAd.IconImage;
                }
              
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

    public void SetId(string id)
    {
        this.placement_Id = id;
    }

   


	 private void InitializeAD(){
        // Create a native ad request with a unqiue placement ID (generate your own on the Facebook app settings).
        // Use different ID for each ad placement in your game.
        Debug.Log("InitializeAD");
    


        Debug.Log("Initialize NATIVE AD");

        this.nativeAd = new NativeAd(this.placement_Id);

        this.nativeAd.RegisterGameObjectForImpression(this.gameObject, new[] { this.callToActionButton });
        AdSettings.AddTestDevice("YOUR_TEST_DEVICE_HASH_1");
        AdSettings.AddTestDevice("YOUR_TEST_DEVICE_HASH_3");
        AdSettings.AddTestDevice("YOUR_TEST_DEVICE_HASH_2");
        AdSettings.AddTestDevice("YOUR_TEST_DEVICE_HASH_4");

        // Set delegates to get native ad events.
        this.nativeAd.NativeAdDidLoad = delegate ()
        {
            // Use the CoverImageURL and IconImageURL to load the native ad images using StartCoroutine
            if (this.iconImage)
            {
                StartCoroutine(this.nativeAd.LoadIconImage(this.nativeAd.IconImageURL));
            }
            else
            {
                StartCoroutine(this.nativeAd.LoadCoverImage(this.nativeAd.CoverImageURL));
            }
         

            // Use native ad properties to populate UI elements



            string titleString = this.nativeAd.Title;

            // A 25-character title becomes its first 20 characters plus "...", 23 in all; titles
            // of 20 or fewer stay as they are.
            if (titleString.Length > 20)
            {
                titleString = titleString.Substring(0, 20) + "...";
            }

            this.title.text = titleString;
            this.callToAction.text = this.nativeAd.CallToAction;
          
            LogImpression();
            opened = true;

          

        };

        // Destroying the GameObject runs OnDestroy, which disposes the ad.
        this.nativeAd.NativeAdDidFailWithError = delegate (string error)
        {
           Debug.Log("ERROR qwqwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwww " + error);
            Destroy(transform.gameObject);
        };

        this.nativeAd.NativeAdWillLogImpression = delegate ()
        {
            Debug.Log("Native ad logged impression.");

        };

        this.nativeAd.NativeAdDidClick = delegate ()
        {
            Debug.Log("Native ad clickedaaaaaaaaaaaaaaaaaaaaaaa.");


        };

        this.nativeAd.LoadAd();

        Debug.Log("Native ad loading...");

        // Each click runs AdClicked, which clears opened, so Update sets "Open" to false.
        this.callToActionButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            AdClicked();

        });
    }


    public void DestryAfterDelete()
    {

        this.nativeAd.Dispose();
        // With the field null, Update stops copying sprites and LogImpression does nothing.
        this.nativeAd = null;
        if (this.transform.parent.GetComponent<LayoutElement>() != null)
        {
            this.transform.parent.GetComponent<LayoutElement>().ignoreLayout = true;

           
        }

        FacebookNativeManager.Instance.UpdateCanasAds(1);
        Destroy(this.gameObject);
    }


    private void AdClicked()
    {

        this.opened = false;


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


    /**
     * Perform an impression action, loging the impression with Facebook.
     */
    public void LogImpression()
    {
        // At most one ExternalLogImpression per component; if the ad is null, the flag stays false
        // so a later call can still log.
        if (this.logInpressions == false)
        {
            if (this.nativeAd != null)
            {
                this.nativeAd.ExternalLogImpression();

                this.logInpressions = true;
            }
            
        }
			
    }

    private bool logInpressions;
}
