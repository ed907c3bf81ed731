/*
 * Level-select screen. It reads the unlocked count from "levels", defaulting to 1, and disables
 * the lock buttons at or beyond that count. CheckLevelIslocked records the chosen level and Select
 * loads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{

    int CurrentlevelNumber;
	int unlocklevel;
    [HideInInspector]
    public int temp;
    public GameObject Screen1, Screen2, Left, Right;
    public Transform[] locks;
    public GameObject BackButton,Loading,Leftp,Rightp,centerp;
    public AudioClip Click;

    // Use this for initialization
    void Start()
    {
 		// A missing key or a stored 0 becomes 1, so the first level is always unlocked.
 		if (PlayerPrefs.GetInt("levels", 0) == 0) 
		{
			PlayerPrefs.SetInt("levels",1);
		}
		unlocklevel=PlayerPrefs.GetInt("levels");
        if (Application.platform == RuntimePlatform.Android)
        {
            AdmobAd.Instance().LoadInterstitialAd(false);
        }

        SetLock();
    }

    public void LeftPosition()
    {
         GetComponent<AudioSource>().PlayOneShot (Click);
        Left.SetActive(false);
        Right.SetActive(true);
    }

    public void RightPosition()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        Right.SetActive(false);
        Left.SetActive(true);
    }

    public void CheckLevelIslocked(int t)
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        temp = t;
        Debug.Log(temp);
    }
    public void Select()
    {
        GetComponent<AudioSource>().PlayOneShot (Click);
        // temp is zero-based, so temp 0 loads scene 3. With "levels" at 2, only temp 0 and 1 load,
        // and locked choices only play the click.
        if (temp < unlocklevel)
        {
             PlayerPrefs.SetInt("level", temp + 3);
            PlayerPrefs.Save();
            Loading.SetActive(true);

            Application.LoadLevel(temp + 3);
        }
    }
    public void Back()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        Application.LoadLevel(0);
    }
	public void SetLock()
	{
		// With 2 unlocked, locks[0] and locks[1] stay interactable and the rest are disabled.
		for (int i = unlocklevel; i < locks.Length; i++) 
		{
			locks[i].GetComponent<Button> ().interactable = false;

		}
	}
  
}
