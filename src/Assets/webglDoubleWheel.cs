/*
 * Runs a two-wheel betting round: a countdown, chip stakes on numbered entries, submission of a
 * ticket to a web API, and a marble spin that lands on the two drawn digits. Start fills the date
 * dropdowns and fetches the balance and the last draw. Update counts down `milli`; at zero it
 * starts a fast spin and fetches the last draw again, and that fetch sets `milli` to the seconds
 * left until the next draw. marbleRotation then slows each marble until its trigger contact
 * matches the drawn slot and snaps it there. Stakes live in the `moneyclass` entries while
 * `mainMoney`, `betMoney` and `betDouble` hold the totals, and showList sends them by chaining
 * ticketInfAPI into sendInfoAPI.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using System.Linq;
using iTextSharp.text.pdf;
using iTextSharp.text;
using Image = UnityEngine.UI.Image;

/// <summary>
/// Scene controller shared by a plain wheel scene and the "newWheel" scene; most display branches
/// test `sceneName` to choose between per-number blink images and glow objects.
/// </summary>
public class webglDoubleWheel : MonoBehaviour
{
    /// <summary>
    /// Month dropdown, indexed from 0, so January is index 0.
    /// </summary>
    public TMP_Dropdown month;
    /// <summary>
    /// Zero-based month indices that get 31 day options in Start; every other month gets 30.
    /// </summary>
    public List<int> dayContain = new List<int>();
    public TMP_Dropdown day;
    public TMP_Dropdown year;
    public TMP_Dropdown timeSelect;
    public printSorat Print;

    public AudioSource resultSound;
    public AudioSource wheelRotateSound;
    /// <summary>
    /// Seconds of fast spin left; marbleRotation counts it down and calls stopRotateFunc when it
    /// passes zero.
    /// </summary>
    public float endRotate = 3f;
    public Animator glow;
    public Animator resultGif;
    public Animator wheelCentre;

    /// <summary>
    /// Set only by timeFunc; sendInfoAPI lifts the touch blocker only while this is above 12.
    /// </summary>
    public double timer = 30;
    public List<int> winingNums = new List<int>();
    /// <summary>
    /// True during the fast spin phase; stopRotateFunc clears it to start the slow-down phases.
    /// </summary>
    public bool rotate;
    /// <summary>
    /// Each flag stays true until its marble has been snapped onto the drawn slot; stopRotateFunc
    /// sets both.
    /// </summary>
    public bool resetOptiOne,resetOptiTwo;
    float rotateSpeed;
    float afterRotate;
    float endRoundFlt;
    bool firstFrame = true;
    /// <summary>
    /// Tint for bet buttons that hold a stake.
    /// </summary>
    public Color color = new Color(107, 243, 230);
    /// <summary>
    /// Tint that clearMoney and cancelLocal put back on emptied bet buttons.
    /// </summary>
    Color colortwo = new Color(255, 255, 255, 1);
    Color colorthree = new Color(255, 255, 255, 0);

    public Button repeat;
    public Button clear;
    public Button saveButton;
    public Button deleteButton;

    public GameObject[] highlights;
    public GameObject[] coinmHighlights;
    public Image[] hindi;
    public Image[] English;
    public Transform marble;
    public Transform marbleTwo;
    public Transform indiParent;
    public GameObject maintouchDis;
    /// <summary>
    /// Seconds left in the current round; Update counts it down, lastfiveAPI sets it from the next
    /// draw time, and the bet shortcuts and auto-clear test it.
    /// </summary>
    public double milli = 30;
    public GameObject indiObj;
    public GameObject touchDisable;
    public GameObject gifScreen;
    public GameObject disableAll;
    public GameObject settingPanel;
    public GameObject reprintObj;
    public GameObject multObj;
    public GameObject slowCoonection;

    /// <summary>
    /// Becomes true one second after the fast spin ends (extraRotation), which moves marbleRotation
    /// from constant spinning to deceleration.
    /// </summary>
    bool corouOver;
    /// <summary>
    /// Rotation speeds of the slow-down phases; stopRotateFunc sets `speed` to 30 and
    /// marbleRotation lowers it by 10 per second.
    /// </summary>
    public float speed,speedTwo;
    /// <summary>
    /// Total shown in `betText`; it moves with `betMoney` in the chip methods, and prevMoney also
    /// adds the repeated stakes to it.
    /// </summary>
    public float betDouble;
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
    /// Guard so the under-ten-seconds auto-clear in Update runs once per round; winCheck, resetFunc
    /// and sendInfoAPI clear it again.
    /// </summary>
    bool opti;
    /// <summary>
    /// While true, Update counts `endRoundFlt` down to zero and then clears this flag.
    /// </summary>
    bool endRound;
    public GameObject[] numPos,numPosTwo;
    public Button exitButton;
    public TextMeshProUGUI timerText,mainMoneytext,betText;
    public TextMeshProUGUI nextDraw,resultText,currentdrawid,multText;
    public TextMeshProUGUI label,currentTimeText;
    public TextMeshProUGUI currentDate;
    public TextMeshProUGUI resultOne,resultTwo;
    /// <summary>
    /// The two drawn digits, parsed in lastfiveAPI; they index `numPos`, `numPosTwo`, `rotateHelp`,
    /// `rotateHelpTwo`, the glow arrays and `Info.imageRef`.
    /// </summary>
    public int resultNum,resultNumTwo;
    bool submitBet;
    /// <summary>
    /// Keeps the last object the marble collider touched; marbleRotation compares it with the slot
    /// of the drawn digit to decide when to stop. Only `num` is set here.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        num = collision.gameObject;
    }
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
        public string result;
        public string drawtime;
        public string drawtime1;
        public string wintype;
        public string rcdt;
        public int CURRENTTICKETCOUNT;
        public float WINAMOUNT;
        public string DrawID;
        public string CURRENTDRAWID;
        public string CURRENTDRAWTIME;
    }
    /// <summary>
    /// JsonUtility cannot read a top-level JSON array, so lastfiveAPI and otherResultsFunc wrap the
    /// raw response as {"api_result": ...} before parsing into wrapper classes like this one.
    /// </summary>
    [System.Serializable]
    public class lastfiveObj
    {
        public lastfive[] api_result;
    }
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
    [System.Serializable]
    public class logoUt
    {
        public string Message;
    }
    [System.Serializable]
    public class logoutObj
    {
        public logoUt[] Logoutapp_Result;
    }
    [System.Serializable]
    public class takeButtonclass
    {
        public bool Result;
        public string PlayerID;
        public float WINAMOUNT;
    }
    [System.Serializable]
    public class takeMoneyclassObj
    {
        public takeButtonclass[] gettakepoints_Result;
    }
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
    /// <summary>
    /// Parsed by boolApiFunc; each entry pairs a game name with an enabled flag.
    /// </summary>
    [System.Serializable]
    public class statusBool
    {
        public gamesA[] games;
    }
    [System.Serializable]
    public class gamesA
    {
        public bool gameStatus;
        public string gameName;
    }
    [System.Serializable]
    public class resultApi
    {
        public string result;
        public string drawtimeFULL;
        public string drawtime;
        public string STATUS;
        public string NARRATION;
        public string number;
        public int winningpoints;

    }
    [System.Serializable]
    public class resultsApi
    {
        public resultApi[] api_result;
    }
    /// <summary>
    /// `num` and `numTwo` are the slot objects last reached by each marble, compared against
    /// `numPos` and `numPosTwo`.
    /// </summary>
    public GameObject num,numTwo,resultObj;
    /// <summary>
    /// `mainMoney` is the player balance, `betMoney` the stake taken from it this round, and
    /// `chipMoney` the amount each chip click adds.
    /// </summary>
    public float mainMoney,betMoney,winMoney,chipMoney;
    public blinkAtwo[] glowImage;
    public GameObject[] glows;
    public moneyClass[] moneyclass;
    public info Info;
    bool timeBool;
    bool perfectRound;
    public GameObject resultScreen,exitPrompt;
    public DateTime datevalue2,datevalue1;
    /// <summary>
    /// `localRoundCount` holds a minute value used by wheelFix to decide whether the result is due;
    /// `ticketNumLength` is the last ticket number's length plus 2, the length scanAuto waits for.
    /// </summary>
    public int localRoundCount,ticketNumLength;
    int deviceType;

    public string[] splitArray;
    public Button disableGlow;
    bool soundOff;
    public TMP_Dropdown dropLang;
    public AudioSource[] audioSources;
    /// <summary>
    /// Z rotation for each result index, used to snap a marble exactly onto its drawn number.
    /// </summary>
    public float[] rotateHelp,rotateHelpTwo;
    public string[] lastNineTimes;
    public string winType;

    /// <summary>
    /// Draw time and draw id from the last lastfiveAPI response, sent with each ticket in
    /// sendInfoAPI.
    /// </summary>
    string datetime3, currentdrawidd;
    public Image imResult;
    /// <summary>
    /// Set when the outer or inner marble has landed; only when both are set is the two-digit
    /// result written to `resultText`.
    /// </summary>
    bool outer, inner;
    string imeii;
    public string ticketNumprint;
    allval allVal;
    public DateTime dateValue5;
    public string sceneName;
    public multipleBets[] mult;
    public GameObject glowWheel;
    int wheels;
    /// <summary>
    /// Loads the scene whose name matches the clicked button's GameObject name.
    /// </summary>
    public void loadOtherGame()
    {
        SceneManager.LoadScene(EventSystem.current.currentSelectedGameObject.name);
    }
    /// <summary>
    /// Toggles mute by setting every listed AudioSource to volume 0 or 1.
    /// </summary>
    public void soundChange()
    {
        soundOff = !soundOff;
        if (soundOff)
        {

            for (int i = 0; i < audioSources.Length; i++)
            {
                audioSources[i].volume = 0;
            }
        }
        else
        {
            for (int i = 0; i < audioSources.Length; i++)
            {

                audioSources[i].volume = 1;
            }
        }
    }
    public void Reprint()
    {
        reprintObj.SetActive(true);
        Print.reprint();
    }
    /// <summary>
    /// Order matters here: the date dropdowns are filled before the request coroutines start, and
    /// `allVal` is found before any ticket can be submitted.
    /// </summary>
    void Start()
    {
        // DateTime months run 1–12 while the dropdown index starts at 0.
        month.value = DateTime.Now.Month - 1;
        // Takes the last two digits of the year and subtracts 22, so index 0 is the year ending in
        // 22 and each later year is one index higher.
        int result = int.Parse(System.DateTime.Now.Year.ToString().Substring(2));
        year.value = result - 22;

        // Months listed in `dayContain` get days 1–31, all others 1–30; today's day is then
        // selected by its zero-based index.
        if (dayContain.Contains(month.value))
        {
            day.ClearOptions();
            for (int i = 1;i<32;i++)
            {
                day.options.Add(new TMP_Dropdown.OptionData(i.ToString()));
            }
        }
        else
        {
            day.options.Clear();
            for (int i = 1; i < 31; i++)
            {
                day.options.Add(new TMP_Dropdown.OptionData(i.ToString()));
            }
        }
        day.value = DateTime.Now.Day - 1;
        Debug.Log(day.value);
        if (day.value == 0)
        {
            label.text = "1";
        }

        // Cached once; every scene-dependent branch below compares against it.
        sceneName = SceneManager.GetActiveScene().name;
        imeii = SystemInfo.deviceUniqueIdentifier;
        currentDate.text = DateTime.Now.ToString("D");
        // Base address that all relative API calls in this class prefix to their endpoint names.
        loginID.urlFour = "https://gameapi.example/Home/";
        firstFrame = true;
        opti = false;
        // Needs an object named "allVal" in the scene; sendInfoAPI stores the last ticket number
        // on it.
        allVal = GameObject.Find("allVal").GetComponent<allval>();
        // The last-draw and balance requests run at the same time; neither waits for the other.
        StartCoroutine(lastfiveAPI());
        StartCoroutine(balanceAPI());
    }
    /// <summary>
    /// Sets `timer` to the seconds left in the current minute and shows the next minute as the draw
    /// time; at second 42 `timer` becomes 18.
    /// </summary>
    void timeFunc()
    {
        DateTime minu = DateTime.Now.AddMinutes(1.0);
        float seconds = 60;
        Debug.Log(minu);
        DateTime now = System.DateTime.Now;
        Debug.Log(now);
        nextDraw.text = minu.ToString("t");
        double result = seconds - now.Second;
        Debug.Log(result);
        timer = result;
    }
    public void loadSorat()
    {
        SceneManager.LoadScene(1);
    }
    public void loadwheel()
    {
        SceneManager.LoadScene(2);
    }
    public void loadluckyWheel()
    {
        SceneManager.LoadScene(3);
    }
    public void claimPointFunc()
    {
        StartCoroutine(claimPointsApi());
    }
    /// <summary>
    /// Per-frame loop: keyboard shortcuts, marble motion, clock, round countdown and the
    /// end-of-round trigger.
    /// </summary>
    void Update()
    {


        // F6 submits and F7 clears only with more than 11 seconds left and the save button
        // enabled, which showList disables while a submission is in flight.
        if (Input.GetKeyDown(KeyCode.F6) && milli > 11 && saveButton.interactable)
        {
            showList();
        }
        if (Input.GetKeyDown(KeyCode.F7) && milli > 11 && saveButton.interactable)
        {
            clearMoney();
        }


        // Runs before the countdown check so a spin started below begins moving on the next frame.
        marbleRotation();
    
        currentTimeText.text = System.DateTime.Now.ToString("hh:mm:ss tt");
        milli -= Time.deltaTime;

            // When the countdown passes zero both landing flags reset, a 3-second fast spin starts
            // and the last draw is fetched again; setting `opti` stops the auto-clear from firing
            // during the spin.
            if (milli < 0)
            {
                outer = false;
                inner = false;
                if (sceneName == "newWheel")
                {
                    wheelCentre.Play("wheelMiddle");
                }
                rotate = true;
                opti = true;
                perfectRound = true;
                endRotate = 3;
            StartCoroutine(lastfiveAPI());

            // Holds the countdown high so this block does not fire every frame; lastfiveAPI
            // replaces the value with the real seconds to the next draw once it succeeds.
            milli = 600;
        }

        // Once per round, under ten seconds, stakes that were placed but not submitted are
        // refunded by clearMoney.
        if (!opti && milli < 10)
        {
            if (!submitBet && betMoney > 0 && saveButton.interactable)
            {
                clearMoney();
            }

            opti = true;
        }
        // Timer text pads single-digit seconds; 125.4 seconds has 2 minutes and 5 seconds and
        // shows as "02: 05".
        TimeSpan t = TimeSpan.FromSeconds(milli);
        if (sceneName != "newWheel")
        {
            if (t.Seconds < 10)
            {
                timerText.text = "0" + t.Minutes.ToString() + ": 0" + t.Seconds;
            }
            else
            {
                timerText.text = "0" + t.Minutes.ToString() + ":" + t.Seconds;
            }
        }
        else
        {
            // The "newWheel" scene shows whole seconds only.
            timerText.text = milli.ToString("f0");
        }



        // Short countdown started by resetFunc with 0.2 seconds.
        if (endRound)
        {
            endRoundFlt -= Time.deltaTime;
            if (endRoundFlt < 0)
            {
                endRoundFlt = 0;
                endRound = false;
            }
        }
    }

    public void settingPanelOpen()
    {
        settingPanel.SetActive(true);
    }
    public void settingPanelclose()
    {
        settingPanel.SetActive(false);
    }

    /// <summary>
    /// Three phases: while `rotate` is true both marbles turn at 400 degrees per second; then,
    /// until `corouOver`, they turn at 10×`speed`; after that `speed` falls by 10 per second and
    /// each marble creeps to its drawn slot and snaps.
    /// </summary>
    void marbleRotation()
    {
        // Result labels are cleared on every frame of the fast spin, so no old digits show while
        // the wheels turn.
        if (rotate)
        {
            resultOne.text = "";
            resultTwo.text = "";
            rotateSpeed = 40;
            marble.Rotate(0, 0, 10 * rotateSpeed * Time.deltaTime);
            marbleTwo.Rotate(0, 0, 10 * rotateSpeed * Time.deltaTime);
            endRotate -= Time.deltaTime;
            if (endRotate < 0)
            {
                endRotate = 0;
                stopRotateFunc();
            }
        }
        else
        {
            // Between the end of the fast spin and extraRotation's one-second delay, the marbles
            // keep turning at the speed stopRotateFunc set (30, so 300 degrees per second).
            if (!corouOver)
            {
                marble.Rotate(0, 0, 10 * speed * Time.deltaTime);
                marbleTwo.Rotate(0, 0, 10 * speed * Time.deltaTime);
            }
            else
            {
                // Deceleration: from 30 it takes about 2.2 seconds to drop below 8, when the
                // landing checks start.
                speed -= 10 * Time.deltaTime;
                // Below 8 each marble still waiting to land is tested; a marble whose contact is
                // not yet the drawn slot gets 6 as speed and turns 60 degrees per second more
                // until it matches.
                if(speed < 8)
                {
                    if (speed < 0)
                    {
                        speed = 0;
                    }
                    if (resetOptiOne)
                    {
                        // The difference is zero exactly when the last touched object is the entry
                        // at the drawn index, i.e. the marble has reached the drawn number's slot.
                        if (Array.IndexOf(numPos, num) - Array.IndexOf(numPos, numPos[resultNum]) == 0)
                        {
                            speed = 0;
                            outer = true;
                            resultOne.text = resultNum.ToString();
                            // Snapping to the stored angle puts the marble exactly on the number,
                            // whatever the overshoot from the trigger contact.
                            marble.rotation = Quaternion.Euler(0, 0, rotateHelp[resultNum]);
                            resetOptiOne = false;
                            if (outer && inner)
                            {
                                resultText.text = resultNum.ToString() + resultNumTwo.ToString();
                            }
                            Debug.Log("why2?");
                        }
                        else
                        {
                            speed = 6;
                            marble.Rotate(0, 0, 10 * speed * Time.deltaTime);
                        }
                    }

                    if (resetOptiTwo)
                    {
                        // The inner marble can only land after the outer one has, because of the
                        // `!resetOptiOne` test.
                        if (Array.IndexOf(numPosTwo, numTwo) - Array.IndexOf(numPosTwo, numPosTwo[resultNumTwo]) == 0 && !resetOptiOne)
                        {
                            inner = true;
                            Debug.Log(Array.IndexOf(numPosTwo, numTwo) - Array.IndexOf(numPosTwo, numPosTwo[resultNumTwo]));
                            speedTwo = 0;
                            marbleTwo.rotation = Quaternion.Euler(0, 0, rotateHelpTwo[resultNumTwo]);
                            resultTwo.text = resultNumTwo.ToString();
                            Debug.Log(rotateHelpTwo[resultNum]);
                            resetOptiTwo = false;
                            if (outer && inner)
                            {
                                resultText.text = resultNum.ToString() + resultNumTwo.ToString();
                            }
                            Debug.Log("why2?");
                        }
                        else
                        {
                            speedTwo = 6;
                            marbleTwo.Rotate(0, 0, 10 * speedTwo * Time.deltaTime);
                        }
                    }
                }
                // Both marbles also keep turning at 12×`speed` in this phase; this contribution
                // stops once `speed` is clamped to 0.
                marbleTwo.Rotate(0, 0, 12 * speed * Time.deltaTime);
                marble.Rotate(0, 0, 12 * speed * Time.deltaTime);

            }
        }
    }

    public void okButton()
    {
        gifScreen.SetActive(false);
    }
    /// <summary>
    /// Shows the round's outcome: lights the drawn number, in "newWheel" shows its image and the
    /// multiplier ("N" when the win type is "1X"), plays the sound, zeroes `betMoney` without
    /// refunding it, and re-enables input.
    /// </summary>
    public void winCheck()
    {
        disableGlow.gameObject.SetActive(true);
        if (sceneName != "newWheel")
        {
            glowImage[resultNum].startBlink = true;
        }
        else
        {
            glowWheel.SetActive(true);
            glows[resultNum].SetActive(true);
        }
        // The multiplier object is only shown for win types other than "1X".
        if (sceneName == "newWheel")
        {
            imResult.sprite = Info.imageRef[resultNum];
            if (winType != "1X")
            {
                multObj.SetActive(true);
                multText.text = winType;
            }
            else
            {
                multText.text = "N";
            }
        }
        resultSound.Play();
        // The stake is dropped here without going back to `mainMoney`; the balance is next
        // refreshed from the server.
        betMoney = 0;
        opti = false;
        touchDisable.SetActive(false);
        Info.results();
        exitButton.interactable = true;
        maintouchDis.SetActive(false);
        clear.interactable = true;
    }

    public void cancelBetfromServer()
    {
        StartCoroutine(cancelBetAPI());
    }

    public void result()
    {
        resultObj.SetActive(true);
        StartCoroutine(otherResultsFunc());
    }

    public void disableRepeat()
    {
        repeat.interactable = false;
    }

    public void receiveFunc()
    {

    }

    public void exitfunc()
    {
    }

    public void no()
    {
        exitPrompt.SetActive(false);
    }

    /// <summary>
    /// Resets round timers and flags; `corouOver` is left true and `endRound` starts its 0.2-second
    /// countdown.
    /// </summary>
    void resetFunc()
    {
        endRotate = 3;
        endRoundFlt = 0.2f;
        corouOver = true;
        speed = 0;
        afterRotate = 7;
        opti = false;
        endRound = true;
    }

    /// <summary>
    /// Ends the fast spin: extraRotation flips `corouOver` after one second, both landing flags are
    /// armed, and clearing `rotate` hands control to the slow-down branch of marbleRotation.
    /// </summary>
    void stopRotateFunc()
    {
        Debug.Log("funcRan");
        StartCoroutine(extraRotation());
        speed = 30;
        afterRotate = 7;
        endRotate = 2;
        resetOptiOne = true;
        resetOptiTwo = true;
        rotate = false;
    }
    /// <summary>
    /// Builds three comma-terminated lists with one item per entry, zero stakes included: names
    /// A,B,C with stakes 0,10,0 give "A,B,C,", "0,10,0," and "1,1,1,". Nothing is sent when
    /// `betMoney` is 0.
    /// </summary>
    public void showList()
    {
        string ticketinf = null;
        string ticketinf2 = null;
        string ticketinf3 = null;
        if (betMoney > 0)
        {
            for (int i = 0; i < moneyclass.Length; i++)
            {
                moneyclass[i].prevMoney = moneyclass[i].money;
                // The strings start as null; concatenating onto null in C# yields the appended
                // text.
                ticketinf += moneyclass[i].name.ToString() + ",";
                ticketinf2 += moneyclass[i].money.ToString() + ",";
                ticketinf3 += "1,";
                // Disabling save blocks F6, F7 and the auto-clear until sendInfoAPI turns it back
                // on.
                saveButton.interactable = false;
            }
            Debug.Log("Info :" + ticketinf);
            Debug.Log("Quantity :" + ticketinf2);
            Debug.Log("point :" + ticketinf3);
            submitBet = true;
            touchDisable.SetActive(true);
            StartCoroutine(ticketInfAPI(ticketinf, ticketinf2, ticketinf3));
        }
    }

    IEnumerator extraRotation()
    {
        yield return new WaitForSeconds(1f);
        corouOver = true;
    }

    /// <summary>
    /// Repeats the stakes snapshotted by the last showList, but only if the balance covers their
    /// total: with a balance of 50 and previous stakes of 20 and 40 nothing is restored.
    /// </summary>
    public void prevMoney()
    {
        float betCalc = 0;
        for (int i = 0; i < moneyclass.Length; i++)
        {
            betCalc += moneyclass[i].prevMoney;
        }
        // The total is checked before any entry changes, so either all previous stakes are
        // restored or none.
        if (mainMoney - betCalc >= 0)
        {
            for (int i = 0; i < moneyclass.Length; i++)
            {
                moneyclass[i].money = moneyclass[i].prevMoney;
                moneyclass[i].limiter = moneyclass[i].money;
                mainMoney -= moneyclass[i].prevMoney;
                if (moneyclass[i].money > 0)
                {
                    moneyclass[i].buttonImage.color = color;
                }
                // The repeated stakes are added to the totals on top of whatever `betMoney`
                // already held.
                betMoney += moneyclass[i].prevMoney;
                betDouble += moneyclass[i].prevMoney;
                moneyclass[i].moneyText.text = moneyclass[i].money.ToString();
                if (sceneName == "newWheel")
                {
                    moneyclass[i].moneyText.gameObject.SetActive(true);
                    moneyclass[i].coinIm.SetActive(true);
                }
            }
        }
        mainMoneytext.text = mainMoney.ToString();
        betText.text = betDouble.ToString();
        repeat.interactable = false;
    }

    /// <summary>
    /// Removes every stake and refunds `betMoney` to the balance; used by F7, the auto-clear,
    /// LogOut and cancelBetAPI.
    /// </summary>
    public void clearMoney()
    {
        for (int i = 0; i < moneyclass.Length; i++)
        {
            moneyclass[i].money = 0;
            moneyclass[i].limiter = 0;
            moneyclass[i].buttonImage.color = colortwo;
            moneyclass[i].moneyText.text = moneyclass[i].money.ToString();
            if (sceneName == "newWheel")
            {
                moneyclass[i].moneyText.gameObject.SetActive(false);
                moneyclass[i].coinIm.SetActive(false);
            }
        }
        if (sceneName != "newWheel")
        {
            for (int i = 0; i < glowImage.Length; i++)
            {
                glowImage[i].startBlink = false;
            }
        }
        else
        {
            for (int i = 0; i < glows.Length; i++)
            {
                glows[i].SetActive(false);
            }
        }
        // The refund happens after the visuals reset; if `betMoney` is already 0 the balance is
        // unchanged.
        mainMoney += betMoney;
        betMoney = 0;
        betDouble = 0;
        mainMoneytext.text = mainMoney.ToString();
        betText.text = betMoney.ToString();
    }
    /// <summary>
    /// Same board reset as clearMoney but with no refund, for after a submission when the server
    /// has taken the stake or sendInfoAPI has added it back itself.
    /// </summary>
    public void cancelLocal()
    {
        for (int i = 0; i < moneyclass.Length; i++)
        {
            moneyclass[i].money = 0;
            moneyclass[i].limiter = 0;
            moneyclass[i].buttonImage.color = colortwo;
            moneyclass[i].moneyText.text = moneyclass[i].money.ToString();
            if (sceneName == "newWheel")
            {
                moneyclass[i].moneyText.gameObject.SetActive(false);
                moneyclass[i].coinIm.SetActive(false);
            }
        }
        if (sceneName != "newWheel")
        {
            for (int i = 0; i < glowImage.Length; i++)
            {
                glowImage[i].startBlink = false;
            }
        }
        else
        {
            for (int i = 0; i < glows.Length; i++)
            {
                glows[i].SetActive(false);
            }
        }
        betMoney = 0;
        betDouble = 0;
        mainMoneytext.text = mainMoney.ToString();
        betText.text = betMoney.ToString();
    }

    /// <summary>
    /// Doubles each entry's stake when its `limiter` plus one chip stays under 5001; the balance
    /// and bet totals are not changed here.
    /// </summary>
    public void doubleMoney()
    {
        for (int i = 0; i < moneyclass.Length; i++)
        {
            moneyclass[i].limiter += chipMoney;
            if (moneyclass[i].limiter < 5001)
            {
               moneyclass[i].money *= 2;
            }
            if (moneyclass[i].limiter > 1000)
            {
                moneyclass[i].limiter = moneyclass[i].money;
            }
        }
    }
    /// <summary>
    /// `limiter` works as a trial total: the chip is added first, the stake grows only if the
    /// result is under 5001 and the balance covers the chip, and above 1000 it is reset to the real
    /// stake. With stake 4500 and a 1000 chip the trial total 5500 is refused and `limiter` goes
    /// back to 4500.
    /// </summary>
    public void assignMoney()
    {
        moneyClass moneyClassRef = EventSystem.current.currentSelectedGameObject.GetComponent<moneyClass>();
        // Reads the `moneyClass` on the clicked button, so this must be called from a UI click on
        // such an object.
        moneyClassRef.limiter += chipMoney;
        if (moneyClassRef.limiter < 5001 && mainMoney - chipMoney >= 0)
        {
            moneyClassRef.money += chipMoney;
            moneyClassRef.buttonImage.color = color;
            moneyClassRef.moneyText.text = moneyClassRef.money.ToString();
            mainMoney -= chipMoney;
            betMoney += chipMoney;
            betDouble += chipMoney;
            mainMoneytext.text = mainMoney.ToString();
            moneyClassRef.moneyText.gameObject.SetActive(true);
            betText.text = betDouble.ToString();
            Debug.Log("asdas");
            if (sceneName == "newWheel")
            {
                moneyClassRef.coinIm.SetActive(true);
            }
        }
        // Below 1000 a refused chip stays counted in `limiter`, so later trial totals include it.
        if (moneyClassRef.limiter > 1000)
        {
            moneyClassRef.limiter = moneyClassRef.money;
        }
    }
    /// <summary>
    /// Same cap and balance rules as assignMoney, for an entry passed in directly instead of the
    /// clicked button.
    /// </summary>
    public void assignMoneyExternal(moneyClass moneyC)
    {
        moneyC.limiter += chipMoney;
        if (moneyC.limiter < 5001 && mainMoney - chipMoney >= 0)
        {
            moneyC.money += chipMoney;
            moneyC.buttonImage.color = color;
            moneyC.moneyText.text = moneyC.money.ToString();
            mainMoney -= chipMoney;
            betMoney += chipMoney;
            betDouble += chipMoney;
            mainMoneytext.text = mainMoney.ToString();
            moneyC.moneyText.gameObject.SetActive(true);
            betText.text = betDouble.ToString();
            if (sceneName == "newWheel")
            {
                moneyC.coinIm.SetActive(true);
            }
        }
        if (moneyC.limiter > 1000)
        {
            moneyC.limiter = moneyC.money;
        }
    }

    /// <summary>
    /// Removes 10 from one entry's stake and returns it to the balance; entries with no stake are
    /// ignored, and an entry whose stake reaches 0 turns white again.
    /// </summary>
    public void assignMoneyOther(int index)
    {
        moneyClass moneyClass = moneyclass[index];
        if (moneyClass.money > 0)
        {
            int chip = 10;
            moneyClass.limiter -= chip;
            if (moneyClass.limiter < 5001)
            {
                moneyClass.money -= chip;
                moneyClass.buttonImage.color = color;
                moneyClass.moneyText.text = moneyClass.money.ToString();
                mainMoney += chip;
                betMoney -= chip;
                betDouble -= chip;
                mainMoneytext.text = mainMoney.ToString();
                betText.text = betDouble.ToString();
            }
            if (moneyClass.limiter > 1000)
            {
                moneyClass.limiter = moneyClass.money;
            }
            if (moneyClass.money == 0)
            {
                moneyClass.buttonImage.color = Color.white;
            }
        }
    }
    /// <summary>
    /// Starts the scan once the typed ticket text reaches the length of the last printed ticket
    /// number plus 2; claimPointsApi later drops those two leading characters.
    /// </summary>
    public void scanAuto()
    {
        if (Info.scanNum.text.Length == ticketNumLength)
        {
            Info.scanNum.characterLimit = ticketNumLength;
            Info.scan();
        }
    }
    /// <summary>
    /// The first pass totals the stakes that may be doubled, which is also the extra cost since
    /// doubling a stake m costs m more, then resets each `limiter` to its stake. The second pass
    /// doubles those entries and moves the difference from balance to bet.
    /// </summary>
    public void twoTimes()
    {
        float betCalc = 0;
        if (mainMoney > 0)
        {
            for (int i = 0; i < moneyclass.Length; i++)
            {
                moneyclass[i].limiter *= 2;
                if (moneyclass[i].limiter < 5001)
                {
                    betCalc += moneyclass[i].money;
                }
            }
            for (int i = 0; i < moneyclass.Length; i++)
            {
                moneyclass[i].limiter = moneyclass[i].money;
            }
        }
        // With stakes 100 and 3000 and a balance of 500: the cost is 100, the first entry becomes
        // 200 and the balance 400, and the second entry's trial total 6000 is refused and its
        // `limiter` returns to 3000.
        if (mainMoney > 0 && mainMoney - betCalc >= 0)
        {
            for (int i = 0; i < moneyclass.Length; i++)
            {
                moneyclass[i].limiter *= 2;
                if (moneyclass[i].limiter < 5001)
                {
                    betCalc = 0;
                    moneyclass[i].multiHelp = moneyclass[i].money;
                    moneyclass[i].money *= 2;
                    betCalc = moneyclass[i].money - moneyclass[i].multiHelp;
                    mainMoney -= betCalc;
                    betMoney += betCalc;
                    betDouble += betCalc;
                    moneyclass[i].moneyText.text = moneyclass[i].money.ToString();
                }
                if (moneyclass[i].limiter > 1000)
                {
                    moneyclass[i].limiter = moneyclass[i].money;
                }
            }
            mainMoneytext.text = mainMoney.ToString();
            betText.text = betDouble.ToString();
        }
    }
    /// <summary>
    /// Places one chip on each of N different random entries, N being the clicked button's name;
    /// the balance check covers all N chips, while the 5001 cap can still skip single entries.
    /// </summary>
    public void randomSelect()
    {
        // The button name must parse as an integer, and N must be at most 12 since each pick has
        // to differ from the others among 12 indices.
        int numOfClicks = int.Parse(EventSystem.current.currentSelectedGameObject.name);
        List<int> integerList = new List<int>();
        float chipMoneyCal = 0;
        for (int i = 0; i < numOfClicks; i++)
        {
            chipMoneyCal += chipMoney;
        }
        if (mainMoney - chipMoneyCal >= 0)
        {
            for (int i = 0; i < numOfClicks; i++)
            {
                // Random.Range with integers excludes the upper bound, giving indices 0 to 11.
                int gobRandom = UnityEngine.Random.Range(0, 12);
                while (integerList.Contains(gobRandom))
                {
                    gobRandom = UnityEngine.Random.Range(0, 12);
                }
                integerList.Add(gobRandom);

                moneyclass[gobRandom].limiter += chipMoney;
                if (moneyclass[gobRandom].limiter < 5001)
                {
                    mainMoney -= chipMoney;
                    betMoney += chipMoney;
                    betDouble += chipMoney;
                    moneyclass[gobRandom].money += chipMoney;
                    moneyclass[gobRandom].moneyText.text = moneyclass[gobRandom].money.ToString();
                }
                if (moneyclass[gobRandom].limiter > 5000)
                {
                    moneyclass[gobRandom].limiter = moneyclass[gobRandom].money;
                }
                if (moneyclass[gobRandom].money > 0)
                {
                    moneyclass[gobRandom].buttonImage.color = color;
                }
                highlights[gobRandom].SetActive(true);
            }
            // The picked entries stay highlighted for half a second, then disableHighlights hides
            // all of them.
            Invoke("disableHighlights", 0.5f);
            mainMoneytext.text = mainMoney.ToString();
            betText.text = betDouble.ToString();
            integerList.Clear();
        }
    }
    public void reportTab()
    {
        SceneManager.LoadScene("reportAtwoBtwo");
    }
    public void langChangeFunc()
    {
        int langIndex = 0;
        langIndex = dropLang.value;
        Debug.Log(langIndex);
        languageChange(langIndex);
    }
    /// <summary>
    /// Index 0 gives the Hindi sprites, any other the English ones; both loops run over
    /// `hindi.Length`, so `English` and `moneyclass` need at least as many entries.
    /// </summary>
    public void languageChange(int langChange)
    {
        if (langChange == 0)
        {
            for (int i = 0; i < hindi.Length; i++)
            {
                moneyclass[i].buttonImage.sprite = hindi[i].sprite;
                Debug.Log("hindi");
            }
        }
        else
        {
            for (int i = 0; i < hindi.Length; i++)
            {
                moneyclass[i].buttonImage.sprite = English[i].sprite;
            }
        }
    }
    void disableHighlights()
    {

        for (int i = 0; i < highlights.Length; i++)
        {
            highlights[i].SetActive(false);
        }
    }
    /// <summary>
    /// Each chip setter sets `chipMoney` and lights one highlight: 10→0, 50→1, 100→2, 500→3,
    /// 1000→4, 5→5, 2000→6.
    /// </summary>
    public void hundredCoins()
    {
        chipMoney = 100;
        for (int i = 0; i < coinmHighlights.Length; i++)
        {
            coinmHighlights[i].SetActive(false);
        }
        coinmHighlights[2].SetActive(true);
    }
    public void thousandCoins()
    {
        chipMoney = 1000;
        for (int i = 0; i < coinmHighlights.Length; i++)
        {
            coinmHighlights[i].SetActive(false);
        }
        coinmHighlights[4].SetActive(true);
    }
    public void tenCoins()
    {
        for (int i = 0; i < coinmHighlights.Length; i++)
        {
            coinmHighlights[i].SetActive(false);
        }
        coinmHighlights[0].SetActive(true);
        chipMoney = 10;
    }
    /// <summary>
    /// Sets the chip to 1 without changing which chip highlight is shown.
    /// </summary>
    public void oneCoins()
    {

        chipMoney = 1;
    }
    public void twoThousandCoins()
    {

        chipMoney = 2000;
        for (int i = 0; i < coinmHighlights.Length; i++)
        {
            coinmHighlights[i].SetActive(false);
        }
        coinmHighlights[6].SetActive(true);
    }
    public void fiveCoins()
    {
        chipMoney = 5;
        for (int i = 0; i < coinmHighlights.Length; i++)
        {
            coinmHighlights[i].SetActive(false);
        }
        coinmHighlights[5].SetActive(true);
    }
    public void fifityCoins()
    {
        for (int i = 0; i < coinmHighlights.Length; i++)
        {
            coinmHighlights[i].SetActive(false);
        }
        coinmHighlights[1].SetActive(true);
        chipMoney = 50;
    }
    public void fiveHundredCoins()
    {
        for (int i = 0; i < coinmHighlights.Length; i++)
        {
            coinmHighlights[i].SetActive(false);
        }
        coinmHighlights[3].SetActive(true);
        chipMoney = 500;
    }

    /// <summary>
    /// Refunds unsent stakes first so the balance handed to buttonLogic includes them.
    /// </summary>
    public void LogOut()
    {
        clearMoney();
        buttonLogic.mainMoney = mainMoney;
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Chooses by seconds left: above 298 a 2-second spin, above 296 a 1-second spin, above 295 and
    /// above 294 a spin with no fast time left; later, once the minute gap to the last draw is 5 or
    /// more, the result is shown at once.
    /// </summary>
    public void wheelFix()
    {
        if (milli > 298)
        {
            touchDisable.SetActive(true);
            rotate = true;
            opti = true;
            wheelRotateSound.Play();
            endRotate = 2;
            rotateSpeed = 20;
            glow.SetBool("glowTrig", false);
        }
        else if (milli > 296)
        {
            touchDisable.SetActive(true);
            rotate = true;
            opti = true;
            wheelRotateSound.Play();
            rotateSpeed = 10;
            endRotate = 1;
            glow.SetBool("glowTrig", false);
        }
        else if(milli > 295)
        {
            touchDisable.SetActive(true);
            rotate = true;
            opti = true;
            wheelRotateSound.Play();
            endRotate = 0;
            glow.SetBool("glowTrig", false);
            rotateSpeed = 0;
        }
        else if (milli > 294)
        {
            touchDisable.SetActive(true);
            rotate = true;
            opti = true;
            wheelRotateSound.Play();
            glow.SetBool("glowTrig", false);
            rotateSpeed = 0;
            speed = 20;
        }
        else if (milli < 294 && Mathf.Abs(dateValue5.Minute - localRoundCount) >= 5)
        {
            // Puts the marbles straight on the drawn angles instead of animating them; the inner
            // marble is only moved in "newWheel".
            marble.transform.rotation = Quaternion.Euler(0, 0, rotateHelp[resultNum]);
            if (sceneName == "newWheel")
            {
                marbleTwo.transform.rotation = Quaternion.Euler(0, 0, rotateHelpTwo[resultNumTwo]);
            }
            touchDisable.SetActive(false);
            winCheck();
            glow.SetBool("glowTrig", false);

            // With draw minute 40 and `localRoundCount` 33 the gap is 7 and this branch runs;
            // storing the fetch minute here changes the gap used by the next call.
            localRoundCount = datevalue2.Minute;
        }

    }
    /// <summary>
    /// First step of a submission: asks the server for a new ticket number, stores it for printing,
    /// cancelling and scanning, then passes it with the three lists to sendInfoAPI. A failed
    /// request loads the "loginSlow" scene.
    /// </summary>
    IEnumerator ticketInfAPI(string info, string info2, string info3)
    {
        ticketNumarray ticketInfoclass = new ticketNumarray();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "SaveTicket_Generatenew2/?username="+loginID.logedId + "&usercode="+loginID.logedId);
        Debug.Log(loginID.urlFour + "SaveTicket_Generatenew2/?username=" + loginID.urlFour + "&usercode="+ loginID.logedId);
        yield return www.SendWebRequest();
        {
            if (www.error != null)
            {
                Debug.Log("Error" + www.error);
                SceneManager.LoadScene("loginSlow");
            }
            else
            {
                ticketInfoclass = JsonUtility.FromJson<ticketNumarray>(www.downloadHandler.text);
                // Only the first element of the result array is read.
                ticketNumprint = ticketInfoclass.SaveTicket_Generatenew2_result[0].Ticket_Number;
                Debug.Log(www.downloadHandler.text);
                // Two characters longer than the ticket number, matching the two that
                // claimPointsApi strips from scanned text.
                ticketNumLength = ticketNumprint.Length + 2;
                Debug.Log(ticketInfoclass.SaveTicket_Generatenew2_result[0].Ticket_Number);
                StartCoroutine(sendInfoAPI(info, ticketInfoclass.SaveTicket_Generatenew2_result[0].Ticket_Number, info2, info3));
            }
        }
    }
    /// <summary>
    /// Reads the balance with a 4-second timeout and replaces `mainMoney` with the first result;
    /// any failure loads the "loginSlow" scene.
    /// </summary>
    IEnumerator balanceAPI()
    {
        balanceclassArray balanceclass = new balanceclassArray();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "GetSP_GET_POINT_BALANCE/?username=" + loginID.logedId);
        Debug.Log(loginID.urlFour + "GetSP_GET_POINT_BALANCE/?username=" + loginID.logedId);
        www.timeout = 4;
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        {
            if (www.error != null)
            {
                Debug.Log("Error" + www.error);
                SceneManager.LoadScene("loginSlow");
            }
            else
            {
                balanceclass = JsonUtility.FromJson<balanceclassArray>(www.downloadHandler.text);
                mainMoney = balanceclass.api_result[0].BALANCE_POINTS;
                mainMoneytext.text = mainMoney.ToString("f0");
            }
        }
    }

    /// <summary>
    /// Fetches the last draw, parses the two digits, and sets the next draw time and the countdown;
    /// on error it shows the slow-connection object and at once starts another attempt.
    /// </summary>
    public IEnumerator lastfiveAPI()
    {
        lastfiveObj lastFiveClass = new lastfiveObj();
        UnityWebRequest www = UnityWebRequest.Get("https://gameapi.example/Home/Fun_sp_lastresult");
        Debug.Log("https://gameapi.example/Home/Fun_sp_lastresult");
        www.timeout = 7;
        yield return www.SendWebRequest();
        // The raw response is a bare JSON array, hence the wrapper object for JsonUtility.
        string apijson = "{\"api_result\":" + www.downloadHandler.text + "}";
        Debug.Log(apijson);
        {
            if (www.error != null)
            {
                // The retry has no delay or attempt limit and starts right after each failed
                // request.
                Debug.Log("Error" + www.error);
                slowCoonection.SetActive(true);
                StartCoroutine(lastfiveAPI());
            }
            else
            {
                lastFiveClass = JsonUtility.FromJson<lastfiveObj>(apijson);
                slowCoonection.SetActive(false);
                Debug.Log(www.downloadHandler.text);
                string numRandom = "";
                numRandom = lastFiveClass.api_result[0].result;
                Debug.Log(numRandom);
                // The first two characters of the result string are the two digits: "47" gives
                // `resultNum` 4 and `resultNumTwo` 7.
                resultNum = Int32.Parse(numRandom[0].ToString());
                resultNumTwo = Int32.Parse(numRandom[1].ToString());
                Debug.Log(resultNum.ToString() + " "+ resultNumTwo.ToString());
                loginID.gameName = "Sorat";
                currentdrawidd = lastFiveClass.api_result[0].CURRENTDRAWID;
                dateValue5 = System.DateTime.Parse(lastFiveClass.api_result[0].drawtime);
                winType = lastFiveClass.api_result[0].wintype;
               
                

                datevalue2 = System.DateTime.Now;
                // The next draw is 10 minutes after the last draw time.
                DateTime date1 = DateTime.Parse(lastFiveClass.api_result[0].drawtime).AddMinutes(10);
                datetime3 = lastFiveClass.api_result[0].drawtime;

                // A next draw later than 23:50 is replaced by 12:20 on the same date.
                DateTime mid = new DateTime(date1.Year, date1.Month, date1.Day, 23, 50, 00);
                if(date1 > mid)
                {
                    date1 = new DateTime(date1.Year, date1.Month, date1.Day, 12, 20, 00);
                }

                nextDraw.text = date1.ToString("hh:mm");
                // Every successful fetch, including the first one from Start, starts a fast spin.
                rotate = true;
                Debug.Log(date1.ToString() + "  " + datevalue2.ToString());
                // Whole seconds between now and the next draw, fractions included; with the next
                // draw at 10:40:00 and now 10:37:30 this gives 150.
                milli = (date1 - datevalue2).TotalSeconds;
                // The result image and multiplier text are only set on the first successful fetch;
                // later rounds update them in winCheck.
                if(firstFrame)
                {
                    firstFrame = false;
                    if(sceneName == "newWheel")
                    {
                        imResult.sprite = Info.imageRef[resultNum];
                        if (lastFiveClass.api_result[0].wintype != "1X")
                        {
                            multText.text = lastFiveClass.api_result[0].wintype;
                        }
                        else
                        {
                            multText.text = "N";
                        }
                    }
                }
                // Records the fetch minute that wheelFix later compares against the draw minute.
                localRoundCount = datevalue2.Minute;
            }
        }
    }
    /// <summary>
    /// Second step of a submission: posts the draw, ticket and stake lists; on success prints and
    /// enables repeat, save and delete, otherwise refunds the stake, and in both cases clears the
    /// board without a further refund.
    /// </summary>
    IEnumerator sendInfoAPI(string info, string ticketNumber, string info2, string info3)
    {

        resultsInfo infoResult = new resultsInfo();
        WWWForm form = new WWWForm();
        Debug.Log(currentdrawid);
        form.AddField("drawtime", datetime3);
        form.AddField("drawid", currentdrawidd);
        form.AddField("retailerid", loginID.logedId);
        form.AddField("ticketnumber", ticketNumber);
        // Total quantity and total points are both sent as `betMoney`.
        form.AddField("totalqty", betMoney.ToString());
        form.AddField("totalpoints", betMoney.ToString());
        form.AddField("number", info);
        form.AddField("qty", info2);
        form.AddField("point", info3);
        form.AddField("numbers1", info);
        form.AddField("setnames", info3);
        form.AddField("IMEIno", imeii);
        Debug.Log(info2);

        UnityWebRequest www = UnityWebRequest.Post(loginID.urlFour + "SaveTicket_advance10/", form);
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        {
            if (www.error != null)
            {
                Debug.Log("Error" + www.error);
                SceneManager.LoadScene("loginSlow");
            }

            else
            {
                opti = false;
                string apijson3 = www.downloadHandler.text;
                Debug.Log(apijson3);
                infoResult = JsonUtility.FromJson<resultsInfo>(apijson3);
                {
                    if (www.error != null)
                    {
                        Debug.Log("Error" + www.error);
                        SceneManager.LoadScene(0);
                    }
                    else
                    {

                        // Any status other than the exact text "False" counts as accepted.
                        if (infoResult.api_result[0].Status != "False")
                        {
                            Print.GenerateFile();
                            if(sceneName != "newWheel")
                            {
                                allVal.lasta2b2 = ticketNumprint;
                            }
                            else
                            {
                                allVal.lastsorat = ticketNumprint;
                            }

                            repeat.interactable = true;
                            saveButton.interactable = true;
                            deleteButton.interactable = true;
                        }
                        else
                        {
                            // A refused ticket returns `betMoney` to the balance here, which is
                            // why cancelLocal below must not refund again.
                            saveButton.interactable = true;
                            mainMoney += betMoney;
                        }
                        // Clears stakes and totals after either outcome; `prevMoney` was already
                        // snapshotted in showList, so repeat can restore them.
                        cancelLocal();
                        submitBet = false;
                        // Input is only unblocked while `timer` is above 12.
                        if (timer > 12)
                        {

                            touchDisable.SetActive(false);
                        }
                    }
                }
            }

        }

    }
    /// <summary>
    /// Loads scene 0 when the first result's message equals "Logout"; errors are only logged.
    /// </summary>
    IEnumerator logOutAPI()
    {
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Logoutapp/?playerid=" + loginID.logedId);
        yield return www.SendWebRequest();
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
        }
        else
        {
            logoutObj valobj = JsonUtility.FromJson<logoutObj>(www.downloadHandler.text);
            Debug.Log("ran");
            if (valobj.Logoutapp_Result[0].Message == "Logout")
            {
                SceneManager.LoadScene(0);
            }
        }
    }
    /// <summary>
    /// Deletes the last submitted ticket on the server, marks its printed PDF as deleted, takes the
    /// balance from the server response and resets the board.
    /// </summary>
    IEnumerator cancelBetAPI()
    {
        cancelbetarray cancelBetArrayOf = new cancelbetarray();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_delete_last_ticket/?retailerid=" + loginID.logedId + "&drawid=" + ticketNumprint);
        Debug.Log(loginID.urlFour + "Fun_delete_last_ticket/?retailerid=" + loginID.logedId + "&drawid=" + ticketNumprint);

        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        {
            if (www.error != null)
            {
                Debug.Log("Error" + www.error);
            }
            else
            {
                cancelBetArrayOf = JsonUtility.FromJson<cancelbetarray>(www.downloadHandler.text);

                // Replaces the last four characters of the path with "  deleted.pdf", so "x.pdf"
                // becomes "x  deleted.pdf".
                File.Move(Print.path, Print.path.Substring(0, Print.path.Length - 4) + "  deleted.pdf");

                mainMoney = cancelBetArrayOf.api_result[0].Balance;
                mainMoneytext.text = mainMoney.ToString("f0");
                touchDisable.SetActive(false);

                deleteButton.interactable = false;
                submitBet = false;
                // clearMoney adds any `betMoney` placed since the submission on top of the server
                // balance and empties the board.
                clearMoney();
            }
        }
    }
    /// <summary>
    /// Sends the scanned ticket without its first two characters and takes the new balance from the
    /// first result; the scan field is emptied whether or not the request succeeded.
    /// </summary>
    IEnumerator claimPointsApi()
    {
        claimpointsArray claimPointsArrayOf = new claimpointsArray();
        // Substring(2) needs at least two characters in the scan field.
        Debug.Log(loginID.urlFour + "Get_ClaimDetails/?username=" + loginID.logedId + "&TICKETNUMBER=" + Info.scanNum.text.Substring(2));
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Get_ClaimDetails/?username=" + loginID.logedId + "&TICKETNUMBER=" + Info.scanNum.text.Substring(2));
        yield return www.SendWebRequest();
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
        }
        else
        {
            claimPointsArrayOf = JsonUtility.FromJson<claimpointsArray>(www.downloadHandler.text);
            Debug.Log(www.downloadHandler.text);

            mainMoney = claimPointsArrayOf.Get_ClaimDetails_Result[0].BALANCE_POINTS;
            mainMoneytext.text = mainMoney.ToString();
        }

        // Runs after both branches, so a failed claim also clears the scanned text.
        Info.scanNum.text = "";
    }
    /// <summary>
    /// Reads the game status list and returns to scene 0 when the entry whose name equals this
    /// game's constant reports false; a missing entry or failed request changes nothing.
    /// </summary>
    IEnumerator boolApiFunc()
    {
        statusBool status = new statusBool();
        UnityWebRequest www = UnityWebRequest.Get("https://statuscheck.example/getStatus");
        www.timeout = 4;
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
        }
        else
        {
            status = JsonUtility.FromJson<statusBool>(www.downloadHandler.text);
            string currentGame = "RoyalMobilePC";
            for (int i = 0; i < status.games.Length; i++)
            {
                if (status.games[i].gameName == currentGame)
                {
                    if (!status.games[i].gameStatus)
                    {
                        SceneManager.LoadScene(0);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Builds the chosen date from the dropdown captions, fetches that day's results and replaces
    /// the rows under `indiParent` with one row per draw; a failed request sets a network message
    /// and loads scene 0.
    /// </summary>
    IEnumerator otherResultsFunc()
    {
        resultsApi listValue = new resultsApi();
        string day1 = "";
        // Single-digit days are padded, so "7" becomes "07"; the month caption is sent as it
        // stands and the year caption gets "20" in front.
        day1 = day.options[day.value].text;
        if (day1.Length == 1)
        {
            day1 = "0" + day1;
        }
        // The date is sent as day/month/year built from the three captions.
        UnityWebRequest www = UnityWebRequest.Get("https://gameapi.example/Home/Fun_GET_sp_searchresult_datewise?drawdate1=" + day1 + "/" + month.options[month.value].text + "/20" + (year.options[year.value].text));
        Debug.Log("https://gameapi.example/Home/Fun_GET_sp_searchresult_datewise?drawdate1=" + day1 + "/" + month.options[month.value].text + "/20" + (year.options[year.value].text));
        yield return www.SendWebRequest();
        string apijson = "{\"api_result\":" + www.downloadHandler.text + "}";
        Debug.Log(apijson);
        
        if (www.error != null)
        {
            loginID.networkError = "Slow Connection Detected";
            Debug.Log("Error" + www.error);
            SceneManager.LoadScene(0);
        }
        else
        {
            listValue = JsonUtility.FromJson<resultsApi>(apijson);
            // Old rows are destroyed before new ones are added; Unity removes destroyed objects at
            // the end of the frame.
            foreach (Transform child in indiParent.transform)
            {
                GameObject.Destroy(child.gameObject);
            }
            GameObject instobj = null;
            indiResultsSepOne indiResultSep = null;
            for (int i = 0; i < listValue.api_result.Length; i++)
            {
                instobj = Instantiate(indiObj, indiParent);
                indiResultSep = instobj.GetComponent<indiResultsSepOne>();
                indiResultSep.nums.text = listValue.api_result[i].drawtime + "      " + listValue.api_result[i].result;
            }

        }
    }
}
