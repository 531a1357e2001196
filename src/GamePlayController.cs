/*
 * Runs one mission scene. Start reads the chosen mission index from PlayerPrefs key "MS" and uses
 * it to choose which panels, attack buttons, spawner, police car and instruction popup are shown,
 * and the score the slider must reach. Update then polls each frame: it mirrors totalscore into
 * the slider and text, steps the mission 1 tutorial by the static tutorialCounter, and adds
 * ScoreperKill whenever the static Addscore flag is set from outside this class. Reaching the
 * slider maximum (or counter 8 in mission 1) calls OnMissionComplete once, guarded by GameOver,
 * which saves progress under "Mission". Pause, fail and complete slow time nearly to a stop, and
 * the menu, restart and next handlers restore it and load a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class GamePlayController : MonoBehaviour
{
    public Slider ScoreSlider;
    public GameObject completepanel;
    public GameObject failedpanel;
    public GameObject pausepanel;
    public GameObject gameplaypanel;
    public GameObject loading;
    public GameObject Hand;
    public GameObject joystickbg;
    public GameObject joystickHandel;
    public GameObject buttons;
    public GameObject joyStickhand;
    public GameObject punchbtn;
    public GameObject whipbtn;
    public GameObject summonbtn;
    public GameObject slambtn;
    public GameObject jumpBtn, rollBtn, crouchBtn, defenceBtn, sprintBtn;
    public GameObject EnemySpawner1;
    public GameObject Mission1;
    public GameObject Mission2;
    public GameObject PoliceCar;
    /// <summary>
    /// Start and HideInstruction index this up to 2, so at least three entries are needed. Mission
    /// 1 also switches children 0 to 3 of Instructions[1] on and off.
    /// </summary>
    public GameObject[] Instructions = new GameObject[0];

    public TouchPad TouchPadd;
    public Text SliderValue;
    public Text SliderMaxValue;
    public int CurrentMission;
    /// <summary>
    /// Static, so it keeps its value across scene loads; Start resets it to 0 for each mission.
    /// </summary>
    public static int tutorialCounter = 0;
    /// <summary>
    /// handFlag lets the joystick be revealed only once. checkflag is set by a tutorial stage, and
    /// the final else clears it on the next frame, so while the counter stays at 2, 4 or 6 that
    /// stage's block runs on every other frame.
    /// </summary>
    bool handFlag = false, checkflag = false;
    /// <summary>
    /// A one-shot request that Update consumes. Setting it twice before one Update still adds the
    /// score only once.
    /// </summary>
    public static bool Addscore;
    /// <summary>
    /// With 20 per kill, a 200 target in mission 2 takes 10 kills.
    /// </summary>
    int totalscore,ScoreperKill=20;
    /// <summary>
    /// Set before OnMissionComplete is called, so the slider check and the counter check cannot
    /// both finish the mission.
    /// </summary>
    bool GameOver;
    /// <summary>
    /// Each one lets one mission 1 instruction popup appear just once, even though its stage block
    /// runs repeatedly.
    /// </summary>
    bool T1 = false, T2 = false, T3 = false;

    void Start()
    {
        T1 = false;
        T2 = false;
        T3 = false;
        // timeScale carries over between scene loads, so it is restored here in case a panel left
        // it near zero.
        Time.timeScale = 1;
        // PlayerPrefs.GetInt returns 0 when the key is missing, so the first run starts at mission
        // 0.
        CurrentMission = PlayerPrefs.GetInt("MS");
        GameOver = false;

        tutorialCounter = 0;
        // Movement tutorial. Attack buttons and enemies are off, the hand hint is shown, and the
        // joystick images stay hidden until Update sees the hand gone.
        if (CurrentMission == 0)
        {
            Instructions[CurrentMission].SetActive(true);
            Mission1.SetActive(true);
            buttons.SetActive(false);
            Showhand();
            EnemySpawner1.SetActive(false);
            joystickbg.GetComponent<Image>().enabled = false;
            joystickHandel.GetComponent<Image>().enabled = false;
        }
        else if (CurrentMission == 1)
        {
            Instructions[CurrentMission].SetActive(true);
            Mission2.SetActive(true);
            EnemySpawner1.SetActive(false);
            punchbtn.SetActive(true);
            whipbtn.SetActive(false);
            summonbtn.SetActive(false);
            slambtn.SetActive(false);

            jumpBtn.SetActive(false);
            rollBtn.SetActive(false);
            crouchBtn.SetActive(false);
            defenceBtn.SetActive(false);
            sprintBtn.SetActive(false);
        }
        else if (CurrentMission == 2)
        {
            // Missions 2 and up only set a score target. Missions 3 to 14 reuse Instructions[2]
            // and enable the police car. Other indexes keep the inspector's slider settings.
            Instructions[CurrentMission].SetActive(true);
            ScoreSlider.maxValue = 200;
            SliderMaxValue.text = "200";

        }
        else if(CurrentMission==3)
        {
            Instructions[2].SetActive(true);
            ScoreSlider.maxValue = 300;
            SliderMaxValue.text = "300";
            PoliceCar.SetActive(true);
        }
        else if (CurrentMission == 4)
        {
            Instructions[2].SetActive(true);
            ScoreSlider.maxValue = 450;
            SliderMaxValue.text = "450";
            PoliceCar.SetActive(true);
        }
        else if (CurrentMission == 5)
        {
            Instructions[2].SetActive(true);
            ScoreSlider.maxValue = 600;
            SliderMaxValue.text = "600";
            PoliceCar.SetActive(true);
        }
        else if (CurrentMission == 6)
        {
            Instructions[2].SetActive(true);
            ScoreSlider.maxValue = 700;
            SliderMaxValue.text = "700";
            PoliceCar.SetActive(true);
        }
        else if (CurrentMission == 7)
        {
            Instructions[2].SetActive(true);
            ScoreSlider.maxValue = 800;
            SliderMaxValue.text = "800";
            PoliceCar.SetActive(true);
        }
        else if (CurrentMission == 8)
        {
            Instructions[2].SetActive(true);
            ScoreSlider.maxValue = 900;
            SliderMaxValue.text = "900";
            PoliceCar.SetActive(true);
        }
        else if (CurrentMission == 9)
        {
            Instructions[2].SetActive(true);
            ScoreSlider.maxValue = 1000;
            SliderMaxValue.text = "1000";
            PoliceCar.SetActive(true);
        }
        else if (CurrentMission == 10)
        {
            Instructions[2].SetActive(true);
            ScoreSlider.maxValue = 1200;
            SliderMaxValue.text = "1200";
            PoliceCar.SetActive(true);
        }
        else if (CurrentMission == 11)
        {
            Instructions[2].SetActive(true);
            ScoreSlider.maxValue = 1600;
            SliderMaxValue.text = "1600";
            PoliceCar.SetActive(true);
        }
        else if (CurrentMission == 12)
        {
            Instructions[2].SetActive(true);
            ScoreSlider.maxValue = 1800;
            SliderMaxValue.text = "1800";
            PoliceCar.SetActive(true);
        }
        else if (CurrentMission == 13)
        {
            Instructions[2].SetActive(true);
            ScoreSlider.maxValue = 2000;
            SliderMaxValue.text = "2000";
            PoliceCar.SetActive(true);
        }
        else if (CurrentMission == 14)
        {
            Instructions[2].SetActive(true);
            ScoreSlider.maxValue = 2200;
            SliderMaxValue.text = "2200";
            PoliceCar.SetActive(true);
        }
        // Invoke runs on scaled time, so a pause delays the hiding.
        Invoke("HideInstruction", 3f);
        
    }
    public void HideInstruction()
    {
        // All three popups are hidden, whichever one was shown.
        Instructions[0].SetActive(false);
        Instructions[1].SetActive(false);
        Instructions[2].SetActive(false);
    }
    private void Update()
    {
         
        SliderValue.text = totalscore.ToString();
        ScoreSlider.value = totalscore;


        if (CurrentMission==0)
        {
            

            // Fires once the hand hint has been deactivated, for example through Hidehand.
            if (!Hand.activeInHierarchy && handFlag == false)
            {
                joystickbg.GetComponent<Image>().enabled = true;
                joystickHandel.GetComponent<Image>().enabled = true;
                joyStickhand.SetActive(true);
                handFlag = true;
            }
        }
        
        else if (CurrentMission == 1)
        {
            
            // Stages follow the counter: at 2 the whip replaces punch, at 4 summon replaces whip,
            // at 6 slam replaces summon, and at 8 the mission ends.
            if (tutorialCounter == 8)
            {
                if (GameOver == false)
                {
                    GameOver = true;
                    OnMissionComplete();
                }
            }
            else if (tutorialCounter == 2 && checkflag == false)
            {
                
                if (T1 == false)
                {
                    // Shows the popup itself, then leaves only child 1 active.
                    Instructions[CurrentMission].SetActive(true);
                    Instructions[CurrentMission].transform.GetChild(0).gameObject.SetActive(false);
                    Instructions[CurrentMission].transform.GetChild(1).gameObject.SetActive(true);
                    Instructions[CurrentMission].transform.GetChild(2).gameObject.SetActive(false);
                    Invoke("HideInstruction", 3f);
                    T1 = true;
                }
                ShowWhip();
                checkflag = true;
            }
            else if (tutorialCounter == 4 && checkflag == false)
            {
                if (T2 == false)
                {
                    Instructions[CurrentMission].SetActive(true);
                    Instructions[CurrentMission].transform.GetChild(0).gameObject.SetActive(false);
                    Instructions[CurrentMission].transform.GetChild(1).gameObject.SetActive(false);
                    Instructions[CurrentMission].transform.GetChild(2).gameObject.SetActive(true);
                    Invoke("HideInstruction", 3f);
                    T2 = true;
                }
                showSummon();
                checkflag = true;
            }
            else if (tutorialCounter == 6 && checkflag == false)
            {
                if (T3 == false)
                {
                    Instructions[CurrentMission].SetActive(true);
                    Instructions[CurrentMission].transform.GetChild(0).gameObject.SetActive(false);
                    Instructions[CurrentMission].transform.GetChild(1).gameObject.SetActive(false);
                    Instructions[CurrentMission].transform.GetChild(2).gameObject.SetActive(false);
                    Instructions[CurrentMission].transform.GetChild(3).gameObject.SetActive(true);
                    Invoke("HideInstruction", 3f);
                    T3 = true;
                }
                showslam();
                checkflag = true;
            }
            else
            {
                checkflag = false;
            }

        }
        // The slider clamps its value to maxValue, so an overshoot still matches. For example, 220
        // points against a 200 target reads as 200.
        if (ScoreSlider.value == ScoreSlider.maxValue)
        {
            if(GameOver==false)
            {
                GameOver = true;
                OnMissionComplete();
            }
        }

        // Cleared before scoring so that each request is counted once.
        if (Addscore)
        {
            Addscore = false;
            AddscoreFun();
        }
    }

    public void showslam()
    {
        summonbtn.SetActive(false);
        slambtn.SetActive(true);
    }
    public void showSummon()
    {
        summonbtn.SetActive(true);
        whipbtn.SetActive(false);
    }
    public void ShowWhip()
    {
        punchbtn.SetActive(false);
        whipbtn.SetActive(true);
    }
    public void Showhand()
    {
        Hand.SetActive(true);
    }
    public void Hidehand()
    {
        Hand.SetActive(false);
    }

    public void OnClickPause()
    {
       
        // The interstitial index differs per screen: 0 complete, 1 failed, 2 pause, 3 menu.
        ConsoliAds.Instance.ShowInterstitial(2);
        // A tiny nonzero scale rather than 0 stops scaled gameplay almost entirely.
        Time.timeScale = 0.000001f;
        pausepanel.SetActive(true);
    }
    public void OnClickResume()
    {
        pausepanel.SetActive(false);
        Time.timeScale = 1f;
    }
    public void OnMissionComplete()
    {
        ConsoliAds.Instance.ShowInterstitial(0);
        print("Level Complete");
        // Progress only ever rises, so replaying an earlier mission keeps the saved value.
        // Finishing mission 3 stores 4 only if the stored value is below 4.
        if (CurrentMission + 1 > PlayerPrefs.GetInt("Mission"))
        {
            print("Updated to : " + (CurrentMission + 1));
            PlayerPrefs.SetInt("Mission", CurrentMission + 1);
        }
        Time.timeScale = 0.0000001f;
        completepanel.SetActive(true);
    }
    public void OnsMissionFailed()
    {
        ConsoliAds.Instance.ShowInterstitial(1);
        Time.timeScale = 0.0000001f;
        failedpanel.SetActive(true);
    }
    public void OnclickMainMenu()
    {

        ConsoliAds.Instance.ShowInterstitial(3);
        Time.timeScale = 1f;
        // A non-async LoadScene finishes on the next frame, so the loading object still appears
        // for the rest of this frame.
        SceneManager.LoadScene(0, LoadSceneMode.Single);
        loading.SetActive(true);
    }
    public void OnClickRestart()
    {
 

        loading.SetActive(true);
        // Reloads scene 1 with "MS" unchanged, so the same mission starts again.
        SceneManager.LoadScene(1, LoadSceneMode.Single);
        Time.timeScale = 1f;
    }
    public void onClicknext()
    {

        loading.SetActive(true);
        // Saved to "MS" before the reload so that Start in the new scene reads the next mission.
        CurrentMission++;
        PlayerPrefs.SetInt("MS", CurrentMission);
        SceneManager.LoadScene(1, LoadSceneMode.Single);
        Time.timeScale = 1f;
    }

    public void AddscoreFun()
    {

        // totalscore has no cap of its own; the slider clamps only what it displays.
        totalscore += ScoreperKill;
    }
}
