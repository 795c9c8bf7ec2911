/*
 * Runs one round-based twelve-number betting screen. Update counts down `timer`, closes betting in
 * the last ten seconds, and when the timer passes zero starts the `animresult` spin and refreshes
 * results and balance. Chip buttons set `chipMoney`, stakes sit on the `buttonHoldATwo3` entries
 * in `all`, and `showList` submits them through `ticketInfAPI` and then `sendInfoAPI`. The balance
 * lives in the static `buttonLogic.mainMoney`, which every API coroutine rewrites along with its
 * on-screen text. `lastfiveAPI` must succeed before a bet is sent, because it fills
 * `currentdrawid`, `datetime3` and `timer`, which `sendInfoAPI` and Update depend on.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class mainLogicATwo3 : MonoBehaviour {

    public Animator sphereAnim;

    /// <summary>
    /// Color bet buttons; `cancelSpecificBet` cancels the one at index `lastcolorcount` when
    /// `colorButton` is set.
    /// </summary>
    public colorButtonsTwelveNums3[] colorButtonsone;

    public print3 Print;
    public TMP_InputField ticketNumfield;
    /// <summary>
    /// Server time from the latest `lastfiveAPI` response; `wheelFix` compares its Minute with
    /// `localRoundCount`.
    /// </summary>
    public DateTime datevalue2;
    public allval allVal;

    public AudioSource tickSound;
    public Animator takeMoneyAnim;

    /// <summary>
    /// Seconds until the current draw. `lastfiveAPI` sets it to CURRENTDRAWTIME minus ServerTime,
    /// Update subtracts frame time, and Update resets it to 300 once it drops below zero.
    /// </summary>
    public double timer;
    public GameObject[] chipHighlights;

    bool timeBool;

    /// <summary>
    /// `ticketNumprint` holds the number of the last saved ticket; `cancelBetAPI` sends it as the
    /// drawid parameter.
    /// </summary>
    public string ticketNumprint, drawtimetext, drawidText;

    public Sprite[] resultIm;
    /// <summary>
    /// Filled by index from every `lastfiveAPI` record, so it needs at least as many slots as the
    /// server returns records.
    /// </summary>
    public string[] splitArray;
    public infoAB3 abinfo;
    int randTwo;
    /// <summary>
    /// `betMoneyTarget` is the total currently staked on the board; `cancelBetOpti` adds it back to
    /// the balance, while `cancelbetClear` only zeroes it.
    /// </summary>
    public float chipMoney, refundTarget, coinCancelTarget, betMoneyTarget;

    public TextMeshProUGUI timetext, instructions, result, mainMoneyText, betText, lastTransaction, nextDrawTime, IDtext;
    public Button previousbetButton, exitButton, deleteButton, saveBet;
    public GameObject touchDisable,disableAll, takeGlow, disableGlowObj, reprintObj;
    public blinkAtwo[] glowImage;
    public GameObject[] highlights;
    public UnityEngine.UI.Image resultImage;


    public float betDouble;
    public string datetime3, currentdrawid;
    public string imeii;
    public string[] timetexts;
     
    /// <summary>
    /// Index of the highlight currently lit by `animresult`; it wraps from 12 back to 0 and is not
    /// reset between rounds.
    /// </summary>
    int buttonGlownum;
     
    /// <summary>
    /// `timeCount` counts `animresult` steps in a spin (the spin may stop only after 30);
    /// `localRoundCount` stores a server minute used by `wheelFix`.
    /// </summary>
    public int lastButtonPress, highNum, timeCount, resultNum, localRoundCount, lastcolorcount;

    Color colorthree = new Color(255, 255, 255, 0);

    public Transform passer;

    /// <summary>
    /// `perfectRound` is true when the countdown reached zero locally; when it is false,
    /// `lastfiveAPI` calls `wheelFix` to catch up. `firstFrame` stays true until the first
    /// successful `lastfiveAPI`.
    /// </summary>
    public bool moveMade, nextRound, firstFrame, perfectRound, submitBet;

    /// <summary>
    /// Length of the last ticket number; `scanAuto` triggers a scan once the input reaches exactly
    /// this many characters.
    /// </summary>
    private int ticketNumLength;
    public DateTime dateValue5;
    /// <summary>
    /// Keeps the bet-closing block in Update to a single run per round; `oneFunc` sets it, and
    /// `winCheck`, `sendInfoAPI` and `takebuttonAPI` clear it.
    /// </summary>
    public bool oneTime;

    /// <summary>
    /// One entry per number button; index i pairs with the PlayerPrefs key "allAB"+i read by
    /// `saveBetLocally`.
    /// </summary>
    public buttonHoldATwo3[] all;
     /// <summary>
     /// Win amount for the latest draw, rounded from the record's winner field in `lastfiveAPI`.
     /// </summary>
     public float remMoney;

    public bool colorButton;
     
    
    public Image[] buttonHighlights;
    /// <summary>
    /// Finds `allVal` by object name, so the scene needs a GameObject named "allVal". A saved
    /// ticket number is restored only if it is longer than four characters. `urlFour` is set before
    /// the two coroutines start because both build their request URLs from it.
    /// </summary>
    public void Start()
    {
        allVal = GameObject.Find("allVal").GetComponent<allval>();
        imeii = SystemInfo.deviceUniqueIdentifier;
        UnityEngine.Application.targetFrameRate = 50;

        if (allVal.lasttwelveNums.Length > 4)
        {
            ticketNumLength = allVal.lasttwelveNums.Length;
            ticketNumprint = allVal.lasttwelveNums;
            lastTransaction.text = ticketNumprint;

        }
        
        loginID.gameName = "Twelve Numbers";
        firstFrame = true;
        IDtext.text = loginID.logedId;
        timeBool = true;
        nextRound = true;
        // Selects the 5 chip as the default stake.
        fiveCoins();
        
        loginID.urlFour = "https://api.game-server.example/Home/";

        StartCoroutine(balanceAPI());

        StartCoroutine(lastfiveAPI());

    }

    /// <summary>
    /// The scene to load is named after the clicked UI object, so each such button's name must
    /// match a scene in the build.
    /// </summary>
    public void loadOtherGame()
    {
        SceneManager.LoadScene(EventSystem.current.currentSelectedGameObject.name);
    }
    /// <summary>
    /// Starts a separate executable at a fixed absolute path, outside Unity; Process.Start throws
    /// if that file does not exist.
    /// </summary>
    public void externalEXE()
    {
        ProcessStartInfo startInfo = new ProcessStartInfo();

        startInfo.FileName = "E:/EA Sports Cricket 2007/Game/Cricket07.exe";

        Process process = new Process();

        // Assign ProcessStartInfo to start method.
        process.StartInfo = startInfo;
        process.Start();
    }

     
    public void reportScene()
    {
        SceneManager.LoadScene("reportAtwoBtwo");
    }

     /// <summary>
     /// On resume, `perfectRound` is cleared so that `lastfiveAPI` routes through `wheelFix` and
     /// catches up on any draw that passed while paused. On pause, unsent stakes are refunded and
     /// `disableAll` blocks input until the next successful `lastfiveAPI` hides it.
     /// </summary>
     public void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            loginID.urlFour = "https://api.game-server.example/Home/";
            perfectRound = false;
            StartCoroutine(lastfiveAPI());
            StartCoroutine(balanceAPI());

        }
        else
        {
            UnityEngine.Debug.Log(submitBet);
            EventSystem.current.SetSelectedGameObject(null);
            cancelBetOpti();
            disableAll.SetActive(true);
        }
    }
    /// <summary>
    /// Response models for JsonUtility, which maps fields by exact name, case included. Renaming a
    /// field silently leaves it at its default value.
    /// </summary>
    [Serializable]
    public class balanceclass
    {
        public float BALANCE_POINTS;
    }

    [Serializable]
    public class balanceclassArray
    {
        public balanceclass[] api_result;
    }


    /// <summary>
    /// One draw record. RESULT is parsed as a 0–11 index, and ServerTime and CURRENTDRAWTIME are
    /// parsed as DateTime; only the first record supplies the current draw and timer.
    /// </summary>
    [Serializable]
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
        public string DrawID, CURRENTDRAWID, CURRENTDRAWTIME;


    }

    [Serializable]
    public class lastfiveObj
    {
        public lastfive[] api_result;
    }

    [Serializable]
    public class ticketNum
    {
        public string Ticket_Number;
    }
    [Serializable]
    public class ticketNumarray
    {
        public ticketNum[] SaveTicket_Generatenew2_result;
    }
    [Serializable]
    public class resultInfo
    {
        public float Balance;
        public string Status;
    }

    /// <summary>
    /// Status is compared against the literal string "False" in `sendInfoAPI`; any other value
    /// counts as a saved ticket.
    /// </summary>
    [Serializable]
    public class resultsInfo
    {
        public resultInfo[] api_result;
    }

    /// <summary>
    /// WINAMOUNT from the first element is added to the balance in `takebuttonAPI`.
    /// </summary>
    [Serializable]
    public class takeButtonclass
    {
        public bool Result;
        public string PlayerID;
        public float WINAMOUNT;
    }

    [Serializable]
    public class takeallTargetObj
    {
        public takeButtonclass[] gettakepoints_Result;
    }

    /// <summary>
    /// Balance from the first element replaces the local balance after a ticket is deleted.
    /// </summary>
    [Serializable]
    public class cancelBetclass
    {
        public string Message;
        public float Balance;
    }

    [Serializable]
    public class cancelbetarray
    {
        public cancelBetclass[] api_result;
    }


    [Serializable]
    public class claimPoints
    {
        public string Status;
        public float BALANCE_POINTS;
    }

    [Serializable]
    public class claimpointsArray
    {
        public claimPoints[] Get_ClaimDetails_Result;
    }

    

    /// <summary>
    /// Builds the "mm:ss" clock from `timer`. For example, 125.4 seconds gives 2 minutes and 5
    /// seconds, shown as "02:05"; 600 seconds goes through the first branch and shows "10:00" with
    /// no leading zero.
    /// </summary>
    void Update()
    {




        timer -= Time.deltaTime;
        TimeSpan ts = TimeSpan.FromSeconds(timer);



        if (ts.Minutes > 9)
        {

            timetext.text = ts.Minutes.ToString() + ":" + ts.Seconds.ToString();
            if (ts.Seconds < 10)
                timetext.text = ts.Minutes.ToString() + ":0" + ts.Seconds.ToString();

        }
        else
        {
            timetext.text = "0" + ts.Minutes.ToString() + ":" + ts.Seconds.ToString();
            if (ts.Seconds < 10)
                timetext.text = "0" + ts.Minutes.ToString() + ":0" + ts.Seconds.ToString();
        }



        // The keyboard shortcuts submit (F6) or cancel (F7) only while more than 11 seconds remain
        // and `saveBet` is interactable. `showList` disables `saveBet` until `sendInfoAPI`
        // returns, which keeps a second submission out.
        if (Input.GetKeyDown(KeyCode.F6) && timer > 11 && saveBet.interactable == true)
        {
            showList();
        }

        if (Input.GetKeyDown(KeyCode.F7) && timer > 11 && saveBet.interactable == true)
        {
            cancelBetOpti();
        }
     


        // In the last 10 seconds, touch is blocked on every frame; the inner block runs once per
        // round. If chips are still on the board and no ticket request is pending, `cancelBetOpti`
        // refunds them.
        if (timer < 10)
        {
            touchDisable.SetActive(true);
            if (oneTime == false)
            {
                deleteButton.interactable = false;
                if (betMoneyTarget == 0)
                    disableGlow();

                exitButton.interactable = false;
                nextRound = true;
                UnityEngine.Debug.Log("oneTime");
                instructions.text = "Bet Time Over";

                oneFunc();
                previousbetButton.interactable = false;
                if (betMoneyTarget > 0)
                {
                    UnityEngine.Debug.Log("ran?????");
                    if (saveBet.interactable == true)
                    {
                        UnityEngine.Debug.Log("f");
                        cancelBetOpti();
                    }
                }
            }

        }



        // Starts the next round locally with a 300-second timer and marks `perfectRound` so that
        // `lastfiveAPI` skips `wheelFix`, since the spin has already begun here. `lastfiveAPI`
        // then overwrites the timer with the server's value.
        if (timer < 0)
        {
            timeCount = 0;
            highNum = 0;
            timer = 300;
            perfectRound = true;
            animresult();
            sphereAnim.Play("sphereAnim");
            StartCoroutine(lastfiveAPI());
            StartCoroutine(balanceAPI());

        }
    }

    public void disableGlow()
    {
        for (int z = 0; z < glowImage.Length; z++)
        {
            glowImage[z].startBlink = false;
            glowImage[z].gameObject.SetActive(false);
        }

        disableGlowObj.SetActive(false);
        previousbetButton.gameObject.SetActive(false);

        instructions.text = "You can either make Bet or Press Bet Ok button";
    }



    /// <summary>
    /// Runs the scan only when the typed text reaches the length of the last ticket number, then
    /// caps the field at that length.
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
        for (int i = 0; i < buttonHighlights.Length; i++)
        {
            buttonHighlights[i].gameObject.SetActive(false);
        }
        UnityEngine.Debug.Log("oneFunc");
        oneTime = true;
    }

    /// <summary>
    /// Builds three comma-separated lists with one entry per button, zero stakes included and a
    /// trailing comma each. Example: buttons named "0" and "1" holding 5 and 0 give "0,1,", "5,0,"
    /// and "1,1,". Each current stake is copied into `previousMoney` so that `previousBet` can
    /// repeat it. The strings start as null, which C# concatenation treats as empty. Nothing is
    /// sent when the board total is zero.
    /// </summary>
    public void showList()
    {
        string ticketnum = null, points = null, gamenum = null;
        if (betMoneyTarget > 0)
        {
            for (int i = 0; i < all.Length; i++)
            {
                all[i].previousMoney = all[i].Money;
                ticketnum = ticketnum + all[i].name.ToString() + ",";
                points = points + all[i].Money.ToString() + ",";
                gamenum = gamenum + "1,";
                saveBet.interactable = false;
            }
            UnityEngine.Debug.Log(ticketnum);

            submitBet = true;
            touchDisable.SetActive(true);
            StartCoroutine(ticketInfAPI(ticketnum, points, gamenum));
        }
    }

    /// <summary>
    /// Refunds any unsent stake before loading build index 1, because the board is not kept across
    /// scenes.
    /// </summary>
    public void exit()
    {
        cancelBetOpti();
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Shows the latest draw's outcome. The highlight loop runs to `glowImage.Length` but indexes
    /// `buttonHighlights`, so that array must be at least as long. A win keeps input blocked and
    /// waits for `takeMoney`; a loss clears the board without a refund. In both cases it ends by
    /// resetting the round flags and the 5 chip.
    /// </summary>
    public void winCheck()
    {
        UnityEngine.Debug.Log("firstFrame");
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

        if (remMoney > 0)
        {
            timeBool = false;
            instructions.text = "Congratulations!!! You Win "; result.text = remMoney.ToString();

            takeGlow.SetActive(true);
            
            takeMoneyAnim.Play("takeMoneyHighlight");

           
            tickSound.Stop();
            UnityEngine.Debug.Log("win");
            touchDisable.SetActive(true);

            nextRound = false;

        }

        else
        {
            UnityEngine.Debug.Log("lose");
            touchDisable.SetActive(false);
            previousbetButton.interactable = true;
            if (betMoneyTarget == 0)
                previousbetButton.gameObject.SetActive(false);

            cancelbetClear();

            instructions.text = "Game Over. Press PreBetOK Button or Make Bet.";


        }

        if (remMoney > 0)
        {
          
            takeMoneyAnim.Play("takeMoneyHighlight");

          
        }

        oneTime = false;
        perfectRound = false;
        fiveCoins();

    }

    /// <summary>
    /// Returns the whole board stake (`betMoneyTarget`) to the balance, then zeroes every button
    /// and the bet totals and deletes the stored per-button and total keys.
    /// </summary>
    public void cancelBetOpti()
    {
        for (int i = 0; i < all.Length; i++)
        {
            all[i].moneyText.text = "";
            all[i].Money = 0;
            all[i].thisVal = 0;
            all[i].middleMoney = 0;
            PlayerPrefs.DeleteKey(" all" + i);
        }

        PlayerPrefs.DeleteKey("ABbetMoney");

        buttonLogic.mainMoney += betMoneyTarget;
        betMoneyTarget = 0;
        mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
        betDouble = 0;
        betText.text = betDouble.ToString();
    }

    /// <summary>
    /// Empties the board without a refund. It is used once the stake has been committed, either
    /// after a ticket is saved or after a draw, and it deletes the "allAB"+i keys that
    /// `saveBetLocally` reads.
    /// </summary>
    public void cancelbetClear()
    {
        for (int i = 0; i < all.Length; i++)
        {
            
            all[i].moneyText.text = "";
            all[i].Money = 0;
            all[i].thisVal = 0;
            all[i].middleMoney = 0;
            PlayerPrefs.DeleteKey("allAB" + i);
           
        }

        PlayerPrefs.DeleteKey("ABbetMoney");
        betMoneyTarget = 0;
        betDouble = 0;
        betText.text = betDouble.ToString("f0");
    }

    public void takeMoney()
    {
        StartCoroutine(takebuttonAPI());
    }



    /// <summary>
    /// Reschedules itself every 0.1 s through Invoke, lighting one highlight at a time and
    /// switching off the one before it, across indices 0–11. Starting from index 0, the first 30
    /// calls cover 0–11 twice and then 0–5, which leaves `buttonGlownum` at 6. With `resultNum` 2,
    /// the spin then continues through 6…11, 0, 1, 2 and stops on the 39th call. The early return
    /// skips the increment, so the next spin starts from the last result.
    /// </summary>
    public void animresult()
    {
        timeCount++;

        // The wrap is handled here because the "previous" check below never switches off index 11
        // when the counter returns to 0.
        if (buttonGlownum > 11)
        {
            buttonHighlights[11].gameObject.SetActive(false);
            buttonGlownum = 0;
        }

        if (timeCount <= 30)
        {
            if (buttonGlownum > 1)
                buttonHighlights[buttonGlownum - 1].gameObject.SetActive(false);
            else if (buttonGlownum == 1)
            {
                buttonHighlights[0].gameObject.SetActive(false);
            }

            randTwo = UnityEngine.Random.Range(0, 10);

            buttonHighlights[buttonGlownum].gameObject.SetActive(true);
        }
        if (timeCount > 30)
        {
            if (buttonGlownum > 1)
                buttonHighlights[buttonGlownum - 1].gameObject.SetActive(false);
            else if (buttonGlownum == 1)
            {
                buttonHighlights[0].gameObject.SetActive(false);
            }
            buttonHighlights[buttonGlownum].gameObject.SetActive(true);

            // Stopping the spin also shows the result image, unlocks touch and exit, and clears
            // the committed stakes.
            if (buttonGlownum == resultNum)
            {
                deleteButton.interactable = false;

                buttonHighlights[resultNum].gameObject.SetActive(true);
                glowImage[resultNum].startBlink = true;
                UnityEngine.Debug.Log(resultNum);
                abinfo.results();

                resultImage.sprite = resultIm[resultNum];

                disableGlowObj.SetActive(true);
                touchDisable.SetActive(false);
                exitButton.interactable = true;

               
                perfectRound = false;
                cancelbetClear();
                return;
            }
        }

        buttonGlownum++;
        Invoke("animresult", .1f);


    }

    /// <summary>
    /// Each chip setter stores its value and moves the `passer` marker onto its highlight. The
    /// indices used are 1→0, 5→0, 10→1, 50→2, 100→3, 500→4, 1000→5 and 5000→6, so `chipHighlights`
    /// needs at least seven entries.
    /// </summary>
    public void hundredCoins()
    {
        chipMoney = 100;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }

        chipHighlights[3].gameObject.SetActive(true);
        passer.transform.position = chipHighlights[3].transform.position;
    }

    public void thousandCoins()
    {
        chipMoney = 1000;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[5].gameObject.SetActive(true);
        passer.transform.position = chipHighlights[5].transform.position;


    }

    public void fiveHundredCoins()
    {
        chipMoney = 500;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[4].gameObject.SetActive(true);
        passer.transform.position = chipHighlights[4].transform.position;
    }

    public void tenCoins()
    {
        chipMoney = 10;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }

        chipHighlights[1].gameObject.SetActive(true);
        passer.transform.position = chipHighlights[1].transform.position;
    }

    public void oneCoins()
    {
        chipMoney = 1;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[0].gameObject.SetActive(true);
        passer.transform.position = chipHighlights[0].transform.position;
    }

    public void fiveThousandCoins()
    {
        chipMoney = 5000;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }

        chipHighlights[6].gameObject.SetActive(true);
        passer.transform.position = chipHighlights[6].transform.position;
    }

    public void fiveCoins()
    {
        chipMoney = 5;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[0].gameObject.SetActive(true);
        passer.transform.position = chipHighlights[0].transform.position;
    }

    public void fifityCoins()
    {
        chipMoney = 50;
        for (int i = 0; i < chipHighlights.Length; i++)
        {
            chipHighlights[i].gameObject.SetActive(false);
        }
        chipHighlights[2].gameObject.SetActive(true);
        passer.transform.position = chipHighlights[2].transform.position;
    }
    public void deleteticket()
    {
        StartCoroutine(cancelBetAPI());
    }

    /// <summary>
    /// Resynchronises the spin after the round was not followed locally. The closer the timer is to
    /// 300, the earlier the draw is, so the spin gets a lower starting `timeCount` and runs longer.
    /// For example, at 295.5 it starts at 25, spins five more steps, and then looks for
    /// `resultNum`. At exactly 294 no branch matches.
    /// </summary>
    public void wheelFix()
    {
        UnityEngine.Debug.Log("wheelFix");
        if (timer > 298)
        {
            timeCount = 10;
            animresult();
        }
        else if (timer > 296)
        {
            timeCount = 17;
            animresult();
        }
        else if (timer > 295)
        {
            timeCount = 25;
            animresult();
        }
        else if (timer > 294)
        {
            timeCount = 29;
            animresult();
        }
        else if (timer < 294 && Mathf.Abs(datevalue2.Minute - localRoundCount) > 5)
        {
            UnityEngine.Debug.Log(datevalue2.Minute);

            UnityEngine.Debug.Log("areYouHere");
            exitButton.interactable = true;
            deleteButton.interactable = false;
            UnityEngine.Debug.Log(localRoundCount);


            touchDisable.SetActive(false);
            localRoundCount = datevalue2.Minute;


            abinfo.results();


        }

    }

    /// <summary>
    /// Restores stakes saved for this player only when the stored playerID matches the logged-in
    /// one. It fills `previousMoney` and the labels rather than `Money`, and takes the total from
    /// "ABbetMoney".
    /// </summary>
    public void saveBetLocally()
    {
        if (PlayerPrefs.GetString("playerID") == loginID.logedId)
        {
            for (int i = 0; i < all.Length; i++)
            {
                all[i].previousMoney = PlayerPrefs.GetFloat("allAB" + i);
                all[i].moneyText.text = all[i].previousMoney.ToString();

            }
            UnityEngine.Debug.Log(PlayerPrefs.GetFloat("ABbetMoney"));
            betMoneyTarget = PlayerPrefs.GetFloat("ABbetMoney");
            betText.text = betMoneyTarget.ToString();
        }
    }

    /// <summary>
    /// Undoes the most recent button's entire stake, not only the last chip, and zeroes its
    /// `previousMoney` so `previousBet` will not repeat it. Color bets are undone by the color
    /// button itself. Both flags are cleared, so a second press does nothing until a new bet is
    /// placed.
    /// </summary>
    public void cancelSpecificBet()
    {
        if (moveMade)
        {
            UnityEngine.Debug.Log(lastButtonPress);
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
            UnityEngine.Debug.Log("happ");
            colorButtonsone[lastcolorcount].cancelbalance();


        }

        colorButton = false;

        moveMade = false;
    }

    public void Reprint()
    {
        reprintObj.SetActive(true);
        Print.reprint();
    }

    /// <summary>
    /// Repeats the previous round's stakes only if the balance covers their total. Example: a
    /// balance of 100 with previous stakes of 30 and 50 leaves 20 and adds 80 to `betMoneyTarget`.
    /// If funds are short, nothing is placed, but the labels still refresh and the button is
    /// hidden.
    /// </summary>
    public void previousBet()
    {
        disableGlow();
        float tempTotal = 0;


        for (int i = 0; i < all.Length; i++)
        {
            tempTotal += all[i].previousMoney;
        }

        if (buttonLogic.mainMoney - tempTotal >= 0)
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

    /// <summary>
    /// A GET request with a 4-second timeout; any error, including a timeout, loads "loginSlow". On
    /// success the balance comes from the first result element only.
    /// </summary>
    IEnumerator balanceAPI()
    {
        balanceclassArray arrayClassObj = new balanceclassArray();

        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "GetSP_GET_POINT_BALANCE/?username=" + loginID.logedId);
        UnityEngine.Debug.Log(loginID.urlFour + "GetSP_GET_POINT_BALANCE/?username=" + loginID.logedId);

        www.timeout = 4;
        yield return www.SendWebRequest();
        UnityEngine.Debug.Log(www.downloadHandler.text);

        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            arrayClassObj = JsonUtility.FromJson<balanceclassArray>(www.downloadHandler.text);
            buttonLogic.mainMoney = arrayClassObj.api_result[0].BALANCE_POINTS;

            UnityEngine.Debug.Log(buttonLogic.mainMoney);
            mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
        }

    }

    /// <summary>
    /// The main sync step. The first record supplies the current draw id, draw time, latest result
    /// and win, while all records fill `splitArray` and `timetexts`. The timer becomes the seconds
    /// from server time to the next draw; if that gap is 100 seconds, Update shows "01:40".
    /// </summary>
    public IEnumerator lastfiveAPI()
    {
        lastfiveObj arrayClassObj = new lastfiveObj();

        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_sp_last5result/?PlayerID=" + loginID.logedId);
        UnityEngine.Debug.Log(loginID.urlFour + "Fun_sp_last5result/?PlayerID=" + loginID.logedId);

        www.timeout = 4;
        yield return www.SendWebRequest();




        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            arrayClassObj = JsonUtility.FromJson<lastfiveObj>(www.downloadHandler.text);
            UnityEngine.Debug.Log(www.downloadHandler.text);

            mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");

            loginID.gameName = "Twelve Numbers";
            currentdrawid = arrayClassObj.api_result[0].CURRENTDRAWID;
            drawidText = arrayClassObj.api_result[0].DrawID;
            drawtimetext = arrayClassObj.api_result[0].drawtime;

            // RESULT indexes `resultIm`, `glowImage` and `buttonHighlights`, so it must be 0–11;
            // int.Parse throws on non-numeric text.
            resultNum = int.Parse(arrayClassObj.api_result[0].RESULT);
            remMoney = Mathf.Round(arrayClassObj.api_result[0].winner);

            // DateTime.Parse uses the device's current culture, so the server's time format must
            // match it.
            dateValue5 = DateTime.Parse(arrayClassObj.api_result[0].CURRENTDRAWTIME);
            nextDrawTime.text = dateValue5.ToString("h:mm");
            for (int i = 0; i < arrayClassObj.api_result.Length; i++)
            {
                splitArray[i] = arrayClassObj.api_result[i].RESULT;
            }

            for (int i = 0; i < arrayClassObj.api_result.Length; i++)
            {
                timetexts[i] = arrayClassObj.api_result[i].drawtime1;
            }

            datevalue2 = DateTime.Parse(arrayClassObj.api_result[0].ServerTime);
            DateTime targetValue = DateTime.Parse(arrayClassObj.api_result[0].CURRENTDRAWTIME);
            datetime3 = arrayClassObj.api_result[0].CURRENTDRAWTIME;
            
            UnityEngine.Debug.Log(targetValue);
            UnityEngine.Debug.Log(remMoney);
            timer = (targetValue - datevalue2).TotalSeconds;
            // A successful sync lifts the `disableAll` block set when the app is paused.
            disableAll.SetActive(false);
            UnityEngine.Debug.Log(firstFrame);
            // Only the first successful call after the scene loads enters here. A ticketcount of 1
            // means a ticket is already placed this round, so the stakes are restored and input is
            // locked. The early `yield break` skips `wheelFix` on this first pass.
            if (firstFrame)
            {
                UnityEngine.Debug.Log("yes?");
                resultImage.sprite = resultIm[resultNum];
                abinfo.results();
                if (arrayClassObj.api_result[0].ticketcount == 1)
                {
                    submitBet = true;
                    saveBetLocally();
                    UnityEngine.Debug.Log("what");
                    instructions.text = "Your Bet has been Accepted";
                    touchDisable.SetActive(true);

                }

                else
                {
                    localRoundCount = datevalue2.Minute;
                    if (loginID.infoSent > 0)
                        disableAll.SetActive(true);
                    perfectRound = false;
                }
                firstFrame = false;
                yield break;
            }

            if (!perfectRound)
            {
                UnityEngine.Debug.Log(perfectRound);
                wheelFix();
            }


            localRoundCount = datevalue2.Minute;
        }
    }

    /// <summary>
    /// The first of the two save steps. It requests a fresh ticket number (no timeout is set here),
    /// records it and its length for `scanAuto`, and then chains `sendInfoAPI` with the same lists.
    /// An error loads "loginSlow" and nothing is saved.
    /// </summary>
    IEnumerator ticketInfAPI(string info, string info2, string info3)
    {
        ticketNumarray arrayClassObj = new ticketNumarray();


        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "SaveTicket_Generatenew2/?username=" + loginID.logedId + "&usercode=" + loginID.logedId);
        UnityEngine.Debug.Log(loginID.urlFour + "SaveTicket_Generatenew2/?username=" + loginID.logedId + "&usercode=" + loginID.logedId);
        yield return www.SendWebRequest();

        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            arrayClassObj = JsonUtility.FromJson<ticketNumarray>(www.downloadHandler.text);
            ticketNumprint = arrayClassObj.SaveTicket_Generatenew2_result[0].Ticket_Number;
            ticketNumLength = ticketNumprint.Length;

            UnityEngine.Debug.Log(www.downloadHandler.text);
            UnityEngine.Debug.Log(arrayClassObj.SaveTicket_Generatenew2_result[0].Ticket_Number);
            StartCoroutine(sendInfoAPI(info, arrayClassObj.SaveTicket_Generatenew2_result[0].Ticket_Number, info2, info3));
        }
    }

    /// <summary>
    /// Posts the ticket using the draw id and draw time from `lastfiveAPI`. Both totals carry
    /// `betMoneyTarget`; "number" and "numbers1" carry the button names, "qty" carries the stakes,
    /// and "point" and "setnames" carry the "1," list.
    /// </summary>
    IEnumerator sendInfoAPI(string info, string ticketNumber, string info2, string info3)
    {
        resultsInfo arrayClassObj = new resultsInfo();

        WWWForm form = new WWWForm();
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



        UnityEngine.Debug.Log(buttonLogic.betMoney);
        UnityWebRequest www = UnityWebRequest.Post(loginID.urlFour + "SaveTicket_advance10/", form);
        yield return www.SendWebRequest();

        UnityEngine.Debug.Log(www.downloadHandler.text);

        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            oneTime = false;
            string temptext = www.downloadHandler.text;

            UnityEngine.Debug.Log(temptext);

            arrayClassObj = JsonUtility.FromJson<resultsInfo>(temptext);

            if (www.error != null)
            {
                UnityEngine.Debug.Log("Error" + www.error);
                SceneManager.LoadScene(0);
            }
            else
            {
                // A saved ticket is printed, stored in `allVal` (which `Start` reads in later
                // scenes) and made deletable, and the board is cleared without a refund. A
                // rejected ticket keeps the stakes and re-enables `saveBet` so the player can
                // retry.
                if (arrayClassObj.api_result[0].Status != "False")
                {
                    Print.GenerateFile();
                    colorButton = false;
                    moveMade = false;
                    lastTransaction.text = ticketNumber;
                    saveBet.interactable = true;


                    allVal.lasttwelveNums = ticketNumber;

                    
                    deleteButton.interactable = true;
                    instructions.text = " Your Bet has been Accepted";
                    cancelbetClear();
                    UnityEngine.Debug.Log(arrayClassObj.api_result[0].Balance);
                    
                }
                else
                {
                    saveBet.interactable = true;
                    lastTransaction.text = "Ticket Not Saved";
                }


                // Touch is released only with more than 12 seconds left; otherwise the closing
                // block in Update keeps it blocked.
                if (timer > 12)
                {
                    touchDisable.SetActive(false);

                }
            }
        }
    }


    /// <summary>
    /// Claims `remMoney`. On error it stops and leaves the win state in place so the claim can be
    /// retried. On success it adds WINAMOUNT, resets the board and round flags, and resyncs through
    /// `lastfiveAPI`, keeping touch blocked if fewer than 10 seconds remain.
    /// </summary>
    IEnumerator takebuttonAPI()
    {
        takeallTargetObj arrayClassObj = new takeallTargetObj();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "gettakepoints?PlayerID=" + loginID.logedId + "&amount=" + remMoney.ToString());
        UnityEngine.Debug.Log(loginID.urlFour + "TakeAmount?PlayerID=" + loginID.logedId + "&amount=" + remMoney.ToString());
        yield return www.SendWebRequest();

        UnityEngine.Debug.Log(www.downloadHandler.text);

        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
            yield break;
        }
        arrayClassObj = JsonUtility.FromJson<takeallTargetObj>(www.downloadHandler.text);
        buttonLogic.mainMoney += arrayClassObj.gettakepoints_Result[0].WINAMOUNT;
        takeMoneyAnim.Play("New State");
        UnityEngine.Debug.Log("multiple?");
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
        if (timer < 10)
            touchDisable.SetActive(true);

         previousbetButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Deletes the last ticket. On success the printed file is renamed by dropping its last four
    /// characters and appending "  deleted.pdf" (so "T1.pdf" becomes "T1  deleted.pdf"), and the
    /// balance is replaced with the server's figure. On error nothing changes.
    /// </summary>
    IEnumerator cancelBetAPI()
    {
        cancelbetarray arrayClassObj = new cancelbetarray();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_delete_last_ticket/?retailerid=" + loginID.logedId + "&drawid=" + ticketNumprint);
        UnityEngine.Debug.Log(loginID.urlFour + "Fun_delete_last_ticket/?retailerid=" + loginID.logedId + "&drawid=" + ticketNumprint);
        yield return www.SendWebRequest();

        UnityEngine.Debug.Log(www.downloadHandler.text);

        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);

        }
        else
        {
            arrayClassObj = JsonUtility.FromJson<cancelbetarray>(www.downloadHandler.text);
            String withoutExtension = Print.path.Substring(0, Print.path.Length - 4);

            File.Move(Print.path, withoutExtension + "  deleted.pdf");

            buttonLogic.mainMoney = arrayClassObj.api_result[0].Balance;

            mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
            touchDisable.SetActive(false);
            deleteButton.interactable = false;
            submitBet = false;
            cancelbetClear();
        }
    }

    /// <summary>
    /// The claim runs only when `abinfo.youWin` is set. The flag is cleared right after the
    /// coroutine starts, so a repeated press before the reply only clears the scan field.
    /// </summary>
    public void claimPointsFunc()
    {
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

    /// <summary>
    /// Sends the scanned ticket number and replaces the balance with the server's value. The scan
    /// field is cleared whether the request succeeds or fails.
    /// </summary>
    IEnumerator claimPointsApi()
    {
        claimpointsArray arrayClassObj = new claimpointsArray();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Get_ClaimDetails/?username=" + loginID.logedId + "&TICKETNUMBER=" + ticketNumfield.text);
        yield return www.SendWebRequest();

        UnityEngine.Debug.Log(www.downloadHandler.text);

        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
        }
        else
        {
            claimpointsArray tempObj = JsonUtility.FromJson<claimpointsArray>(www.downloadHandler.text);
            buttonLogic.mainMoney = tempObj.Get_ClaimDetails_Result[0].BALANCE_POINTS;
            mainMoneyText.text = buttonLogic.mainMoney.ToString();
        }

        abinfo.scanNum.text = "";

    }

}
