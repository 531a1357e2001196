/*
 * Keeps the settings panel's controls in step with two saved choices: "Control" (0 buttons, 1
 * steering, 2 tilt) and "Sound" (0 on, 1 off). Start replays the saved values through the same
 * click handlers, so the ticks, the global volume and PlayerPrefs agree. Each handler writes its
 * value back at once. Values outside these ranges leave the panel as it was laid out in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class setting : MonoBehaviour
{

    public GameObject SoundOn;
    public GameObject SoundOf;


    public GameObject OnClickUI;
    public GameObject OnClickSteering;
    public GameObject OnClickTilt;


    public GameObject UITick;
    public GameObject SteeringTick;
    public GameObject TiltTick;
    // Use this for initialization
    void Start()
    {
        // Going through the click handlers rewrites the same value to PlayerPrefs and sets the
        // ticks in one place.
        if (PlayerPrefs.GetInt("Control") == 0)
        {
            OnClickUiButton();
        }
        else if (PlayerPrefs.GetInt("Control") == 1)
        {
            OnClickSteeringButton();
        }
        else if (PlayerPrefs.GetInt("Control") == 2)
        {
            OnClickTiltButton();
        }

        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            OnClickSoundon();
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            OnClickSoundof();
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Shows exactly one of the three ticks and saves the matching control index.
    /// </summary>
    public void OnClickUiButton()
    {
        UITick.SetActive(true);
        SteeringTick.SetActive(false);
        TiltTick.SetActive(false);
        PlayerPrefs.SetInt("Control", 0);
    }
    public void OnClickSteeringButton()
    {
        UITick.SetActive(false);
        SteeringTick.SetActive(true);
        TiltTick.SetActive(false);
        PlayerPrefs.SetInt("Control", 1);
    }
    public void OnClickTiltButton()
    {
        UITick.SetActive(false);
        SteeringTick.SetActive(false);
        TiltTick.SetActive(true);
        PlayerPrefs.SetInt("Control", 2);
    }
    public void OnClickSoundon()
    {
        // The toggle objects show the opposite of the current state: with sound on, SoundOf is
        // active and SoundOn is hidden.
        SoundOf.SetActive(true);
        SoundOn.SetActive(false);
        // AudioListener.volume is global and is not saved by Unity. That is why Start reapplies it
        // from the "Sound" preference.
        AudioListener.volume = 1f;
        PlayerPrefs.SetInt("Sound", 0);
    }
    public void OnClickSoundof()
    {
        SoundOf.SetActive(false);
        SoundOn.SetActive(true);
        AudioListener.volume = 0f;
        PlayerPrefs.SetInt("Sound", 1);
    }

}
