/*
 * Runs the mission-select screen, which has 20 buttons split across two panels: indices 0–9 and
 * 10–19. Start reads the saved coins and the highest unlocked mission index from PlayerPrefs. It
 * pops the buttons in with LeanTween scale tweens, disables clicking on every mission above the
 * unlocked index, and hides the second child of each unlocked button. Choosing a mission stores
 * its index under "MS" and loads the gameplay scene. Next and Back fade a black overlay in and
 * switch to another screen object. OnEnable fades that overlay back out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class LevelSelection : MonoBehaviour
{
    public GameObject Current;
    public GameObject Next;
    public GameObject Back;

    public GameObject BlackScreen;
    public GameObject loading;
    public GameObject Panel1;
    public GameObject Panel2;


    public GameObject[] Buttons;

    /// <summary>
    /// Holds the "PlayerCoins" value for display only. This screen never changes it.
    /// </summary>
    int PlayerCoin;
    public Text userCoin;

    /// <summary>
    /// Holds the highest unlocked mission index from "Mission". Buttons 0 through this index stay
    /// clickable.
    /// </summary>
    int missionUnlocked;
    void OnEnable()
    {
        // The overlay fades to transparent over 0.25 s and is deactivated at the same moment, so
        // it stops covering the buttons once it is invisible.
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.25f);
        Invoke("DisableBlackScreen", 0.25f);

        PlayerCoin = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = PlayerCoin.ToString();


        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(0f, 0f, 0f), .2f);
        }
        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(1f, 1f, 1f), .2f);
        }
    }
    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }
    /// <summary>
    /// Start is a coroutine so it can wait 0.2 s, the length of the shrink tween, before starting
    /// the grow tween on the same buttons.
    /// </summary>
    IEnumerator Start()
    {
        PlayerCoin = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = PlayerCoin.ToString();

        missionUnlocked = PlayerPrefs.GetInt("Mission");

        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(0f, 0f, 0f), .2f);
        }
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(1f, 1f, 1f), .2f);
        }

        // Requires at least 20 buttons, because the loop starts at index 19. For example, with
        // missionUnlocked = 3, buttons 19 down to 4 lose their Button component and 0–3 stay
        // clickable. With 19 or more, the loop disables nothing. Disabled buttons stay visible.
        for (int i = 19; i > missionUnlocked; i--)
        {
            Buttons[i].GetComponent<Button>().enabled = false;
        }

        // With missionUnlocked = 3, child 1 is hidden on buttons 0–3. Every button needs at least
        // two children, and missionUnlocked must be below Buttons.Length.
        for (int i = 0; i < missionUnlocked+1; i++)
        {
            Buttons[i].transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// The overlay is left active and opaque here. Hiding it is left to whatever Next does when it
    /// is enabled.
    /// </summary>
    public void OnClickNext()
    {
        Current.SetActive(false);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Next.SetActive(true);
    }
    public void OnClickBack()
    {
        Current.SetActive(false);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Back.SetActive(true);
    }
    /// <summary>
    /// Every button is shrunk, but only 10–19 grow back, so the first page's buttons stay at zero
    /// scale until OnClickLeft runs.
    /// </summary>
    public void OnClickRight()
    {
        Panel1.SetActive(false);
        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(0f, 0f, 0f), .2f);
        }
        Panel2.SetActive(true);

        for (int i = 10; i < 20; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(1f, 1f, 1f), .2f);
        }

    }
    /// <summary>
    /// Mirrors OnClickRight: buttons 0–9 grow back and 10–19 stay at zero scale.
    /// </summary>
    public void OnClickLeft()
    {
        Panel2.SetActive(false);
        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(0f, 0f, 0f), .2f);
        }
        Panel1.SetActive(true);
        for (int i = 0; i < 10; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(1f, 1f, 1f), .2f);
        }

    }
    /// <summary>
    /// The argument is the mission index as text, "0" to "19". Any other string does nothing. Each
    /// branch shows the loading object and saves the index under "MS" before loading, so the value
    /// is already stored when the next scene starts.
    /// </summary>
    public void OnClickPlayMission(string mission)
    {
        if (mission == "0")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 0);
            // LoadSceneMode.Single unloads the current scene, so this menu is gone after the load.
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "1")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 1);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "2")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 2);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "3")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 3);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "4")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 4);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "5")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 5);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "6")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 6);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "7")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 7);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "8")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 8);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "9")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 9);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "10")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 10);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "11")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 11);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "12")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 12);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "13")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 13);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "14")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 14);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "15")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 15);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else if (mission == "16")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 16);
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }

        else if (mission == "17")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 17);
            // Missions 17–19 load the scene named "DayTime" by name instead of build index 1.
            Application.LoadLevel("DayTime");
        }
        else if (mission == "18")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 18);
            Application.LoadLevel("DayTime");

        }
        else if (mission == "19")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 19);
            Application.LoadLevel("DayTime");
        }
    }
}
