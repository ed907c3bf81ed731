/*
 * Counts down using Time.timeSinceLevelLoad. Start_timer fixes an end time, and pauses add their
 * length to pause_time, which pushes that end back. Each frame Update shows the remaining time in
 * "TimerText" and stores elapsed seconds in "Seconds". It calls Time_up_dialog once the time is
 * up, unless the game is over or paused.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameTimer : MonoBehaviour
{

    float offset_time;
    float start_time;
    float pause_time = 0;
    float pause_offset = 0;
    bool timer_paused = false;
    public float current_time = 0;

    bool timer_started = false;
    GameObject timer_text;
    int remaining_time;
    // Use this for initialization
    void Start()
    {
        timer_text = GameObject.Find("TimerText");
    }


    // Update is called once per frame
    void Update()
    {
        timer_text.GetComponent<Text>().text = ((remaining_time / 60).ToString() + ": " + (remaining_time % 60).ToString());
        remaining_time = GameManager.timeperlevel[Application.loadedLevel - 3] - (int)current_time;
        PlayerPrefs.SetInt("Seconds", (int)current_time);

        if (TimerCompleted() && !Constants.isgameover && !Constants.Isgamepaused)
        {
            GameObject.Find("Main Camera").GetComponent<GameManager>().Time_up_dialog();
        }
    }
    // Call this function to initialize your timer.
    public void InitTimer(int timeDuration)
    {
        start_time = timeDuration;
    }

    public void Start_timer()
    {
        timer_started = true;
        offset_time = start_time + Time.timeSinceLevelLoad;
    }
    public void Pause_time()
    {
        timer_paused = true;
        pause_offset = Time.timeSinceLevelLoad;
    }
    public void Resume_time()
    {
        timer_paused = false;
        pause_time += Time.timeSinceLevelLoad - pause_offset;

    }

    public bool TimerCompleted()
    {
        if (!timer_paused && timer_started)
        {
            if (offset_time > Time.timeSinceLevelLoad - pause_time)
            {
                // Example: a 60-second timer started at t=2 gives offset 62. With 5 seconds
                // paused, at t=20 current_time = 60 - (67 - 20) = 13.
                current_time = start_time - ((offset_time + pause_time) - Time.timeSinceLevelLoad);
                return false;
            }
            else
            {
                // While paused this returns false, so time-up cannot fire and current_time stays
                // frozen.
                return true;
            }
        }
       return false;
    }

}
