/*
 * Main menu. On Android it shows an AdMob banner and interstitial and initializes Unity Ads and
 * AdColony. On the first visit in a run, the static IsgameStarted is false, so a splash image
 * pulses for two seconds before SetMainMenu hides it. Later visits go straight to SetRefrences.
 * SetRefrences instantiates an active copy of the Mainmenu object and starts a video ad,
 * alternating networks through the "vid_Ads" key. Buttons load scene 2, open store pages or quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScene : MonoBehaviour {

    public GameObject Play;
    public GameObject Exit;
    public Camera ControllerCamera;
    RaycastHit hit;
    public AudioClip click;
    public GameObject ExitDialoge, Yes, No;
    bool isActive = false;
    public static bool IsgameStarted=false;

    public Image spriterenderer;
    public Color mainColor;
    public Color  secondcolor;
    public GameObject Mainmenu,MoreApps;
    GameObject mainmenuclone;


    // Use this for initialization
    void Start () {

        if (Application.platform == RuntimePlatform.Android)
        {
            AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.Standard, AdmobAd.AdLayout.Bottom);
            AdmobAd.Instance().ShowBannerAd();
            AdmobAd.Instance().ShowInterstitialAd();
            AdsTest.InitializeUnityAds(false);
            AdsTest.InitializeAdsColony();
        }
        mainColor = new Color(1f, 1f, 1f);
        secondcolor = new Color(1f, 1f, 1f, 0.6f);

        // IsgameStarted is static, so it survives scene loads. Returning from a level skips the
        // splash.
        if (!IsgameStarted)
        {
            Invoke("SetMainMenu", 2);
        }
        if(IsgameStarted)
        {
            spriterenderer.gameObject.SetActive(false);
            SetRefrences();
        }

    }
    void Update()
    {
        if (!IsgameStarted)
        {

            // PingPong(Time.time * 0.5, 1) goes 0→1→0 every four seconds, so alpha swings between
            // 1 and 0.6.
            spriterenderer.material.color = Color.Lerp(mainColor, secondcolor, Mathf.PingPong(Time.time * 0.50f, 1));
        }
    }

    public void MoreAppsLink()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        Debug.Log("Called");

    }
    public void Playbutton()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        Application.LoadLevel(2);
    }

    void Exitbutton()
    {
        ExitDialoge.SetActive(true);
        isActive = true;
        GetComponent<AudioSource>().PlayOneShot(click);
    }
    public void Onyesclick()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        Application.Quit();
    }
    void On_noClick()
    {
        isActive = false;
        GetComponent<AudioSource>().PlayOneShot(click);
        ExitDialoge.SetActive(false);
    }
    public void Button_Rateus()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.army.sniper.assault.war");
    }
    void SetRefrences()
    {
        // The clone is kept so that Loading_event can reach its children, which requires
        // SetRefrences to have run first.
        mainmenuclone = Instantiate(Mainmenu, Mainmenu.transform.position, Mainmenu.transform.rotation) as GameObject;
        mainmenuclone.SetActive(true);

            // A 0 or missing value shows Unity Ads and sets 1, so the next visit shows AdColony
            // and resets the key to 0.
            if (PlayerPrefs.GetInt("vid_Ads") == 0)
            {
                StartCoroutine(AdsTest.displayunityads());
                PlayerPrefs.SetInt("vid_Ads", 1);
            }
            else
            {
                StartCoroutine(AdsTest.DisplayColonyAds());
                PlayerPrefs.SetInt("vid_Ads", 0);
            }
    }
    void SetMainMenu()
    {
        IsgameStarted = true;
        spriterenderer.material.color = new Color(1, 1, 1, 1);
        spriterenderer.gameObject.SetActive(false);
        SetRefrences();

    }
    public void Loading_event()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
         
        // Hides child 3 and shows child 2 under the clone's first child.
        mainmenuclone.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
        mainmenuclone.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
       }
}
