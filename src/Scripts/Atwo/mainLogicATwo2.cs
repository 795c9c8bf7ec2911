/*
 * Runs one client of a timed draw: a countdown taken from server times, placing and submitting
 * bets, a result animation and taking winnings. Start and resume call balanceAPI and lastfiveAPI;
 * lastfiveAPI sets the timer to the seconds left before the next draw, then either restores the
 * round on its first use or plays the result. Update counts down, locks betting below 10 seconds
 * and refunds stakes that were never sent, and at zero restarts the animation and both fetches.
 * showList sends stakes through ticketInfAPI and then sendInfoAPI. The balance lives in the static
 * buttonLogic.mainMoney.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mainLogicATwo2 : MonoBehaviour
{
    public print2 Print;
    public TMP_InputField ticketNumfield;
    public AudioSource tickSound;
    Color colorthree = new Color(255, 255, 255, 0);
    public Animator takeMoneyAnim;
    /// <summary>
    /// Seconds until the next draw: set from server times in lastfiveAPI, reset to 300 when it
    /// passes zero, and set to 30 while startup winnings wait.
    /// </summary>
    public double timer;
    /// <summary>
    /// While false, Update stops counting down; it is cleared while winnings wait to be taken and
    /// set again in takebuttonAPI.
    /// </summary>
    bool timeBool;
    public string ticketNumprint;
    public string drawtimetext;
    public string drawidText;
    /// <summary>
    /// Value added by one button press; the coin selector methods set it, and Start and winCheck
    /// reset it to 5 through fiveCoins.
    /// </summary>
    public float chipMoney;
    public float refundTarget;
    public float coinCancelTarget;
    /// <summary>
    /// betMoneyTarget is the round's total stake and the amount cancelBetOpti refunds; betDouble is
    /// the figure shown in betText and moves with it on refunds.
    /// </summary>
    public float betMoneyTarget;
    public float betDouble;
    public TextMeshProUGUI timetext;
    public TextMeshProUGUI instructions;
    public TextMeshProUGUI result;
    public TextMeshProUGUI mainMoneyText;
    public TextMeshProUGUI betText;
    public TextMeshProUGUI lastTransaction;
    public TextMeshProUGUI nextDrawText;
    public Button takeButton;
    public Button previousbetButton;
    public Button exitButton;
    public Button deleteButton;
    public Button resultButton;
    public Button saveBet;
    public GameObject touchDisable;
    public GameObject disableAll;
    public GameObject takeGlow;
    public GameObject disableGlowObj;
    public GameObject[] highlights;
    public GameObject reprintObj;
    public blinkAtwo2[] glowImage;
    public buttonHoldATwo2[] all;
    public Image resultImage;
    /// <summary>
    /// Index into all of the most recent stake, undone by cancelSpecificBet while moveMade is true.
    /// </summary>
    public int lastButtonPress;
    public int highNum;
    /// <summary>
    /// Step counter for animresult; starting it above zero shortens the animation, which wheelFix
    /// uses.
    /// </summary>
    public int timeCount;
    public int resultNum;
    /// <summary>
    /// Server minute stored at each draw fetch, compared by wheelFix against the next fetch.
    /// </summary>
    public int localRoundCount;
    public bool moveMade;
    public bool nextRound;
    /// <summary>
    /// Stays true until a lastfiveAPI reply arrives with ticketcount other than 1; while true, each
    /// reply restores the round instead of playing a result.
    /// </summary>
    public bool firstFrame;
    /// <summary>
    /// Set when the local countdown passes zero, so the following lastfiveAPI reply starts the race
    /// rather than calling wheelFix.
    /// </summary>
    public bool perfectRound;
    /// <summary>
    /// True once stakes were sent this round; the lock-time check refunds stakes only when it is
    /// false.
    /// </summary>
    public bool submitBet;
    /// <summary>
    /// Makes the bet-time-over block in Update run once per round; winCheck, takebuttonAPI and an
    /// accepted save clear it again.
    /// </summary>
    public bool oneTime;
    public float remMoney;
    public DateTime datevalue2;
    public allval allVal;
    public GameObject[] chipHighlights;
    public Sprite[] resultIm;
    /// <summary>
    /// splitArray and timetexts get one entry per draw record in lastfiveAPI, so their inspector
    /// sizes must cover the reply's record count.
    /// </summary>
    public string[] splitArray;
    public infoAB2 abinfo;
    public raceMain racemain;
    /// <summary>
    /// Index of the highlight currently lit by animresult, switched off before the next random one
    /// is lit.
    /// </summary>
    int randTwo;
    public string datetime3;
    public string currentdrawid;
    public string imeii;
    public string[] timetexts;
    public Image[] buttonHighlights;


    public void Start()
    {
        // Sent as IMEIno with every saved ticket.
        imeii = SystemInfo.deviceUniqueIdentifier;
        Application.targetFrameRate = 50;
        loginID.gameName = "Horse Game";
        firstFrame = true;
        timeBool = true;
        nextRound = true;


        allVal = GameObject.Find("allVal").GetComponent<allval>();

        // A stored last ticket longer than four characters is shown and its length becomes the
        // length scanAuto waits for.
        if (allVal.laastHorse.Length > 4)
        {
            ticketNumLength = allVal.laastHorse.Length;
            ticketNumprint = allVal.laastHorse;
            lastTransaction.text = ticketNumprint;

        }
        // Chip value defaults to 5 before the network replies arrive.
        fiveCoins();
        loginID.urlFour = "https://ng5hoapi.draws.example/Home/";
        StartCoroutine(balanceAPI());
        StartCoroutine(lastfiveAPI());

    }

    public void loadOtherGame()
    {
        // Loads the scene named after the clicked button's GameObject, so those names must match
        // scene names.
        SceneManager.LoadScene(EventSystem.current.currentSelectedGameObject.name);
    }

    public void Reprint()
    {
        reprintObj.SetActive(true);
        Print.reprint();
    }

    /// <summary>
    /// These nested classes mirror the server's JSON replies for JsonUtility; each wrapper holds an
    /// array because JsonUtility cannot parse a top-level array, and field names must match the
    /// JSON keys exactly. Apart from the draw list, the code reads only element 0.
    /// </summary>
    [System.Serializable]
    public class balanceclass
    {
        public float BALANCE_POINTS;
    }

    [System.Serializable]

    public class balanceclassArray
    {
        public balanceclass[] api_result;
    }

    [System.Serializable]
    public class lastfive
    {
        public string ID;
        public string last12records;
        public string RESULT;
        public string drawtime;
        public string drawtime1;
        public float winner;
        public string ServerTime;
        public int ticketcount;
        public string DrawID;
        public string CURRENTDRAWID;
        public string CURRENTDRAWTIME;
    }

    [System.Serializable]
    public class lastfiveObj
    {
        public lastfive[] api_result;
    }

    //trying to get ticket number
    [System.Serializable]
    public class ticketNum
    {
        public string Ticket_Number;
    }

    [System.Serializable]
    public class ticketNumarray
    {
        public ticketNum[] SaveTicket_Generatenew2_result;
    }

    /// <summary>
    /// //sent api call to retrieve results
    /// </summary>
    [System.Serializable]
    public class resultInfo
    {
        public float Balance;
        public string Status;
    }

    [System.Serializable]
    public class resultsInfo
    {
        public resultInfo[] api_result;
    }


    //sent api call when take button is pressed
    [System.Serializable]
    public class takeButtonclass
    {
        public bool Result;
        public string PlayerID;
        public float WINAMOUNT;
    }

    [System.Serializable]
    public class takeallTargetObj
    {
        public takeButtonclass[] gettakepoints_Result;
    }


    //while deleting from retailer

    [System.Serializable]
    public class cancelBetclass
    {
        public string Message;
        public float Balance;
    }

    [System.Serializable]
    public class cancelbetarray
    {
        public cancelBetclass[] api_result;
    }


    /// <summary>
    /// ////this is code for our own claim points////
    /// </summary>
    [System.Serializable]
    public class claimPoints
    {
        public string Status;
        public float BALANCE_POINTS;
    }

    [System.Serializable]
    public class claimpointsArray
    {
        public claimPoints[] Get_ClaimDetails_Result;
    }


    public void externalEXE()
    {
        System.Diagnostics.Process proc = new System.Diagnostics.Process();
        proc.StartInfo.FileName = "E:/EA Sports Cricket 2007/Game/Cricket07.exe";
        proc.Start();
    }

    public void reportScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("reportAtwoBtwo");
    }


    public void OnApplicationPause(bool pause)
    {
        // On resume both fetches rebuild the round from the server; on pause local stakes are
        // refunded and disableAll covers the screen until lastfiveAPI hides it.
        loginID.urlFour = "https://ng5hoapi.draws.example/Home/";
        if (!pause)
        {
            StartCoroutine(lastfiveAPI());
            StartCoroutine(balanceAPI());
        }
        else
        {
            EventSystem.current.SetSelectedGameObject(null);
            cancelBetOpti();
            disableAll.SetActive(true);
        }
    }





    private IEnumerator balanceAPI()
    {
        balanceclassArray allThings = new balanceclassArray();
        // The request gives up after 4 seconds, and any error, including that timeout, sends the
        // player to the loginSlow scene.
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "GetSP_GET_POINT_BALANCE/" + "?username=" + loginID.logedId);
        Debug.Log(loginID.urlFour + "GetSP_GET_POINT_BALANCE/" + "?username=" + loginID.logedId);
        www.timeout = 4;
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            allThings = JsonUtility.FromJson<balanceclassArray>(www.downloadHandler.text);

            // The server balance replaces the local value outright.
            buttonLogic.mainMoney = allThings.api_result[0].BALANCE_POINTS;
            Debug.Log(buttonLogic.mainMoney);
            mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
        }
    }




    void Update()
    {
        // F6 submits and F7 clears the stakes, but only while saveBet is enabled and more than 11
        // seconds remain, so neither key works during a save or near the lock at 10.
        if (Input.GetKeyDown(KeyCode.F6))
        {
            if (saveBet.interactable == true && timer > 11)
            {
                showList();
            }
        }

        if (Input.GetKeyDown(KeyCode.F7))
        {
            if (saveBet.interactable == true && timer > 11)
            {
                cancelBetOpti();
            }
        }




        if (timeBool)
        {
            timer -= Time.deltaTime;

            // For example timer 125.4 gives "02:05", while 727 seconds give "12:07";
            // TimeSpan.Minutes excludes whole hours, so 3700 seconds would show "01:40".
            TimeSpan t = TimeSpan.FromSeconds(timer);

            if (t.Minutes > 9)
            {
                timetext.text = t.Minutes.ToString() + ":" + t.Seconds.ToString();
                if (t.Seconds < 10)
                {
                    timetext.text = t.Minutes.ToString() + ":0" + t.Seconds.ToString();
                }
            }
            else
            {

                timetext.text = "0" + t.Minutes.ToString() + ":" + t.Seconds.ToString();
                if (t.Seconds < 10)
                {
                    timetext.text = "0" + t.Minutes.ToString() + ":0" + t.Seconds.ToString();
                }

            }

        }

        // This runs every frame below 10 seconds, but oneTime lets the inner block run only once
        // per round.
        if (timer < 10)
        {
            touchDisable.SetActive(true);
            if (!oneTime)
            {
                // With no stake placed, the previous result's glow is cleared.
                if (betMoneyTarget == 0)
                {
                    disableGlow();
                }
                exitButton.interactable = false;
                nextRound = true;
                Debug.Log("oneTime");
                instructions.text = "Bet Time Over";
                oneFunc();
                previousbetButton.interactable = false;
                if (!submitBet)
                {
                    Debug.Log("ran?????");
                    // Unsent stakes are refunded only when saveBet is enabled, meaning no save
                    // request is in flight.
                    if (saveBet.interactable == true)
                    {
                        cancelBetOpti();
                    }

                }


            }

        }

        if (timer < 0)
        {
            // 300 is a stand-by value; the lastfiveAPI reply started here replaces it with the
            // server-derived countdown, and perfectRound makes that reply start the race.
            // timeCount 0 gives animresult its full length.
            timeCount = 0;
            highNum = 0;
            timer = 300;
            perfectRound = true;
            animresult();
            StartCoroutine(lastfiveAPI());
            StartCoroutine(balanceAPI());


        }


    }

    public void disableGlow()
    {
        // Stops the blink on every result glow and hides the repeat-bet button until the next
        // result.
        for (int i = 0; i < glowImage.Length; i++)
        {
            glowImage[i].startBlink = false;
            glowImage[i].gameObject.SetActive(false);
        }
        disableGlowObj.SetActive(false);
        previousbetButton.gameObject.SetActive(false);
        instructions.text = "You can either make Bet or Press Bet Ok button";
    }


    int ticketNumLength;
    public void scanAuto()
    {
        Debug.Log(ticketNumLength);
        // Scans automatically once the typed ticket reaches the length of the last known ticket;
        // before any ticket is known that length is 0, so an empty field also matches.
        if (ticketNumfield.text.Length == ticketNumLength)
        {
            abinfo.scanfunc();
            ticketNumfield.characterLimit = ticketNumLength;
        }
    }


    public void oneFunc()
    {
        // Turns off every button highlight and marks the lock-time work as done.
        for (int i = 0; i < buttonHighlights.Length; i++)
        {
            buttonHighlights[i].gameObject.SetActive(false);
        }
        Debug.Log("oneFunc");
        oneTime = true;
    }


    public void showList()
    {
        // These start as null; appending to a null string works, so they begin empty.
        string ticketnum = null;
        string points = null;
        string gamenum = null;
        if (betMoneyTarget > 0)
        {
            for (int i = 0; i < all.Length; i++)
            {
                // Every button is listed, including those with no stake, and each stake is copied
                // into previousMoney for previousBet. Buttons named "3" and "7" with stakes 10 and
                // 0 give "3,7,", "10,0," and "1,1,", each with a trailing comma.
                all[i].previousMoney = all[i].Money;
                ticketnum += all[i].name.ToString() + ",";
                points += all[i].Money.ToString() + ",";
                gamenum += "1,";
            }
            // With saveBet disabled, F6/F7 and the lock-time refund are blocked until sendInfoAPI
            // enables it again.
            saveBet.interactable = false;
            Debug.Log(ticketnum);
            submitBet = true;
            touchDisable.SetActive(true);
            StartCoroutine(ticketInfAPI(ticketnum, points, gamenum));
        }
    }



    public void exit()
    {
        // Local stakes go back to the balance before scene 1 loads.
        cancelBetOpti();
        SceneManager.LoadScene(1);
    }
    //results here
    public void winCheck()
    {
        // Shows the latest result. A win stops the countdown and enables the take button; a loss
        // clears stakes without a refund because they were already submitted.
        Debug.Log("firstFrame");
        disableGlowObj.SetActive(true);
        disableAll.SetActive(false);
        abinfo.results();
        resultImage.sprite = resultIm[resultNum];
        submitBet = false;
        previousbetButton.interactable = false;
        previousbetButton.gameObject.SetActive(true);
        result.text = remMoney.ToString();
        // The loop runs over glowImage.Length but indexes buttonHighlights, so buttonHighlights
        // needs at least that many entries.
        for (int i = 0; i < glowImage.Length; i++)
        {
            buttonHighlights[i].gameObject.SetActive(false);
        }
        glowImage[resultNum].gameObject.SetActive(true);
        if (remMoney > 0)
        {
            timeBool = false;
            instructions.text = "Congratulations!!! You Win ";
            result.text = remMoney.ToString();
            takeGlow.SetActive(true);
            takeMoneyAnim.Play("takeMoneyHighlight");
            tickSound.Stop();
            Debug.Log("win");
            takeButton.interactable = true;
            touchDisable.SetActive(true);
            nextRound = false;

        }
        else
        {
            Debug.Log("lose");
            touchDisable.SetActive(false);
            previousbetButton.interactable = true;
            // With no stake this round there is nothing to repeat, so the button is hidden again.
            if (betMoneyTarget == 0)
            {
                previousbetButton.gameObject.SetActive(false);
            }

            cancelbetClear();
            instructions.text = "Game Over. Press PreBetOK Button or Make Bet.";

        }

        if (remMoney > 0)
        {
            takeMoneyAnim.Play("takeMoneyHighlight");
        }
        oneTime = false;
        exitButton.interactable = true;
        perfectRound = false;

        fiveCoins();
    }


    public void cancelBetOpti()
    {
        // Refunds the whole betMoneyTarget to the balance and zeroes every button. Use it only for
        // stakes never sent to the server; cancelbetClear is the variant without a refund.
        for (int i = 0; i < all.Length; i++)
        {
            all[i].moneyText.text = "";
            all[i].Money = 0;
            all[i].thisVal = 0;
            all[i].middleMoney = 0;

            PlayerPrefs.DeleteKey(" all" + i.ToString());
        }

        PlayerPrefs.DeleteKey("ABbetMoney");

        buttonLogic.mainMoney += betMoneyTarget;
        betMoneyTarget = 0;
        mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
        betDouble = 0;
        betText.text = betDouble.ToString();


    }
    public void cancelbetClear()
    {
        // Clears stakes that are already settled or submitted, so no money returns to the balance.
        // betText shows betMoneyTarget after it has been zeroed.
        for (int i = 0; i < all.Length; i++)
        {
            all[i].moneyText.text = "";
            all[i].Money = 0;
            all[i].thisVal = 0;
            all[i].middleMoney = 0;
            PlayerPrefs.DeleteKey("allAB" + i.ToString());
        }

        PlayerPrefs.DeleteKey("ABbetMoney");

        betMoneyTarget = 0;
        betDouble = 0;
        betText.text = betMoneyTarget.ToString("f0");

    }

    public void takeMoney()
    {
        StartCoroutine(takebuttonAPI());
    }

    private IEnumerator takebuttonAPI()
    {
        takeallTargetObj allThings2 = new takeallTargetObj();
        // The request sends remMoney, but the balance then grows by the WINAMOUNT in the reply,
        // not by remMoney.
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "gettakepoints?PlayerID=" + loginID.logedId + "&amount=" + remMoney.ToString());
        Debug.Log(loginID.urlFour + "TakeAmount?PlayerID=" + loginID.logedId + "&amount=" + remMoney.ToString());
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
            yield break;
        }
        allThings2 = JsonUtility.FromJson<takeallTargetObj>(www.downloadHandler.text);
        buttonLogic.mainMoney += allThings2.gettakepoints_Result[0].WINAMOUNT;
        takeMoneyAnim.Play("New State");
        Debug.Log("multiple?");
        // After the take, any stake still held locally is refunded, the round is reset and the
        // countdown resumes.
        cancelBetOpti();
        disableGlow();
        nextRound = true;
        result.text = "0";

        previousbetButton.interactable = true;
        timeBool = true;
        oneTime = false;
        betMoneyTarget = 0;
        tickSound.Play();
        touchDisable.SetActive(false);
        submitBet = false;
        StartCoroutine(lastfiveAPI());

        // A take in the last 10 seconds keeps betting locked.
        if (timer < 10)
        {
            touchDisable.SetActive(true);
        }
        previousbetButton.gameObject.SetActive(true);
    }
    public void deleteticket()
    {
        StartCoroutine(cancelBetAPI());
    }
    private IEnumerator cancelBetAPI()
    {
        cancelbetarray allThings = new cancelbetarray();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_delete_last_ticket/?retailerid=" + loginID.logedId + "&drawid=" + ticketNumprint);
        Debug.Log(loginID.urlFour + "Fun_delete_last_ticket/?retailerid=" + loginID.logedId + "&drawid=" + ticketNumprint);
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
        }
        else
        {
            allThings = JsonUtility.FromJson<cancelbetarray>(www.downloadHandler.text);
            // Drops the last four characters of Print.path and appends "  deleted.pdf", e.g.
            // "T12.pdf" becomes "T12  deleted.pdf"; File.Move throws if that file already exists
            // or the source is missing.
            string withoutExtension = Print.path.Substring(0, Print.path.Length - 4);
            System.IO.File.Move(Print.path, withoutExtension + "  deleted.pdf");// usage of extensions to move the files
            // The server's balance after the deletion replaces the local value, and the cleared
            // stakes are not refunded a second time.
            buttonLogic.mainMoney = allThings.api_result[0].Balance;
            mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
            touchDisable.SetActive(false);
            deleteButton.interactable = false;
            submitBet = false;
            cancelbetClear();
        }
    }

    public void wheelFix()
    {
        // Handles a draw reply that was not preceded by the local countdown reaching zero. If it
        // arrives within about six seconds of a new round, the animation starts part way in. Over
        // 298 seconds starts at timeCount 10 (55 random steps of 0.1 s); over 294 seconds starts
        // at 57 (8 steps). A timer of exactly 294 matches no branch.
        Debug.Log("wheelFix");
        if (timer > 298)
        {
            timeCount = 10;
            animresult();
            return;
        }
        if (timer > 296)
        {
            timeCount = 30;
            animresult();
            return;
        }

        if (timer > 295)
        {
            timeCount = 50;
            animresult();
            return;
        }

        if (timer > 294)
        {
            timeCount = 57;
            animresult();
            return;
        }

        if (timer < 294)
        {
            // Below 294 seconds there is no animation; the board is unlocked only when the server
            // minute differs from the stored one by more than 5.
            if (Mathf.Abs(datevalue2.Minute - localRoundCount) > 5)
            {
                Debug.Log(datevalue2.Minute);
                Debug.Log("areYouHere");
                touchDisable.SetActive(false);
                exitButton.interactable = true;
                Debug.Log(localRoundCount);
                localRoundCount = datevalue2.Minute;
            }
        }



    }

    public void saveBetLocally()
    {
        // Stored amounts are shown and kept as previousMoney only when the saved playerID is the
        // current login; Money and the balance are not changed.
        if (PlayerPrefs.GetString("playerID") == loginID.logedId)
        {
            for (int i = 0; i < all.Length; i++)
            {
                all[i].previousMoney = PlayerPrefs.GetFloat("allAB" + i.ToString());
                all[i].moneyText.text = all[i].previousMoney.ToString();
            }

            Debug.Log(PlayerPrefs.GetFloat("ABbetMoney"));
            betMoneyTarget = PlayerPrefs.GetFloat("ABbetMoney");
            betText.text = betMoneyTarget.ToString();
        }
    }

    public void cancelSpecificBet()
    {
        // Refunds only the last pressed button's full stake; moveMade is cleared either way, so a
        // second call does nothing.
        if (moveMade)
        {
            Debug.Log(lastButtonPress);
            buttonLogic.mainMoney += all[lastButtonPress].Money;
            betMoneyTarget -= all[lastButtonPress].Money;
            betDouble -= all[lastButtonPress].Money;
            betText.text = betDouble.ToString();
            mainMoneyText.text = buttonLogic.mainMoney.ToString();
            all[lastButtonPress].moneyText.text = "";
            all[lastButtonPress].Money = 0;
            all[lastButtonPress].thisVal = 0;
            all[lastButtonPress].previousMoney = 0;
            all[lastButtonPress].middleMoney = 0;
        }
        moveMade = false;
    }

    public void previousBet()
    {
        // All or nothing: with balance 100 and stored stakes 60 and 50 (110 in total) nothing is
        // placed, but the repeat button is still hidden.
        disableGlow();
        float previousTotal = 0;
        for (int i = 0; i < all.Length; i++)
        {
            previousTotal += all[i].previousMoney;
        }
        if (buttonLogic.mainMoney - previousTotal >= 0)
        {
            for (int i = 0; i < all.Length; i++)
            {
                all[i].Money = all[i].previousMoney;
                all[i].thisVal = all[i].Money;
                buttonLogic.mainMoney -= all[i].previousMoney;
                all[i].middleMoney = all[i].previousMoney;
                betMoneyTarget += all[i].previousMoney;
                all[i].moneyText.text = all[i].Money.ToString();
            }
        }
        mainMoneyText.text = buttonLogic.mainMoney.ToString();
        betText.text = betMoneyTarget.ToString();
        previousbetButton.gameObject.SetActive(false);
        instructions.text = "You can either make Bet or Press Bet Ok button";
    }

    int ticketNumarrayLength;
    private IEnumerator ticketInfAPI(string info, string info2, string info3)
    {
        // Step one of saving: fetch a new ticket number, make the scan field accept exactly that
        // length, then post the stakes with sendInfoAPI.
        ticketNumarray allThings = new ticketNumarray();

        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "SaveTicket_Generatenew2/?username=" + loginID.logedId + "&usercode=" + loginID.logedId);
        Debug.Log(loginID.urlFour + "SaveTicket_Generatenew2/?username=" + loginID.logedId + "&usercode=" + loginID.logedId);
        yield return www.SendWebRequest();
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            allThings = JsonUtility.FromJson<ticketNumarray>(www.downloadHandler.text);
            ticketNumprint = allThings.SaveTicket_Generatenew2_result[0].Ticket_Number;
            ticketNumLength = ticketNumprint.Length;

            abinfo.scanNum.characterLimit = ticketNumprint.Length;
            Debug.Log(www.downloadHandler.text);
            Debug.Log(allThings.SaveTicket_Generatenew2_result[0].Ticket_Number);

            StartCoroutine(sendInfoAPI(info, allThings.SaveTicket_Generatenew2_result[0].Ticket_Number, info2, info3));
        }
    }

    private IEnumerator sendInfoAPI(string info, string ticketNumber, string info2, string info3)
    {
        resultsInfo resultinfo = new resultsInfo();
        WWWForm form = new WWWForm();

        form.AddField("drawtime", datetime3);
        form.AddField("drawid", currentdrawid);
        form.AddField("retailerid", loginID.logedId);
        form.AddField("ticketnumber", ticketNumber);
        // Both totals send betMoneyTarget; number and numbers1 get the button list, and point and
        // setnames get the "1," list.
        form.AddField("totalqty", betMoneyTarget.ToString());
        form.AddField("totalpoints", betMoneyTarget.ToString());
        form.AddField("number", info);
        form.AddField("qty", info2);
        form.AddField("point", info3);
        form.AddField("numbers1", info);
        form.AddField("setnames", info3);
        form.AddField("IMEIno", imeii);
        Debug.Log(buttonLogic.betMoney);
        UnityWebRequest www = UnityWebRequest.Post(loginID.urlFour + "SaveTicket_advance10/", form);

        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);

        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            string jsonString = www.downloadHandler.text;
            Debug.Log(jsonString);
            resultinfo = JsonUtility.FromJson<resultsInfo>(jsonString);
            if (www.error != null)
            {
                Debug.Log("Error" + www.error);
                loginID.networkError = "Slow Connection Detected";
                SceneManager.LoadScene(0);
            }
            else
            {
                // Any status other than the exact string "False" counts as accepted: the ticket
                // becomes the last one, a file is printed and the stakes are cleared without a
                // refund.
                if (resultinfo.api_result[0].Status != "False")
                {
                    saveBet.interactable = true;
                    allVal.laastHorse = ticketNumprint;
                    Print.GenerateFile();

                    oneTime = false;
                    lastTransaction.text = ticketNumber;
                    deleteButton.interactable = true;
                    instructions.text = " Your Bet has been Accepted";
                    cancelbetClear();
                    Debug.Log(resultinfo.api_result[0].Balance);
                }
                else
                {
                    // On rejection the stakes stay on the buttons and saving can be retried.
                    saveBet.interactable = true;
                    lastTransaction.text = "Ticket Not Saved";
                }
                // Touch is unlocked only with more than 12 seconds left, so the lock near 10
                // seconds stays in place.
                if (timer > 12)
                {
                    touchDisable.SetActive(false);
                }
            }
        }
    }



    int countHigh;
    public void animresult()
    {
        // Calls itself through Invoke every 0.1 s. Each call increments timeCount; up to 65 it
        // lights one random highlight, and above 65 it lights resultNum, starts that glow blinking
        // and clears stakes without refund. From timeCount 0 that is 65 random steps, about 6.5
        // seconds.
        timeCount++;
        if (timeCount <= 65)
        {
            buttonHighlights[randTwo].gameObject.SetActive(false);

            // The int overload excludes the upper bound, giving 0 to 9, so buttonHighlights needs
            // at least 10 entries.
            int random = UnityEngine.Random.Range(0, 10);
            randTwo = random;
            buttonHighlights[random].gameObject.SetActive(true);
        }

        if (timeCount > 65)
        {
            buttonHighlights[resultNum].gameObject.SetActive(true);
            glowImage[resultNum].startBlink = true;
            Debug.Log(resultNum);

            abinfo.results();

            resultImage.sprite = resultIm[resultNum];

            disableGlowObj.SetActive(true);
            touchDisable.SetActive(false);
            exitButton.interactable = true;
            cancelbetClear();
        }
        else
        {
            Invoke("animresult", 0.1f);
        }
    }

    public void hundredCoins()
    {
        // Each coin method clears all chip highlights, sets chipMoney and lights one entry: 1 and
        // 5 use index 0, 10 uses 1, 50 uses 2, 100 uses 3, 500 uses 4, 1000 uses 5 and 5000 uses
        // 6.
        chipMoney = 100;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[3].gameObject.SetActive(true);
    }
    public void thousandCoins()
    {
        chipMoney = 1000;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[5].gameObject.SetActive(true);
    }
    public void fiveHundredCoins()
    {
        chipMoney = 500;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[4].gameObject.SetActive(true);
    }
    public void tenCoins()
    {
        chipMoney = 10;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[1].gameObject.SetActive(true);
    }
    public void oneCoins()
    {
        chipMoney = 1;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[0].gameObject.SetActive(true);
    }
    public void fiveThousandCoins()
    {
        chipMoney = 5000;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[6].gameObject.SetActive(true);
    }

    public void fiveCoins()
    {
        chipMoney = 5;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[0].gameObject.SetActive(true);
    }
    public void fifityCoins()
    {
        chipMoney = 50;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[2].gameObject.SetActive(true);
    }


    public IEnumerator lastfiveAPI()
    {
        // Record 0 of the reply is the latest draw and supplies the result, winnings, server time
        // and next draw; every record fills splitArray and timetexts.
        lastfiveObj allThings = new lastfiveObj();

        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_sp_last5result/?PlayerID=" + loginID.logedId);
        Debug.Log(loginID.urlFour + "Fun_sp_last5result/?PlayerID=" + loginID.logedId);
        www.timeout = 4;
        yield return www.SendWebRequest();
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            allThings = JsonUtility.FromJson<lastfiveObj>(www.downloadHandler.text);
            Debug.Log(www.downloadHandler.text);

            mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");

            loginID.gameName = "Horse Game";

            DateTime datevalue = DateTime.Now;
            DateTime datevalue3;

            dateValue5 = DateTime.Parse(allThings.api_result[0].CURRENTDRAWTIME);
            nextDrawText.text = dateValue5.ToString("h:mm");

            currentdrawid = allThings.api_result[0].CURRENTDRAWID;
            drawidText = allThings.api_result[0].DrawID;
            drawtimetext = allThings.api_result[0].drawtime;
            resultNum = int.Parse(allThings.api_result[0].RESULT);
            // Mathf.Round rounds halves to the even number, so 12.5 becomes 12 and 13.5 becomes
            // 14.
            remMoney = Mathf.Round(allThings.api_result[0].winner);
            for (int j = 0; j < allThings.api_result.Length; j++)
            {
                splitArray[j] = allThings.api_result[j].RESULT;
            }


            for (int h = 0; h < allThings.api_result.Length; h++)
            {
                timetexts[h] = allThings.api_result[h].drawtime1;
            }



            datevalue2 = DateTime.Parse(allThings.api_result[0].ServerTime);
            datevalue3 = DateTime.Parse(allThings.api_result[0].CURRENTDRAWTIME);
            datetime3 = allThings.api_result[0].CURRENTDRAWTIME;
            Debug.Log(remMoney);


            // For example, server time 10:03:20 and next draw 10:05:00 give a timer of 100
            // seconds.
            timer = (datevalue3 - datevalue2).TotalSeconds;

            disableAll.SetActive(false);
            if (firstFrame == true)
            {
                resultImage.sprite = resultIm[resultNum];
                abinfo.results();

                // With ticketcount 1 the bet counts as already placed: stored stakes are shown and
                // the board locks, and firstFrame stays true so the next reply comes here again.
                if (allThings.api_result[0].ticketcount == 1)
                {

                    submitBet = true;
                    saveBetLocally();
                    Debug.Log("what");
                    instructions.text = "Your Bet has been Accepted";
                    touchDisable.SetActive(true);
                }
                else
                {
                    localRoundCount = datevalue2.Minute;



                    // Winnings waiting at startup stop the countdown and enable the take button,
                    // with the timer shown as 30.
                    if (remMoney > 0)
                    {
                        timeBool = false;

                        nextRound = false;
                        takeGlow.SetActive(true);
                        takeMoneyAnim.Play("takeMoneyHighlight");
                        takeButton.interactable = true;
                        saveBetLocally();
                        timeBool = false;
                        timer = 30;
                        result.text = remMoney.ToString();
                        previousbetButton.gameObject.SetActive(true);
                        previousbetButton.interactable = false;
                        disableAll.SetActive(false);
                    }
                    else
                    {
                        tickSound.Play();
                    }



                    firstFrame = false;
                    // A positive infoSent keeps the cover shown.
                    if (loginID.infoSent > 0)
                    {
                        disableAll.SetActive(true);
                    }
                    perfectRound = false;
                }
            }
            else
            {
                // perfectRound is false for replies from resume or a take, so wheelFix decides
                // whether to animate; after a countdown-triggered reply the race starts with
                // resultNum, taking its speed from horsespeedRef.
                if (!perfectRound)
                {
                    Debug.Log(perfectRound);
                    wheelFix();
                }
                else
                {
                    racemain.winner = resultNum;
                    racemain.horsespeedOne = racemain.horsespeedRef[resultNum];
                    racemain.gameObject.SetActive(true);
                }
                localRoundCount = datevalue2.Minute;
            }



        }
    }
    public DateTime dateValue5;




    public void claimPointsFunc()
    {
        // Claims only after a scan returned a win; youWin is cleared when the request starts, so a
        // second press sends nothing.
        if (abinfo.youWin)
        {
            StartCoroutine(claimPointsApi());
            abinfo.youWin = false;

        }
        else
        {
            abinfo.scanNum.text = "";
        }
    }

    private IEnumerator claimPointsApi()
    {
        claimpointsArray allThings = new claimpointsArray();

        // The ticket claimed is the text in ticketNumfield, not abinfo.scanNum.
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Get_ClaimDetails/?username=" + loginID.logedId + "&TICKETNUMBER=" + ticketNumfield.text);
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
        }
        else
        {
            claimpointsArray results = JsonUtility.FromJson<claimpointsArray>(www.downloadHandler.text);

            buttonLogic.mainMoney = results.Get_ClaimDetails_Result[0].BALANCE_POINTS;
            mainMoneyText.text = buttonLogic.mainMoney.ToString();
        }
        // The scan field is emptied whether or not the claim succeeded.
        abinfo.scanNum.text = "";

    }
}
