/*
 * Runs a timed wheel draw with two scene variants: the scene named "newWheel" adds a second,
 * counter-rotating marble and must settle both before showing a result. Update counts `milli` down
 * to the draw. It locks betting in the last ten seconds and starts the spin at zero, and
 * marbleRotation carries the marble through a fast spin, a coast and a slow-down that snaps it
 * onto the server's result slot, after which winCheck shows the win. Stakes are kept per
 * moneyclass entry in steps of chipMoney and mirrored in mainMoney, betMoney and betDouble.
 * showList sends them through ticketInfAPI and then sendInfoAPI. lastfiveAPI re-syncs the result,
 * draw id and countdown from the server's clock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;


public class wheelRotation : MonoBehaviour
{
    
    /// <summary>
    /// Zero-based month dropdown values that get 31 day options in dayAdjust and openResults; value
    /// 1 gets 29 and any other month 30.
    /// </summary>
    public List<int> dayContain = new List<int>();
    public TMP_Dropdown month;
    public TMP_Dropdown day;
    public TMP_Dropdown year;
    public TMP_Dropdown timeSelect;
    public printSorat Print;
    public AudioSource resultSound;
    public AudioSource wheelRotateSound;
    public Animator glow;
    public Animator resultGif;
    public Animator wheelCentre;
    /// <summary>
    /// True only during the fast spin; marbleRotation counts endRotate down while it is set and
    /// then calls stopRotateFunc.
    /// </summary>
    public bool rotate;
    /// <summary>
    /// Armed by stopRotateFunc for the outer (One) and inner (Two) marble, and cleared when that
    /// marble has snapped onto the result slot.
    /// </summary>
    public bool resetOptiOne;
    public bool resetOptiTwo;
    /// <summary>
    /// Seconds left in the fast spin phase; Update sets it to 3 when a draw starts.
    /// </summary>
    public float endRotate = 3f;
    float rotateSpeed;
    float afterRotate;
    float endRoundFlt;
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
    public GameObject touchDisable;
    public GameObject gifScreen;
    public GameObject disableAll;
    public GameObject settingPanel;
    public GameObject reprintObj;
    public GameObject multObj;
    /// <summary>
    /// Written only by timeFunc, as the seconds left in the current minute.
    /// </summary>
    public double timer = 30;
    
    bool firstFrame = true;
    /// <summary>
    /// Set one second after stopRotateFunc by extraRotation; it switches marbleRotation from
    /// coasting to slowing down.
    /// </summary>
    bool corouOver;
    /// <summary>
    /// speed drives the outer marble after the fast spin and also the shared turn of both marbles;
    /// speedTwo only drives the inner marble's final crawl.
    /// </summary>
    public float speed, speedTwo, betDouble;
    public List<int> winingNums = new List<int>();
    public Color color = new Color(107, 243, 230);
    Color colortwo = new Color(255, 255, 255, 1);
    Color colorthree = new Color(255, 255, 255, 0);
    /// <summary>
    /// Guards the ten-second lock in Update so it runs once per round; winCheck, resetFunc and a
    /// finished ticket post clear it again.
    /// </summary>
    bool opti;
    bool endRound;
    /// <summary>
    /// Slot objects of the outer (numPos) and inner (numPosTwo) ring, in result order. `num` holds
    /// the last slot the marble's trigger touched, and marbleRotation compares it with
    /// numPos[resultNum] to know when the marble sits on the result.
    /// </summary>
    public GameObject[] numPos;
    public GameObject[] numPosTwo;
    public Button exitButton;
    public TextMeshProUGUI timerText, mainMoneytext, betText, nextDraw, prevTransaction, currentdrawid, multText, dateClear, label;

    public int resultNum, resultNumTwo;
    bool submitBet;
    public GameObject num, numTwo;
    public float mainMoney, betMoney, winMoney, chipMoney;
    public blinkAtwo[] glowImage;
    public GameObject[] glows;
    public moneyClass[] moneyclass;
    public info Info;

    bool timeBool;
    /// <summary>
    /// Seconds until the next draw. It is computed from server times in lastfiveAPI, reduced by the
    /// frame time in Update, and set to 120 at zero until the next server reply overwrites it.
    /// </summary>
    public double milli = 30;
    bool perfectRound;
    public GameObject resultScreen, exitPrompt, indiObj;

    public DateTime datevalue2;
    public DateTime datevalue1;
    public DateTime dateValue5;

    /// <summary>
    /// Minute of the server time at the last sync; wheelFix compares it with the draw minute to
    /// decide whether to jump straight to the result.
    /// </summary>
    public int localRoundCount;
    /// <summary>
    /// Ticket number length plus two, matching the two extra characters that claimPointsApi strips
    /// from a scanned code; for a 6-character ticket this is 8.
    /// </summary>
    public int ticketNumLength;
    int deviceType;
    public string[] splitArray;
    public Button disableGlow;
    bool soundOff;
    public TMP_Dropdown dropLang;
    public AudioSource[] audioSources;
    /// <summary>
    /// Z angles, per result index, that the outer (rotateHelp) and inner (rotateHelpTwo) marbles
    /// are snapped to when they stop.
    /// </summary>
    public float[] rotateHelp;
    public float[] rotateHelpTwo;
    public string[] lastNineTimes;
    public string winType;
    string datetime3, currentdrawidd;
    public Image imResult;
    /// <summary>
    /// Set when the outer or inner marble has settled; in the "newWheel" scene the result is shown
    /// only when both are true.
    /// </summary>
    bool outer, inner;

    string imeii, ticketNumprint;
    
    allval allVal;

    public multipleBets[] mult;
    public GameObject glowWheel;
    public GameObject BetTimeOver;
    int wheels;

    /// <summary>
    /// Records the slot the outer marble is passing so marbleRotation can test it against the
    /// result; only `num` is written here.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        num = collision.gameObject;
    }

    public void loadOtherGame()
    {
        // The clicked button's GameObject name is used as the scene name to load.
        SceneManager.LoadScene(EventSystem.current.currentSelectedGameObject.name);
    }
    public void Reprint()
    {
        reprintObj.SetActive(true);
        Print.reprint();
    }

    public string sceneName;

    /// <summary>
    /// Picks the server base address by scene, defaults the chip to 10, and restores the last
    /// ticket number for this variant from the allVal object. Then it starts the draw sync and the
    /// balance request, both running at once.
    /// </summary>
    void Start()
    {
        sceneName = SceneManager.GetActiveScene().name;
        imeii= SystemInfo.deviceUniqueIdentifier;
        if (sceneName=="newWheel")
        {
            loginID.urlFour = "https://api4.wheel-draws.example/Home/";
            tenCoins();
        }
        else
        {
            loginID.urlFour = "https://api2.wheel-draws.example/Home/";
            tenCoins();
        }    
        
        

        firstFrame = true;
        opti = false;
        
        // allVal holds the last saved ticket per variant; sendInfoAPI writes to it and Start reads
        // from it.
        allVal=GameObject.Find("allVal").GetComponent<allval>();

        loginID.gameName = "Sorat";
        if (sceneName != "newWheel")
        {
            // A stored ticket longer than four characters is shown as the previous transaction and
            // sets the scan length; shorter values leave both untouched.
            if (allVal.lastsorat.Length > 4)
            {
                ticketNumLength = allVal.lastsorat.Length + 2;
                ticketNumprint = allVal.lastsorat;
                prevTransaction.text = ticketNumprint;
            }
        }     
        else
        {
            if (allVal.lasta2b2.Length > 4)
            {
                ticketNumLength = allVal.lasta2b2.Length + 2;
                ticketNumprint = allVal.lasta2b2;
                prevTransaction.text = ticketNumprint;
            }
        }      

        // Since perfectRound is still false here, the first lastfiveAPI reply also calls wheelFix
        // to bring the wheel in line with the server's draw state.
        StartCoroutine(lastfiveAPI());
        StartCoroutine(balanceAPI());

        
    }

    /// <summary>
    /// Derives the seconds left in the current minute and shows the time one minute ahead in short
    /// time format.
    /// </summary>
    void timeFunc()
    {
        DateTime date = DateTime.Now.AddMinutes(1);
        float seconds = 60;

        Debug.Log(date);

        DateTime currenttime = DateTime.Now;
        Debug.Log(currenttime);

        nextDraw.text = date.ToString("t");

        // At 12:00:45 this gives 60 - 45 = 15 seconds.
        var Res = seconds - currenttime.Second;

        Debug.Log(Res);
        timer = Res;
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

    // Update is called once per frame
    void Update()
    {
        // F6 submits and F7 clears the bets, but only while more than 11 seconds remain and the
        // save button is enabled, which it is not while a submission is in flight.
        if(Input.GetKeyDown(KeyCode.F6)&&milli>11&&saveButton.interactable)
        {
            showList();
        }
        if (Input.GetKeyDown(KeyCode.F7) && milli > 11 && saveButton.interactable) 
        {
            clearMoney();
        }
        marbleRotation();

        // When the countdown passes zero the spin starts. perfectRound is set so the lastfiveAPI
        // reply started here skips wheelFix, and milli is set to 120 until that reply sets it from
        // the server times.
        milli -= Time.deltaTime;
        if(milli <0)
        {

            outer=false;
            inner=false;
            if (sceneName=="newWheel")
            {
                wheelCentre.Play("wheelMiddle");
            }  

            rotate = true;
            opti = true;
            wheelRotateSound.Play();
            perfectRound = true;
            endRotate = 3f;

            StartCoroutine(lastfiveAPI());            
            StartCoroutine(balanceAPI());


            milli = 120;
            
        }
        // The betting glow runs between 16 and 10 seconds left, and only outside the "newWheel"
        // scene.
        if(milli<16&&milli>10 && sceneName != "newWheel")
        {
            glow.SetBool("glowTrig", true);
        }
        // Under ten seconds betting closes once per round. A stake that was not sent is refunded
        // through clearMoney while the save button is still enabled, input is blocked, and delete
        // is disabled.
        if (!opti&&milli<10)
        {
            glow.SetBool("glowTrig", false);
            BetTimeOver.SetActive(true);
            if (!submitBet)
            {
                if (betMoney > 0 && saveButton.interactable) { clearMoney(); }
                disableGlowFunc();
            }
            if(saveButton.interactable) { clearMoney(); }
            disableGlowFunc();
            touchDisable.SetActive(true);
            deleteButton.interactable = false;
            opti = true;
        }
        // Outside "newWheel" the timer is shown as minutes and seconds with a leading zero, e.g.
        // 75.4 gives "01:15", and a zero is also added before single-digit seconds. In "newWheel"
        // whole seconds are shown, e.g. 9.6 gives "10".
        TimeSpan t = TimeSpan.FromSeconds(milli);

        if (sceneName != "newWheel")
        {
            if (t.Seconds < 10)
            {
                timerText.text = "0" + t.Minutes.ToString() + ": 0" + t.Seconds.ToString();
            }
            else
            {
                timerText.text = "0" + t.Minutes.ToString() + ":" + t.Seconds.ToString();
            }
        }
        else
        {
            timerText.text = milli.ToString("f0");
        }

        // Counts down the 0.2 seconds that resetFunc sets and then clears endRound.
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
    /// Runs each frame in one of three phases. The fast spin turns the outer marble clockwise and,
    /// in "newWheel", the inner one the other way. The coast keeps both at `speed`. The slow-down
    /// lowers speed until each marble crawls onto its result slot and is snapped to its exact
    /// angle.
    /// </summary>
    void marbleRotation()
    {
        if (rotate)
        {
            
            // -10 * 40 means 400 degrees per second clockwise, scaled by the frame time so it does
            // not depend on frame rate.
            rotateSpeed = 40;   
            marble.Rotate(0, 0, -10 * rotateSpeed * Time.deltaTime);
            if (sceneName == "newWheel")
                marbleTwo.Rotate(0, 0, 10 * rotateSpeed * Time.deltaTime);

            // After endRotate seconds (3 when started from Update), stopRotateFunc hands over to
            // the coast phase.
            endRotate -= Time.deltaTime;
            if (endRotate < 0)
            {
                endRotate = 0;
                stopRotateFunc();
            }
        }
        else if (!corouOver)
        {
            // Coast phase, the one second between stopRotateFunc and extraRotation: stopRotateFunc
            // sets speed to 30, which gives 300 degrees per second.
            marble.Rotate(0, 0, -10 * speed * Time.deltaTime);
            if (sceneName == "newWheel")
                marbleTwo.Rotate(0, 0, 10 * speed * Time.deltaTime);
        }
        else
        {
            // Slow-down at 10 units per second: from 30, speed falls below 8 after about 2.2
            // seconds, and only then are the slot checks made.
            speed -= 10 * Time.deltaTime;
            if (speed < 8)
            {
                if (speed < 0)
                {
                    speed = 0;
                }


                // The index difference is zero when the touched slot is numPos[resultNum], since
                // IndexOf returns the first index holding that same object. The marble is then
                // stopped, shows the multiplier outside "newWheel", and is snapped to
                // rotateHelp[resultNum].
                if (resetOptiOne)
                {
                    if (Array.IndexOf(numPos, num) - Array.IndexOf(numPos, numPos[resultNum]) == 0)
                    {
                        speed = 0;
                        if (sceneName != "newWheel")
                        {
                            if (winType != "1X")
                            {
                                multText.text = winType;
                                multObj.SetActive(true);
                            }

                            wheelRotateSound.Stop();
                        }

                        outer = true;
                        marble.rotation = Quaternion.Euler(0, 0, rotateHelp[resultNum]);
                        resetOptiOne = false;
                        // In "newWheel" the result waits for the inner marble too; the other scene
                        // shows it as soon as the outer one settles.
                        if (sceneName == "newWheel")
                        {
                            if (outer && inner)
                            {
                                wheelCentre.Play("resultShow");
                                winCheck();
                            }
                        }
                        else
                        {
                            resetOptiOne = false;
                            winCheck();
                        }
                            UnityEngine.Debug.Log("why2?");
                    }
                    else
                    {
                        // Speed is pinned at 6 so the marble creeps to the result slot. Together
                        // with the shared turn below, that is 60 + 72 = 132 degrees per second
                        // clockwise.
                        speed = 6;
                        marble.Rotate(0, 0, -10 * speed * Time.deltaTime);
                    }

                }

                // The inner marble is only allowed to settle after the outer one has (resetOptiOne
                // false), using the same slot-index test on numPosTwo.
                if (resetOptiTwo && sceneName == "newWheel")
                {
                    if (Array.IndexOf(numPosTwo, numTwo) - Array.IndexOf(numPosTwo, numPosTwo[resultNum]) == 0 && !resetOptiOne)
                    {
                        inner = true;
                        Debug.Log(Array.IndexOf(numPosTwo, numTwo) - Array.IndexOf(numPosTwo, numPosTwo[resultNum]));

                        speedTwo = 0;
                        marbleTwo.rotation = Quaternion.Euler(0, 0, rotateHelpTwo[resultNum]);
                        UnityEngine.Debug.Log(rotateHelpTwo[resultNum]);
                        resetOptiTwo = false;
                        if (outer && inner)
                        {
                            wheelCentre.Play("resultShow");
                            winCheck();
                        }
                            UnityEngine.Debug.Log("why2?");

                        marbleTwo.rotation = Quaternion.Euler(0, 0, rotateHelpTwo[resultNum]);

                    }
                    else
                    {
                        speedTwo = 6;
                        marbleTwo.Rotate(0, 0, 10 * speedTwo * Time.deltaTime);
                    }
                }

                // Outside "newWheel" resetOptiTwo stays set, so there the sound is stopped inside
                // the outer snap instead of here.
                if (!resetOptiOne && !resetOptiTwo)
                {
                    wheelRotateSound.Stop();
                }
            }

            // Both marbles share `speed`. After the outer snap sets it to 0 it stays clamped at 0,
            // so these turns leave the snapped angles alone.
            if (sceneName == "newWheel")
                marbleTwo.Rotate(0, 0, 12 * speed * Time.deltaTime);
            marble.Rotate(0, 0, -12 * speed * Time.deltaTime);
        }
    }

    public void okButton()
    {
        gifScreen.SetActive(false);
    }

    /// <summary>
    /// Shows the settled result: it clears old glows and then lights the winning index, either as a
    /// blink outside "newWheel" or as a glow object inside it. betMoney is set to zero because the
    /// stake belongs to the finished draw, and opti is cleared so the next round can lock again.
    /// Input and controls are re-enabled.
    /// </summary>
    public void winCheck()
    {
        disableGlowFunc();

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
                // A "1X" win type is shown as "N", as in lastfiveAPI.
                multText.text = "N";
            }
                
        }
            
        resultSound.Play();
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

    /// <summary>
    /// Turns every result highlight off for the current scene variant; winCheck calls it before
    /// lighting the new one.
    /// </summary>
    public void disableGlowFunc()
    {
        if (sceneName != "newWheel")
        {
            for (int j = 0; j < glowImage.Length; j++)
            {
                glowImage[j].startBlink = false;
                // colorthree has zero alpha, so the glow image becomes invisible as well as
                // stopping its blink.
                glowImage[j].image.color = colorthree;
            }

            disableGlow.gameObject.SetActive(false);
        }
        else
        {
            for (int j = 0; j < glows.Length; j++)
            {
                glows[j].gameObject.SetActive(false);
            }
            glowWheel.SetActive(false);
            disableGlow.gameObject.SetActive(false);
        }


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
    /// Puts the spinner straight into the slow-down phase with speed 0 and starts the 0.2-second
    /// endRound countdown.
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
    /// Ends the fast spin: starts the one-second timer for corouOver, sets the coast speed to 30,
    /// and arms both snap flags that marbleRotation checks once speed falls below 8.
    /// </summary>
    void stopRotateFunc()
    {
        UnityEngine.Debug.Log("funcRan");
        StartCoroutine(extraRotation());
        speed = 30;
        afterRotate = 7;
        endRotate = 2;
        resetOptiOne = true;
        resetOptiTwo = true;
        rotate = false;
        
        
    }

    /// <summary>
    /// Builds three comma-separated lists with a trailing comma, one item per entry including zero
    /// stakes. Names A, B and C with stakes 10, 0 and 20 give "A,B,C,", "10,0,20," and "1,1,1,".
    /// Each stake is also copied to prevMoney for repeat. Nothing is sent when betMoney is zero.
    /// </summary>
    public void showList()
    {
        string assignInfo = null, quantity = null, setName = null;
        if ((betMoney > 0))
        {
            for (int i = 0; i < moneyclass.Length; i++)
            {
                moneyclass[i].prevMoney = moneyclass[i].money;
                assignInfo += moneyclass[i].name.ToString() + ",";
                quantity += moneyclass[i].money.ToString() + ",";
                setName += "1,";

                saveButton.interactable = false;
            }
            UnityEngine.Debug.Log("Info :" + assignInfo);

            UnityEngine.Debug.Log("Quantity :" + quantity);

            UnityEngine.Debug.Log("point :" + setName);

            // Input stays blocked and submitBet stays set until the server answers the ticket
            // request chain.
            submitBet = true;
            touchDisable.SetActive(true);
            StartCoroutine(ticketInfAPI(assignInfo, quantity, setName));
        }
    }


    /// <summary>
    /// The one-second delay lets the coast phase run before slowing down starts.
    /// </summary>
    IEnumerator extraRotation()
    {
        yield return new WaitForSeconds(1f);
        corouOver = true;
    }

    /// <summary>
    /// Repeats the stakes last sent by showList, but only if the balance covers their total. With
    /// previous stakes of 10 and 20 and a balance of 25, nothing is applied, though the labels are
    /// still refreshed and repeat is disabled.
    /// </summary>
    public void prevMoney()
    {

        float prevCount = 0;

        for (int i = 0; i < moneyclass.Length; i++)
        {
            prevCount += moneyclass[i].prevMoney;
        }

        if (mainMoney - prevCount >= 0)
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
        
        disableGlowFunc();
    }

    /// <summary>
    /// Empties every entry and refunds the pending stake: with mainMoney 90 and betMoney 10 the
    /// balance becomes 100. It also stops the result highlights for the current variant.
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
            for (int j = 0; j < glowImage.Length; j++)
            {
                glowImage[j].startBlink = false;
            }
        }
        else
        {
            for (int j = 0; j < glows.Length; j++)
            {
                glows[j].SetActive(false);
            }
        }


        mainMoney += betMoney;
        betMoney = 0;

        betDouble = 0;

        mainMoneytext.text = mainMoney.ToString();
        betText.text = betMoney.ToString();
    }
    /// <summary>
    /// Resets entries and totals like clearMoney but does not add betMoney back, so sendInfoAPI can
    /// call it after the server has taken or refused the stake.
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
            for (int j = 0; j < glowImage.Length; j++)
            {
                glowImage[j].startBlink = false;
            }
        }
        else
        {
            for (int j = 0; j < glows.Length; j++)
            {
                glows[j].SetActive(false);
            }
        }


        betMoney = 0;

        betDouble = 0;

        mainMoneytext.text = mainMoney.ToString();
        betText.text = betMoney.ToString();
    }

    /// <summary>
    /// Doubles each entry while its raised limiter stays under 5001, but leaves mainMoney and
    /// betMoney unchanged.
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
    /// limiter is a trial total: the chip is added first and the stake is accepted only if it stays
    /// under 5001 and the balance covers it. Above 1000 it is reset to the real stake, so with 4995
    /// staked and a chip of 10 the trial 5005 is refused and limiter returns to 4995.
    /// </summary>
    public void assignMoney()
    {
        moneyClass number = EventSystem.current.currentSelectedGameObject.GetComponent<moneyClass>();

        number.limiter += chipMoney;
        if (number.limiter < 5001 && mainMoney - chipMoney >= 0)
        {
            number.money += chipMoney;
            number.buttonImage.color = color;
            number.moneyText.text = number.money.ToString();
            mainMoney -= chipMoney;
            betMoney += chipMoney;

            betDouble += chipMoney;


            mainMoneytext.text = mainMoney.ToString();
            number.moneyText.gameObject.SetActive(true);
            betText.text = betDouble.ToString();
            UnityEngine.Debug.Log("asdas");
            if (sceneName == "newWheel")
                number.coinIm.SetActive(true);

        }


        if (number.limiter > 1000)
        {
            number.limiter = number.money;
        }

    }

    /// <summary>
    /// Same rule as assignMoney, but for an entry passed in rather than the clicked button's entry.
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

                moneyC.coinIm.SetActive(true);
        }

        if (moneyC.limiter > 1000)
        {
            moneyC.limiter = moneyC.money;
        }

    }

    /// <summary>
    /// Removes one chip from the entry at index, if the stake covers it. With a stake of 15 and a
    /// chip of 10 it becomes 5, while a stake of 5 stays unchanged. A stake that reaches zero has
    /// its highlight and, in "newWheel", its label and coin cleared.
    /// </summary>
    public void assignMoneyOther(int index)
    {
        moneyClass number = moneyclass[index];
        if (number.money > 0)
        {
            float actMon = chipMoney;
            if (number.money - actMon >= 0)
            {

                number.money -= actMon;
                number.limiter -= actMon;
                number.buttonImage.color = color;
                number.moneyText.text = number.money.ToString();
                mainMoney += actMon;
                betMoney -= actMon;
                betDouble -= actMon;

                mainMoneytext.text = mainMoney.ToString();

                betText.text = betDouble.ToString();
            }

            if (number.money == 0)
            {
                number.buttonImage.color = Color.white;

                if (sceneName == "newWheel")
                {
                    number.moneyText.text = "";

                    number.coinIm.SetActive(false);
                }
            }
        }
        
    }

    /// <summary>
    /// Scans automatically once the typed code reaches the expected length, then caps the field at
    /// that length.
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
    /// The first pass adds up the stakes whose doubled limiter stays under 5001, which is what
    /// doubling them costs, then resets limiter to the stakes. Example with stakes 100 and 3000 and
    /// a balance of 150: the cost is 100, so 100 becomes 200. 3000 is skipped because 6000 is over
    /// the cap, and its limiter goes back to 3000.
    /// </summary>
    public void twoTimes()
    {
        float lastbetx2 = 0;

        if (mainMoney > 0)
        {
            for (int i = 0; i < moneyclass.Length; i++)
            {
                moneyclass[i].limiter *= 2;
                if (moneyclass[i].limiter < 5001)
                {
                    lastbetx2 += moneyclass[i].money;
                }
            }
            for (int i = 0; i < moneyclass.Length; i++)
            {
                moneyclass[i].limiter = moneyclass[i].money;
            }
        }


        if (mainMoney > 0 && mainMoney - lastbetx2 >= 0)
        {
            for (int i = 0; i < moneyclass.Length; i++)
            {
                moneyclass[i].limiter *= 2;
                if (moneyclass[i].limiter < 5001)
                {
                    lastbetx2 = 0;
                    moneyclass[i].multiHelp = moneyclass[i].money;
                    moneyclass[i].money *= 2;
                    lastbetx2 = moneyclass[i].money - moneyclass[i].multiHelp;

                    mainMoney -= lastbetx2;
                    betMoney += lastbetx2;
                    betDouble += lastbetx2;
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
    /// The button's name is read as how many distinct entries (indices 0 to 11) get one chip each,
    /// and it runs only if the balance covers all of them: 3 picks with a chip of 10 need 30. A
    /// picked entry already at the cap is still highlighted but gets no stake.
    /// </summary>
    public void randomSelect()
    {

        int num = Int32.Parse(EventSystem.current.currentSelectedGameObject.name);
        List<int> tempList = new List<int>();

        float actMon = 0;

        for (int i = 0; i < num; i++)
        {
            actMon += chipMoney;
        }

        if (mainMoney - actMon >= 0)
        {

            for (int i = 0; i < num; i++)
            {
                int rand = UnityEngine.Random.Range(0, 12);
                while (tempList.Contains(rand))
                {
                    rand = UnityEngine.Random.Range(0, 12);
                }
                tempList.Add(rand);
                moneyclass[rand].limiter += chipMoney;
                if (moneyclass[rand].limiter < 5001)
                {
                    mainMoney -= chipMoney;
                    betMoney += chipMoney;
                    betDouble += chipMoney;
                    moneyclass[rand].money += chipMoney;
                    
                    moneyclass[rand].moneyText.text = moneyclass[rand].money.ToString();
                }
                if (moneyclass[rand].limiter > 5000)
                {
                    moneyclass[rand].limiter = moneyclass[rand].money;
                }

                if (moneyclass[rand].money > 0)
                {
                    moneyclass[rand].buttonImage.color = color;
                }
                highlights[rand].SetActive(true);
            }

            // Random picks stay highlighted for half a second.
            Invoke("disableHighlights", 0.5f);
            mainMoneytext.text = mainMoney.ToString();

            betText.text = betDouble.ToString();

            tempList.Clear();
        }
    }

    public void reportTab()
    {
        SceneManager.LoadScene("reportAtwoBtwo");
    }

    public void langChangeFunc()
    {
        int i = 0;
        i = dropLang.value;
        Debug.Log(i);
        languageChange(i);
    }

    /// <summary>
    /// Value 0 takes the sprites from `hindi` and any other value from `English`. Both loops run to
    /// hindi.Length, so moneyclass and English need at least that many entries.
    /// </summary>
    public void languageChange(int langChange)
    {
        if (langChange == 0)
        {
            for (int i = 0; i < hindi.Length; i++)
            {
                moneyclass[i].buttonImage.sprite = hindi[i].sprite;
                UnityEngine.Debug.Log("hindi");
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
    /// Each chip selector sets chipMoney and lights one coinmHighlights slot: 10 uses 0, 50 uses 1,
    /// 100 uses 2, 500 uses 3, 1000 uses 4, 5 uses 5 and 2000 uses 6. oneCoins changes only the
    /// value.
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
    /// Refunds any pending stake before passing the balance to buttonLogic and loading scene 0.
    /// </summary>
    public void LogOut()
    {
        clearMoney();
        buttonLogic.mainMoney = mainMoney;
        SceneManager.LoadScene(0);
    }


    /// <summary>
    /// Picks a spin state from how far the countdown is into a round. Below 294 seconds, if the
    /// draw minute and the last synced minute differ by 5 or more (e.g. 30 and 24), both marbles
    /// are snapped to the result, winCheck runs, and the synced minute is stored.
    /// </summary>
    public void wheelFix()
    {
               if (milli>298)
               {
                   touchDisable.SetActive(true);
                   rotate = true;
                   opti = true;
                   wheelRotateSound.Play();

                   endRotate = 2f;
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
            endRotate = 1f;
            glow.SetBool("glowTrig", false);
        }
        else if (milli > 295)
        {
            touchDisable.SetActive(true);
            rotate = true;
            opti = true;
            wheelRotateSound.Play();
            endRotate = 0f;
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
        else if (milli < 294)
        {
            if (Mathf.Abs(dateValue5.Minute - localRoundCount) >= 5)
            {
                marble.transform.rotation = Quaternion.Euler(0, 0, rotateHelp[resultNum]);
                if (sceneName == "newWheel")
                    marbleTwo.transform.rotation = Quaternion.Euler(0, 0, rotateHelpTwo[resultNum]);
                touchDisable.SetActive(false);
                winCheck();
                glow.SetBool("glowTrig", false);
                localRoundCount = datevalue2.Minute;                  
            }
        }
    }

    /// <summary>
    /// Rebuilds the day list for the chosen month and puts back the previous index: month value 1
    /// gives "01" to "29", months in dayContain give 31 days, and the rest give 30.
    /// </summary>
    public void dayAdjust()
    {
        int i = day.value;
        if(month.value == 1)
        {
            day.ClearOptions();
            for(int j = 1; j < 30; j++)
            {
                if (j < 10)
                {
                    day.options.Add(new TMP_Dropdown.OptionData("0" + j.ToString()));
                }
                else
                {
                    day.options.Add(new TMP_Dropdown.OptionData(j.ToString()));
                }
            }
            day.value = i;
        }else if (dayContain.Contains(month.value))
        {
            day.ClearOptions();
            for (int j = 1; j < 32; j++)
            {
                if (j < 10)
                {
                    day.options.Add(new TMP_Dropdown.OptionData("0" + j.ToString()));
                }
                else
                {
                    day.options.Add(new TMP_Dropdown.OptionData(j.ToString()));
                }
            }
            day.value = i;
        }
        else
        {
            day.ClearOptions();
            for (int j = 1; j < 31; j++)
            {
                if (j < 10)
                {
                    day.options.Add(new TMP_Dropdown.OptionData("0" + j.ToString()));
                }
                else
                {
                    day.options.Add(new TMP_Dropdown.OptionData(j.ToString()));
                }
            }
            day.value = i;
        }
    }

    /// <summary>
    /// Removes every result row created by otherResultsFunc.
    /// </summary>
    public void clearResult()
    {
        foreach (Transform child in indiParent.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// First step of a submission: asks the server for a new ticket number. On a network error it
    /// loads the "loginSlow" scene. Otherwise it takes the first result's Ticket_Number, stores it
    /// and its length plus two for scanning, and passes it with the three bet lists to sendInfoAPI.
    /// </summary>
    IEnumerator ticketInfAPI(string info,string info2,string info3)
    {


        ticketNumarray ticketnum = new ticketNumarray();

        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "SaveTicket_Generatenew2/?username=" + loginID.logedId + "&usercode=" + loginID.logedId);

        UnityEngine.Debug.Log(loginID.urlFour + "SaveTicket_Generatenew2/?username=" + loginID.urlFour + "&usercode=" + loginID.logedId);
        yield return www.SendWebRequest();

        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            ticketnum = JsonUtility.FromJson<ticketNumarray>(www.downloadHandler.text);
            ticketNumprint = ticketnum.SaveTicket_Generatenew2_result[0].Ticket_Number;
            ticketNumLength = ticketNumprint.Length + 2;
            UnityEngine.Debug.Log(www.downloadHandler.text);
            UnityEngine.Debug.Log(ticketnum.SaveTicket_Generatenew2_result[0].Ticket_Number);

            StartCoroutine(sendInfoAPI(info,ticketnum.SaveTicket_Generatenew2_result[0].Ticket_Number,info2,info3));
        }
    }

    /// <summary>
    /// Fetches the balance with a 4-second timeout and shows the first result without decimals; a
    /// failure loads the "loginSlow" scene.
    /// </summary>
    IEnumerator balanceAPI()
    {
        balanceclassArray balanceall = new balanceclassArray();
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
                balanceall = JsonUtility.FromJson<balanceclassArray>(www.downloadHandler.text);
                mainMoney = balanceall.api_result[0].BALANCE_POINTS;
                mainMoneytext.text = mainMoney.ToString("f0");
            }
    }



    /// <summary>
    /// Entry 0 of the reply is the current draw, giving the draw id, result index, win type, draw
    /// time and server time. Every entry also fills splitArray and lastNineTimes at the same index,
    /// so those arrays must be at least as long as the reply.
    /// </summary>
    public IEnumerator lastfiveAPI()
    {
        lastfiveObj lastfive = new lastfiveObj();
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
            lastfive = JsonUtility.FromJson<lastfiveObj>(www.downloadHandler.text);
            UnityEngine.Debug.Log(www.downloadHandler.text);

            mainMoneytext.text = mainMoney.ToString("f0");
            loginID.gameName = "Sorat";
            currentdrawidd = lastfive.api_result[0].CURRENTDRAWID;
            resultNum = int.Parse(lastfive.api_result[0].RESULT);
            resultNumTwo = resultNum;
            

            dateValue5 = DateTime.Parse(lastfive.api_result[0].CURRENTDRAWTIME);

            currentdrawid.text = dateValue5.ToString("h:mm");
            for (int i = 0; i < lastfive.api_result.Length; i++)
            {
                splitArray[i] = lastfive.api_result[i].RESULT;

                if (sceneName != "newWheel")
                {
                    lastNineTimes[i] = lastfive.api_result[i].drawtime1 + " " + lastfive.api_result[i].wintype;
                }
                else
                {
                    if (lastfive.api_result[i].wintype != "1X")
                    {
                        // In "newWheel" each history line is the win type, a line break and a
                        // 12-hour time. A "1X" entry at 14:05 becomes "N\n02:05".
                        lastNineTimes[i] = lastfive.api_result[i].wintype + "\n" + DateTime.Parse(lastfive.api_result[i].drawtime1).ToString("hh:mm");
                    }
                    else
                    {
                        lastNineTimes[i] = "N\n" + DateTime.Parse(lastfive.api_result[i].drawtime1).ToString("hh:mm");
                    }

                }
            }

            
            UnityEngine.Debug.Log(lastfive.api_result[0].wintype);
            winType = lastfive.api_result[0].wintype;

            datevalue2 = DateTime.Parse(lastfive.api_result[0].ServerTime);
            DateTime datevalue1 = DateTime.Parse(lastfive.api_result[0].CURRENTDRAWTIME);
            datetime3 = lastfive.api_result[0].CURRENTDRAWTIME;

            Debug.Log(datevalue1);

            // The countdown is the draw time minus the server's own time, so it does not depend on
            // the device clock: a draw at 10:05:00 with server time 10:03:20 gives 100 seconds.
            milli = (datevalue1 - datevalue2).TotalSeconds;
            maintouchDis.SetActive(false);

            // The stored result is shown only on the first reply after the scene loads; later
            // results come through winCheck.
            if (firstFrame)
            {
                Info.results();
                firstFrame = false;

                if (sceneName == "newWheel")
                {
                    imResult.sprite = Info.imageRef[resultNum];
                    if (lastfive.api_result[0].wintype != "1X")
                    {
                        multText.text = lastfive.api_result[0].wintype;
                    }
                    else
                    {
                        multText.text = "N";
                    }
                }


            }

            disableAll.SetActive(false);

            // perfectRound stays false until Update first starts a spin, so replies before that
            // run wheelFix to match the wheel to the draw state.
            if (!perfectRound)
            {
                wheelFix();
            }
            localRoundCount = datevalue2.Minute;

        }
    }
    /// <summary>
    /// Second step of a submission: posts the draw, the ticket and the three lists, with betMoney
    /// sent as both total quantity and total points. If Status is not "False", the ticket is kept,
    /// printed and stored for this variant. If it is "False", the stake goes back to the balance.
    /// Either way cancelLocal then clears the entries, and input is unlocked only if more than 12
    /// seconds remain.
    /// </summary>
    IEnumerator sendInfoAPI(string info, string ticketNumber,string info2,string info3)
    {
        resultsInfo infoResult = new resultsInfo();

        WWWForm submitValues = new WWWForm();
        UnityEngine.Debug.Log(currentdrawid);
        submitValues.AddField("drawtime", datetime3);
        submitValues.AddField("drawid", currentdrawidd);
        submitValues.AddField("retailerid", loginID.logedId);
        submitValues.AddField("ticketnumber", ticketNumber);
        submitValues.AddField("totalqty", betMoney.ToString());
        submitValues.AddField("totalpoints", betMoney.ToString());
        submitValues.AddField("number", info);
        submitValues.AddField("qty", info2);
        submitValues.AddField("point", info3);
        submitValues.AddField("numbers1", info);
        submitValues.AddField("setnames", info3);

        submitValues.AddField("IMEIno", imeii);
        UnityEngine.Debug.Log(info2);
        UnityEngine.Debug.Log(info3);
        UnityWebRequest www = UnityWebRequest.Post(loginID.urlFour + "SaveTicket_advance10/", submitValues);
        yield return www.SendWebRequest();
        UnityEngine.Debug.Log(www.downloadHandler.text);

        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            opti = false;
            string responce = www.downloadHandler.text;
            UnityEngine.Debug.Log(responce);
            infoResult = JsonUtility.FromJson<resultsInfo>(responce);
            if (www.error != null)
            {
                UnityEngine.Debug.Log("Error" + www.error);
                SceneManager.LoadScene(0);
            }
            else
            {
                if (infoResult.api_result[0].Status != "False")
                {
                    prevTransaction.text = ticketNumber;

                    // Print.path, which cancelBetAPI renames later, refers to the file written
                    // here.
                    Print.GenerateFile();
                    
                    if(sceneName == "newWheel")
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
                    saveButton.interactable = true;
                    prevTransaction.text = "Ticket Not Saved";
                    mainMoney += betMoney;
                }
                cancelLocal();
                if (milli > 12)
                {
                    touchDisable.SetActive(false);
                }
            }
        }
       
    }

    /// <summary>
    /// Returns to scene 0 only when the first result's message is exactly "Logout".
    /// </summary>
    IEnumerator logOutAPI()
    {

        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Logoutapp/?playerid=" + loginID.logedId);
        yield return www.SendWebRequest();

        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);

        }
        else
        {
            logoutObj logout = JsonUtility.FromJson<logoutObj>(www.downloadHandler.text);
            UnityEngine.Debug.Log("ran");
            if (logout.Logoutapp_Result[0].Message == "Logout")
            {
                SceneManager.LoadScene(0);
            }
        }
    }

    /// <summary>
    /// Deletes the last ticket on the server. On success it renames the printed file by dropping
    /// its last four characters and adding "  deleted.pdf", so "t1.pdf" becomes "t1  deleted.pdf".
    /// It then takes the balance from the reply and clears the local stakes.
    /// </summary>
    IEnumerator cancelBetAPI()
    {
        cancelbetarray cancelbet = new cancelbetarray();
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
            cancelbet = JsonUtility.FromJson<cancelbetarray>(www.downloadHandler.text);
            string justpath = Print.path.Substring(0, Print.path.Length - 4);

            System.IO.File.Move(Print.path, justpath + "  deleted.pdf");
            mainMoney = cancelbet.api_result[0].Balance;
            mainMoneytext.text = mainMoney.ToString("f0");

            touchDisable.SetActive(false);

            deleteButton.interactable = false;
            
            submitBet = false;
            clearMoney();
        }


    }

    /// <summary>
    /// Drops the first two characters of the scanned code before sending it, e.g. "AB123456"
    /// becomes "123456", and the field is cleared whether or not the request succeeds.
    /// </summary>
    IEnumerator claimPointsApi()
    {
        claimpointsArray claim = new claimpointsArray();

        UnityEngine.Debug.Log(loginID.urlFour + "Get_ClaimDetails/?username=" + loginID.logedId + "&TICKETNUMBER=" + Info.scanNum.text.Substring(2));

        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Get_ClaimDetails/?username=" + loginID.logedId + "&TICKETNUMBER=" + Info.scanNum.text.Substring(2));

        yield return www.SendWebRequest();
        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
        }
        else
        {
            claim = JsonUtility.FromJson<claimpointsArray>(www.downloadHandler.text);

            UnityEngine.Debug.Log(www.downloadHandler.text);
            mainMoney = claim.Get_ClaimDetails_Result[0].BALANCE_POINTS;
            mainMoneytext.text = mainMoney.ToString();
        }
        Info.scanNum.text = "";

    }

    /// <summary>
    /// Loads scene 0 when the entry whose name equals gameN reports a false status.
    /// </summary>
    IEnumerator boolApiFunc()
    {
        statusBool status = new statusBool();
        UnityWebRequest www = UnityWebRequest.Get("https://status-service.example/getStatus");

        www.timeout = 4;
        yield return www.SendWebRequest();

        UnityEngine.Debug.Log(www.downloadHandler.text);

        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
        }
        else
        {
            status = JsonUtility.FromJson<statusBool>(www.downloadHandler.text);
            string gameN = "RoyalMobilePC";
            for (int i = 0; i < status.games.Length; i++)
            {
                if (status.games[i].gameName == gameN && status.games[i].gameStatus == false)
                {
                    SceneManager.LoadScene(0);
                }
            }
        }
    }

    public void dateChange()
    {
        StartCoroutine(otherResultsFunc());
    }

    /// <summary>
    /// Presets the result search to today: month and day dropdown values are zero-based, so the 7th
    /// day of a month becomes value 6. It fills 31 or 30 days depending on dayContain before
    /// querying.
    /// </summary>
    public void openResults()
    {
        month.value = DateTime.Now.Month - 1;

        if (dayContain.Contains(month.value))
        {
            day.ClearOptions();
            for (int j = 1; j < 32; j++)
            {
                if (j < 10)
                {
                    day.options.Add(new TMP_Dropdown.OptionData("0" + j.ToString()));
                }
                else
                {
                    day.options.Add(new TMP_Dropdown.OptionData(j.ToString()));
                }
            }
        }
        else
        {
            day.options.Clear();
            for (int j = 1; j < 31; j++)
            {
                if (j < 10)
                {
                    day.options.Add(new TMP_Dropdown.OptionData("0" + j.ToString()));
                }
                else
                {
                    day.options.Add(new TMP_Dropdown.OptionData(j.ToString()));
                }
            }
        }

        day.value = DateTime.Now.Day - 1;

        if(day.value == 0)
        {
            label.text = "1";
        }

        StartCoroutine(otherResultsFunc());
    }

    /// <summary>
    /// Builds the date as "20" plus the option texts, so "24", "03" and "07" give "2024-03-07".
    /// Each row's icon index comes from characters 4 and 5 of its result, e.g. "xxxx07" gives 7. A
    /// network error sets the slow-connection message and loads scene 0.
    /// </summary>
    IEnumerator otherResultsFunc()
    {
        resultsApi dateResults = new resultsApi();

        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_GET_sp_searchresult_datewise?DRAWDATE1=20" + year.options[year.value].text + "-" + month.options[month.value].text + "-" + day.options[day.value].text);
        UnityEngine.Debug.Log(loginID.urlFour + "Fun_GET_sp_searchresult_datewise?DRAWDATE1=20" + year.options[year.value].text + "-" + month.options[month.value].text + "-" + day.options[day.value].text);
        yield return www.SendWebRequest();

        if (www.error != null)
        {
            loginID.networkError = "Slow Connection Detected";
            UnityEngine.Debug.Log("Error" + www.error);
            SceneManager.LoadScene(0);
        }
        else
        {
            dateResults = JsonUtility.FromJson<resultsApi>(www.downloadHandler.text);
            UnityEngine.Debug.Log(www.downloadHandler.text);

            dateClear.text = "20" + year.options[year.value].text + " - " + month.options[month.value].text + " - " + day.options[day.value].text;

            List<string> prevResults = new List<string>();

            foreach (Transform child in indiParent.transform)
            {
                Destroy(child.gameObject);
            }

            for (int i = 0; i < dateResults.api_result.Length; i++)
            {
                GameObject instobj = Instantiate(indiObj, indiParent);
                indiResultAtwo insta = instobj.GetComponent<indiResultAtwo>();
                insta.nums.text = dateResults.api_result[i].drawtime + " " + dateResults.api_result[i].wintype;
                insta.image.sprite = Info.imageRef[int.Parse(dateResults.api_result[i].result.Substring(4, 2))];
            }
        }
    }

    /// <summary>
    /// These classes are filled by JsonUtility, which matches public field names to JSON keys, so
    /// renaming a field stops it from being read.
    /// </summary>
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

    /// <summary>
    /// RESULT is parsed as the result index, and CURRENTDRAWTIME, ServerTime and drawtime1 are
    /// parsed as dates by lastfiveAPI.
    /// </summary>
    [System.Serializable]
    public class lastfive
    {
        public string ID, last12records, RESULT, drawtime, drawtime1, wintype, ServerTime;
        public int CURRENTTICKETCOUNT;
        public float WINAMOUNT;
        public string DrawID, CURRENTDRAWID, CURRENTDRAWTIME;
    }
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

    /// <summary>
    /// `result` must hold at least six characters, since otherResultsFunc reads the image index
    /// from positions 4 and 5.
    /// </summary>
    [System.Serializable]
    public class resultApi
    {
        public string result, drawtimeFULL, drawtime, STATUS, NARRATION, number;
        public int winningpoints;
        public string wintype;
    }
    [System.Serializable]
    public class resultsApi
    {
        public resultApi[] api_result;
    }
}
