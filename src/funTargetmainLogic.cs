using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Runtime.CompilerServices;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Networking;

/// <summary>
/// Runs one wheel round per server minute: 50 seconds of betting, a lock at 10 seconds, then the
/// spin, the result, and the take of any win.
/// </summary>
public class funTargetmainLogic : MonoBehaviour
{
    public int chipMoney;
    public float betMoneyTarget;
    public float coinCancelTarget;
    public float refundTarget;
    public Animator animthree,knobAnim;
    public Button takeButton, previousbetButton,endBetbutton;
    public bool rotate,opti;
    public bool winCheckbool, animPlay,oneTime, submitBet, oneRoundDone;
    public TextMeshProUGUI result, endroundtxt, instructions, timeText, betMoney, moneyText,lastRecords;
    public bool resetOpti, wheelAnim;
    public spriteChange[] anims;
    //diables all buttons if the loading screen appears 
    public Image redbuttons;
    public Image greenbuttons;
    //disables the other animations
    bool perfectRound;
    public allValuesStored allVal;
    //rotate time
    public float rotateSpeed = 15f;
    public float endRotate = 3f;
    float endRoundFlt = 1;
    //this is the target for wheel.transform
    //wheel refers to the image of wheel
    //ball refers to the image of the white Ball
    //the arrow is the gameobject which contains everything
    public float[] perfectRotate;
    public float[] sphereRotateperfect;
    public GameObject wheel, chipOneHighlight, touchDisable, glowdisable, sphere,previousBetObj,takeGlow,num;
    public int resultText;
    public GameObject takeMoneyAdjust;
    //this is the sprites that are displayed
    public GameObject disableAll,ins;
    //this is the array that has all the targets
    public buttonHold_target[] allTarget;
    //this is the amount of money the user has left in the end 
    public float cutFrommain;
    public float previousBetMoney;
    public float betLimit = 30f;
    //numpos represent the variouse positions
    public GameObject[] numPos;
    //resultNum decides the result
    public int resultNum;
    public float speed;
    public float afterRotate;
    Quaternion savePos;
    public float trail;
    public float extraRotate;
    public float remMoney;
    public bool corouOver, endRound, nextRound, moveMade;
    int stopTime;
    public Animator takeMoneyAnim;

    //last reulsts numbers come here
    public int[] lastfivebuttons;
    //This is to play all the sounds
    public AudioSource wheelSound, tickSound;
    private bool firstFrame;
    public DateTime datevalue2;
    public int lastButtonPress;
    public Image knobRed;
    public Image[] buttonHighlights;
    public int localRoundCount;
    // Start is called before the first frame update
    void Start()
    {

        //finding the gameobject with all the variables
        allVal = GameObject.Find("allVal").GetComponent<allValuesStored>();
        //setting the oneTime to false which is a check to just run code only one time
        //it basically enables that everything in the endround function can be applied
        oneTime = false;
        //setting the money text to empty
        moneyText.text = "";
        //getting the lastMinute the player was online
        localRoundCount = allVal.lastMinuteCountfunTarget;
        //setting the previousbet money value to last it shown
        betMoney.text = allVal.targetBetMon.ToString();
        //bool to let the app know that the first frame is running
        //bool for game to identify when game started first
        //start the function which gets the lastfive records from the API
        startGame = true;

        firstFrame = true;
        nextRound = true;
        //forces the bet amount to 1 when the game is started
        oneCoins();
        StartCoroutine(lastfiveAPI());

    }
    bool dontSubmit;
    /// <summary>
    /// Rebuilds the board from allVal when the app comes back within the same round.
    /// allVal.allTargetStored must have at least as many entries as allTarget.
    /// </summary>
    public void firstFramegame()
    {
        for (int i = 0; i < allTarget.Length; i++)
        {
            //setting the values of the game to the initial region 
            allTarget[i].previousMoney = allVal.allTargetStored[i];
            allTarget[i].Money = allVal.allTargetStored[i];
            allTarget[i].thisVal = allVal.allTargetStored[i];
            allTarget[i].middleMoney = allVal.allTargetStored[i];
          
            betMoneyTarget = allVal.targetBetMon;
            allTarget[i].moneyText.text = allTarget[i].Money.ToString();
            //this is to show the lastBets made
            if (allTarget[i].Money > 0)
            {
                allTarget[i].image.sprite = greenbuttons.sprite;
            }

        }
        //wont allow the player to submit the bet if it shown only because betmoney target contains something.
        if (betMoneyTarget > 0)
        {
            submitBet = true;
            touchDisable.SetActive(true);
        }
     
    }

    /// <summary>
    /// The most recent segment touched by the ball's collider is what the stop check in
    /// wheelRotation compares against.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //assigning the num variable the current collided object
        num = collision.gameObject;
    }

    public bool takeDone = true;
    //this function is used to identify when the player mistakely closes the app while betting
    //this will refund ,the sum of the player's target bets to him . this is applied bay closing the app during game play
    public void OnApplicationPause(bool pause)
    {
            // On resume the server state is fetched again. On pause, with no win pending and no
            // bet submitted, the local stakes are refunded and input is blocked until that fetch
            // clears disableAll.
            if (pause == false)
            {
            StartCoroutine(lastfiveAPI());
            }
            else
            {
                Debug.Log(submitBet);
                if (remMoney == 0 && submitBet == false)
                {
                   cancelBet();
                   disableAll.SetActive(true);
                }

            }
    }


    //called when bets are being cancel off of just coming out of the app , so that red lights and other visuals are removed
    public void disableGlow()
    {
        for (int i = 0; i < allTarget.Length; i++)
        {
            anims[i].startBlink = false;
            allTarget[i].image.sprite = redbuttons.sprite;
        }
        knobAnim.enabled = false;
        glowdisable.SetActive(false);
        knobRed.enabled = false;
        previousBetObj.SetActive(false);
        endBetbutton.interactable = true;
        //if bets are disabled , instings to the user will changed
        instructions.text = "You can either make Bet or Press Bet Ok button";

    }
    //this is called when take button is made , that will disable the repeated clicking on the take button
    public void takeMoney()
    {
        // The button is disabled before the request, so repeated taps send only one take.
        takeButton.interactable = false;
        StartCoroutine(takebuttonAPI());
    }

    // Update is called once per frame
    void Update()
    {
       //calling the wheel animate every frame 
    wheelRotation();
        //this is to slow down the bet round 
        if (nextRound == true)
        {
           betLimit -= Time.deltaTime;

        }

        //if the betLimit is lesser than 15  and more than 10
        //it appears like time is running out
        if(betLimit < 15 && betLimit > 10)
        {
            animthree.SetBool("timeHighlight",true);

        }
        else
        {
            //disable after animation has been played
            animthree.SetBool("timeHighlight", false);

        }
        Debug.Log(oneTime);
        //this is to try and make the wheel spin one frame before the result comes
        if (betLimit < 10)
        {
 
            //this touchDisable disables playes from making the bet just a 10 seconds before the game ends
            touchDisable.SetActive(true);
            //checking if the bet time is still
            if (oneTime == false)
            {
                //this is called when player is not doing any bet actions
                if (betMoneyTarget == 0)
                {
                    disableGlow();

                }

                exitButton.interactable = false;
                //to call the next round
                
                nextRound = true;
                //disabling the mouse pointer knob animation
                knobAnim.enabled = false;
                knobRed.enabled = false;
                //making the app run faster
                Application.targetFrameRate = 50;
                Debug.Log("oneTime");
                //changing the instructions to bet time over
                instructions.text = "Bet Time Over";
                //this removes the coin hightlights
                oneFunc();
                //disabling takeButton
                takeButton.interactable = false;
                //disabling prevoisbutton
                previousbetButton.interactable = false;
                //noting that betting round is over
                //making the oneRoundDone true which important to start the wheel rotaiton as the bet is over tice
                oneRoundDone = true;
                //when bet isnt send by the player , it will block the application
                //it auto sends the bet for the player so that the game will be played for the user
                if (submitBet == false)
                {
                    Debug.Log("ran?????");
                    mainBetsend();

                }

            }

        }
        //basically when the time is up , the wheel doeenst spin it just gives the result as it is , but this makes the wheel spin for 3 seconds 
        if (betLimit<0)
        {
            //to keep the perfectRound to always be true 
            //the perfect round just say to the program that all alookups must be made
            //automatically corresponsding to the result 
            //for example the result will always be corresponding to the number that truly landed on red border 
            perfectRound = true;
            rotate = true;
            opti = true;
            endRotate = 3;
            //this will change the time of betlimit for the next round 
        betLimit = 60;
            //this call a api to get the last results of the game made
            StartCoroutine(lastfiveAPI());

        wheelSound.Play();
        }
        //displaying time
        timeText.text = "0:" + betLimit.ToString("F0");
        //displayingthe money
        betMoney.text = betMoneyTarget.ToString("f0");
        moneyText.text = buttonLogic.mainMoney.ToString("f0");
    }
  //this function is called when the time is low and the user didnt make any bets 
    public void mainBetsend()
    {
        
       // takeDone is to give an indicator to the player that he has taken all the money
        //so that if he really has to refund the bets 
        //we can make the profile the bets
        Debug.Log(takeDone);
        // takeDone stays true once a win has been taken. Only then, and only with a stake above
        // zero, is the bet sent.
        if (takeDone)
        {
            Debug.Log("ran?????");
            if (betMoneyTarget > 0)
            {
                showList();

            }

        }
        // The board is locked and submitBet is set even when nothing is sent, so this runs once
        // per round.
        buttonLogic.chipMoney = 0;
        endBetbutton.interactable = false;
        //disables the player from making changes
        touchDisable.SetActive(true);
        //to indicate that player has made the bet
        submitBet = true;
    }
    public Button exitButton;
    public void exit()
    {
        SceneManager.LoadScene(1);
    }
    //this is used to send the bets into the api 
    public void showList()
    {

        string sendPoints = null;
        //this will only apply if the player has made bets
        if (betMoneyTarget > 0)
        {
            cutFrommain = 0;
            for (int i = 0; i < allTarget.Length; i++)
            {
                //storing the values of the player each and every target made 
                PlayerPrefs.SetFloat("allTarget" + i.ToString(), allTarget[i].Money);
                //assigning the value to previous money
                allTarget[i].previousMoney = allTarget[i].Money;
                //this will be useful when we certiainly can have no access to th player and in the middle of anything
 allVal.allTargetStored[i] = allTarget[i].Money;
                //created a text to send to API
                sendPoints = sendPoints + "&points" + allTarget[i].name + "=" + allTarget[i].Money.ToString();

            }
            //to check if the text has all the necessary inputs 
            Debug.Log(sendPoints);
            disableAll.SetActive(true);
            allVal.targetBetMon= betMoneyTarget;
            //same as above
            PlayerPrefs.SetFloat("TargetbetMoney",betMoneyTarget);

            submitBet = true;
            //incase the player minimises , this is to carry the minutes that the game actually has started
            //based on this , the user can automatically get the results if he pluses the game in the later mintues
            allVal.lastMinuteCountfunTarget= datevalue2.Minute;
            PlayerPrefs.SetString("playerID", loginID.logedId);

            StartCoroutine(sendInfoAPI(sendPoints));
            

        }

    }
    //disables the highlight in the coins panel each time the player is playing the game
    public void oneFunc()
    {
        for (int i = 0; i < buttonHighlights.Length; i++)
        {
            
            buttonHighlights[i].gameObject.SetActive(false);
        }
        Debug.Log("oneFunc");
        oneTime = true;
    }
    //this restore the previous bets made to the client
    public void previousBet()
    {
        disableGlow();
        float getPreviousMoneyPlayerCanAfford = 0;
        //this is to check if the previous bet can be afforded
        //if any filed target is close to the previousbet
        //the player cannot simply put it back as it can cause loss on each and every target box 
        for (int i = 0; i < allTarget.Length; i++)
        {
            getPreviousMoneyPlayerCanAfford += (allTarget[i].previousMoney);
        }
        //then it applys the previous bet
        if ((buttonLogic.mainMoney - getPreviousMoneyPlayerCanAfford) >= 0)
        {
            for (int i = 0; i < allTarget.Length; i++)
            {
                allTarget[i].Money = allTarget[i].previousMoney;
                allTarget[i].thisVal = allTarget[i].Money;
                buttonLogic.mainMoney -= (allTarget[i].previousMoney);
                allTarget[i].middleMoney = allTarget[i].previousMoney;
                // This adds to any stake already on the board rather than replacing it.
                betMoneyTarget += (allTarget[i].previousMoney);
                allTarget[i].moneyText.text = allTarget[i].Money.ToString();
                if (allTarget[i].Money > 0)
                {
                    allTarget[i].image.sprite = greenbuttons.sprite;
                }
            }
        }
       //diasbles the button that stops the player from getting into infinite loop
        moneyText.text = buttonLogic.mainMoney.ToString();
        betMoney.text = betMoneyTarget.ToString();
        previousBetObj.SetActive(false);
        instructions.text = "You can either make Bet or Press Bet Ok button";
    }

    //this method is responsible  for the animation of the wheel that rotates
    void wheelRotation()
    {
        //if rotate is true , then the wheel.transform will rotate 
        if (rotate == true)
        {
            rotateSpeed = 50;
            // At rotateSpeed 50 the wheel turns 500 degrees and the sphere 250 degrees per second.
            // endRotate drops by 2 per second, so endRotate 3 gives about 1.5 seconds of fast spin
            // before stopRotateFunc.
            wheel.transform.Rotate(new Vector3(0f, 0f, -10f * rotateSpeed) * Time.deltaTime);
            sphere.transform.Rotate(new Vector3(0f, 0f, -5f * rotateSpeed) * Time.deltaTime);
            endRotate -= 2f * Time.deltaTime;

        if (endRotate < 0)
            {
                endRotate = 0;
                stopRotateFunc();
            }
        }
        else
        {

            if (corouOver == false)
            {
                wheel.transform.Rotate(new Vector3(0f, 0f, -20f * speed) * Time.deltaTime);
                sphere.transform.Rotate(new Vector3(0f, 0f, -10f * speed) * Time.deltaTime);
            }
            else
            {
                // corouOver turns true one second after stopRotateFunc, so this branch takes over
                // from a wheel already turning at speed 30. Speed then drops by 8 per second: from
                // 30 it falls below 7 after about 2.9 seconds, and from then on it waits for the
                // result segment.
                extraRotate -= Time.deltaTime;
                speed -= 8 * Time.deltaTime;
                if (speed < 7)
                {
                    if (speed < 0)
                    {
                        speed = 0;

                    }
                    if (resetOpti == true)
                    {
                        // num holds whichever segment the wheel last touched. IndexOf gives -1
                        // when num is not in numPos, so the difference is zero only when num is
                        // the very segment at numPos[resultNum], and only then does the wheel
                        // stop.
                        if ((Array.IndexOf(numPos, num)) - Array.IndexOf(numPos, numPos[resultNum]) == 0 )
                    {
                        speed = 0;
                        wheelSound.Stop();
                        for (int i = 0; i < anims.Length; i++)
                        {
                            anims[i].startBlink = true;

                        }
                        //this changes the sprite to the white colour when the sprite nu mbmer is achived
                        anims[resultNum].spritechange();
                        //assigningthe number to be the perfect set up 
                        wheel.transform.localRotation = Quaternion.Euler(0f, wheel.transform.localRotation.y, sphereRotateperfect[resultNum]);
                        //running the winCheck
                        winCheck();
                            //this is sphere value
                        sphere.transform.localRotation = Quaternion.Euler(58.416f, -0.442f, perfectRotate[2]);
                        // Clearing resetOpti makes the stop, the blink and winCheck happen once
                        // per spin. Without it they would repeat every frame once speed is 0.
                        resetOpti = false;
                        knobAnim.enabled = true;
                        knobAnim.Play("knobAnim");
                    }
                    else
                    {
                        // Until the result segment is touched, speed is held at 6, so the wheel
                        // keeps creeping instead of stopping on the wrong number. The shared
                        // rotation lines below still apply on top of this.
                        speed = 6;
                        wheel.transform.Rotate(new Vector3(0f, 0f, -10f * speed) * Time.deltaTime);
                        sphere.transform.Rotate(new Vector3(0f, 0f, -10f * speed) * Time.deltaTime);
                    }
                    }
                   
                }
                sphere.transform.Rotate(new Vector3(0f, 0f, -8f * speed) * Time.deltaTime);
                wheel.transform.Rotate(new Vector3(0f, 0f, -10f * speed) * Time.deltaTime);

            }
        }
    }
    //function for the methos to stop
    void stopRotateFunc()
    {
        StartCoroutine(extraRotation());
        // The order matters here: speed and resetOpti must be set before rotate goes false, so the
        // next frame starts the slowdown path with a known speed.
        speed = 30;
        afterRotate = 7;
        resetOpti = true;
        rotate = false;
    }

    //cancelling the last left bet made
    public void cancelSpecificBet()
    {
        //enabling this bool only when a move is made if not there is no point to cancel the bets
        //as the game wont allow the player to
        if (moveMade == true)
        {
            Debug.Log(lastButtonPress);
            //this will add the last bet made 
            buttonLogic.mainMoney += allTarget[lastButtonPress].Money;
            betMoneyTarget -= allTarget[lastButtonPress].Money;
            //remove the texts from the target box
            allTarget[lastButtonPress].moneyText.text = "0";
            //removing the entire bet
            allTarget[lastButtonPress].Money = 0;
            allTarget[lastButtonPress].thisVal = 0;
            allTarget[lastButtonPress].previousMoney = 0;
            allTarget[lastButtonPress].middleMoney = 0;
            allTarget[lastButtonPress].image.sprite = redbuttons.sprite;
        }
        moveMade = false;
    }

    //this cancels the entire bets made by the user
    public void cancelBet()
    {
        //removing the texts 
        for (int i = 0; i < allTarget.Length; i++)
        {
            allTarget[i].moneyText.text = "0";
            //remvoing the bets made 
            allTarget[i].Money = 0;
            allTarget[i].thisVal = 0;
            allTarget[i].previousMoney = 0;
            allTarget[i].middleMoney = 0;
            //removing th values in the local storage
            PlayerPrefs.DeleteKey("allTarget" + i.ToString());

        }
        //setting the targeted box back the red colur as the bets are cancelled
        for (int i = 0; i < allTarget.Length; i++)
        {
            allTarget[i].image.sprite = redbuttons.sprite;
        }
        //this key is used to identifty or recognize any bet is made or not
        // used to find out the win or lose of the game
        PlayerPrefs.DeleteKey("TargetbetMoney");
        buttonLogic.mainMoney= buttonLogic.mainMoney + betMoneyTarget;
        betMoneyTarget = 0;

    }

    //this is just jsut the same as the cancel bet , the only difference is in the localstorage calling
    // bets made by the player instantly 
    public void cancelBetOpti()
    {
        for (int i = 0; i < allTarget.Length; i++)
        {
            allTarget[i].moneyText.text = "0";
            allTarget[i].Money = 0;
            allTarget[i].thisVal = 0;

            allTarget[i].middleMoney = 0;
            PlayerPrefs.DeleteKey("allTarget" + i.ToString());

        }
        for (int i = 0; i < allTarget.Length; i++)
        {
            allTarget[i].image.sprite = redbuttons.sprite;
        }
        PlayerPrefs.DeleteKey("TargetbetMoney");
        buttonLogic.mainMoney = buttonLogic.mainMoney + betMoneyTarget;
        betMoneyTarget = 0;
    }

    /// <summary>
    /// Clears stakes and stored keys but gives nothing back and keeps previousMoney. It is used
    /// after a loss.
    /// </summary>
    public void cancelbetClear()
    {
        for (int i = 0; i < allTarget.Length; i++)
        {
            allTarget[i].moneyText.text = "0";
            allTarget[i].Money = 0;
            allTarget[i].thisVal = 0;
            allTarget[i].middleMoney = 0;
            PlayerPrefs.DeleteKey("allTarget" + i.ToString());

        }
        for (int i = 0; i < allTarget.Length; i++)
        {
            allTarget[i].image.sprite = redbuttons.sprite;
        }
        PlayerPrefs.DeleteKey("TargetbetMoney");
        betMoneyTarget = 0;

    }


    IEnumerator extraRotation()
    {
        yield return new WaitForSeconds(1f);
        corouOver = true;
    }

    //function to check weather the user has made or won the slot 
    bool startGame;
    public void winCheck()
    {
        Debug.Log("firstFrame");
        //enabling the transparent button which is called during the bet time
        glowdisable.SetActive(true);
        disableAll.SetActive(false);
        //to set the targeted frame to make the app run better
        Application.targetFrameRate = 24;
        // A new bet may be submitted after the result, so the pause refund and the automatic send
        // apply again.
        submitBet = false;
        //basically all the buttons need to be disabled 
        previousbetButton.interactable = false;
        //the object with the previousbet
        previousBetObj.gameObject.SetActive(true);
        result.text = remMoney.ToString();
        if (remMoney > 0)
        {
            stopTime++;
            //worst logic to play the animation untill the player takes it all 
            instructions.text = "Congratulations!!! You Win ";
            result.text = remMoney.ToString();
            takeMoneyAnim.Play("takeMoneyHighlight");
            takeMoneyAdjust.SetActive(true);
            Debug.Log(stopTime);

            //stops the tick sound as the the game has a win 
            tickSound.Stop();

            Debug.Log("win");
            //enabling the player to make the takemoney
            takeButton.interactable = true;
            nextRound = false;

        }
        else
        {
            //if the win doest occur , the player will gets a instruction that the user has lost the game
            Debug.Log("lose");
            touchDisable.SetActive(false);
            previousbetButton.interactable = true;
            if (betMoneyTarget == 0)
            {
                previousBetObj.SetActive(false);
            }
            //this is to clear the auto highlights that are made as the player loses 
            cancelbetClear();
            //the instructional text displayed when the player looses 
        instructions.text = "Game Over. Press PreBetOK Button or Make Bet.";
        }
        exitButton.interactable = true;
        
        if (remMoney > 0)
        {
            takeMoneyAnim.Play("takeMoneyHighlight");
        }

        // oneTime is reset so the lock at 10 seconds fires again next round.
        oneTime = false;
        exitButton.interactable = true;
        perfectRound = false;
        //forces the bet value back to 1
        oneCoins();
    }

    //brings the wheel into the right state when the player joins or returns in the middle of a round
    public void wheelFix()
    {
        Debug.Log("wheelFix");
        if (startGame)
        {
            Debug.Log("wheelFix");
            //the round has just started , so the wheel spins fully
            if (betLimit > 58)
            {
                touchDisable.SetActive(true);
                nextRound = true;
                Debug.Log("1");
                exitButton.interactable = false;
                rotate = true;
                opti = true;
                wheelSound.Play();
                endRotate = 1;
            }
            else if (betLimit > 56)
            {
                touchDisable.SetActive(true);
                nextRound = true;
                exitButton.interactable = false;
                rotate = true;
                opti = true;
                wheelSound.Play();
                endRotate = 0;
            }
            //the wheel is already slowing down
            else if (betLimit > 55)
            {
                touchDisable.SetActive(true);
                nextRound = true;
                Debug.Log("1");
                exitButton.interactable = false;
                rotate = false;
                opti = true;
                wheelSound.Play();
                endRotate = 0;
                corouOver = true;
                resetOpti = true;
                speed = 30;
            }
            else if (betLimit > 54)
            {
                touchDisable.SetActive(true);
                nextRound = true;
                Debug.Log("1");
                exitButton.interactable = false;
                rotate = false;
                opti = true;
                wheelSound.Play();
                endRotate = 0;
                corouOver = true;
                resetOpti = true;
                speed = 20;
            }
            //the wheel has stopped in a round the player has not seen yet , so the result is shown directly
            else if (betLimit < 54 && datevalue2.Minute != localRoundCount)
            {
                Debug.Log(datevalue2.Minute);
                Debug.Log("areYouHere");
                winCheck();
                Debug.Log(localRoundCount);
                localRoundCount = datevalue2.Minute;
            }
        }
    }

    //the coin buttons set the chip value and highlight the chosen coin
    public void hundredCoins()
    {
        chipMoney = 100;
        for (int i = 0; i < buttonHighlights.Length; i++)
        {
            buttonHighlights[i].gameObject.SetActive(false);
        }
        buttonHighlights[4].gameObject.SetActive(true);
    }

    public void thousandCoins()
    {
        chipMoney = 1000;
        for (int i = 0; i < buttonHighlights.Length; i++)
        {
            buttonHighlights[i].gameObject.SetActive(false);
        }
        buttonHighlights[6].gameObject.SetActive(true);
    }

    public void fiveHundredCoins()
    {
        chipMoney = 500;
        for (int i = 0; i < buttonHighlights.Length; i++)
        {
            buttonHighlights[i].gameObject.SetActive(false);
        }
        buttonHighlights[5].gameObject.SetActive(true);
    }

    public void tenCoins()
    {
        chipMoney = 10;
        for (int i = 0; i < buttonHighlights.Length; i++)
        {
            buttonHighlights[i].gameObject.SetActive(false);
        }
        buttonHighlights[2].gameObject.SetActive(true);
    }

    /// <summary>
    /// Chip values map to highlight slots 1→0, 5→1, 10→2, 50→3, 100→4, 500→5, 1000→6, 5000→7, so
    /// buttonHighlights needs at least eight entries.
    /// </summary>
    public void oneCoins()
    {
        chipMoney = 1;
        for (int i = 0; i < buttonHighlights.Length; i++)
        {
            buttonHighlights[i].gameObject.SetActive(false);
        }
        buttonHighlights[0].gameObject.SetActive(true);
    }

    public void fiveThousandCoins()
    {
        chipMoney = 5000;
        for (int i = 0; i < buttonHighlights.Length; i++)
        {
            buttonHighlights[i].gameObject.SetActive(false);
        }
        buttonHighlights[7].gameObject.SetActive(true);
    }

    public void fiveCoins()
    {
        chipMoney = 5;
        for (int i = 0; i < buttonHighlights.Length; i++)
        {
            buttonHighlights[i].gameObject.SetActive(false);
        }
        buttonHighlights[1].gameObject.SetActive(true);
    }

    public void fifityCoins()
    {
        chipMoney = 50;
        for (int i = 0; i < buttonHighlights.Length; i++)
        {
            buttonHighlights[i].gameObject.SetActive(false);
        }
        buttonHighlights[3].gameObject.SetActive(true);
    }

    //restores the bets stored in the local storage , only for the same player who made them
    public void saveBetLocally()
    {
        // Stored bets are restored only for the player who saved them. PlayerPrefs.GetFloat
        // returns 0 for missing keys, so targets with nothing stored show 0.
        if (PlayerPrefs.GetString("playerID") == loginID.logedId)
        {
            for (int i = 0; i < allTarget.Length; i++)
            {
                // Only previousMoney and the label are restored, not Money, so the board shows the
                // bet without letting it be changed.
                allTarget[i].previousMoney = PlayerPrefs.GetFloat("allTarget" + i.ToString());
                allTarget[i].moneyText.text = allTarget[i].previousMoney.ToString();
                if (PlayerPrefs.GetFloat("allTarget" + i.ToString()) > 0)
                {
                    allTarget[i].image.sprite = greenbuttons.sprite;
                }
            }
            Debug.Log(PlayerPrefs.GetFloat("TargetbetMoney"));
            betMoneyTarget = PlayerPrefs.GetFloat("TargetbetMoney");
            betMoney.text = betMoneyTarget.ToString();
        }
    }

    //used a api to get the last five records
    public IEnumerator lastfiveAPI()
    {
        lastfiveObj lastfiveobjtemp = new lastfiveObj();
        //getting the last records by using api
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlTwo + "getlast5records?PlayerID=" + loginID.logedId);

        Debug.Log(loginID.urlTwo + "getlast5records?PlayerID=" + loginID.logedId);
        // Request and wait for the desired page.
        www.timeout = 4;

        yield return www.SendWebRequest();
        // Any request error, including the 4 second timeout, leaves the game and loads scene 0
        // with the network message set.
        if (www.error != null)
        {
            //if any network error occurs 
            loginID.networkError = "Slow Connection Detected";
            Debug.Log("Error" + www.error);
            SceneManager.LoadScene(0);
        }
        else
        {
            Debug.Log(www.downloadHandler.text);
            //storeing the result into the json object 
            lastfiveobjtemp = JsonUtility.FromJson<lastfiveObj>(www.downloadHandler.text);
            //user money
            buttonLogic.mainMoney = lastfiveobjtemp.getlast5records_Result[0].balance;
           //getting the result 
            resultNum = lastfiveobjtemp.getlast5records_Result[0].lastnumber;
            // The win is rounded to a whole amount, because the count-up and the take request both
            // use this value.
            remMoney = Mathf.Round(lastfiveobjtemp.getlast5records_Result[0].winner);
            //the text of the last12records
            lastRecords.text = lastfiveobjtemp.getlast5records_Result[0].last12records;
            //converting the datetime format , to convert it in the used language 
            datevalue2 = System.DateTime.Parse(lastfiveobjtemp.getlast5records_Result[0].jackpotnumber);

            //getting the seconds we have left for the game to end
            var timeDiff = 60 - datevalue2.Second;
            //setting the time diff to get the time lost when the game is quit in between the seconds
            betLimit = timeDiff;
            //these are all to handle different cases where the time will result differently
            if (remMoney > 0 && betLimit < 54 && nextRound == false)
            {
                betLimit = 30;
            }

            if (remMoney > 0)
            {
                touchDisable.SetActive(true);

            }
            disableAll.SetActive(false);
            if (firstFrame == true)
            {
                //if ticket count is one, it indicates that the user has made the bet and should not make any more bets in the game
                if (lastfiveobjtemp.getlast5records_Result[0].ticketcount == 1)
                {
                    submitBet = true;
                    saveBetLocally();
                    Debug.Log("what");
                    instructions.text = "Your Bet has been Accepted";
                    touchDisable.SetActive(true);
                }
                else
                {
                    //else the user will make the bets
                    result.text = remMoney.ToString();
               
                    localRoundCount = datevalue2.Minute;
                    //checking if the user has won the coins
                    if (remMoney > 0)
                    {
                        nextRound = false;
                        takeGlow.SetActive(true);
                        takeMoneyAnim.Play("takeMoneyHighlight");
                        takeButton.interactable = true;
                        //saving the local storage , so that the last winning bets will come up
                        saveBetLocally();
                        // With a win pending, nextRound stays false, so Update does not count this
                        // 30 down until the money is taken.
                        betLimit = 30;
                        previousBetObj.SetActive(true);
                        previousbetButton.interactable = false;
                        disableAll.SetActive(false);
                        Application.targetFrameRate = 24;
                    }
                    else
                    {
                        //this is called when the user enters back into the game
                            if (datevalue2.Minute == allVal.lastMinuteCountfunTarget)
                            {
                            //this will basically to to the first frame game
                            //if the first frame game loads up in between the bet round then the target money and bet money , will be automatically set so that there is no money loss
                                firstFramegame();
                            }
                            else
                            {
                            //this if for the users if he comes in after the round was made
                                touchDisable.SetActive(false);
                            }
                        //this is played when the user has not won the bet and resumes the app in between the bet time
                            tickSound.Play();
                       

                        Application.targetFrameRate = 24;
                    }


                    firstFrame = false;
                    //the  infoSent is to indicate that the user has just made the bet , then there is no point is going back in the game

                    if (loginID.infoSent > 0)
                    {
                        //this just enables the touchDisable
                        disableAll.SetActive(true);

                    }
                    //making the perfectRound false to just allow the rotation of the game

                    perfectRound = false;
                }
                // On the first fetch this returns before wheelFix, so a freshly opened scene never
                // starts the spin from here.
                yield break;

            }

            // When the fetch was started by the timer at zero, perfectRound is true and wheelFix
            // is skipped, because the spin is already running.
            if (perfectRound == false)
            {
                Debug.Log(perfectRound);
                //if negation of the perfectRound
                //wheelfix is called
                wheelFix();
            }

            localRoundCount = datevalue2.Minute;
        }
    }



    //this is to send the information needed for the API to make the bet by the player
    //dependes on the number of targets clicked on the wheel 
    IEnumerator sendInfoAPI(string info)
    {

        resultsInfo ticketResult = new resultsInfo();
        // A fixed list of zero-valued points parameters follows the per-target ones in the query.
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlTwo + "SaveTicket?memberid=" + loginID.logedId + "&amount=" + betMoneyTarget.ToString() + info + "&points10=0&points11=0&points12=0&points18=0&points16=0&points15=0&points14=0&points13=0&points17=0&points24=0&points22=0&points21=0&points20=0&points19=0&points23=0&points30=0&points28=0&points27=0&points26=0&points25=0&points29=0&points36=0&points34=0&points33=0&points32=0&points31=0&points35=0&points00=0");
        Debug.Log(loginID.urlTwo + "SaveTicket?memberid=" + loginID.logedId + "&amount=" + betMoneyTarget.ToString() + info + "points10=0&points11=0&points12=0&points18=0&points16=0&points15=0&points14=0&points13=0&points17=0&points24=0&points22=0&points21=0&points20=0&points19=0&points23=0&points30=0&points28=0&points27=0&points26=0&points25=0&points29=0&points36=0&points34=0&points33=0&points32=0&points31=0&points35=0&points00=0");

        yield return www.SendWebRequest();
        string responseText = www.downloadHandler.text;
        Debug.Log(responseText);
        //if the error occurs the game wont have enough data to save the bet made 
        if (www.error != null)
        {
            //after seeing this message the user will get back to the home screen
            Debug.Log("Error" + www.error);
            loginID.networkError = "Slow Connection Detected";
            SceneManager.LoadScene(0);
        }
        else
        {
            // JsonUtility maps JSON keys to field names, so these classes must keep the server's
            // key spelling.
            ticketResult = JsonUtility.FromJson<resultsInfo>(responseText);
            //if the bet is sent succesfully then the message will be displayed
            instructions.text = " Your Bet has been Accepted";
            Debug.Log(ticketResult.SaveTicket_Result[0].BALANCE_POINTS);

        }


    }

    //this method is responsible for making the takeButton
    //this sends the request to API which sends the data
    //which increments the value of the player as he made money in the game
    IEnumerator takebuttonAPI()
    {
        //using the API to get the take points
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlTwo + "gettakepoints?PlayerID=" + loginID.logedId + "&amount=" + remMoney.ToString());
        // This log shows a different address from the one actually requested.
        Debug.Log(loginID.url + "TakeAmount?PlayerID=" + loginID.logedId + "&amount=" + remMoney.ToString());
        yield return www.SendWebRequest();
        if (www.error != null)
        {
            //if any network error occurs 
            loginID.networkError = "Slow Connection Detected";
            Debug.Log("Error" + www.error);
            SceneManager.LoadScene(0);
            yield break;
        }

        Debug.Log(www.downloadHandler.text);
        //tthis is the animation that we see when the game takes occurs 
        //using the monoBehaviour
        StartCoroutine(winMoneyAnim());
        takeMoneyAnim.Play("New State");
        //this is used to indicate that the player has take all the money 
        takeDone = true;
        Debug.Log("multiple?");
        stopTime = 0;
        cancelBetOpti();
        //disabling all the necessary game objects as the game has been completed
        knobAnim.enabled = false;
        knobRed.enabled=false;
        disableGlow();
        takeButton.interactable = false;
        nextRound = true;
        result.text = "0";
        previousbetButton.interactable = true;
        oneTime = false;
        betMoneyTarget = 0;
        //played when the API calls is done succesfully and 
        tickSound.Play();
        glowdisable.SetActive(true);
        submitBet = false;
        //calling the lastfiveAPI agin
        StartCoroutine(lastfiveAPI());
       
        //getting the previousbet object and enabling it so that the on click of it the last beted money will occur 
        if (betLimit < 10)
        {
            touchDisable.SetActive(true);
        }
        previousBetObj.SetActive(true);

    }

    //animation to play the win using monobehaviours 
    IEnumerator winMoneyAnim()
    {
        //this variable is to show the money amount even if the winMoney is running
        float actualMoney = buttonLogic.mainMoney + remMoney;
        int deductor;
        //if else conditions this make the win amount of money lot faster and colourful to the eyes
        if (remMoney < 1000)
        {
            // Even a win of 0 passes through the loop once before the exact totals are restored.
            deductor = 3;




        }
        else if (remMoney < 50000)
        {
            deductor = 500;

        }
        else if (remMoney < 100000)
        {
            deductor = 1000;

        }
        else if (remMoney < 1000000)
        {
            deductor = 7000;


        }
        else
        {
            // From 1,000,000 up, each frame moves 1 percent, so the count-up takes about 101
            // frames whatever the amount.
            deductor = (int)(remMoney / 100);
        }
        Debug.Log(deductor);
        // Moves the win into the balance in steps, one step per frame. Example: remMoney 800 with
        // deductor 3 takes about 267 frames. The loop stops only once remMoney goes below zero, so
        // the exact values are set again after it.
        while (remMoney >= 0)
        {
            remMoney-= deductor;
            buttonLogic.mainMoney += deductor;
            result.text = remMoney.ToString();
            moneyText.text = buttonLogic.mainMoney.ToString();

            yield return null;
        }
        buttonLogic.mainMoney = actualMoney;
        remMoney = 0;
        moneyText.text = buttonLogic.mainMoney.ToString();
        result.text = "";
        //once the animation is all done then we play this condition
        touchDisable.SetActive(false);
        takeMoneyAdjust.SetActive(false);
        
    }
    //getting all the lastFiveRecords from a JsonClass
    [System.Serializable]
    public class lastfive
    {
        public string last12records;
        public int lastnumber;
        public float balance;
        public float winner;
        /// <summary>
        /// A string that holds the round date and time and is parsed by DateTime.Parse.
        /// </summary>
        public string jackpotnumber;
        public string ServerDateTime;
        public int ticketcount;
    }
    //getting the results from the API
    [System.Serializable]
    public class lastfiveObj
    {
        /// <summary>
        /// Only element 0 of this array is ever read.
        /// </summary>
        public lastfive[] getlast5records_Result;
    }
    //this is used to identify the object needed to find if the bet made is accpted or not 
    [System.Serializable]
    public class resultInfo
    {
        public float BALANCE_POINTS;

    }
    [System.Serializable]
    public class resultsInfo
    {
        public resultInfo[] SaveTicket_Result;

    }
    //getting the result from the api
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

}
