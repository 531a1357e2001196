/*
 * Runs once per menu session to initialise the ConsoliAds plugin and give PlayerPrefs keys their
 * defaults on first launch. Start writes 0 under every key that does not exist yet, except "V1L",
 * which it sets to 1. The component also plays UI sounds from AS. Other scripts can ask for the
 * purchase sound through the static PlayBuySound flag, which Update checks each frame.
 */
using UnityEngine;

public class MainUtill : MonoBehaviour
{
    /// <summary>
    /// This flag is static so other scripts can request the sound without a reference to this
    /// component. Several requests in one frame still play the sound once.
    /// </summary>
    public static bool PlayBuySound = false;
    public AudioSource AS;
    public AudioClip[] ACC;

    public GameObject BlackScreen;
    public GameObject Setting;
    public GameObject Exit;

    // Use this for initialization
    void Start()
    {
		ConsoliAds.Instance.initialize(true);
        // Each HasKey check leaves existing saved values alone, so returning players keep their
        // settings, unlocks, coins and progress. Only missing keys are set.
        if (PlayerPrefs.HasKey("Control"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("Control", 0);
        }
        if (PlayerPrefs.HasKey("Sound"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
        }

        if (PlayerPrefs.HasKey("VS"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("VS", 0);
        }
        if (PlayerPrefs.HasKey("MS"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("MS", 0);
        }

        if (PlayerPrefs.HasKey("ML"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("ML", 0);
        }

        // Both branches write 1, so the first vehicle is marked as owned on every start, even if a
        // 0 was saved.
        if (PlayerPrefs.HasKey("V1L"))
        {
            PlayerPrefs.SetInt("V1L", 1);
        }
        else
        {
            PlayerPrefs.SetInt("V1L", 1);
        }

        if (PlayerPrefs.HasKey("V2L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V2L", 0);
        }

        if (PlayerPrefs.HasKey("V3L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V3L", 0);
        }

        if (PlayerPrefs.HasKey("V4L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V4L", 0);
        }

        if (PlayerPrefs.HasKey("V5L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V5L", 0);
        }
        if (PlayerPrefs.HasKey("V6L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V6L", 0);
        }

        if (PlayerPrefs.HasKey("Mission"))
        {

        }
        else
        {
            // Mission 0 starts out as the only unlocked entry on the level-select screen.
            PlayerPrefs.SetInt("Mission", 0);
        }

        if (PlayerPrefs.HasKey("PlayerCoins"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("PlayerCoins", 0);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // The flag is cleared before the sound plays, so each request plays the sound once.
        if (PlayBuySound)
        {
            PlayBuySound = false;
            OnBuySound();
        }
    }
    public void DisableGameObject(GameObject Target)
    {
        Target.SetActive(false);
    }
    public void EnableGameObject(GameObject Target)
    {
        Target.SetActive(true);
    }

    public void OnClickExit()
    {
        Exit.SetActive(true);
    }
    public void OnClickSetting()
    {
        Setting.SetActive(true);
    }

    public void OnClickMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");


    }
    public void OnClickRatesUs()
    {
        Application.OpenURL("market://details?id=com.example.herogame");
    }
    public void OnClickYes()
    {
        Application.Quit();
    }

    /// <summary>
    /// ACC needs at least two clips: index 0 for button clicks and index 1 for purchases. Assigning
    /// a clip and calling Play restarts AS, which cuts off whatever it was playing.
    /// </summary>
    public void OnBtnClickSound()
    {
        AS.clip = ACC[0];
        AS.Play();
    }
    public void OnBuySound()
    {
        AS.clip = ACC[1];
        AS.Play();
    }

}
