/*
 * Drives a two-dice betting round. The player picks one of three bet options with selectBet, moves
 * stake in steps of 5 between the shared buttonLogic.mainMoney balance and mgat.betMoneyTarget,
 * and sees preview payouts. Given resultNum, diceNums picks two face values that sum to it and
 * poses the die transforms. sendInfo and takebuttonAPI call the server at loginID.urlThree and
 * return to scene 0 on a request error. The reset methods clear stake, highlights and buttons:
 * resetTwo refunds the stake first, reset discards it, and resultEnum does the same clearing after
 * a 7 second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using System;
using UnityEngine.EventSystems;

public class mainLogicSuperseven: MonoBehaviour {
    /// <summary>
    /// Win amount shown by resultAnim and requested by takebuttonAPI; only a value above zero
    /// triggers the win animation.
    /// </summary>
    float winMoneyNum;
    public mainLogicATwo5 mgat;
    public List<int> one = new List<int>();
    public List<int> Two = new List<int>();
    float betmoney;
    public Animator resultanim;
    public GameObject burst;
    /// <summary>
    /// Selected bet option: 0, 1 or 2 after selectBet, and 90 after Start or any reset, which no
    /// selectBet case matches.
    /// </summary>
    public int betrange;

    public Button add, sub;
    public TextMeshProUGUI mainMoneytext, wintext, timerText, resultText, twoT, sevT, eightT, secondBalance, winText;
    public float timer;
    public Image[] buttonHighlights;
    public DateTime datevalue2;
    public string[] splitArray;
    public GameObject bwl, returnButton, disableTouch;
    bool firstFrame, timeBool, perfectRound;
    public Transform diceOneObj, diceTwoObj;
    public int two;
    /// <summary>
    /// Indexed by die face value in diceNums, so each array needs entries up to index 6.
    /// </summary>
    public float[] xRot;
    public float[] zPos;
    bool oneTime;
    bool betSubmit;
    int localRoundCount;
    /// <summary>
    /// JsonUtility matches field names to JSON keys exactly, and it cannot parse a top-level array.
    /// For both reasons the response arrays are wrapped in the objects below.
    /// </summary>
    [Serializable]
    public class lastfive
    {
        public string last12records;
        public int lastnumber;
        public float balance;
        public float winner;
        public string jackpotnumber;
    }

    [Serializable]
    public class lastfiveObj
    {
        public lastfive[] getlast5records_Result;
    }
    [Serializable]
    public class resultInfo
    {
        public float BALANCE_POINTS;

    }
    [Serializable]
    public class takeButtonclass
    {
        public bool Result;
        public string PlayerID;
        public float WINAMOUNT;
    }

    /// <summary>
    /// Parsed from the gettakepoints response; takebuttonAPI reads only element 0's WINAMOUNT.
    /// </summary>
    [Serializable]
    public class takeallTargetObj
    {
        public takeButtonclass[] gettakepoints_Result;
    }
    /// <summary>
    /// Parsed from the SaveTicket response in sendInfo.
    /// </summary>
    [Serializable]
    public class resultsInfo
    {
        public resultInfo[] SaveTicket_Result;

    }
    public bool timeBoolsuper;
    public int diceOne, diceTwo, resultNum;
    /// <summary>
    /// Starts with no bet option chosen (90) and forces portrait orientation; exit switches back to
    /// landscape.
    /// </summary>
    void Start(){
        timeBoolsuper = true;
        betrange = 90;
        betSubmit = true;
        oneTime = true;
        Screen.orientation = ScreenOrientation.Portrait;
        
    }
    /// <summary>
    /// Moves 5 units from the shared balance into the stake only when the balance covers it, so the
    /// balance plus the stake stays the same. betDouble follows the stake. The previews are stake
    /// ×2, ×3 and ×2: a stake of 15 shows 30, 45 and 30.
    /// </summary>
    public void addMoney(){
        if(buttonLogic.mainMoney >= 5){
            buttonLogic.mainMoney -= 5;
            mainMoneytext.text = buttonLogic.mainMoney.ToString("f0");
            mgat.betMoneyTarget += 5;
            mgat.betDouble += 5;
            mgat.betText.text = mgat.betDouble.ToString();
            twoT.text = (mgat.betMoneyTarget*2).ToString();
            sevT.text = (mgat.betMoneyTarget*3).ToString();
            eightT.text = (mgat.betMoneyTarget*2).ToString();
        }
    }

    public void backtoGame(){
        bwl.SetActive(false);
        wintext.text = "";
        returnButton.SetActive(false);
        disableTouch.SetActive(false);
    }
    /// <summary>
    /// Reverse of addMoney: returns 5 to the balance only when the stake holds at least 5, so this
    /// path cannot push the stake below zero.
    /// </summary>
    public void removeMoney(){
        if(mgat.betMoneyTarget >= 5){
            buttonLogic.mainMoney += 5;
            mainMoneytext.text = buttonLogic.mainMoney.ToString("f0");
            mgat.betMoneyTarget -= 5;
            mgat.betDouble -= 5;
            mgat.betText.text = mgat.betDouble.ToString();
            twoT.text = (mgat.betMoneyTarget*2).ToString();
            sevT.text = (mgat.betMoneyTarget*3).ToString();
            eightT.text = (mgat.betMoneyTarget*2).ToString();
        }
    }
    /// <summary>
    /// Picks two die faces that sum to resultNum. temp is the lowest value allowed for the second
    /// die. Random.Range with int bounds excludes the upper bound, so case 3 always gives 1 and the
    /// default case gives 1 to 5.
    /// </summary>
    public void diceNums(){
        int temp = 0;

        switch (resultNum)
        {
            case 2:
            {
                temp = 1;
                break;
            }
            case 3:
            {
               temp =  UnityEngine.Random.Range(1,2);
                break;
            }
            case 4:
            {
               temp =  UnityEngine.Random.Range(1,3);
                break;
            }
            case 5:
            {
              temp =   UnityEngine.Random.Range(1,4);
                break;
            }
            case 6:
            {
                temp =  UnityEngine.Random.Range(1,5);
            break;
            }
            default:
            {
                temp =  UnityEngine.Random.Range(1,6);
                break;
            }
        }
        Debug.Log("howmanyTimes");
        // The loops keep the last matching pair, which has the largest first die and so the
        // smallest second die not below temp. For resultNum 5 with temp 2, the matches are (1,4),
        // (2,3) and (3,2), giving diceOne 3 and diceTwo 2. With no match, both dice keep their
        // earlier values.
        for(int i = 1; i < 7; i++){
            for(int j = temp; j < 7; j++){
                if(i+j == resultNum){
                    Debug.Log(resultNum);
                    diceOne = i;
                    diceTwo = j;
                }
            }
        }
        // Depth and tilt come from the face-value tables; face 2 also gets a -180 degree turn
        // about z, the only face handled differently.
        diceOneObj.transform.localPosition = new Vector3(-3.8f,16.69f, zPos[diceOne]);
        if(diceOne == 2)
        diceOneObj.transform.localRotation = Quaternion.Euler(xRot[diceOne],0,-180);   
        else
        diceOneObj.transform.localRotation = Quaternion.Euler(xRot[diceOne],0,0);
        diceTwoObj.transform.localPosition = new Vector3(2.49f,16.69f, zPos[diceTwo]);
        if(diceTwo == 2)
        diceTwoObj.transform.localRotation = Quaternion.Euler(xRot[diceTwo],0,-180);
        else
        diceTwoObj.transform.localRotation = Quaternion.Euler(xRot[diceTwo],0,0);

    }
    
    /// <summary>
    /// The option is the clicked object's name parsed as an integer, so these button names must be
    /// numeric, because Int32.Parse throws otherwise. Cases 0 to 2 turn off every highlight and
    /// then light the matching one. Any other number leaves the highlights as they were, and add
    /// and sub are enabled in every case.
    /// </summary>
    public void selectBet(){
        betrange = Int32.Parse(EventSystem.current.currentSelectedGameObject.name);
        
        
        switch (betrange){
            case 0:{
            for(int i = 0; i <  buttonHighlights.Length; i++){
                       buttonHighlights[i].gameObject.SetActive(false);
                }
                buttonHighlights[0].gameObject.SetActive(true);
                break;
            }
            case 1:{
                  for(int i = 0; i <  buttonHighlights.Length; i++){
                       buttonHighlights[i].gameObject.SetActive(false);
                }
                buttonHighlights[1].gameObject.SetActive(true);
                break;
            }
            case 2:{
                  for(int i = 0; i <  buttonHighlights.Length; i++){
                       buttonHighlights[i].gameObject.SetActive(false);
                }
                buttonHighlights[2].gameObject.SetActive(true);
                break;
            }
        }
        add.interactable = true;
        sub.interactable = true;
    }
    /// <summary>
    /// Loads build index 1 and restores landscape orientation, undoing Start's portrait setting.
    /// </summary>
    public void exit(){
        SceneManager.LoadScene(1);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
    /// <summary>
    /// Records the stake through a SaveTicket GET. The query carries memberid and the current
    /// stake, then the caller's info text appended directly after the amount value, then a fixed
    /// list of points parameters, all set to 0.
    /// </summary>
    public IEnumerator sendInfo(string info){
        resultsInfo resI = new resultsInfo();
        WWWForm form = new WWWForm();
        using UnityWebRequest www = UnityWebRequest.Get(loginID.urlThree + "SaveTicket?memberid="+loginID.logedId+"&amount="+mgat.betMoneyTarget.ToString()+info+"&points3=0"+"&points4=0"+"&points5=0"+"&points6=0"+"&points7=0"+"&points8=0"+"&points9=0"+"&points10=0"+"&points11=0"+"&points12=0"+"&points18=0"+"&points16=0"+"&points15=0"+"&points14=0"+"&points13=0"+"&points17=0"+"&points24=0"+"&points22=0"+"&points21=0"+"&points20=0"+"&points19=0"+"&points23=0"+"&points30=0"+"&points28=0"+"&points27=0"+"&points26=0"+"&points25=0"+"&points29=0"+"&points36=0"+"&points34=0"+"&points33=0"+"&points32=0"+"&points31=0"+"&points35=0"+"&points00=0");
        Debug.Log(loginID.urlTwo + "SaveTicket?memberid="+loginID.logedId+"&amount="+mgat.betMoneyTarget.ToString()+info+"&points3=0"+"&points4=0"+"&points5=0"+"&points6=0"+"&points7=0"+"&points8=0"+"&points9=0"+"&points10=0"+"&points11=0"+"&points12=0"+"&points18=0"+"&points16=0"+"&points15=0"+"&points14=0"+"&points13=0"+"&points17=0"+"&points24=0"+"&points22=0"+"&points21=0"+"&points20=0"+"&points19=0"+"&points23=0"+"&points30=0"+"&points28=0"+"&points27=0"+"&points26=0"+"&points25=0"+"&points29=0"+"&points36=0"+"&points34=0"+"&points33=0"+"&points32=0"+"&points31=0"+"&points35=0"+"&points00=0");
        yield return www.SendWebRequest();
        // On a request error, sets the shared networkError message and loads scene 0.
        if(www.error != null){
            loginID.networkError = "Slow Connection Detected";
            Debug.Log("Error"+ www.error);
            SceneManager.LoadScene(0);
        }
        else{
            string json = www.downloadHandler.text;
            Debug.Log(json);
            resI = JsonUtility.FromJson<resultsInfo>(json);
            if(www.error != null)
            {
                Debug.Log("Error"+ www.error);
                loginID.networkError = "Slow Connection Detected";
                SceneManager.LoadScene(0);
                
            }
        }
    }
    
    /// <summary>
    /// Clears the round without a refund, so the stake stays taken from the balance. It re-enables
    /// touch and the exit button and disables add and sub until selectBet runs again. It turns off
    /// the first three highlights, so buttonHighlights needs at least three entries.
    /// </summary>
    public void reset()
    {
        twoT.text = "";
        sevT.text = "";
        eightT.text = "";
        mgat.betMoneyTarget = 0;
        mgat.betDouble = 0;
        betrange = 90;
        mgat.betText.text = betmoney.ToString();
        betSubmit = true;
        bwl.SetActive(false);
        mgat.touchDisable.SetActive(false);
        mgat.exitButton.interactable = true;
        add.interactable = false;
        sub.interactable = false;
        oneTime = true;
        for(int i = 0; i < 3; i++){
            buttonHighlights[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Wraps resultEnum in StartCoroutine so a plain void call can trigger it; calling an iterator
    /// method directly would run none of its body.
    /// </summary>
    public void enumfunc(){
        Debug.Log("what????????");
        StartCoroutine(resultEnum());
    }
    /// <summary>
    /// Same clearing as reset, but the whole stake goes back to the balance first: balance 100 with
    /// stake 20 becomes 120, and the stake becomes 0.
    /// </summary>
    public void resetTwo()
    {
        twoT.text = "";
        sevT.text = "";
        eightT.text = "";
        Debug.Log(mgat.betMoneyTarget);
        buttonLogic.mainMoney += mgat.betMoneyTarget;
        mgat.betMoneyTarget = 0;
        mgat.betDouble = 0;
        betrange = 90;
        mgat.mainMoneyText.text = buttonLogic.mainMoney.ToString();
        mgat.betText.text = betmoney.ToString();
        mgat.exitButton.interactable = true;
        betSubmit = true;
        bwl.SetActive(false);
        mgat.touchDisable.SetActive(false);
        add.interactable = false;
        sub.interactable = false;
        oneTime = true;
        for(int i = 0; i < 3; i++){
            buttonHighlights[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// After 7 seconds, clears stake, selection and controls like reset, but leaves touchDisable
    /// and exitButton as they are.
    /// </summary>
    public IEnumerator resultEnum(){
        Debug.Log("what??");
        yield return new WaitForSeconds(7);
        Debug.Log("Yes");
        twoT.text = "";
        sevT.text = "";
        eightT.text = "";
        mgat.betMoneyTarget = 0;
        mgat.betDouble = 0;
        betrange = 90;
        mgat.betText.text = betmoney.ToString();
        betSubmit = true;
        bwl.SetActive(false);
        add.interactable = false;
        sub.interactable = false;
        oneTime = true;
        for(int i = 0; i < 3; i++){
            buttonHighlights[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Waits 5 seconds; on a positive win it plays the money animation and shows the amount.
    /// burstFunc runs 0.8 s later to refresh both balance texts and show the burst. secondBalance
    /// is set at once whether or not there was a win.
    /// </summary>
    public IEnumerator resultAnim(){
        yield return new WaitForSeconds(5);
        if(winMoneyNum > 0){
            burst.SetActive(false);
            resultanim.Play("superSevenMoney");
            wintext.text = winMoneyNum.ToString("f0");
            // Invoke looks the method up by its name string, so renaming burstFunc breaks this
            // call without a compile error.
            Invoke("burstFunc", 0.8f);
            
        }
        secondBalance.text = buttonLogic.mainMoney.ToString("f0");
    }
    public void burstFunc(){
        secondBalance.text = buttonLogic.mainMoney.ToString("f0");
        mainMoneytext.text = buttonLogic.mainMoney.ToString("f0");
        wintext.text = "";
        burst.SetActive(true);
    }
    /// <summary>
    /// Requests the payout for winMoneyNum from gettakepoints and adds the first result's WINAMOUNT
    /// to the shared balance; an empty result array throws at index 0. On a request error it loads
    /// scene 0, as sendInfo does.
    /// </summary>
    IEnumerator takebuttonAPI()
    {
        takeallTargetObj tato = new takeallTargetObj();

        using UnityWebRequest www = UnityWebRequest.Get(loginID.urlThree + "gettakepoints?PlayerID=" + loginID.logedId + "&amount=" + winMoneyNum.ToString());

        
        yield return www.SendWebRequest();

        if (www.error != null)
        {
            loginID.networkError = "Slow Connection Detected";
            SceneManager.LoadScene(0);
        }
        else
        {


            tato = JsonUtility.FromJson<takeallTargetObj>(www.downloadHandler.text);
            buttonLogic.mainMoney += tato.gettakepoints_Result[0].WINAMOUNT;
              oneTime = true;
            

        }
     


    }
}
