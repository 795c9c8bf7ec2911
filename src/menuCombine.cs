/*
 * Drives a game lobby that previews six draw games, counts down to the next draw, and sells,
 * prints, scans and claims combined tickets across six separate game backends. Every network step
 * first points the shared static loginID.urlFour at one backend and then starts a request
 * coroutine. A driver coroutine then waits on a shared flag (taskdone, scanDone or lastDone)
 * before moving to the next backend, so requests run one after another in a fixed order. A sale
 * reserves six server ticket numbers under a new local serial kept in PlayerPrefs, posts each
 * game's bet, writes one PDF slip with a barcode of that serial and sends it to the system print
 * verb. A scan reads back the six numbers stored under a typed serial, shows each game's outcome
 * and remembers winners, so a claim can refresh the balance from the server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using iTextSharp.text;
using TMPro;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using iTextSharp.text.pdf;
using System.IO;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Image = UnityEngine.UI.Image;
using Font = iTextSharp.text.Font;

/// <summary>
/// Arrays indexed by game follow the backend order used by every loop here: 0 Sorat, 1 horse, 2
/// A2B2, 3 wheel, 4 twelve numbers, 5 dice. The result sprite arrays and the printed section titles
/// use the same order.
/// </summary>
public class menuCombine : MonoBehaviour
{
    /// <summary>
    /// Build index that playButton loads. Start sets it to 2, and the scene selector methods change
    /// it to a value from 2 to 7.
    /// </summary>
    int sceneLoad;
    public static bool authenticate;
    //Main Buttons
    public Button playBut;
    public Button okButton;
    public Button lpPlaybutton;
    public Button scanButton;
    public Toggle lptog;
    /// <summary>
    /// Counts the successful ticket lookups in the current scan. localScanButton resets it and
    /// scanAPI raises it.
    /// </summary>
    int totalResults;

    //LP Print Related 
    public string path;
    public UnityEngine.UI.Image prevIm;

    //Sratch off 
    public UnityEngine.UI.Image resultIm;
    /// <summary>
    /// Six result slots, one per backend index. scanAPI fills them and localScanButton clears them
    /// before each scan.
    /// </summary>
    public Image[] scanEmote;
    public Image[] scanTextIm;
    /// <summary>
    /// Server ticket numbers that the last scan found winning, stored by backend index.
    /// claimPointsFunc treats any entry of length 2 or less as empty and resets every entry to a
    /// single space after claiming.
    /// </summary>
    public string[] winScans;
    /// <summary>
    /// Server ticket numbers reserved by ticketInfAPI, one per backend index. sendInfoAPI books
    /// each game's bet against them, so at least six slots are needed.
    /// </summary>
    public string[] ticketNumbers;
    public Sprite[] previews;
    public TMP_InputField qty;
    public TMP_InputField scanNum;
    /// <summary>
    /// Holds the last-result strings that exitFunc clears; Start finds it by object name.
    /// </summary>
    private allval allVal;
    public TextMeshProUGUI id,balance,totalmult,totalWIntxt;
    
    /// <summary>
    /// Names printed in the horse and A2B2 sections, indexed by bet slot. Slots up to index 8 can
    /// carry quantities.
    /// </summary>
    public string[] horseNames;
    public string[] aTwoNames;
    public Sprite[] highlightIm;
    public Sprite[] normalIm;

    /// <summary>
    /// Quantity per bet slot for the game currently being built in startLocalTicket, cleared for
    /// each game. Slots up to index 8 are filled, and the horse, A2B2 and wheel cases read ten
    /// entries, so at least ten are needed.
    /// </summary>
    public int[] points;
    /// <summary>
    /// Dice position chosen at random (0, 1 or 2) during a sale. It decides which qty entry carries
    /// the stake and how far the printed amount is indented.
    /// </summary>
    public int betRange;
    /// <summary>
    /// Sum of WINAMOUNT over winning lookups. Only clam sets it back to zero, so it keeps adding
    /// across scans until a claim starts.
    /// </summary>
    private float totalWin;
    /// <summary>
    /// Comma-separated bet strings that sendInfoAPI posts, each entry followed by a comma. info
    /// lists the slot indices, info2 the quantity per slot, and info3 holds a 1 for each slot.
    /// </summary>
    public string info;
    public string info3;
    public string info2;
    /// <summary>
    /// Grows into a comma-terminated list of the six reserved server ticket numbers. It is saved
    /// under tickNumStr after each number is added.
    /// </summary>
    public string localTic;
    /// <summary>
    /// Completion flags that the driver coroutines poll: taskdone for bet posts, scanDone for
    /// lookups, reservations and claims, and lastDone for result fetches. A failed post,
    /// reservation or result fetch never sets its flag, so the driver keeps waiting while the error
    /// scene loads.
    /// </summary>
    private bool taskdone;
    private bool scanDone;
    private bool youWin;
    private bool lastDone;
    /// <summary>
    /// Quantity for the current sale. Each unit is 10 points per game, so the slip totals
    /// moneyInput * 60 over the six games.
    /// </summary>
    int moneyInput;

    /// <summary>
    /// touchDisable covers the screen while a sale runs. lpTouchDisable blocks the lp area when lp
    /// is off or the draw is close. anim is shown once a lookup returns.
    /// </summary>
    public GameObject touchDisable, lpTouchDisable,anim;
    /// <summary>
    /// Game tiles that lpToggle swaps to highlightIm or normalIm, using the same index.
    /// </summary>
    public Image[] imageRef;
    public Sprite[] soratRef;
    public Sprite[] horseRef;
    public Sprite[] ATwoRef;
    public Sprite[] WheelRef;
    public Sprite[] TwelveRef;
    public Sprite[] diceRef;
    /// <summary>
    /// Tiles that show each game's last result; lastfiveAPI sets them.
    /// </summary>
    public Image sor, hor, atw, whee, twel, die;
    public Image winImage;
    public Image textIm;
    public Sprite invalid;
    public Sprite counter;
    public Sprite lost;
    public Sprite deleted;
    public Sprite winIm;
    public Sprite notDeclared;
    public Sprite alreadyClaimed;
    public Sprite losetext;
    public Sprite invalidtext;
    public Sprite lostText;
    public Sprite winImtext;
    public Sprite notDecText;
    public Sprite alreadyText;
    public Sprite deleteText;
    public TextMeshProUGUI[] texts;
    public TextMeshProUGUI[] scanTextAc;
    Color color = new Color(255f, 255f, 255f, 1f);
    /// <summary>
    /// Last ticket number looked up successfully; each scanAPI call overwrites it.
    /// </summary>
    string claimTicket;
    /// <summary>
    /// Local serial of the current sale, taken from the PlayerPrefs counter lastTic. It is both the
    /// PlayerPrefs key of the stored server numbers and the value drawn as the slip's barcode,
    /// which is why a scanned slip leads back to its numbers.
    /// </summary>
    public string tickNumStr;
    public string datetime3;
    /// <summary>
    /// Draw id from the latest result fetch; it is posted with each bet.
    /// </summary>
    public string currentdrawid;
    int imageNum;
    /// <summary>
    /// Flipped on every lpToggle call rather than read from the toggle, so it stays in step only if
    /// every toggle change goes through lpToggle.
    /// </summary>
    bool lp;
    public TextMeshProUGUI scanText,nextDrawTime,timetext,printingTicket;
    public GameObject ticketInfoText, apiTouchDisable;
    
    /// <summary>
    /// apiTouchDisable blocks input until getLastApiAll has loaded the draw time and results from
    /// all six backends.
    /// </summary>
    void Start()
    {
        sceneLoad = 2;
        id.text = loginID.logedId;
        balance.text = buttonLogic.mainMoney.ToString();
        prevIm.sprite = previews[0];
        // GameObject.Find needs an active object named allVal in the scene, or GetComponent is
        // called on null.
        allVal = GameObject.Find("allVal").GetComponent<allval>();
        apiTouchDisable.SetActive(true);
        lastApi();
    }



    int k = 0;
    /// <summary>
    /// Seconds left until the next draw. lastfiveAPI sets it from server time and Update counts it
    /// down each frame.
    /// </summary>
    public double timer;
    public DateTime dateValue5;
    public DateTime datevalue2;
    /// <summary>
    /// Counts the timer down, shows it as mm:ss, locks betting close to the draw and refetches
    /// results once the draw time passes.
    /// </summary>
    void Update() {

       

        timer -= Time.deltaTime;

        // TimeSpan.Minutes is only the minutes part (0 to 59), so hours never show. Example: timer
        // 605.4 gives 10 minutes 5 seconds and the text 10:05, and timer 65 gives 01:05.
        TimeSpan result = TimeSpan.FromSeconds(timer);

        // Two-digit minutes get no leading zero. The inner check then pads seconds below 10.
        if (result.Minutes > 9)
        {
            timetext.text = result.Minutes.ToString() + ":" + result.Seconds.ToString();

            if (result.Seconds < 10)
            {
                timetext.text = result.Minutes.ToString() + ":0" + result.Seconds.ToString();
            }

        }
        else {
           
            timetext.text = "0" + result.Minutes.ToString() + ":" + result.Seconds.ToString();

            if (result.Seconds < 10)
            {
                timetext.text = "0" + result.Minutes.ToString() + ":0" + result.Seconds.ToString();
            }

        }

        // In the last 20 seconds the quantity is cleared and the lp area is blocked, so no sale
        // can start that close to the draw. This repeats every frame until the timer is reset.
        if (timer < 20) {

            // Dropping the UI selection takes focus off the qty field before its text is cleared.
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
            qty.text = "";
            lpTouchDisable.SetActive(true);
        }
        
        // Once the countdown passes zero the results are refetched. The 300 only holds until
        // lastfiveAPI replaces timer with the value derived from the server.
        if (timer < 0)
        {

            lastApi();
            timer = 300;
        }

    
    }
    /// <summary>
    /// Turning lp on highlights the game tiles and locks the lp toggle, lp play and scan buttons.
    /// It then starts ticketAll, which reserves six ticket numbers and unlocks those controls when
    /// it finishes. highlightIm and normalIm need at least as many sprites as imageRef.
    /// </summary>
    public  void lpToggle() {
        lp = !lp;
        if (lp == true)
        {
            playBut.interactable = false;
            lpTouchDisable.SetActive(false);
            for (int i = 0; i < imageRef.Length; i++)
            {
                imageRef[i].sprite = highlightIm[i];
            }
            lptog.interactable = false;
            lpPlaybutton.interactable = false;
            scanButton.interactable = false;
            StartCoroutine(ticketAll());
        }
        else {
            playBut.interactable = true;
            // Turning lp off blocks the lp area again. The toggle and buttons that ticketAll
            // unlocks are not touched here.
            lpTouchDisable.SetActive(true);
            for (int i = 0; i < imageRef.Length; i++)
            {
                imageRef[i].sprite = normalIm[i];
            }

        }

       
    }
    /// <summary>
    /// Loads the build index last chosen by a scene selector, or 2 if none was chosen.
    /// </summary>
    public void playButton() {

        SceneManager.LoadScene(sceneLoad);

    }
    /// <summary>
    /// Each scene selector stores a build index from 2 to 7 and shows the matching preview (0 to
    /// 5), so playButton opens the chosen game.
    /// </summary>
    public void soratScene() {
        sceneLoad = 2;
        prevIm.sprite = previews[0];
    }
    public void reportButton()
    {
        SceneManager.LoadScene("reportAtwoBtwo");
    }
    /// <summary>
    /// Shows the cost of the typed quantity at 60 points per unit, which is 10 per game over six
    /// games. Text that does not parse gives 0. Example: 3 shows 180.
    /// </summary>
    public void textValChange() {
        int qtyCount;
        int.TryParse(qty.text, out qtyCount);
        totalmult.text = (qtyCount * 60).ToString();
    }
    public void diceScene()
    {
        sceneLoad = 3;
        prevIm.sprite = previews[1];
    }
    public void abScene()
    {
        sceneLoad = 4;
        prevIm.sprite = previews[2];
    }
    public void wheelScene()
    {
        sceneLoad = 5;
        prevIm.sprite = previews[3];
    }
    public void tweleveScene()
    {
        sceneLoad = 6;
        prevIm.sprite = previews[4];
    }
    public void HorseScene()
    {
        sceneLoad = 7;
        prevIm.sprite = previews[5];
    }
    /// <summary>
    /// Clears the last-result strings kept on allval and then returns to build index 0.
    /// </summary>
    public void exitFunc() {
        allVal.laastHorse = "";
        allVal.lasta2b2 = "";
        allVal.lastdice = "";
        allVal.lastsorat = "";
        allVal.lasttwelveNums = "";
        allVal.lastwheel = "";
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Resets the running win total and then claims every remembered winner.
    /// </summary>
    public void clam() {
        totalWin = 0;
        StartCoroutine(claimPointsFunc());
    }
    /// <summary>
    /// Claims the winners one at a time in backend order. After each claimPointsApi call it waits
    /// on scanDone, which that method sets on both success and error.
    /// </summary>
    IEnumerator claimPointsFunc()
    {
        for (int i = 0; i < winScans.Length; i++)
        {
            Debug.Log("Ran");
            scanDone = false;
            // Only entries longer than 2 characters count as ticket numbers, so the single-space
            // reset value is skipped.
            if (winScans[i].Length > 2)
            {
                StartCoroutine(claimPointsApi(winScans[i],i));
                while (!scanDone)
                {
                    yield return null;
                }
            }
        
        }
        // Clearing after the loop keeps a later press from claiming the same tickets again.
        for (int i = 0; i < winScans.Length; i++)
        {
            winScans[i] = " ";
        }
        anim.SetActive(false);
    }

    /// <summary>
    /// Reserves a fresh set of six ticket numbers without touching the lp toggle state.
    /// </summary>
    public void localTicketIndi()
    {
        StartCoroutine(ticketAll());
    }
    /// <summary>
    /// A sale needs a nonzero quantity whose cost at 60 points per unit fits the current balance.
    /// Example: with a balance of 500, quantity 8 (480) passes and quantity 9 (540) does not.
    /// </summary>
    public void ticketLocalButton() {
        int qtyCount;
        int.TryParse(qty.text, out qtyCount);
        if (qtyCount * 60 <= buttonLogic.mainMoney && qtyCount != 0)
        {
            localTic = "";
            // The overlay stays up until the dice case of startLocalTicket hides it.
            touchDisable.gameObject.SetActive(true);
            StartCoroutine(startLocalTicket());
        }
    }

    /// <summary>
    /// The typed value is used as a PlayerPrefs key, meaning the local serial under which
    /// ticketInfAPI stored the six server numbers. An unknown serial does nothing.
    /// </summary>
    public void localScanButton() {

   

        if (PlayerPrefs.HasKey(scanNum.text)) {
            // Empties all six slots so outcomes from an earlier scan don't remain on screen.
            for (int i = 0; i < 6; i++)
            {

                scanTextAc[i].text = "";
                scanEmote[i].sprite = null;
                scanTextIm[i].sprite = null;
            }
            totalResults = 0;
            StartCoroutine(scanAll());
        }
       

    }


    public void lastApi()
    {
        StartCoroutine(getLastApiAll());        
    }


    /// <summary>
    /// Looks up each stored server number on its own backend, in order 0 to 5. It waits for scanAPI
    /// to set scanDone before changing urlFour for the next backend.
    /// </summary>
    IEnumerator scanAll( )
    {

        Debug.Log(PlayerPrefs.GetString(scanNum.text));
        // The stored value ends with a comma, so Split returns seven parts with an empty last one.
        // Only the first six are read, so the value must hold at least six numbers.
        string[] splitArray = PlayerPrefs.GetString(scanNum.text).Split(char.Parse(","));
        
        for (int i = 0; i < 6; i++)
        {
            switch (i)
            {
                // urlFour is set before the request starts because scanAPI builds its URL from
                // that shared field.
                case 0:
                    loginID.urlFour = "https://ng2api2.draws.example/Home/";
                    StartCoroutine(scanAPI(splitArray[i],i));
                    // Clearing scanDone after StartCoroutine still works. scanAPI runs up to its
                    // first yield (the web request) before StartCoroutine returns, and it only
                    // sets the flag after that yield.
                    scanDone = false;
                    while (!scanDone)
                    {
                        yield return null;
                    }
                    break;
                case 1:
                    loginID.urlFour = "https://ng5hoapi.draws.example/Home/";
                    StartCoroutine(scanAPI(splitArray[i], i));
                    scanDone = false;
                    while (!scanDone)
                    {
                        yield return null;
                    }
                    break;
                case 2:
                    loginID.urlFour = "https://ng2api1.draws.example/Home/";
                    StartCoroutine(scanAPI(splitArray[i], i));
                    scanDone = false;
                    while (!scanDone)
                    {
                        yield return null;
                    }
                    break;
                case 3:
                    loginID.urlFour = "https://ng2api3.draws.example/Home/";
                    StartCoroutine(scanAPI(splitArray[i], i));
                    scanDone = false;
                    while (!scanDone)
                    {
                        yield return null;
                    }
                    break;
                case 4:
                    loginID.urlFour = "https://ng512api.draws.example/Home/";
                    StartCoroutine(scanAPI(splitArray[i], i));
                    scanDone = false;
                    while (!scanDone)
                    {
                        yield return null;
                    }
                    break;
                case 5:
                    loginID.urlFour = "https://ng5diapi.draws.example/Home/";
                    StartCoroutine(scanAPI(splitArray[i], i));
                    scanDone = false;
                    while (!scanDone)
                    {
                        yield return null;
                    }
                    break;
            }
        }


        // Empties the serial field so the next scan starts blank.
        scanNum.text = "";
    }


    /// <summary>
    /// JSON shapes for JsonUtility, whose field names must match the response keys exactly. Each
    /// response wraps its records in an array, and only element 0 is read.
    /// </summary>
    [System.Serializable]
    public class scanclass
    {
        /// <summary>
        /// WINAMOUNT is added to the win total. NARRATION is a comma-separated string whose first
        /// part names the ticket status.
        /// </summary>
        public float WINAMOUNT;
        public string STATUS;
        public string NARRATION;

    }

    [System.Serializable]
    public class scanObj
    {
        public scanclass[] Get_TICKETDETAILS_Result;
    }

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
    public class claimPoints {
        public string Status;
        /// <summary>
        /// Balance after a claim; claimPointsApi copies it into buttonLogic.mainMoney.
        /// </summary>
        public float BALANCE_POINTS;
    }

    [System.Serializable]
    public class claimpointsArray {
        public claimPoints[] Get_ClaimDetails_Result;
    }


    /// <summary>
    /// Fetches one ticket's details and fills result slot i with an emote sprite, a status text
    /// sprite and a caption. NARRATION is split on commas and the first part picks the branch. For
    /// an already-claimed ticket the second part is the caption; for a win it is the index into
    /// that game's result sprites. A status matching no branch leaves the slot empty.
    /// </summary>
    IEnumerator scanAPI(string ticketNum, int i)
    {
        scanObj scanInfo = new scanObj();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Get_TICKETDETAILS?username=" + loginID.logedId + "&TICKETNUMBER=" + ticketNum);
        Debug.Log(loginID.urlFour + "Get_TICKETDETAILS?username=" + loginID.logedId + "&TICKETNUMBER=" + ticketNum);

        yield return www.SendWebRequest();

        Debug.Log(www.downloadHandler.text);


        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
            // After a failed request the scene switch is queued, but execution continues to the
            // end of the method and still sets scanDone.
            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            scanInfo = JsonUtility.FromJson<scanObj>(www.downloadHandler.text);
            totalResults++;
            claimTicket = ticketNum;
            // Any successful lookup enables the OK button.
            okButton.interactable = true;
            string[] values = scanInfo.Get_TICKETDETAILS_Result[0].NARRATION.Split(char.Parse(","));
            anim.SetActive(true);
            
            // ticketInfoText is one shared object, so the slot processed last decides whether it
            // shows. It is shown after an already-claimed or winning slot and hidden after any
            // other listed status.
            if (values[0] == "ALREADY CLAIMED")
            {
                scanEmote[i].sprite = alreadyClaimed;
                Debug.Log(scanInfo.Get_TICKETDETAILS_Result[0].NARRATION);
                scanTextIm[i].sprite = alreadyText;
                ticketInfoText.SetActive(true);
                scanTextAc[i].text = values[1];
            }
            else if (values[0] == "YOU WIN")
            {
                // The backend index selects the game's sprite array, and values[1] must be a valid
                // index into it. Example: YOU WIN,4 in slot 3 shows WheelRef[4].
                switch (i)
                {
                    case 0:
                        scanEmote[i].sprite = soratRef[int.Parse(values[1])];
                        break;
                    case 1:
                        scanEmote[i].sprite = horseRef[int.Parse(values[1])];
                        break;
                    case 2:
                        scanEmote[i].sprite = ATwoRef[int.Parse(values[1])];
                        break;
                    case 3:
                        scanEmote[i].sprite = WheelRef[int.Parse(values[1])];
                        break;
                    case 4:
                        scanEmote[i].sprite = TwelveRef[int.Parse(values[1])];
                        break;
                    case 5:
                        Debug.Log(i);
                        scanEmote[i].sprite = diceRef[int.Parse(values[1])];
                        break;
                }
                // Storing the ticket here is what lets claimPointsFunc claim it later.
                winScans[i] = ticketNum;
                totalWin += scanInfo.Get_TICKETDETAILS_Result[0].WINAMOUNT;
                youWin = true;

                Debug.Log(i);

                scanTextIm[i].sprite = winImtext;
                ticketInfoText.SetActive(true);
                // f0 rounds to a whole number, so a win of 150.0 shows as 150.
                scanTextAc[i].text = "Win Points : " + scanInfo.Get_TICKETDETAILS_Result[0].WINAMOUNT.ToString("f0");
            }

            else if (values[0] == "YOU LOSE")
            {
                scanTextIm[i].sprite = lostText;
                scanEmote[i].sprite = lost;
                Debug.Log(scanInfo.Get_TICKETDETAILS_Result[0].NARRATION);
                ticketInfoText.SetActive(false);
            }
            else if (values[0] == "DELETED")
            {
                scanTextIm[i].sprite = deleteText;
                scanEmote[i].sprite = deleted;
                ticketInfoText.SetActive(false);
                Debug.Log(scanInfo.Get_TICKETDETAILS_Result[0].NARRATION);
            }
            else if (values[0] == "INVALID TICKET")
            {
                scanEmote[i].sprite = invalid;
                scanTextIm[i].sprite = invalidtext;
                ticketInfoText.SetActive(false);
                Debug.Log(scanInfo.Get_TICKETDETAILS_Result[0].NARRATION);
            }
            else if (values[0] == "RESULT NOT DECLARED")
            {
                scanTextIm[i].sprite = notDecText;
                scanEmote[i].sprite = notDeclared;
                ticketInfoText.SetActive(false);
                Debug.Log(scanInfo.Get_TICKETDETAILS_Result[0].NARRATION);
            }
            else if (values[0] == "INVALID COUNTER")
            {
                scanTextIm[i].sprite = invalidtext;
                scanEmote[i].sprite = counter;
                ticketInfoText.SetActive(false);
                Debug.Log(scanInfo.Get_TICKETDETAILS_Result[0].NARRATION);
            }



        }

        // Shows the running total even after a failed lookup.
        totalWIntxt.text = totalWin.ToString();

        scanDone = true;
    }

    #region localticket


    /// <summary>
    /// Builds one sale across all six games. For each game in backend order it deals the stake into
    /// bet slots, posts the bet, waits for acceptance and appends that game's section to a single
    /// PDF. The dice section finishes the slip with the total and a barcode of the local serial,
    /// and the file is then printed.
    /// </summary>
    IEnumerator startLocalTicket()
    {
        int currentInput = 0;
        // Int32.Parse runs before the first yield, right after ticketLocalButton's TryParse
        // returned a nonzero value, so the text parses.
        moneyInput = System.Int32.Parse(qty.text);

        // Deletes any slip still at the previous path. The new path is fixed, so every sale writes
        // the same file name.
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        path = Application.dataPath + "/printlp.pdf";


        Font font = FontFactory.GetFont("Arial", 8, Font.BOLD, BaseColor.BLACK);
        Font fontTwo = FontFactory.GetFont("Arial", 10, Font.BOLD, BaseColor.BLACK);

        // The stream stays open across every frame in which the loop waits on a network post,
        // until the dice case closes the document.
        using (FileStream fs = new System.IO.FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
        {
            // A narrow page 210 by 800 points with 1-point margins.
            Rectangle pageSize = new Rectangle(210, 800);
            Document document = new Document(pageSize, 1f, 1f, 1f, 1f);
            PdfWriter writer = PdfWriter.GetInstance(document, fs);

            document.Open();
            document.NewPage();
            // One pass per backend. Each pass builds the bet strings, posts them through
            // sendInfoAPI and waits for taskdone before writing anything, so a game appears on the
            // slip only after its post was accepted.
            for (int i = 0; i < 6; i++)
            {
                info = "";
                info2 = "";
                info3 = "";
                // Random.Range with int arguments excludes the upper bound, so the start slot is 0
                // to 6. The three slots used run from the start to the start plus 2, which is at
                // most slot 8.
                int random = UnityEngine.Random.Range(0, 7);
                int randomTwo = random + 3;
                for (int set = 0; set < points.Length; set++)
                {
                    points[set] = 0;
                }
                // Deals 10 points per unit round-robin across the three slots until all moneyInput
                // units are placed, so the slots sum to moneyInput * 10. Example: moneyInput 4 and
                // start 2 give slot 2 = 20, slot 3 = 10 and slot 4 = 10.
                while (currentInput < moneyInput)
                {
                    Debug.Log(currentInput);
                    for (int j = random; j < randomTwo; j++)
                    {

                        // Stops partway through a round once every unit is placed.
                        if (currentInput < moneyInput)
                        {
                            points[j] += 10;
                            currentInput++;
                        }

                    }
                }

                switch (i)
                {
                    case 0:

                        // Sorat and twelve numbers send an entry for every element of points,
                        // while the horse, A2B2 and wheel cases send the first ten.
                        for (int y = 0; y < points.Length; y++)
                        {
                            info = info + y.ToString() + ",";
                            info2 = info2 + points[y].ToString() + ",";
                            info3 += "1,";
                        }

                        loginID.urlFour = "https://ng2api2.draws.example/Home/";
                        StartCoroutine(sendInfoAPI(ticketNumbers[i]));
                        taskdone = false;
                        while (!taskdone)
                        {
                            yield return null;
                        }
                        // Only the Sorat section carries the slip header: user id, next draw time,
                        // today's date, the local serial and the time of purchase.
                        Paragraph game = new Paragraph(string.Format("ID : " + loginID.logedId, new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(game);
                        // Today.Date.ToString() prints the date with a midnight time in the
                        // current culture's format.
                        Paragraph para0 = new Paragraph(string.Format("Draw Time :" +nextDrawTime.text + "        Date: " +System.DateTime.Today.Date.ToString(), new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(para0);
                        Paragraph para8 = new Paragraph(string.Format("Ticket Number  : " +tickNumStr, new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(para8);
                        Paragraph para1 = new Paragraph(string.Format("DOP    :   " + System.DateTime.Now.ToString(), new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(para1);
                        Paragraph para3 = new Paragraph(string.Format("----------------------------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(para3);
                        Paragraph para4 = new Paragraph(string.Format("Game  :      Sorat", new object[0]), fontTwo)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(para4);
                        Paragraph para5 = new Paragraph(string.Format("----------------------------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(para5);
                        Paragraph para6 = new Paragraph(string.Format("Name                                Qty", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(para6);
                        Paragraph para7 = new Paragraph(string.Format("----------------------------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(para7);
                        // Each slot holding a quantity prints two spacer lines, then that slot's
                        // picture scaled to fit 70 points, followed by its quantity and a dashed
                        // rule.
                        for (int y = 0; y < points.Length; y++)
                        {
                            if (points[y] > 0)
                            {
                                Paragraph none = new Paragraph(string.Format("                             ", new object[0]), font)
                                {
                                    Alignment = Element.ALIGN_LEFT
                                };

                                document.Add(none);
                                Paragraph blankLine = new Paragraph(string.Format("", new object[0]), font)
                                {
                                    Alignment = Element.ALIGN_LEFT
                                };

                                document.Add(blankLine);
                                // The picture file is named by slot index and read from disk under
                                // Application.dataPath, so the PNG must exist there at run time.
                                iTextSharp.text.Image raw = iTextSharp.text.Image.GetInstance(Application.dataPath + "/Sprites/Print_sprites/" + y.ToString() + ".png");
                                raw.ScaleToFit(70, 70);
                                Paragraph spriteLine = new Paragraph();
                                spriteLine.Add(new Chunk(raw, 0, 0));
                                spriteLine.Add(new Phrase(
                                "           " + points[y].ToString()
                                , fontTwo));
                                spriteLine.Alignment = Element.ALIGN_LEFT;
                                document.Add(spriteLine);
                                Paragraph dashLine = new Paragraph(string.Format("-----------------------------------------------------------", new object[0]), font)
                                {
                                    Alignment = Element.ALIGN_LEFT
                                };

                                document.Add(dashLine);
                            }

                        }
                        // Resets the counter so the next game deals its units from zero.
                        currentInput = 0;
                        break;
                    case 1:

                        for (int y = 0; y < 10; y++)
                        {
                            info = info + y.ToString() + ",";
                            info2 = info2 + points[y].ToString() + ",";
                            info3 += "1,";
                        }

                        loginID.urlFour = "https://ng5hoapi.draws.example/Home/";
                        StartCoroutine(sendInfoAPI(ticketNumbers[i]));
                        taskdone = false;
                        while (!taskdone)
                        {
                            yield return null;
                        }
                        Paragraph game4 = new Paragraph(string.Format("                                    ", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(game4);
                        Paragraph paragraphs4 = new Paragraph(string.Format("Game  :      Horse Game", new object[0]), fontTwo)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphs4);
                        Paragraph paragraphs5 = new Paragraph(string.Format("----------------------------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphs5);
                        Paragraph paragraphsthree = new Paragraph(string.Format("Name                     Qty", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsthree);
                        Paragraph paragraphsseven = new Paragraph(string.Format("----------------------------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsseven);
                        for (int y = 0; y < points.Length; y++)
                        {
                            if (points[y] > 0)
                            {
                              Paragraph horseLine = new Paragraph();
                                // Every case prints the horse name and quantity; only the run of
                                // spaces differs by index, padding each name so the quantities
                                // roughly line up.
                                switch (y) {
                                    case 0:
                                        horseLine.Add(new Phrase(
                                horseNames[y] + "                  " + points[y].ToString()
                                , font));
                                        break;
                                    case 1:
                                        horseLine.Add(new Phrase(
                                horseNames[y] + "                  " + points[y].ToString()
                                , font));
                                        break;
                                    case 2:
                                        horseLine.Add(new Phrase(
                                horseNames[y] + "                     " + points[y].ToString()
                                , font));
                                        break;
                                    case 3:
                                        horseLine.Add(new Phrase(
                                horseNames[y] + "                  " + points[y].ToString()
                                , font));
                                        break;
                                    case 4:
                                        horseLine.Add(new Phrase(
                                horseNames[y] + "              " + points[y].ToString()
                                , font));
                                        break;
                                    case 5:
                                        horseLine.Add(new Phrase(
                                horseNames[y] + "                " + points[y].ToString()
                                , font));
                                        break;
                                    case 6:
                                        horseLine.Add(new Phrase(
                                horseNames[y] + "        " + points[y].ToString()
                                , font));
                                        break;
                                    case 7:
                                        horseLine.Add(new Phrase(
                                horseNames[y] + "                      " + points[y].ToString()
                                , font));
                                        break;
                                    case 8:
                                        horseLine.Add(new Phrase(
                                horseNames[y] + "                   " + points[y].ToString()
                                , font));
                                        break;
                                    case 9:
                                        horseLine.Add(new Phrase(
                                horseNames[y] + "                     " + points[y].ToString()
                                , font));
                                        break;
                                }
                               
                                horseLine.Alignment = Element.ALIGN_LEFT;
                                document.Add(horseLine);
                            }

                        }
                        currentInput = 0;
                        break;
                    case 2:

                        for (int y = 0; y < 10; y++)
                        {
                            info = info + y.ToString() + ",";
                            info2 = info2 + points[y].ToString() + ",";
                            info3 += "1,";
                        }
                        loginID.urlFour = "https://ng2api1.draws.example/Home/";
                        StartCoroutine(sendInfoAPI(ticketNumbers[i]));
                        taskdone = false;
                        while (!taskdone)
                        {
                            yield return null;
                        }
                        Paragraph game1 = new Paragraph(string.Format("                                    ", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(game1);
                        Paragraph paragraphsfive = new Paragraph(string.Format(" Game  :       A2B2", new object[0]), fontTwo)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsfive);
                        Paragraph paragraphstwo = new Paragraph(string.Format("----------------------------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphstwo);
                        Paragraph paragraphsfour = new Paragraph(string.Format("Num      Qty", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsfour);
                        Paragraph paragraphssix = new Paragraph(string.Format("----------------------------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphssix);
                        for (int y = 0; y < points.Length; y++)
                        {
                            if (points[y] > 0) {
                                // Labels each slot with aTwoNames at the same index.
                                Paragraph aTwoLine = new Paragraph();
                                aTwoLine.Add(new Phrase(
                                aTwoNames[y] + "             " + points[y].ToString()
                                , font));
                                aTwoLine.Alignment = Element.ALIGN_LEFT;
                                document.Add(aTwoLine);
                                Paragraph dashLine = new Paragraph(string.Format("-----------------------------------------------------------", new object[0]), font)
                                {
                                    Alignment = Element.ALIGN_LEFT
                                };

                                document.Add(dashLine);
                            }

                        }
                        currentInput = 0;
                        break;
                    case 3:

                        for (int y = 0; y < 10; y++)
                        {
                            info = info + y.ToString() + ",";
                            info2 = info2 + points[y].ToString() + ",";
                            info3 += "1,";
                        }

                        loginID.urlFour = "https://ng2api3.draws.example/Home/";
                        StartCoroutine(sendInfoAPI(ticketNumbers[i]));
                        taskdone = false;
                        while (!taskdone)
                        {
                            yield return null;
                        }
                        Paragraph game2 = new Paragraph(string.Format("                                    ", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(game2);
                        Paragraph paragraphseight = new Paragraph(string.Format("Game  :      Wheel Game", new object[0]), fontTwo)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphseight);
                        Paragraph paragraphsnine = new Paragraph(string.Format("----------------------------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsnine);
                        Paragraph paragraphsten = new Paragraph(string.Format("Num      Qty", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsten);
                        Paragraph paragraphseleven = new Paragraph(string.Format("----------------------------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphseleven);
                        for (int y = 0; y < points.Length; y++)
                        {
                            if (points[y] > 0)
                            {
                                // Wheel slots are labelled by their 0-based index.
                                Paragraph wheelLine = new Paragraph();
                                wheelLine.Add(new Phrase(
                                y.ToString() + "             " + points[y].ToString()
                                , font));
                                wheelLine.Alignment = Element.ALIGN_LEFT;
                                document.Add(wheelLine);
                                Paragraph dashLine = new Paragraph(string.Format("-----------------------------------------------------------", new object[0]), font)
                                {
                                    Alignment = Element.ALIGN_LEFT
                                };

                                document.Add(dashLine);
                            }

                        }
                        currentInput = 0;
                        break;
                    case 4:

                        for (int y = 0; y < points.Length; y++)
                        {
                            info = info + y.ToString() + ",";
                            info2 = info2 + points[y].ToString() + ",";
                            info3 += "1,";
                        }

                        loginID.urlFour = "https://ng512api.draws.example/Home/";
                        StartCoroutine(sendInfoAPI(ticketNumbers[i]));
                        taskdone = false;
                        while (!taskdone)
                        {
                            yield return null;
                        }
                        Paragraph game3 = new Paragraph(string.Format("                                    ", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(game3);
                        Paragraph paragraphstwelve = new Paragraph(string.Format("Game  :      Twelve Numbers", new object[0]), fontTwo)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphstwelve);
                        Paragraph paragraphsthirteen = new Paragraph(string.Format("----------------------------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsthirteen);
                        Paragraph paragraphsfourteen = new Paragraph(string.Format("Num      Qty", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsfourteen);
                        Paragraph paragraphsfifteen = new Paragraph(string.Format("----------------------------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsfifteen);
                        // Twelve-number labels are 1-based, so slot 0 prints as 1.
                        int points0 = 0;
                        for (int y = 0; y < points.Length; y++)
                        {
                            points0 = y + 1;
                            if (points[y] > 0)
                            {
                                Paragraph twelveLine = new Paragraph();
                                twelveLine.Add(new Phrase(
                                points0.ToString() + "             " + points[y].ToString()
                                , font));
                                twelveLine.Alignment = Element.ALIGN_LEFT;
                                document.Add(twelveLine);
                                Paragraph dashLine = new Paragraph(string.Format("-----------------------------------------------------------", new object[0]), font)
                                {
                                    Alignment = Element.ALIGN_LEFT
                                };

                                document.Add(dashLine);
                            }

                        }
                        currentInput = 0;
                        break;
                    // Dice ignores the dealt points. The whole game stake, moneyInput * 10, goes
                    // on one of the first three positions chosen by betRange, and the other seven
                    // positions get 0.
                    case 5:
                        

                        loginID.urlFour = "https://ng5diapi.draws.example/Home/";
                         // Int range 0 to 3 excludes 3, giving 0, 1 or 2.
                         betRange = UnityEngine.Random.Range(0, 3);
                       

                        for (int y = 0; y < 10; y++)
                        {

                            if (y == betRange)
                            {
                                // Example: moneyInput 4 and betRange 1 give a qty string of
                                // 0,40,0,0,0,0,0,0,0,0, with the trailing comma.
                                info2 = info2 + moneyInput * 10 + ",";
                            }
                            else
                            {
                                info2 += "0,";
                            }
                            info = info + y.ToString() + ",";
                            info3 += "1,";
                        }

                        StartCoroutine(sendInfoAPI(ticketNumbers[i]));
                        taskdone = false;
                        while (!taskdone)
                        {
                            yield return null;
                        }
                        Paragraph paragraphsTwentyOne = new Paragraph(string.Format("Game  :     Dice", new object[0]), fontTwo)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsTwentyOne);
                        Paragraph par4 = new Paragraph(string.Format("----------------------------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(par4);
                        Paragraph paragraphsTwentyTwo = new Paragraph(string.Format("                                            ", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsTwentyTwo);
                        Paragraph paragraphsTwentyThree = new Paragraph(string.Format("                                            ", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsTwentyThree);
                        Paragraph paragraphsTwentyFour = new Paragraph(string.Format("                                            ", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsTwentyFour);
                        Paragraph paragraphsTwentyFive = new Paragraph(string.Format("                                            ", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsTwentyFive);
                        // The picture is scaled to fit 130 points, and the stake line printed
                        // after it sits below it.
                        iTextSharp.text.Image xeroxImage = iTextSharp.text.Image.GetInstance(Application.dataPath + "/Sprites/xerox.png");
                        xeroxImage.ScaleToFit(130, 130);
                        Paragraph xeroxLine = new Paragraph();
                        xeroxLine.Add(new Chunk(xeroxImage, 0, 0));
                        xeroxLine.Alignment = Element.ALIGN_LEFT;
                        document.Add(xeroxLine);

                        Paragraph paragraphsTwentySeven = xeroxLine;
                        // The stake line is indented further as betRange grows, placing the amount
                        // under one of three columns of the picture. xeroxLine is only the
                        // starting value, and each possible betRange replaces it.
                        if (betRange == 0)
                        {
                            paragraphsTwentySeven = new Paragraph(((
                            "    "  + (moneyInput * 10)).ToString()
                            ), font);
                            Debug.Log(betRange);
                        }
                        else if (betRange == 1)
                        {
                            paragraphsTwentySeven = new Paragraph(((
                            "                         " + (moneyInput * 10)).ToString()
                            ), font);
                            Debug.Log(betRange);
                        }
                        else if (betRange == 2)
                        {
                            paragraphsTwentySeven = new Paragraph(((
                            "                                               " + (moneyInput * 10)).ToString()
                            ), font);
                            Debug.Log(betRange);
                        }
                        paragraphsTwentySeven.Alignment = Element.ALIGN_LEFT;
                            document.Add(paragraphsTwentySeven);
                       

                        Paragraph par3 = new Paragraph(string.Format("-----------------------------------------------------------", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(par3);
                        // Total for the whole slip: 10 points per unit in each of six games.
                        Paragraph paragraphsTwentySix = new Paragraph(string.Format("Points  : "+(moneyInput * 60)), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsTwentySix);
                        Paragraph paragraphsTwentyEight = new Paragraph(string.Format("FOR AMUSEMENT PURPOSE ONLY.", new object[0]), font)
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsTwentyEight);
                        Paragraph paragraphsTwentyNine = new Paragraph(string.Format("                                    ", new object[0]))
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsTwentyNine);
                        Paragraph paragraphsThirty = new Paragraph(string.Format("                                    ", new object[0]))
                        {
                            Alignment = Element.ALIGN_LEFT
                        };

                        document.Add(paragraphsThirty);

                        // The barcode encodes the local serial, the same key scanAll reads from
                        // PlayerPrefs, so scanning a slip fills the serial field with that key.
                        // StartStopText false leaves the start and stop characters out of the
                        // printed text.
                        PdfContentByte cb = writer.DirectContent;
                        Barcode128 code128 = new Barcode128();
                        code128.TextAlignment = Element.ALIGN_LEFT;
                        code128.Code = tickNumStr;
                        code128.StartStopText = false;
                        code128.CodeType = Barcode.EAN13;
                        code128.Extended = true;
                        iTextSharp.text.Image img128 = code128.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);
                        Paragraph img = new Paragraph();
                        img.Add(new Chunk(img128, 0, 0));
                        img.Alignment = Element.ALIGN_LEFT;
                        document.Add(img);
                        // The document and writer close inside the last case, so the PDF is
                        // complete before the using block disposes the stream and PrintFiles runs.
                        document.Close();
                        writer.Close();
                        currentInput = 0;
                        // Lifts the overlay that ticketLocalButton raised.
                        touchDisable.gameObject.SetActive(false);
                        break;

                }
            }
        }
        lptog.interactable = true;
        PrintFiles();


    }

    /// <summary>
    /// Hands the slip to the shell Print verb of the default PDF handler, then switches the lp
    /// toggle off and clears qty. The slip is deleted when that process exits. A null path or a
    /// missing file is only logged.
    /// </summary>
    void PrintFiles()
    {
        Debug.Log(path);
        if (path == null)
            return;

        if (File.Exists(path))
        {
            Debug.Log("file found");
        }
        else
        {
            Debug.Log("file not found");
            return;
        }
        try
        {
            Process printProcess = new Process();
            printProcess.StartInfo.CreateNoWindow = true;
            printProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            printProcess.StartInfo.UseShellExecute = true;
            printProcess.StartInfo.FileName = path;
            printProcess.StartInfo.Verb = "Print";
            printProcess.Start();
            printProcess.EnableRaisingEvents = true;
            // This handler fires only because EnableRaisingEvents is set, and it deletes the slip
            // once the print process ends.
            printProcess.Exited += (sender, e) => File.Delete(path);
            lptog.isOn = false;
            lptog.interactable = true;
            qty.text = "";
        }
        catch (System.Exception e)
        {
            // If the process can't be started, the error is logged and the toggle and qty are left
            // as they were.
            Debug.Log(e);
        }
    }
    /// <summary>
    /// Starts a new sale. It bumps the local serial and reserves one server ticket number per
    /// backend in order, waiting on scanDone after each request.
    /// </summary>
    IEnumerator ticketAll()
    {
        if (PlayerPrefs.HasKey("lastTic"))
        {
            // The counter is stored in PlayerPrefs as a string, so serials keep counting across
            // restarts. Example: lastTic 41 gives 42, which is saved back before any request; with
            // no key the first serial is 1.
            tickNumStr = ((int.Parse(PlayerPrefs.GetString("lastTic"))) + 1).ToString();
            PlayerPrefs.SetString("lastTic", tickNumStr);
        }
        else
        {
            tickNumStr = 1.ToString();
            PlayerPrefs.SetString("lastTic", tickNumStr);
        }
        // Starts the list empty so the new serial records only this sale's numbers.
        localTic = "";


        for (int i = 0; i < 6; i++)
        {
            switch (i)
            {
                case 0:
                    loginID.urlFour = "https://ng2api2.draws.example/Home/";
                    StartCoroutine(ticketInfAPI(i));
                    scanDone = false;
                    while (!scanDone)
                    {
                        yield return null;
                    }
                    break;
                case 1:
                    loginID.urlFour = "https://ng5hoapi.draws.example/Home/";
                    StartCoroutine(ticketInfAPI(i));
                    scanDone = false;
                    while (!scanDone)
                    {
                        yield return null;
                    }
                    break;
                case 2:
                    loginID.urlFour = "https://ng2api1.draws.example/Home/";
                    StartCoroutine(ticketInfAPI(i));
                    scanDone = false;
                    while (!scanDone)
                    {
                        yield return null;
                    }
                    break;
                case 3:
                    loginID.urlFour = "https://ng2api3.draws.example/Home/";
                    StartCoroutine(ticketInfAPI(i));
                    scanDone = false;
                    while (!scanDone)
                    {
                        yield return null;
                    }
                    break;
                case 4:
                    loginID.urlFour = "https://ng512api.draws.example/Home/";
                    StartCoroutine(ticketInfAPI(i));
                    scanDone = false;
                    while (!scanDone)
                    {
                        yield return null;
                    }
                    break;
                case 5:
                    loginID.urlFour = "https://ng5diapi.draws.example/Home/";
                    StartCoroutine(ticketInfAPI(i));
                    scanDone = false;
                    while (!scanDone)
                    {
                        yield return null;
                    }
                    break;
            }
        }
        // The controls that lpToggle locked come back only after all six reservations finish. If a
        // request fails, loginSlow loads instead.
        lptog.interactable = true;
        lpPlaybutton.interactable = true;
        scanButton.interactable = true;
    }
    /// <summary>
    /// Asks the backend in urlFour for a new ticket number for this user. The number is stored at
    /// ticketNumbers[i] for the bet post and appended to localTic for the scan lookup.
    /// </summary>
    IEnumerator ticketInfAPI(int i)
    {
        ticketNumarray ticketInfo = new ticketNumarray();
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
            ticketInfo = JsonUtility.FromJson<ticketNumarray>(www.downloadHandler.text);
            ticketNumbers[i] = ticketInfo.SaveTicket_Generatenew2_result[0].Ticket_Number;
            localTic = localTic + ticketInfo.SaveTicket_Generatenew2_result[0].Ticket_Number + ",";
            Debug.Log(www.downloadHandler.text);
            Debug.Log(ticketInfo.SaveTicket_Generatenew2_result[0].Ticket_Number);
            // Because the list is saved after each number, the key holds a partial list if a later
            // request fails. After all six it holds six numbers, each followed by a comma.
            PlayerPrefs.SetString(tickNumStr,localTic);
            Debug.Log(PlayerPrefs.GetString(tickNumStr));

            scanDone = true;
        }
    }


    /// <summary>
    /// Picks the backend from the slot index itself, because urlFour holds whatever the last scan
    /// left. It then claims the ticket and takes the balance the server returns.
    /// </summary>
    IEnumerator claimPointsApi(string tickNum, int i)
    {
        switch (i)
        {
            case 0:
                loginID.urlFour = "https://ng2api2.draws.example/Home/";
                break;
            case 1:
                loginID.urlFour = "https://ng5hoapi.draws.example/Home/";
                break;
            case 2:
                loginID.urlFour = "https://ng2api1.draws.example/Home/";
                break;
            case 3:
                loginID.urlFour = "https://ng2api3.draws.example/Home/";
                break;
            case 4:
                loginID.urlFour = "https://ng512api.draws.example/Home/";
                break;
            case 5:
                loginID.urlFour = "https://ng5diapi.draws.example/Home/";
                break;
        }

        claimpointsArray claimInfo = new claimpointsArray();

        Debug.Log(loginID.urlFour + "Get_ClaimDetails/?username=" + loginID.logedId + "&TICKETNUMBER=" + tickNum);
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Get_ClaimDetails/?username=" + loginID.logedId + "&TICKETNUMBER=" + tickNum);
        yield return www.SendWebRequest();

        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            claimInfo = JsonUtility.FromJson<claimpointsArray>(www.downloadHandler.text);
            Debug.Log(www.downloadHandler.text);

            // The server's balance replaces the local value rather than having the win added to
            // it, so the display matches the server.
            buttonLogic.mainMoney = claimInfo.Get_ClaimDetails_Result[0].BALANCE_POINTS;
            balance.text = buttonLogic.mainMoney.ToString();
        }

        // Set on both success and failure, so claimPointsFunc always moves on.
        scanDone = true;
    }





    /// <summary>
    /// Posts one game's bet for ticketNumber to the backend in urlFour. It uses the bet strings and
    /// moneyInput that startLocalTicket left in fields, plus the draw time shown on screen and the
    /// current draw id.
    /// </summary>
    IEnumerator sendInfoAPI( string ticketNumber)
    {

        resultsInfo resultInfo = new resultsInfo();

        WWWForm infoSend = new WWWForm();
        infoSend.AddField("drawtime", nextDrawTime.text);
        infoSend.AddField("drawid", currentdrawid);
        infoSend.AddField("retailerid", loginID.logedId);
        infoSend.AddField("ticketnumber", ticketNumber);
        // Both totals are this game's share of the stake, 10 points per unit.
        infoSend.AddField("totalqty", moneyInput*10);
        infoSend.AddField("totalpoints", moneyInput*10);
        infoSend.AddField("number", info);
        infoSend.AddField("qty", info2);
        infoSend.AddField("point", info3);
        infoSend.AddField("numbers1", info);
        infoSend.AddField("setnames", info3);
        infoSend.AddField("IMEIno", "IMEI_PLACEHOLDER");
        Debug.Log(info2);
        UnityWebRequest www = UnityWebRequest.Post(loginID.urlFour + "SaveTicket_advance10/", infoSend);
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");

        }
        else
        {

            resultInfo = JsonUtility.FromJson<resultsInfo>(www.downloadHandler.text);

            if (www.error != null)
            {
                Debug.Log("Error" + www.error);
                SceneManager.LoadScene(0);

            }
            else
            {

                // Any Status other than the exact string False counts as accepted and lets
                // startLocalTicket continue. A rejection loads loginSlow and leaves taskdone
                // false.
                if (resultInfo.api_result[0].Status != "False")
                {

                    taskdone = true;
                }
                else
                {
                    Debug.Log("Error" + www.downloadHandler.text);
                    SceneManager.LoadScene("loginSlow");
                }




                // The returned balance is taken in both outcomes.
                buttonLogic.mainMoney = resultInfo.api_result[0].Balance;
                balance.text = buttonLogic.mainMoney.ToString();
               
            }
        }
    }
    /// <summary>
    /// Fetches the last result and next-draw data from each backend in order, waiting on lastDone.
    /// Each fetch overwrites timer, nextDrawTime and currentdrawid, so the values from the dice
    /// backend (index 5) are the ones that remain.
    /// </summary>
    public IEnumerator getLastApiAll()
    {
        Debug.Log("how");
        for (int i = 0; i < 6; i++)
        {
            switch (i)
            {
                case 0:
                    loginID.urlFour = "https://ng2api2.draws.example/Home/";
                    StartCoroutine(lastfiveAPI(i));
                    lastDone = false;
                    while (!lastDone)
                    {
                        yield return null;
                    }
                 
                    break;

                case 1:
                    loginID.urlFour = "https://ng5hoapi.draws.example/Home/";
                    StartCoroutine(lastfiveAPI(i));
                    lastDone = false;
                    while (!lastDone)
                    {
                        yield return null;
                    }
                  
                    break;

                case 2:
                    loginID.urlFour = "https://ng2api1.draws.example/Home/";
                    StartCoroutine(lastfiveAPI(i));
                    lastDone = false;
                    while (!lastDone)
                    {
                        yield return null;
                    }
                  
                    break;

                case 3:
                    loginID.urlFour = "https://ng2api3.draws.example/Home/";
                    StartCoroutine(lastfiveAPI(i));
                    lastDone = false;
                    while (!lastDone)
                    {
                        yield return null;
                    }
                   
                    break;

                case 4:
                    loginID.urlFour = "https://ng512api.draws.example/Home/";
                    StartCoroutine(lastfiveAPI(i));
                    lastDone = false;
                    while (!lastDone)
                    {
                        yield return null;
                    }
                  
                    break;

                case 5:
                    loginID.urlFour = "https://ng5diapi.draws.example/Home/";
                    StartCoroutine(lastfiveAPI(i));
                    lastDone = false;
                    while (!lastDone)
                    {
                        yield return null;
                    }
                    
                    break;
            }
        }

        // The lp area is unblocked only when the lp toggle is on. Because Update blocks it in the
        // last 20 seconds, the refresh after a draw is what reopens it.
        if (lptog.isOn) {
            lpTouchDisable.SetActive(false);
        }
        // Removes the startup overlay raised in Start.
        apiTouchDisable.SetActive(false);
    }


    /// <summary>
    /// Of these fields, only RESULT, CURRENTDRAWID, CURRENTDRAWTIME and ServerTime are read here.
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
        public string DrawID;
        public string CURRENTDRAWID;
        public string CURRENTDRAWTIME;
    }

    [Serializable]
    public class lastfiveObj
    {
        public lastfive[] api_result;
    }

    /// <summary>
    /// Balance is the user's balance after the post. A Status of False marks a rejected bet.
    /// </summary>
    [Serializable]
    public class resultInfo
    {
        public float Balance;
        public string Status;
    }

    [Serializable]
    public class resultsInfo
    {
        public resultInfo[] api_result;
    }




    /// <summary>
    /// Reads the last result and the next draw from the backend in urlFour, shows the result on
    /// game tile i and resets the countdown and draw fields.
    /// </summary>
    public IEnumerator lastfiveAPI(int i)
    {
        lastfiveObj lastview = new lastfiveObj();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_sp_last5result/?PlayerID=" + loginID.logedId);
        Debug.Log(loginID.urlFour + "Fun_sp_last5result/?PlayerID=" + loginID.logedId);
        // A 4-second timeout turns a slow backend into an error, which loads loginSlow.
        www.timeout = 4;
        yield return www.SendWebRequest();
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);

            SceneManager.LoadScene("loginSlow");
        }
        else
        {
            lastview = JsonUtility.FromJson<lastfiveObj>(www.downloadHandler.text);
            Debug.Log(www.downloadHandler.text);

            // h:mm is a 12-hour format with no AM/PM, so a draw at 14:05 shows as 2:05. The same
            // text is posted as drawtime and printed on the slip.
            dateValue5 = System.DateTime.Parse(lastview.api_result[0].CURRENTDRAWTIME);
            nextDrawTime.text = dateValue5.ToString("h:mm");
        
            // RESULT must be an integer that is a valid index into this game's sprite array.
            int results = int.Parse(lastview.api_result[0].RESULT);
            currentdrawid = lastview.api_result[0].CURRENTDRAWID;
            
            datevalue2 =  System.DateTime.Parse(lastview.api_result[0].ServerTime);
            DateTime dateValue3 = System.DateTime.Parse(lastview.api_result[0].CURRENTDRAWTIME);
            datetime3 = lastview.api_result[0].CURRENTDRAWTIME;
            // The countdown is measured against server time, not the device clock. Example: a draw
            // at 14:05:00 with server time 14:01:30 gives 210 seconds, shown as 03:30.
            timer = (dateValue3 - datevalue2).TotalSeconds;
            switch (i)
            {
                case 0:
                    sor.sprite = soratRef[results];
                    break;
                case 1:
                    hor.sprite = horseRef[results];
                    break;
                case 2:
                    atw.sprite = ATwoRef[results];
                    break;
                case 3:
                    whee.sprite = WheelRef[results];
                    break;
                case 4:
                    twel.sprite = TwelveRef[results];
                    break;
                case 5:
                    die.sprite = diceRef[results];
                    break;

            }
            lastDone = true;

        }
    }
    #endregion
}
