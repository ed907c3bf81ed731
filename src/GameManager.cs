/*
 * Runs one gameplay level. It starts a countdown GameTimer, loops the battle music, wires the
 * dialog buttons, and counts objects tagged "Enemies" each frame to show kills. The per-level
 * arrays are indexed by Application.loadedLevel - 3, so gameplay scenes begin at build index 3.
 * When no enemies remain, it shows the completion dialog, unlocks the next level in the "levels"
 * key and sets Constants.isgameover. When time runs out, GameTimer calls Time_up_dialog instead.
 * The static Constants flags isgameover and Isgamepaused are shared with GameTimer and gate both
 * paths.
 */
using UnityEngine; 
using UnityEngine.UI; 
public class GameManager : MonoBehaviour {
    public Button Restart_gameOver;
    public Button Mainmenu_gameover;
    public Button Mainmenu_pause;
    public Button Restart_gamepause;
    public Button Next_button;
    public Button Resume_button;
    public Button Pause_button;
    public Text text_kill;
    public Text text_cash;
    public Text text_time;
    public Text text_kill_gameover;
    public Transform[] weapons;
    public GameObject game_pause_dialog;
    public GameObject game_over_dialog;
    public EnemyManager enemymanger;
    public AudioClip button_clicksound;
    public AudioClip battle_sound;
    public AudioClip pointsound;
    public AudioClip gameOverSound;
    protected AudioSource battlesource;
    protected AudioSource click_source;
    protected AudioSource scoreSource;
    public Sprite gameCompleteimage;
    /// <summary>
    /// Static so that GameTimer can read the current level's duration. It holds seconds per level.
    /// </summary>
    public static int[] timeperlevel;
    /// <summary>
    /// Holds the starting enemy count per level. Kills are this count minus the enemies still
    /// tagged in the scene.
    /// </summary>
    private int[] enemiesperlevel;
    private int scorecounter =0;
    private bool showad;

    private float counterRate;
 
    private GameTimer gametimer;


    public Text pointcounter;

    /// <summary>
    /// Activates only weapons named "MK11" and leaves the others as they are.
    /// </summary>
    void OnEnable()
    {
        foreach(Transform transform in weapons)
        {
            if(transform.name=="MK11")
            {
                transform.gameObject.SetActive(true);
            }
        }
       
    }
	// Use this for initialization
	void Start () {
        scorecounter = 0;
        Constants.isgameover = false;
        Constants.Isgamepaused = false;
        // Example: scene 3 gets 60 seconds and scene 4 gets 50.
        timeperlevel = new int[] { 60, 50, 60, 60, 80, 160, 180, 200, 220, 240 };
        enemiesperlevel = new int[] { 4, 3, 4, 4, 4 };

        // InitTimer stores the duration before Start_timer runs, because Start_timer computes the
        // end time from it.
        gametimer = Createtimer(timeperlevel[Application.loadedLevel - 3]);
        gametimer.Start_timer();

        click_source = this.transform.gameObject.AddComponent<AudioSource>();
        click_source.rolloffMode = AudioRolloffMode.Linear;

        scoreSource = this.transform.gameObject.AddComponent<AudioSource>();
        scoreSource.clip = pointsound;
        scoreSource.rolloffMode = AudioRolloffMode.Linear;

        // Music reuses the AudioSource already on this object, while the click and score sources
        // are added as new components.
        battlesource = this.transform.GetComponent<AudioSource>();
        
        battlesource.loop = true;
        battlesource.clip = battle_sound;
        battlesource.Play();
        battlesource.volume = 0.18f;

        // Pause and game-over dialogs share handlers, so restart and main menu behave the same
        // from either one.
        Pause_button.onClick.AddListener(() => {
            Pause_buttonclick();
        });
        Resume_button.onClick.AddListener(() => {
            Resume_buttonclick();
        });

        Mainmenu_pause.onClick.AddListener(()=> {
            Mainmenu_buttonClick();
        });
        Mainmenu_gameover.onClick.AddListener(() => {
            Mainmenu_buttonClick();
        });
        Restart_gameOver.onClick.AddListener(()=> {
            Restart_buttonclick();
        });
        Restart_gamepause.onClick.AddListener(() => {
            Restart_buttonclick();
        });
        Next_button.onClick.AddListener(()=> {
            Next_buttonClick();
        });
      }
    // Update is called once per frame
    void Update() {
        // Setting isgameover inside this block means the completion screen is built only once.
        if (!Constants.isgameover&&!Constants.Isgamepaused)
        {
            GameObject[] total_enemies = GameObject.FindGameObjectsWithTag("Enemies");

            // Example: scene 3 starts with 4 enemies, so with 1 left the text shows "3".
            text_kill.text = (enemiesperlevel[Application.loadedLevel - 3] - total_enemies.Length).ToString();
            Constants.totalenemieskilled= enemiesperlevel[Application.loadedLevel - 3] - total_enemies.Length;
            if (total_enemies.Length == 0)
            {
                game_over_dialog.SetActive(true);
                game_over_dialog.GetComponent<Image>().sprite = gameCompleteimage;
                Constants.isgameover = true;
               
                // "levels" is the count of unlocked levels. Clearing scene 3 raises it from 1 to
                // 2, and replaying an earlier level never lowers it.
                if (PlayerPrefs.GetInt("levels", 1) <= Application.loadedLevel - 2)
                {
                    PlayerPrefs.SetInt("levels", Application.loadedLevel - 1);
                }
                // From scene 7 onward, this hides the same dialog element that Time_up_dialog
                // always hides.
                if (Application.loadedLevel >= 7)
                {
                    game_over_dialog.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                }
                AudioSource.PlayClipAtPoint(gameOverSound, transform.position);
                // "Seconds" is the elapsed time that GameTimer writes each frame. Example: 75
                // becomes "1: 15 Sec".
                game_over_dialog.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (PlayerPrefs.GetInt("Seconds") / 60).ToString() + ": " + (PlayerPrefs.GetInt("Seconds") % 60).ToString() + " Sec";
                game_over_dialog.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = Constants.totalenemieskilled.ToString();
                pointcounter.text = Constants.gunpoints.ToString();

            }
            
        }
        // Runs every frame after either ending, keeping the points text current and stopping the
        // music.
        if (Constants.isgameover)
        {
            pointcounter.text = Constants.gunpoints.ToString();
            if (battlesource.isPlaying)
            {
                battlesource.Stop();
            }
            if(!showad)
            {
                showad = true;
            }
        }


    }

    /// <summary>
    /// Called by GameTimer. Unlike a win, it keeps the dialog's sprite and does not touch "levels".
    /// Setting isgameover stops GameTimer from calling it again.
    /// </summary>
    public void Time_up_dialog()
    {
        game_over_dialog.SetActive(true);
        Constants.isgameover = true;
     
        game_over_dialog.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        game_over_dialog.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (PlayerPrefs.GetInt("Seconds") / 60).ToString() + ": " + (PlayerPrefs.GetInt("Seconds") % 60).ToString() + " Sec";
        game_over_dialog.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = Constants.totalenemieskilled.ToString();
    }

    /// <summary>
    /// Resume_time adds the paused span to the timer, so the countdown continues from where it
    /// stopped.
    /// </summary>
    public void Resume_buttonclick()
    {
        enemymanger.Resume_Game();
        Constants.Isgamepaused = false;
        game_pause_dialog.SetActive(false);
        click_source.GetComponent<AudioSource>().PlayOneShot(button_clicksound);
        battlesource.Play();

        gametimer.Resume_time();
        if (Application.platform == RuntimePlatform.Android)
        {
            AdmobAd.Instance().HideBannerAd();
        }
    }
    /// <summary>
    /// Reloading reruns Start, which resets the Constants flags and creates a fresh timer.
    /// </summary>
    public void Restart_buttonclick()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AdmobAd.Instance().LoadInterstitialAd(false);
        }
        click_source.GetComponent<AudioSource>().PlayOneShot(button_clicksound);
        Application.LoadLevel(Application.loadedLevel);
    }
    public void Next_buttonClick()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AdmobAd.Instance().LoadInterstitialAd(false);
        }
        click_source.GetComponent<AudioSource>().PlayOneShot(button_clicksound);
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    public void Mainmenu_buttonClick()
    {
        click_source.GetComponent<AudioSource>().PlayOneShot(button_clicksound);
        Application.LoadLevel(0);
    }
    /// <summary>
    /// Setting Isgamepaused stops the kill counting here and the time-up check in GameTimer. The
    /// banner shown here is hidden again by Resume_buttonclick.
    /// </summary>
    public void Pause_buttonclick()
    {
        enemymanger.Pause_Game();
        Constants.Isgamepaused = true;
        game_pause_dialog.SetActive(true);
        battlesource.Stop();
        gametimer.Pause_time();
        click_source.GetComponent<AudioSource>().PlayOneShot(button_clicksound);
        if (Application.platform == RuntimePlatform.Android)
        {
            AdmobAd.Instance().ShowBannerAd();
        }
    }
    /// <summary>
    /// The timer gets its own GameObject, so its Update runs separately from this one.
    /// </summary>
    private GameTimer Createtimer(int duration)
    {
        GameObject g = new GameObject("Game Time");
        GameTimer timer = g.AddComponent<GameTimer>();
        timer.InitTimer(duration);
        return timer;
    }


   

}
