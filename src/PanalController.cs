/*
 * Switches between menu screens behind a black overlay. OnEnable sets timeScale to 1 and fades the
 * overlay out over 0.25 s, then deactivates it. Next and Back fade the overlay in, activate the
 * target screen, and deactivate Current 0.1 s later. Exit shows an interstitial ad.
 */
using UnityEngine;

public class PanalController : MonoBehaviour
{
    public GameObject Current;
    public GameObject Next;
    public GameObject Back;
    public GameObject BlackScreen;
    // Use this for initialization
    void OnEnable()
    {
        // Invoke runs on scaled time, so with timeScale left at 0 DisableBlackScreen would never
        // fire and the overlay would stay up.
        Time.timeScale = 1;
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.25f);
        Invoke("DisableBlackScreen", 0.25f);
    }
    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }
    void Start()
    {
        Time.timeScale = 1;
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void OnClickNext()
    {

        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Next.SetActive(true);
        // The target screen is active before Current is turned off, so there is no frame with
        // neither screen shown.
        Invoke("DisableCurrent", 0.1f);
    }
    public void DisableCurrent()
    {
        Current.SetActive(false);
    }
    public void OnClickBack()
    {
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Back.SetActive(true);
        Invoke("DisableCurrent", 0.1f);
    }
    public void OnClickExit()
    {
		ConsoliAds.Instance.ShowInterstitial(0);


    }
    public void OnSetting()
    {

    }
    public void OnClickMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");


    }
    public void OnClickRatesUs()
    {
        Application.OpenURL("market://details?id=com.example.busgame");
    }
}
