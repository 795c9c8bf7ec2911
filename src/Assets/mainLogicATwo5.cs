/*
 * Runs one screen of a timed dice betting round: it fetches the balance and recent draws, counts
 * down to the next draw, submits bets, shows results, and handles claims, payouts and
 * cancellations. Start and OnApplicationPause call balanceAPI and lastfiveAPI. lastfiveAPI sets
 * the countdown from the server clock and plays the dice only once per draw. Update counts down,
 * locks input in the last ten seconds, and refetches when the timer passes zero. A bet goes from
 * showList to ticketInfAPI (which fetches a ticket number) to sendInfoAPI (which posts it). A win
 * goes from winCheck to takeMoney and takebuttonAPI. The coroutines share the
 * buttonLogic.mainMoney balance, betMoneyTarget and the oneTime, oneDice and firstFrame flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using System;
using System.IO;
using UnityEngine.Audio;
using System.Xml.Serialization;

public class mainLogicATwo5 : MonoBehaviour
{
    /// <summary>
    /// Length of the last known ticket number. scanAuto uses it to tell when manual entry is
    /// complete. Start sets it from allVal.lastdice, and ticketInfAPI sets it from each new ticket.
    /// </summary>
    int ticketNumLength;
    /// <summary>
    /// Stays true until the first successful lastfiveAPI response. That response restores the
    /// session state instead of playing the dice.
    /// </summary>
    bool firstFrame = true;
    public Animator sphereAnim;
    public print5 Print;



    /// <summary>
    /// Armed when the countdown passes zero. lastfiveAPI uses it up so the dice run once per draw,
    /// and clears it on any later minute change.
    /// </summary>
    bool oneDice;
    //The Scroll Note
    [System.Serializable]
    public class balanceclass
    {
        /// <summary>
        /// JsonUtility matches fields by name, so this name must equal the server's JSON key
        /// exactly.
        /// </summary>
        public float BALANCE_POINTS;

    }

    /// <summary>
    /// JsonUtility cannot parse a top-level JSON array, so each response is read as an object whose
    /// array sits under a named key. Each coroutine reads only element 0, and an empty array throws
    /// IndexOutOfRangeException there.
    /// </summary>
    [System.Serializable]
    public class balanceclassArray
    {
        public balanceclass[] api_result;
    }

    /// <summary>
    /// One record from the last-results endpoint. Draw ids, times, winnings and ticketcount are
    /// read only from element 0. RESULT is read from every element, and ServerTime and
    /// CURRENTDRAWTIME must be strings that DateTime.Parse accepts.
    /// </summary>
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

    //scroll note for ticket number
    [System.Serializable]
    public class ticketNum
    {

        public string Ticket_Number;
    }
    /// <summary>
    /// Wrapper for the ticket-number response. The array field name is the JSON key the server must
    /// use.
    /// </summary>
    [System.Serializable]
    public class ticketNumarray
    {
        public ticketNum[] SaveTicket_Generatenew2_result;
    }
    //Scroll note for transaction
    [System.Serializable]
    public class resultInfo
    {
        public float Balance;
        public string Status;
    }

    /// <summary>
    /// Reply to the ticket post. sendInfoAPI treats the bet as accepted unless Status of element 0
    /// is exactly "False".
    /// </summary>
    [System.Serializable]
    public class resultsInfo
    {
        public resultInfo[] api_result;
    }
    //The scroll note for Take All
    [System.Serializable]
    public class takeButtonclass
    {

        public bool Result;
        public string PlayerID;
        public float WINAMOUNT;
    }
    /// <summary>
    /// Reply to the payout request. Only WINAMOUNT of element 0 is used, and it is added to the
    /// balance.
    /// </summary>
    [System.Serializable]
    public class takeallTargetObj
    {
        public takeButtonclass[] gettakepoints_Result;
    }
    //Scroll note for Cancel Bet
    [System.Serializable]
    public class cancelBetclass
    {
        public string Message;
        public float Balance;
    }
    /// <summary>
    /// Reply to the delete request. Balance of element 0 replaces the local balance.
    /// </summary>
    [System.Serializable]
    public class cancelbetarray
    {
        public cancelBetclass[] api_result;
    }


    //scroll note to claim 
    [System.Serializable]
    public class claimPoints
    {
        public string Status;
        public float BALANCE_POINTS;
    }
    /// <summary>
    /// Reply to the claim request. BALANCE_POINTS of element 0 replaces the local balance.
    /// </summary>
    [System.Serializable]
    public class claimpointsArray
    {
        public claimPoints[] Get_ClaimDetails_Result;

    }

    /// <summary>
    /// allVal must be found before lastdice is read. The base URL must be set before the two
    /// coroutines start, because both build their URLs from it. The two requests run concurrently,
    /// so either may finish first.
    /// </summary>
    public void Start()
    {
        allVal = GameObject.Find("allVal").GetComponent<allval>();

        imeii = SystemInfo.deviceUniqueIdentifier;


        Application.targetFrameRate = 50;

        loginID.gameName = "Dice Game";
        // A stored value longer than four characters is taken as a real previous ticket number,
        // shown on screen, and used as the expected scan length.
        if (allVal.lastdice.Length > 4)
        {
            ticketNumLength = allVal.lastdice.Length;
            ticketNumprint = allVal.lastdice;
            lastTransaction.text = ticketNumprint;
        }
        IDtext.text = loginID.logedId;
        timeBool = true;
        nextRound = true;




        loginID.urlFour = "https://draws.example/Home/";

        StartCoroutine(balanceAPI());

        StartCoroutine(lastfiveAPI());
    }


    //Buttons
    public GameObject touchDisable;
    public GameObject disableAll;
    public GameObject takeGlow;
    public GameObject disableGlowObj;
    public GameObject reprintObj;
    //Texts
    public TextMeshProUGUI timetext, instructions, result, mainMoneyText, betText, lastTransaction, nextDrawTime, IDtext;
    //Buttons






    public Button previousbetButton, exitButton, deleteButton;
    public blinkAtwo[] glowImage;

    public Button saveBet;


    public buttonHoldATwo[] all;

    private int randTwo;


    public GameObject[] highlights;

    public Image resultImage;

    public bool moveMade;

    public GameObject[] chipHighlights;

    public Sprite[] resultIm;

    public float betDouble;

    public string[] splitArray;

    public int lastButtonPress;

    public bool colorButton;

    public bool nextRound, perfectRound;


    //Game Variables

    public string datetime3;
    public string currentdrawid;
    public string imeii;
    public int highNum;

    public double timer;
    public int timeCount;
    public int resultNum;
    public int localRoundCount;
    public int lastcolorcount;
    public bool submitBet;
    public bool oneTime;
    bool timeBool;
    public float remMoney;
    public string[] timetexts;
    public float chipMoney;
    public infoAB5 abinfo;

    int buttonGlownum;


    public string ticketNumprint, drawtimetext, drawidText;
    //-------

    public void loadOtherGame()

    {
        // Loads the scene whose name equals the clicked object's name, so each button's GameObject
        // name must match a scene in the build.
        SceneManager.LoadScene(EventSystem.current.currentSelectedGameObject.name);
    }

    public void Reprint()
    {
        reprintObj.SetActive(true);
        Print.reprint();
    }


    private Color colorthree = new Color(255, 255, 255, 0);




    public float refundTarget;
    public float coinCancelTarget;

    public float betMoneyTarget;


    /// <summary>
    /// Starts an executable at a fixed absolute path. Process.Start throws if that file cannot be
    /// started.
    /// </summary>
    public void externalEXE(){
		System.Diagnostics.Process external = new System.Diagnostics.Process();
		external.StartInfo.FileName = "E:/EA Sports Cricket 2007/Game/Cricket07.exe";
		external.Start();
	}

    public void reportScene()
    {
        SceneManager.LoadScene("reportAtwoBtwo");
    }


    /// <summary>
    /// Unity calls this with true when the app is paused or loses focus on mobile. On pause, the
    /// pending bet is cancelled and all input is blocked. On resume, the base URL is set again
    /// before the draw state and balance are refetched, and perfectRound is cleared.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {

        loginID.urlFour = "https://draws.example/Home/";

        if (pause)
        {
            Debug.Log(submitBet);
            EventSystem.current.SetSelectedGameObject(null);
            cancelBetOpti();
            disableAll.SetActive(true);
        }
        else
        {
            perfectRound = false;
            StartCoroutine(lastfiveAPI());
            StartCoroutine(balanceAPI());
        }


    }




    void Update()
    {
        // Seconds left to the draw. TimeSpan.Minutes ranges from 0 to 59, so hours are not shown.
        // For example, 125.4 s gives 2 min 5 s, which becomes "02:05", and 605 s gives "10:05".
        timer -= Time.deltaTime;
        TimeSpan time = TimeSpan.FromSeconds(timer);
        if (time.Minutes > 9)
        {
            timetext.text = time.Minutes.ToString() + ":" + time.Seconds.ToString();
            if (time.Seconds < 10)
            {
                timetext.text = time.Minutes.ToString() + ":0" + time.Seconds.ToString();
            }
        }
        else
        {
            timetext.text = "0" + time.Minutes.ToString() + ":" + time.Seconds.ToString();
            if (time.Seconds < 10)
            {
                timetext.text = "0" + time.Minutes.ToString() + ":0" + time.Seconds.ToString();
            }
        }



        // Keyboard shortcuts: F6 submits the bet and F7 cancels it. Both work only with more than
        // 11 s left and while the save button is enabled, that is, not during a submission.
        if (Input.GetKeyDown(KeyCode.F6) && timer > 11 && saveBet.interactable)
        {
            showList();
        }
        if (Input.GetKeyDown(KeyCode.F7) && timer > 11 && saveBet.interactable)
        {
            cancelBetOpti();
        }



        //when thhe countdown is 10 seconds left
        if (timer < 10)
        {
            // Below ten seconds the touch blocker is set active every frame. sendInfoAPI and
            // takebuttonAPI release it only when more time remains.
            touchDisable.SetActive(true);

            //One Time turns true when open only once.
            //One Time is set false when dice is rendered.
            if (!oneTime)
            {
                // This block runs once per round, guarded by oneTime. winCheck, a successful
                // sendInfoAPI response and takebuttonAPI clear the flag again.
                deleteButton.interactable = false;
                exitButton.interactable = false;
                nextRound = true;

                Debug.Log("oneTime");
                instructions.text = "Bet Time Over";
                oneFunc();



                previousbetButton.interactable = false;
                // When a bet total exists and the save button is enabled, the bet is cancelled as
                // betting closes.
                if (betMoneyTarget > 0)
                {
                    Debug.Log("ran?????");
                    if (saveBet.interactable)
                    {


                        cancelBetOpti();

                    }

                }


            }
        }
        // The draw time has been reached. The timer is set to 300 until lastfiveAPI replaces it
        // with the real server difference, and oneDice is armed so that response plays the dice.
        if (timer < 0)
        {
            timeCount = 0;
            highNum = 0;
            timer = 300;
            perfectRound = true;
            oneDice = true;

            sphereAnim.Play("sphereAnim");

            StartCoroutine(lastfiveAPI());
            StartCoroutine(balanceAPI());
        }
    }

    public allval allVal;
    public System.DateTime dateValue5;
    public Transform passer;

    /// <summary>
    /// Hides the result glow and the previous-bet button, so they do not linger into the new
    /// betting phase.
    /// </summary>
    public void disableGlow()
    {
        for (int i = 0; i < glowImage.Length; i++)
        {
            glowImage[i].startBlink = false;
            glowImage[i].gameObject.SetActive(false);
        }
        disableGlowObj.SetActive(false);

        previousbetButton.gameObject.SetActive(false);

        instructions.text = "You can either make Bet or Press Bet Ok button";


    }
    //Manual Enter
    public TMP_InputField ticketNumfield;

    /// <summary>
    /// Fires the scan once the typed text is as long as the last ticket number. For example, with a
    /// 12-character ticket, the scan runs on the 12th character.
    /// </summary>
    public void scanAuto()
    {
        if (ticketNumfield.text.Length == ticketNumLength)
        {
            abinfo.scanfunc();
            ticketNumfield.characterLimit = ticketNumLength;
        }
    }

    public void oneFunc()
    {
        oneTime = true;
    }


    /// <summary>
    /// Builds three parallel comma-separated lists of ten entries each, for the numbers 0 to 9.
    /// Only the slot at superSeven.betrange among the first three gets the bet total. For example,
    /// with betrange 1 and total 50, points becomes "0,50,0,0,0,0,0,0,0,0,". Nothing is sent when
    /// the total is zero.
    /// </summary>
    public void showList()
    {
        string ticketnum = null, points = null, gamenum = null;

        if (betMoneyTarget > 0){
            for (int i = 0; i < 3; i++)
            {
                if (i != superSeven.betrange)
                {
                    points = points + "0" + ",";
                }
                else
                {
                    points = points + betMoneyTarget.ToString() + ",";
                }
                saveBet.interactable = false;
            }
            gamenum = "1,1,1,1,1,1,1,1,1,1,";
            points = points + "0" + "," + "0" + "," + "0" + "," + "0" + "," + "0" + "," + "0" + "," + "0" + ",";
            ticketnum = "0,1,2,3,4,5,6,7,8,9,";
            Debug.Log(points);

            // Marks the bet as in flight and blocks touch until sendInfoAPI decides whether to
            // release it.
            submitBet = true;

            touchDisable.SetActive(true);
            StartCoroutine(ticketInfAPI(ticketnum, points, gamenum));
        }

    }

    /// <summary>
    /// Cancels any pending bet before leaving for scene index 1.
    /// </summary>
    public void exit()
    {
        cancelBetOpti();
        SceneManager.LoadScene(1);
    }

    public mainLogicSuperseven superSeven;


    /// <summary>
    /// resultNum must index into resultIm and glowImage, and buttonHighlights must be at least as
    /// long as glowImage. On a win, touch stays blocked until takeMoney is pressed. On a loss, the
    /// bet is cleared and the previous-bet button is offered, hidden when nothing was bet. Both
    /// paths reset oneTime and perfectRound and select the 5 chip.
    /// </summary>
    public void winCheck()
    {

        Debug.Log("firstFrame");
        disableGlowObj.SetActive(true);
        disableAll.SetActive(false);

        abinfo.results();




        resultImage.sprite = resultIm[resultNum];


        submitBet = false;

        previousbetButton.interactable = false;

        previousbetButton.gameObject.SetActive(true);

        result.text = remMoney.ToString();

        for (int i = 0; i < glowImage.Length; i++)
        {
            buttonHighlights[i].gameObject.SetActive(false);
        }

        glowImage[resultNum].gameObject.SetActive(true);








        // remMoney comes from the rounded winner field of the latest draw, so any positive amount
        // counts as a win.
        if (remMoney > 0)
        {
            timeBool = false;
            instructions.text = "Congratulations!!! You Win ";
            result.text = remMoney.ToString();
            takeGlow.SetActive(true);

            takeMoneyAnim.Play("takeMoneyHighlight");
            tickSound.Stop();
            Debug.Log("win");

            touchDisable.SetActive(true);
            nextRound = false;

        }
        else
        {
            Debug.Log("lose");
            touchDisable.SetActive(false);

            previousbetButton.interactable = true;
            if (betMoneyTarget == 0)
            {
                previousbetButton.gameObject.SetActive(false);
            }
            cancelbetClear();
            instructions.text = "Game Over. Press PreBetOK Button or Make Bet.";
        }


        //One Time turns true when open only once.
        //One Time is set false when dice is rendered.
        if (remMoney > 0)
        {
            takeMoneyAnim.Play("takeMoneyHighlight");
        }


        oneTime = false;
        perfectRound = false;

        fiveCoins();

    }




    /// <summary>
    /// cancelBetOpti delegates to superSeven.resetTwo, while cancelbetClear delegates to
    /// superSeven.reset. Callers choose between them, and this class does not show how the two
    /// differ.
    /// </summary>
    public void cancelBetOpti()
    {
        superSeven.resetTwo();
    }

    public void cancelbetClear(){
        superSeven.reset();

    }

    /// <summary>
    /// Payout runs asynchronously. The round is reset only after the server replies.
    /// </summary>
    public void takeMoney()
    {



        StartCoroutine(takebuttonAPI());



    }

    /// <summary>
    /// Each chip button sets chipMoney and lights exactly one slot, so chipHighlights needs at
    /// least seven entries. The slots by chip are: 10 to 1, 50 to 2, 100 to 3, 500 to 4, 1000 to 5,
    /// 5000 to 6.
    /// </summary>
    public void hundredCoins()
    {

        chipMoney = 100f;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[3].gameObject.SetActive(true);
    }
    public void thousandCoins()
    {

        chipMoney = 1000f;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[5].gameObject.SetActive(true);
    }
    public void fiveHundredCoins()
    {

        chipMoney = 500f;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[4].gameObject.SetActive(true);
    }
    public void tenCoins()
    {
        chipMoney = 10f;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[1].gameObject.SetActive(true);
    }
    public void oneCoins()
    {
        chipMoney = 1f;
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
        chipMoney = 5f;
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

    public void deleteticket()
    {

        StartCoroutine(cancelBetAPI());

    }

    /// <summary>
    /// Reads a stored bet back from PlayerPrefs, but only when the stored player id matches the
    /// logged-in user. The keys are "allAB" plus the button index, and "ABbetMoney" for the total.
    /// A missing key reads as 0.
    /// </summary>
    public void saveBetLocally()
    {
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



    /// <summary>
    /// Refunds only the last pressed button. For example, with a balance of 900, a button holding
    /// 100 and a bet total of 100, the balance becomes 1000 and the total 0. The button's amount
    /// fields are zeroed, and moveMade is cleared, so a second press does nothing until another bet
    /// is made.
    /// </summary>
    public void cancelSpecificBet()
    {
        if (moveMade)
        {
            Debug.Log(lastButtonPress);
            buttonLogic.mainMoney += all[lastButtonPress].Money;
            betMoneyTarget -= all[lastButtonPress].Money;
            mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");


            betDouble -= all[lastButtonPress].Money;
            betText.text = betDouble.ToString();

            all[lastButtonPress].moneyText.text = "";
            all[lastButtonPress].Money = 0;
            all[lastButtonPress].thisVal = 0;
            all[lastButtonPress].previousMoney = 0;
            all[lastButtonPress].middleMoney = 0;





        }
        if (colorButton)
        {
            Debug.Log("happ");

        }
        colorButton = false;

        moveMade = false;
    }





    /// <summary>
    /// All-or-nothing replay of the previous bet. With previous amounts of 20 and 30 and a balance
    /// of 40, 40 - 50 &lt; 0, so nothing is placed, but the texts still refresh and the button
    /// hides. Amounts are added to betMoneyTarget rather than replacing it.
    /// </summary>
    public void previousBet()
    {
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

//APIS
    IEnumerator balanceAPI(){
		// Fetches the balance with a 4 s timeout. Any error loads the "loginSlow" scene. On
		// success, element 0's points overwrite mainMoney.
		balanceclassArray balanceReply = new balanceclassArray();

		UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "GetSP_GET_POINT_BALANCE/?username=" + loginID.logedId);
        Debug.Log( loginID.urlFour + "GetSP_GET_POINT_BALANCE/?username=" + loginID.logedId);
		www.timeout = 4;
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);





		if (www.error != null)
        {
			Debug.Log("Error" + www.error);
            UnityEngine.SceneManagement.SceneManager.LoadScene("loginSlow");
        }
        else
        {
            balanceReply = JsonUtility.FromJson<balanceclassArray>(www.downloadHandler.text);
			buttonLogic.mainMoney = balanceReply.api_result[0].BALANCE_POINTS;
			Debug.Log(buttonLogic.mainMoney);
            mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
        }



    }

    public AudioSource tickSound;
    public Animator takeMoneyAnim;

    public UnityEngine.UI.Image[] buttonHighlights;

    public System.DateTime datevalue2;


    //APIS
    public IEnumerator lastfiveAPI()
    {


        // Syncs with the server's draw state. It sets the draw id and time, the result, the
        // winnings and the countdown, then decides whether to play the dice, restore a first-frame
        // session, or just record the current server minute.
        lastfiveObj lasatfiveObj = new lastfiveObj();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_sp_last5result/?PlayerID=" + loginID.logedId);
        Debug.Log( loginID.urlFour + "Fun_sp_last5result/?PlayerID=" + loginID.logedId);
        www.timeout = 4;
        yield return www.SendWebRequest();



        //Checks if the API messed up 
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
            UnityEngine.SceneManagement.SceneManager.LoadScene("loginSlow");
        }
        else
        {
            //Change into an object
            lasatfiveObj = JsonUtility.FromJson<lastfiveObj>(www.downloadHandler.text);
            Debug.Log(www.downloadHandler.text);

            mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
            //Sets game name
            loginID.gameName = "Dice Game";



            #region Sets all the information

            currentdrawid = lasatfiveObj.api_result[0].CURRENTDRAWID;
            drawidText = lasatfiveObj.api_result[0].DrawID;
            drawtimetext = lasatfiveObj.api_result[0].drawtime;
            superSeven.resultNum = int.Parse(lasatfiveObj.api_result[0].RESULT);

            // Winnings are rounded to a whole number, so 37.6 becomes 38.
            remMoney = Mathf.Round(lasatfiveObj.api_result[0].winner);

            dateValue5 = System.DateTime.Parse(lasatfiveObj.api_result[0].CURRENTDRAWTIME);
            // The "h:mm" format is 12-hour without AM/PM, so 15:05 shows as "3:05".
            nextDrawTime.text = (dateValue5).ToString("h:mm");
            #endregion
            #region ScrollOptionsAPI

            for (int i = 0; i < lasatfiveObj.api_result.Length; i++)
            {
                // splitArray must have at least as many slots as api_result has records.
                splitArray[i] = lasatfiveObj.api_result[i].RESULT;
            }
            #endregion

            #region NUMBERS WORKINGTIME2

            datevalue2 = System.DateTime.Parse(lasatfiveObj.api_result[0].ServerTime);

            DateTime dateValue3 = System.DateTime.Parse(lasatfiveObj.api_result[0].CURRENTDRAWTIME);
            datetime3 = lasatfiveObj.api_result[0].CURRENTDRAWTIME;
            Debug.Log(dateValue3);
            Debug.Log(remMoney);


            // The countdown is the draw time minus the server time. For example, a server time of
            // 14:03:20 and a draw at 14:05:00 give 100 s, independent of the device clock.
            timer = (dateValue3 - datevalue2).TotalSeconds;






            Debug.Log(firstFrame);



            #endregion



            // A change in the server minute marks a new draw. The dice run only after the first
            // response, and only when oneDice was armed by the countdown expiring.
            if (localRoundCount != datevalue2.Minute)
            {
                



                if (!firstFrame)
                {
                    if (oneDice)
                    {
                    superSeven.diceNums();
                        superSeven.bwl.SetActive(true);
                        superSeven.enumfunc();
                        abinfo.results();

                        exitButton.interactable = true;
                        touchDisable.SetActive(false);
                        oneDice = false;
                    }

                }

            }





            disableAll.SetActive(false);
            // First response only. A ticketcount of 1 means the player already holds a ticket for
            // this draw, so the local bet is restored and marked submitted. Otherwise the minute
            // is recorded, and input is blocked when loginID.infoSent is positive. The yield break
            // skips the bookkeeping below.
            if (firstFrame){
                firstFrame = false;
                abinfo.results();


                

                if (lasatfiveObj.api_result[0].ticketcount == 1)
                {
                    submitBet = true;


                    saveBetLocally();
                    Debug.Log("what");


                    instructions.text = "Your Bet has been Accepted";

                }
                else
                {
                    
                    localRoundCount = datevalue2.Minute;
                    if (loginID.infoSent > 0)
                    {
                        disableAll.SetActive(true);
                    }
                    perfectRound = false;

                    


                }



                yield break;



            }



            // Any minute change after the dice check disarms oneDice, so a later call in the same
            // draw cannot replay the dice.
            if (localRoundCount != datevalue2.Minute)
            {
                oneDice = false;
            }


            // Records the server minute that the next response is compared against.
            localRoundCount = datevalue2.Minute;



        }
    }

    /// <summary>
    /// First step of submission. It obtains a fresh ticket number, stores it and its length for
    /// scanAuto, and then chains sendInfoAPI with the three lists unchanged. Any error loads the
    /// "loginSlow" scene.
    /// </summary>
    IEnumerator ticketInfAPI(string info, string info2, string info3)
    {


        ticketNumarray zoomScroll = new ticketNumarray();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "SaveTicket_Generatenew2/?username=" + loginID.logedId + "&usercode=" + loginID.logedId);
        Debug.Log( loginID.urlFour + "SaveTicket_Generatenew2/?username=" + loginID.logedId + "&usercode=" + loginID.logedId);
        yield return www.SendWebRequest();

        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
            UnityEngine.SceneManagement.SceneManager.LoadScene("loginSlow");
        }
        else
        {
            //Changes string to class object
            zoomScroll = JsonUtility.FromJson<ticketNumarray>(www.downloadHandler.text);
            ticketNumprint = zoomScroll.SaveTicket_Generatenew2_result[0].Ticket_Number;
            ticketNumLength = ticketNumprint.Length;
            Debug.Log(www.downloadHandler.text);
            Debug.Log(zoomScroll.SaveTicket_Generatenew2_result[0].Ticket_Number);
            StartCoroutine(sendInfoAPI(info, zoomScroll.SaveTicket_Generatenew2_result[0].Ticket_Number, info2, info3));


        }
    }

    IEnumerator sendInfoAPI(string info, string ticketNumber, string info2, string info3)
    {
        resultsInfo zoomScroll = new resultsInfo();


        Debug.Log(ticketNumber);
        Debug.Log(info2);
        Debug.Log(info);
        Debug.Log(info3);





        // Form mapping: number and numbers1 come from info, qty from info2, and point and setnames
        // from info3. Total quantity and total points both come from betMoneyTarget. drawtime and
        // drawid come from the latest lastfiveAPI response, so the bet is tied to the draw that
        // call last reported.
        WWWForm form = new WWWForm();

        //Add Text Strings to API call
        form.AddField("drawtime", datetime3);
        form.AddField("drawid", currentdrawid);
        form.AddField("retailerid", loginID.logedId);
        form.AddField("ticketnumber", ticketNumber);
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
            UnityEngine.SceneManagement.SceneManager.LoadScene("loginSlow");
        }
        else
        {


            // Cleared on any successful HTTP reply, whether the server accepts or rejects the bet.
            oneTime = false;




            string jsonString = www.downloadHandler.text;
            Debug.Log(jsonString);
            zoomScroll = JsonUtility.FromJson<resultsInfo>(jsonString);

            if (www.error != null)
            {
                Debug.Log("Error" + www.error);
                loginID.networkError = "Slow Connection Detected";
                UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            }
            else
            {


                // Any Status other than exactly "False" counts as accepted. The printed file is
                // generated, and the ticket is kept in allVal.lastdice so Start can show it after
                // the scene reloads.
                if (zoomScroll.api_result[0].Status != "False")
                {





                    Print.GenerateFile();

                    colorButton = false;
                    moveMade = false;
                    lastTransaction.text = ticketNumber;

                    saveBet.interactable = true;





                    allVal.lastdice = ticketNumber;

                    deleteButton.interactable = true;

                    instructions.text = " Your Bet has been Accepted";

                    superSeven.reset();



                    Debug.Log(zoomScroll.api_result[0].Balance);
                }
                else
                {
                    // On rejection, only the save button comes back. The bet itself is left in
                    // place.
                    saveBet.interactable = true;


                    lastTransaction.text = "Ticket Not Saved";

                }
                // Touch is released only with more than 12 s left. Otherwise it stays blocked
                // through closing.
                if (timer > 12)
                {
                    touchDisable.SetActive(false);
                }


            }
        }

    }

    /// <summary>
    /// Sends remMoney as the amount to pay. On error it only logs, leaving the win state and the
    /// touch block in place. On success, WINAMOUNT is added to the balance rather than replacing
    /// it, the round flags reset, and the draw state is refetched.
    /// </summary>
    IEnumerator takebuttonAPI()
    {
        takeallTargetObj ourVals = new takeallTargetObj();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "gettakepoints?PlayerID=" + loginID.logedId + "&amount=" + remMoney.ToString());
        Debug.Log( loginID.urlFour + "TakeAmount?PlayerID=" + loginID.logedId + "&amount=" + remMoney.ToString());
        yield return www.SendWebRequest();

        Debug.Log(www.downloadHandler.text);
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
            yield break;
        }
        ourVals = JsonUtility.FromJson<takeallTargetObj>(www.downloadHandler.text);
        buttonLogic.mainMoney += ourVals.gettakepoints_Result[0].WINAMOUNT;
        takeMoneyAnim.Play("New State");

        Debug.Log("multiple?");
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

        // If the payout lands within the last ten seconds, touch is blocked again to match the
        // closed betting phase.
        if (timer < 10)
        {
            touchDisable.SetActive(true);
        }

        previousbetButton.gameObject.SetActive(true);

    }


    /// <summary>
    /// Deletes the last ticket, sending ticketNumprint as the drawid parameter. On success, the
    /// printed file's last four characters are stripped and "  deleted.pdf" is appended, so
    /// "T1.pdf" becomes "T1  deleted.pdf". File.Move throws if the source is missing or the target
    /// exists. Errors are only logged.
    /// </summary>
    IEnumerator cancelBetAPI()
    {




        cancelbetarray ourVals = new cancelbetarray();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_delete_last_ticket/?retailerid=" + loginID.logedId + "&drawid=" + ticketNumprint);
        Debug.Log( loginID.urlFour + "Fun_delete_last_ticket/?retailerid=" + loginID.logedId + "&drawid=" + ticketNumprint);
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);

        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
        }
        else
        {
            ourVals = JsonUtility.FromJson<cancelbetarray>(www.downloadHandler.text);



            var withoutExtension = Print.path.Substring(0, Print.path.Length - 4);



            File.Move(Print.path, withoutExtension + "  deleted.pdf");




            // The server's balance replaces the local one instead of the local refund being
            // trusted.
            buttonLogic.mainMoney = ourVals.api_result[0].Balance;

            mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");



            touchDisable.SetActive(false);

            deleteButton.interactable = false;
            submitBet = false;

            cancelbetClear();




        }

    }



    /// <summary>
    /// A claim is sent only when abinfo reports a win. The flag is cleared at once, so repeated
    /// presses send one request. Otherwise the scan text is just cleared.
    /// </summary>
    public void claimPointsFunc()
    {

        if (abinfo. youWin)
        {
            StartCoroutine(claimPointsApi());
            abinfo.youWin = false;
        }
        else
        {
            abinfo.scanNum.text = "";
        }




    }
    IEnumerator claimPointsApi()
    {
        claimpointsArray ourVals = new claimpointsArray();
        // The ticket to claim is whatever is currently typed in the manual entry field.
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Get_ClaimDetails/?username=" + loginID.logedId + "&TICKETNUMBER=" + ticketNumfield.text);

        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
        }
        else
        {
            ourVals = JsonUtility.FromJson<claimpointsArray>(www.downloadHandler.text);
            buttonLogic.mainMoney = ourVals.Get_ClaimDetails_Result[0].BALANCE_POINTS;
            mainMoneyText.text = buttonLogic.mainMoney.ToString();
        }
        // The scan text is cleared whether the claim succeeded or failed.
        abinfo.scanNum.text = "";
    }
}
