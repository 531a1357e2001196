/*
 * Runs a vehicle shop that shows one of six vehicles (indices 0–5) from Busues at a time.
 * BusNumber tracks which one is shown. Left and Right move it by one, swap which object is active,
 * build the ownership key "V{index}L", show Lock and UnlockBtn when that key reads 0, and refresh
 * the price text. Buying takes the price from "PlayerCoins", sets the ownership key to 1 and asks
 * MainUtill for the purchase sound. Next saves the shown index under "VS".
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class VehicalSelection : MonoBehaviour
{

    public GameObject Current;
    public GameObject Next;
    public GameObject Back;

    public GameObject BlackScreen;
    public GameObject insufficent;


    /// <summary>
    /// Starts at 0, so Busues[0] should be the vehicle active in the scene at start. The branches
    /// handle only 0–5, and any other value makes Left and Right do nothing.
    /// </summary>
    int BusNumber;
    public Text userCoin;
    public Image Speed;
    public Image Acceleration;
    public Image Hand;
    public Image Power;

    public float[] SpeedArr;
    public float[] ACCArr;
    public float[] HandArr;
    public float[] PowerArr;

    public Text priceTxt;
    /// <summary>
    /// Indexed by BusNumber, so it needs at least six entries, in the same order as Busues.
    /// </summary>
    public int[] VehicalPrices;

    /// <summary>
    /// Built from the shown index. For example, index 2 gives "V2L", the same form as the keys
    /// MainUtill gives defaults to.
    /// </summary>
    string ownershipKey = string.Empty;

    public GameObject[] Busues;

    public GameObject Lock;
    public GameObject UnlockBtn;

    int playercoins;

    bool Greater = false; bool lesser = false; bool Inc = false, Dec = false;
    // Use this for initialization
    void OnEnable()
    {
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.25f);
        Invoke("DisableBlackScreen", 0.25f);

    }

    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }
    /// <summary>
    /// Coins are read once here for display. OnclickBuy reads them again before spending, so a
    /// purchase uses the current saved balance.
    /// </summary>
    void Start()
    {
        playercoins = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = playercoins.ToString();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickNext()
    {

        // The selection is saved only when moving forward. Back and browsing leave the stored "VS"
        // unchanged.
        PlayerPrefs.SetInt("VS", BusNumber);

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
    /// At index 0 this stays put, hides Lock and refreshes the price. From 1 it moves to 0 and
    /// updates the key and price. From 2–5 it also checks ownership. For example, from 3 it hides
    /// Busues[3], shows Busues[2] and reads "V2L".
    /// </summary>
    public void OnClickLeft()
    {

        if (BusNumber == 0)
        {
            Lock.SetActive(false);
            priceTxt.text = VehicalPrices[BusNumber].ToString();

        }
        else if (BusNumber == 1)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber = BusNumber - 1;
            Busues[BusNumber].SetActive(true);
            ownershipKey = "V" + BusNumber + "L";
            priceTxt.text = VehicalPrices[BusNumber].ToString();

        }
        else if (BusNumber == 2)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber = BusNumber - 1;
            Busues[BusNumber].SetActive(true);
            ownershipKey = "V" + BusNumber + "L";
            // PlayerPrefs.GetInt returns 0 for a key that was never written, so a vehicle with no
            // saved value counts as locked.
            if (PlayerPrefs.GetInt(ownershipKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }

            priceTxt.text = VehicalPrices[BusNumber].ToString();

        }
        else if (BusNumber == 3)
        {

            Busues[BusNumber].SetActive(false);
            BusNumber = BusNumber - 1;
            Busues[BusNumber].SetActive(true);
            ownershipKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(ownershipKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }

            priceTxt.text = VehicalPrices[BusNumber].ToString();



        }
        else if (BusNumber == 4)
        {

            Busues[BusNumber].SetActive(false);
            BusNumber = BusNumber - 1;
            Busues[BusNumber].SetActive(true);
            ownershipKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(ownershipKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }

            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 5)
        {

            Busues[BusNumber].SetActive(false);
            BusNumber = BusNumber - 1;
            Busues[BusNumber].SetActive(true);
            ownershipKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(ownershipKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }



            priceTxt.text = VehicalPrices[BusNumber].ToString();



        }
    }
    /// <summary>
    /// Steps up from 0–4 the same way OnClickLeft steps down. At 5 it only refreshes the price, so
    /// Busues must hold six objects.
    /// </summary>
    public void OnClickRight()
    {

        if (BusNumber == 0)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber = BusNumber + 1;
            Busues[BusNumber].SetActive(true);
            ownershipKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(ownershipKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }

            priceTxt.text = VehicalPrices[BusNumber].ToString();

        }
        else if (BusNumber == 1)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber = BusNumber + 1;
            Busues[BusNumber].SetActive(true);
            ownershipKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(ownershipKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }

            priceTxt.text = VehicalPrices[BusNumber].ToString();

        }
        else if (BusNumber == 2)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber = BusNumber + 1;
            Busues[BusNumber].SetActive(true);
            ownershipKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(ownershipKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }

            priceTxt.text = VehicalPrices[BusNumber].ToString();

        }
        else if (BusNumber == 3)
        {

            Busues[BusNumber].SetActive(false);
            BusNumber = BusNumber + 1;
            Busues[BusNumber].SetActive(true);
            ownershipKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(ownershipKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }


            priceTxt.text = VehicalPrices[BusNumber].ToString();

        }
        else if (BusNumber == 4)
        {

            Busues[BusNumber].SetActive(false);
            BusNumber = BusNumber + 1;
            Busues[BusNumber].SetActive(true);
            ownershipKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(ownershipKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }

            priceTxt.text = VehicalPrices[BusNumber].ToString();

        }
        else if (BusNumber == 5)
        {


            priceTxt.text = VehicalPrices[BusNumber].ToString();

        }

    }
    /// <summary>
    /// Charges the price of whichever vehicle is shown. For example, with 500 coins and a price of
    /// 300, it saves 200, sets "V{index}L" to 1 and hides the lock. With a price of 600 it shows
    /// the insufficient-funds object and saves nothing.
    /// </summary>
    public void OnclickBuy()
    {
        playercoins = PlayerPrefs.GetInt("PlayerCoins");
        print(BusNumber);
        // The comparison uses >=, so a balance equal to the price is enough and leaves 0 coins.
        if (playercoins >= VehicalPrices[BusNumber])
        {
            playercoins = playercoins - VehicalPrices[BusNumber];
            PlayerPrefs.SetInt("PlayerCoins", playercoins);

            // The sound plays on a later Update of a MainUtill instance, so it only plays if one
            // is active.
            MainUtill.PlayBuySound = true;
            string s = "V" + BusNumber + "L";

            PlayerPrefs.SetInt(s, 1);
            userCoin.text = playercoins.ToString();
            Lock.SetActive(false);
            UnlockBtn.SetActive(false);
        }
        else
        {
            insufficent.SetActive(true);
        }
    }

}
