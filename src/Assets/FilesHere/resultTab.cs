/*
 * Drives a report screen that fetches per-day cash summary or summarized ledger rows from several
 * backend hosts for a chosen date range, shows them as instantiated row prefabs, totals them and
 * writes the result to a narrow PDF that PrintFiles can send to the system print verb. Two sets of
 * day/month/year dropdowns pick the range; dayAdjust and dayAdjustwo rebuild the day lists when a
 * month changes, and the label texts become the query parameters. reportAll and reportAllTwo point
 * loginID.urlFour at one host at a time, start sentPointsAPI or ledgerPointsAPI, and wait on the
 * shared scanDone flag before moving to the next host. The float fields add up across hosts, so
 * each caller zeroes them and clears its row panel before a run, and the PDF is written only after
 * the last host answers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.IO;
using System.Diagnostics;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
public class resultTab : MonoBehaviour
{
    /// <summary>
    /// Start-date pickers. Their value is a zero-based option index, so January is month value 0
    /// and the 1st is day value 0.
    /// </summary>
    public TMP_Dropdown month,day,year;
    /// <summary>
    /// End-date pickers, kept in step by dayAdjustwo the same way dayAdjust handles the start
    /// pickers.
    /// </summary>
    public TMP_Dropdown monthTwo, dayTwo, yearTwo;
    public TextMeshProUGUI contentText, contentTextTwo;
    /// <summary>
    /// Texts read back as query parameters and printed dates: label, label3 and label2 supply the
    /// start day, month and two-digit year, and label21, label23 and label22 supply the end ones.
    /// </summary>
    public TextMeshProUGUI label,label2,label3, label21, label22, label23;
    /// <summary>
    /// Cash-summary totals, written by reportAll once every host has answered.
    /// </summary>
    public TextMeshProUGUI totalPlay, totalcomision, totalOpoint, totalWin;
    /// <summary>
    /// Ledger totals, written by reportAllTwo once every host has answered.
    /// </summary>
    public TextMeshProUGUI ledgerPlay, ledgercomision, ledgerwinning, ledgerPurchase, ledgerNpCom, ledgerAgent;    
    /// <summary>
    /// touchDisable is shown while requests run and hidden when a report finishes; claimAll and
    /// ledgerAll switch between the cash-summary and ledger views.
    /// </summary>
    public GameObject result_tab,claimTab,resultPrefab,claimPrefab,claimallprefab,winHeader,allHeader,passwordChange,dates,touchDisable,claimAll,ledgerAll;
    /// <summary>
    /// Row containers: claimPanelone holds cash-summary rows and claimPanelTwo holds ledger rows,
    /// and printAll and printAllTwo read the rows back from them in child order.
    /// </summary>
    public Transform claimPanelone,resultPanelone,claimPanelTwo;
    /// <summary>
    /// Zero-based month indices that get a 31-entry day list; month index 1 gets 29 entries and
    /// every other month gets 30.
    /// </summary>
    public List<int> dayContain = new List<int>();
    public Button result, claim, passw;
    public Color selectedButton, defaultColor;
    /// <summary>
    /// Static helper used by selectAll, which passes it each collected row's ticket text.
    /// </summary>
    public static claimHelp claimObjHelp;
    public Toggle selectAllTog,allticket,winticket;
    public bool winSort;
    /// <summary>
    /// Running totals that the API coroutines add to across every queried host; sortInt is 1 when
    /// all tickets are selected and 0 for winning tickets.
    /// </summary>
    public float sortInt,sentPoints,winPoints,commission,opPoint,ntwoCom,agentPay;
    /// <summary>
    /// Every row component built by either API coroutine is appended here, and nothing in this
    /// class removes entries.
    /// </summary>
    public List<claimData> recieveList = new List<claimData>();
    /// <summary>
    /// Handshake between the report loops and the API coroutines: a loop clears it and polls every
    /// frame until the coroutine sets it after building its rows.
    /// </summary>
    private bool scanDone;
    /// <summary>
    /// One element of the cash-summary JSON. JsonUtility matches field names to keys exactly,
    /// including case, and every value arrives as a string that sentPointsAPI converts with
    /// float.Parse.
    /// </summary>
    [System.Serializable] 
    public class sentclass   
    {      
        public string RDATE;    
        public string OEPNING_BALANCE;     
        public string Points;
        public string Play;
        public string Winning;
        public string COMMISSION;
        public string NETAMOUNT;
        public string PAYABLEAMOUNT;
        public string PURCHASE;
    }
    [System.Serializable]    
    public class sentObj
    {
       public sentclass[] Fun_GET_SP_CASHSUMMARY_FROMTO_Result;
    }
    [System.Serializable]
    public class ledgerclass
    {
        public string rDATE;
        public string POINT;
        public string Percentage;
        public string WINNING;
        public string cOMMISSION;
        public string GrossPAY;
        public string Dateid;
        public string NetToPayPer;
        public string NETTOPAYRetailer;
        public string NETTOPAY;
        public string Purchase;
        public string OLDOUTSTANDING;
        public string CURRENTOUTSTANDING;
        public string CURRENTPAID;
        public string NETOUTSTANDING;

    }
    [System.Serializable]
    public class ledgerobj
    {
        public ledgerclass[] Fun_GET_SP_summarized_ledger_Result;
    }
    /// <summary>
    /// Sets both date ranges to today and runs the cash summary once for that one-day range.
    /// </summary>
    public void Start()
    {
        
        // DateTime.Month is 1-based and the dropdown is zero-based, so March (3) becomes index 2.
        month.value = System.DateTime.Now.Month - 1;


        monthTwo.value = System.DateTime.Now.Month - 1;

        // Only monthTwo is tested, but both month dropdowns were just set to the same month, so
        // both day lists get the same length.
        if (dayContain.Contains(monthTwo.value))
        {
            day.ClearOptions();
            dayTwo.ClearOptions();
            // i runs from 1 to 31, which gives 31 entries.
            for (int i = 1; i < 32; i++)
            {
                dayTwo.options.Add(new TMP_Dropdown.OptionData() { text = i.ToString() });
                day.options.Add(new TMP_Dropdown.OptionData() { text = i.ToString() });
            }
        }
        
        else
        {


            day.options.Clear();
            dayTwo.ClearOptions();
            
            // Index 1 is February, where i runs from 1 to 29 for 29 entries; other months run from
            // 1 to 30.
            for (int i = 1; i < (monthTwo.value == 1 ? 30 : 31); i++)
            {
                dayTwo.options.Add(new TMP_Dropdown.OptionData() { text = i.ToString() });
                day.options.Add(new TMP_Dropdown.OptionData() { text = i.ToString() });
            }

        }
        // The 15th maps to index 14.
        day.value = System.DateTime.Now.Day - 1;
        UnityEngine.Debug.Log(day.value);
        // For the 1st the index stays 0, so the caption label is written as 1 directly and the
        // query and PDF read day 1.
        if (day.value == 0)
        {
            label.text = "1";
        }

        dayTwo.value = System.DateTime.Now.Day - 1;
        // Same handling of the 1st for the end-date caption.
        if (dayTwo.value == 0)
        {
            label21.text = "1";
        }

        UnityEngine.Debug.Log(buttonLogic.mainMoney);
        // Fetches the default today-to-today cash summary.
        StartCoroutine(reportAll());
    }

    /// <summary>
    /// Rebuilds the start-day list for the selected month and keeps the chosen index where it can.
    /// For example, the 10th (index 9) survives a change from January to April, because April still
    /// lists 30 days.
    /// </summary>
    public void dayAdjust()
    {
        // The index is saved first because ClearOptions discards the option list it refers to.
        int temp = day.value;
        // Month index 1 is February, which gets 29 entries.
        if(month.value == 1)
        {
            day.ClearOptions();
            for (int i = 1; i < 30; i++)
            {
                day.options.Add(new TMP_Dropdown.OptionData() { text = i.ToString() });
            }
            // Index 0 is not assigned again; the caption is written as 1 instead, matching Start.
            if(temp == 0)
            {
                label.text = "1";
            }
            else
            {
                day.value = temp;
            }
            
        }
        else
        {
            // Months listed in dayContain get 31 entries.
            if (dayContain.Contains(month.value))
            {
                day.ClearOptions();
                for (int i = 1; i < 32; i++)
                {
                    day.options.Add(new TMP_Dropdown.OptionData() { text = i.ToString() });
                }
                if (temp == 0)
                {
                    label.text = "1";
                }
                else
                {
                    day.value = temp;
                }

            }
            else
            {
                // Every other month gets 30 entries.
                day.ClearOptions();
                for (int i = 1; i < 31; i++)
                {
                    day.options.Add(new TMP_Dropdown.OptionData() { text = i.ToString() });
                }
                if (temp == 0)
                {
                    label.text = "1";
                }
                else
                {
                    day.value = temp;
                }

            }
        }

    }

    /// <summary>
    /// Rebuilds the end-day list in the same way as dayAdjust, using monthTwo and writing label21
    /// when the index is 0.
    /// </summary>
    public void dayAdjustwo() 
    {
        int temp = dayTwo.value;
        if (monthTwo.value == 1)
        {
            dayTwo.ClearOptions();
            for (int i = 1; i < 30; i++)
            {
                dayTwo.options.Add(new TMP_Dropdown.OptionData() { text = i.ToString() });
            }
            if (temp == 0)
            {
                label21.text = "1";
            }
            else
            {
                dayTwo.value = temp;
            }

        }
        else
        {
            if (dayContain.Contains(monthTwo.value))
            {
                dayTwo.ClearOptions();
                for (int i = 1; i < 32; i++)
                {
                    dayTwo.options.Add(new TMP_Dropdown.OptionData() { text = i.ToString() });
                }
                if (temp == 0)
                {
                    label21.text = "1";
                }
                else
                {
                    dayTwo.value = temp;
                }

            }
            else
            {
                dayTwo.ClearOptions();
                for (int i = 1; i < 31; i++)
                {
                    dayTwo.options.Add(new TMP_Dropdown.OptionData() { text = i.ToString() });
                }
                if (temp == 0)
                {
                    label21.text = "1";
                }
                else
                {
                    dayTwo.value = temp;
                }

            }
        }
    }

    /// <summary>
    /// Switches to the cash-summary tab, highlights its button and runs the report again.
    /// </summary>
    public void resultPanel() 
    {
        passwordChange.SetActive(false);
        result_tab.SetActive(true);
        claimTab.SetActive(false);
        dates.SetActive(true);

        passw.image.color = defaultColor;
        result.image.color = selectedButton;
        claim.image.color = defaultColor;
        
        allResults();
    }
    
    /// <summary>
    /// Zeroes the cash-summary totals and clears the old rows before reportAll adds new ones,
    /// because sentPointsAPI adds onto these fields rather than overwriting them.
    /// </summary>
    public void allResults() 
    {
        
        claimAll.SetActive(true);
        ledgerAll.SetActive(false);
        // touchDisable stays active until reportAll finishes and hides it.
        touchDisable.SetActive(true);
        sentPoints = 0;
        winPoints = 0;
        opPoint = 0;
        commission = 0;
        // Destroy takes effect at the end of the frame, and new rows appear only after a network
        // reply, so old and new rows are not mixed when printAll reads the panel.
        foreach(Transform child in claimPanelone)
        {
            Destroy(child.gameObject);
        }

        StartCoroutine(reportAll());
    }
    
    public void claimtPanel()
    {
       
    }

    /// <summary>
    /// Shows the password panel and hides the date pickers, because no report runs on this tab.
    /// </summary>
    public void passwordPanel()
    {
        dates.SetActive(false);
        passwordChange.SetActive(true);
        result_tab.SetActive(false);
        claimTab.SetActive(false);

        result.image.color = defaultColor;
        claim.image.color = defaultColor;
        passw.image.color = selectedButton;
    }
    
    /// <summary>
    /// Handler for the all-tickets toggle. When it turns on, it clears the winning toggle, sets
    /// sortInt to 1 and makes itself non-interactable, so it cannot be switched off directly; only
    /// turning winticket on makes it interactable again.
    /// </summary>
    public void allClaim()
    {
        if (allticket.isOn)
        {
            winSort = false;
            winticket.isOn = false;
            sortInt = 1;
            allticket.interactable = false;
            winticket.interactable = true;
            winHeader.SetActive(false);
            allHeader.SetActive(true);
        }
    }

    /// <summary>
    /// Switches to the ledger view and rebuilds it. All six totals are zeroed, including ntwoCom
    /// and agentPay, which only ledgerPointsAPI adds to. The ledger rows are destroyed and
    /// reportAllTwo queries the hosts again.
    /// </summary>
    public void ledger()
    {
        touchDisable.SetActive(true);
        sortInt = 1;
        result_tab.SetActive(false);
        claimTab.SetActive(true);
        passwordChange.SetActive(false);

        result.image.color = defaultColor;
        claim.image.color = selectedButton;
        passw.image.color = defaultColor;

        dates.SetActive(true);
        sentPoints = 0;
        winPoints = 0;
        opPoint = 0;
        commission = 0;
        ntwoCom = 0;
        agentPay = 0;

        claimAll.SetActive(false);
        ledgerAll.SetActive(true);
        
        foreach(Transform child in claimPanelTwo)
        {
            Destroy(child.gameObject);
        }

        StartCoroutine(reportAllTwo());
    }

    /// <summary>
    /// Mirror of allClaim for the winning-tickets toggle: it sets winSort, sets sortInt to 0 and
    /// locks itself while making the all-tickets toggle usable again.
    /// </summary>
    public void winClaim()
    {
        if(winticket.isOn)
        {
            winSort = true;
            allticket.isOn = false;
            sortInt = 0;
            winticket.interactable = false;
            allticket.interactable = true;
            winHeader.SetActive(true);
            allHeader.SetActive(false);
        }
        
    }

    /// <summary>
    /// Leaves this screen by loading scene build index 1.
    /// </summary>
    public void closeTab()
    {
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Acts only when the toggle turns on; unchecking it does nothing here. Rows from both report
    /// types are in recieveList, so all of them are passed on.
    /// </summary>
    public void selectAll()
    {
        if (selectAllTog.isOn)
        {
            for (int i = 0; i < recieveList.Count; i++)
            {
                claimObjHelp.selectAll(recieveList[i].Ticket.text);
            }
        }
    }

    /// <summary>
    /// Requests the cash summary for the logged-in retailer and the chosen range from the host in
    /// loginID.urlFour. It adds one row per result element to claimPanelone and adds that row's
    /// figures to the running totals. gameName (0, 1 or 2) picks the display name. StartCoroutine
    /// runs this method up to its first yield, so the URL is built before the caller moves urlFour
    /// to the next host.
    /// </summary>
    IEnumerator sentPointsAPI(int gameName)
    {

        UnityEngine.Debug.Log("??");

        sentObj objs = new sentObj();

        // The year gets the prefix 20, so a label2 text of 24 is sent as y1=2024. Day and month
        // are sent exactly as the label texts read.
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_GET_SP_CASHSUMMARY_FROMTO?RETAILERID=" + loginID.logedId + "&d1=" + label.text + "&m1=" + label3.text + "&y1=20" + label2.text + "&d2=" + label21.text + "&m2=" + label23.text + "&y2=20" + label22.text);
        UnityEngine.Debug.Log(loginID.urlFour + "Fun_GET_SP_CASHSUMMARY_FROMTO?RETAILERID=" + loginID.logedId + "&d1=" + label.text + "&m1=" + label3.text + "&y1=20" + label2.text + "&d2=" + label21.text + "&m2=" + label23.text + "&y2=20"+ label22.text);
        
        // A four-second timeout; a request that runs longer reaches the error branch below.
        www.timeout = 4;
        yield return www.SendWebRequest();
        UnityEngine.Debug.Log(www.downloadHandler.text);
        
        // On any error the app loads the loginSlow scene and scanDone is not set. The scene change
        // ends this object and the report loop that is waiting on it.
        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
            SceneManager.LoadScene("loginSlow");
        }

        else
        {
            // An empty result array adds no rows but still sets scanDone, so the report moves on
            // to the next host.
            objs = JsonUtility.FromJson<sentObj>(www.downloadHandler.text);
            float curr = 0;
            for (int i = 0; i < objs.Fun_GET_SP_CASHSUMMARY_FROMTO_Result.Length; i++)
            {
                // Rows are created at the origin and then placed by reparenting.
                GameObject outIn = Instantiate(claimallprefab, new Vector3(0, 0, 0), Quaternion.identity);
                claimData setup = outIn.GetComponent<claimData>();
                // A gameName outside 0 to 2 leaves the prefab's own gameName value.
                switch (gameName)
                {
                    case 0:
                        {
                            setup.gameName = "Sorat";
                        }
                        break;
                    case 1:
                        {
                            setup.gameName = "Royals";
                        }
                        break;
                    case 2:
                        {
                            setup.gameName = "Lucky Card";
                        }
                        break;
                }

                UnityEngine.Debug.Log(i);
                // Assigning transform.parent keeps the world scale, so the local scale is reset to
                // 1 to fit the container.
                outIn.transform.parent = claimPanelone;
                outIn.transform.localScale = new Vector3(1, 1, 1);
                recieveList.Add(setup);
                setup.gamename.text = setup.gameName;

                setup.Ticket.text = objs.Fun_GET_SP_CASHSUMMARY_FROMTO_Result[i].RDATE;
                curr = float.Parse(objs.Fun_GET_SP_CASHSUMMARY_FROMTO_Result[i].Play);
                // Play and Winning are shown rounded to whole numbers, and Commission and Points
                // with two decimals; a Play of 120.6 displays as 121. printAll later reads qty
                // with int.Parse, which depends on this whole-number format.
                setup.qty.text = curr.ToString("f0");               
                curr = float.Parse(objs.Fun_GET_SP_CASHSUMMARY_FROMTO_Result[i].Winning);
                setup.points.text = curr.ToString("f0");                
                curr = float.Parse(objs.Fun_GET_SP_CASHSUMMARY_FROMTO_Result[i].COMMISSION);
                setup.status.text = curr.ToString("f2");
                curr = float.Parse(objs.Fun_GET_SP_CASHSUMMARY_FROMTO_Result[i].Points);
                setup.drawpoints.text = curr.ToString("f2");
                
                // The totals add the unrounded values, so for a Play of 120.6 sentPoints grows by
                // 120.6, while the Total Sale in the PDF adds the displayed 121.
                sentPoints += float.Parse(objs.Fun_GET_SP_CASHSUMMARY_FROMTO_Result[i].Play);
                winPoints += float.Parse(objs.Fun_GET_SP_CASHSUMMARY_FROMTO_Result[i].Winning);
                opPoint += float.Parse(objs.Fun_GET_SP_CASHSUMMARY_FROMTO_Result[i].Points);
                commission += float.Parse(objs.Fun_GET_SP_CASHSUMMARY_FROMTO_Result[i].COMMISSION);

            }
            // Tells the waiting report loop that this host is finished.
            scanDone = true;
        }
    }

    /// <summary>
    /// Follows the same request, error and scanDone pattern as sentPointsAPI against the
    /// summarized-ledger endpoint, building ledger rows in claimPanelTwo.
    /// </summary>
    IEnumerator ledgerPointsAPI(int gameName)
    {

        UnityEngine.Debug.Log("??");

        ledgerobj objs = new ledgerobj();

        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_GET_SP_summarized_ledger?RETAILERID=" + loginID.logedId + "&d1=" + label.text + "&m1=" + label3.text + "&y1=20" + label2.text + "&d2=" + label21.text + "&m2=" + label23.text + "&y2=20" + label22.text);
        UnityEngine.Debug.Log(loginID.urlFour + "Fun_GET_SP_summarized_ledger?RETAILERID=" + loginID.logedId + "&d1=" + label.text + "&m1=" + label3.text + "&y1=20" + label2.text + "&d2=" + label21.text + "&m2=" + label23.text + "&y2=20" + label22.text);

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
            objs = JsonUtility.FromJson<ledgerobj>(www.downloadHandler.text);
            float curr = 0;
            for (int i = 0; i < objs.Fun_GET_SP_summarized_ledger_Result.Length; i++)
            {
                GameObject out0 = Instantiate(claimPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                claimData setup = out0.GetComponent<claimData>();
                // Reparented before its scale is reset, for the same reason as in sentPointsAPI.
                out0.transform.parent = claimPanelTwo;
                out0.transform.localScale = new Vector3(1, 1, 1);
                switch (gameName)
                {
                    case 0:
                        {
                            setup.gameName = "Sorat";
                        }
                        break;
                    case 1:
                        {
                            setup.gameName = "Royals";
                        }
                        break;
                    case 2:
                        {
                            setup.gameName = "Lucky Card";
                        }
                        break;
                }

                recieveList.Add(setup);

               // The row fields carry different data than in sentPointsAPI. Purchase only feeds
               // opPoint; cOMMISSION goes to points and commission; POINT goes to status and
               // sentPoints; WINNING goes to drawpoints and winPoints; NETTOPAYRetailer goes to
               // DrawDate and ntwoCom; NetToPayPer goes to drawtime only; NETTOPAY goes to amount
               // and agentPay.
               setup.Ticket.text = objs.Fun_GET_SP_summarized_ledger_Result[i].rDATE;
               curr = float.Parse(objs.Fun_GET_SP_summarized_ledger_Result[i].Purchase);
               opPoint += curr;
                curr = float.Parse(objs.Fun_GET_SP_summarized_ledger_Result[i].cOMMISSION);
                commission += curr;
                setup.points.text = curr.ToString("f2");
                curr = float.Parse(objs.Fun_GET_SP_summarized_ledger_Result[i].POINT);
                sentPoints += curr;
                setup.status.text = curr.ToString("f2");               
                curr = float.Parse(objs.Fun_GET_SP_summarized_ledger_Result[i].WINNING);                
                winPoints += curr;
                setup.drawpoints.text = curr.ToString("f2");                
                curr = float.Parse(objs.Fun_GET_SP_summarized_ledger_Result[i].NETTOPAYRetailer);
                ntwoCom += curr;
                setup.DrawDate.text = curr.ToString("f2");
                curr = float.Parse(objs.Fun_GET_SP_summarized_ledger_Result[i].NetToPayPer);
                setup.drawtime.text = curr.ToString("f2");
                curr = float.Parse(objs.Fun_GET_SP_summarized_ledger_Result[i].NETTOPAY);
                agentPay += curr;
                setup.amount.text = curr.ToString("f2");
                setup.gamename.text = setup.gameName;

            }
            // Releases reportAllTwo to move on to the next host.
            scanDone = true;
        }
    }
    /// <summary>
    /// Queries hosts strictly one after another. The loop index chooses both the host URL and the
    /// game display name, so rows appear grouped by host in query order.
    /// </summary>
    IEnumerator reportAll()
    {
        // i takes the values 0, 1 and 2, so each report queries three hosts.
        for (int i = 0; i < 3; i++)
        {
            switch (i)
            {
                case 0:
                    {
                        // urlFour is a shared static, so it must be set before StartCoroutine,
                        // because sentPointsAPI reads it right away.
                        loginID.urlFour = "https://api2.gameserver-one.example/Home/";
                        StartCoroutine(sentPointsAPI(i));
                        // scanDone is cleared after StartCoroutine returns. By then the started
                        // coroutine is paused on its request and sets the flag only after the
                        // reply, so the wait below is not skipped.
                        scanDone = false;
                        // Checks the flag once per frame until the host's rows are built.
                        while (!scanDone)
                        {
                            yield return null;
                        }
                        break;
                    }
                case 1:
                    {
                        loginID.urlFour = "https://api3.gameserver-one.example/Home/";

                        StartCoroutine(sentPointsAPI(i));
                        scanDone = false;
                        while (!scanDone)
                        {
                            yield return null;
                        }
                        break;


                    }
                case 2:
                    {

                        loginID.urlFour = "https://api4.gameserver-one.example/Home/";

                        StartCoroutine(sentPointsAPI(i));
                        scanDone = false;
                        while (!scanDone)
                        {
                            yield return null;
                        }
                        break;


                    }
                case 3:
                    {
                        loginID.urlFour = "https://api3.gameserver-two.example/Home/";

                        StartCoroutine(sentPointsAPI(i));
                        scanDone = false;
                        while (!scanDone)
                        {
                            yield return null;
                        }
                        break;


                    }
                case 4:
                    {
                        loginID.urlFour = "https://api512.gameserver-two.example/Home/";

                        StartCoroutine(sentPointsAPI(i));
                        scanDone = false;
                        while (!scanDone)
                        {
                            yield return null;
                        }
                        break;


                    }
                case 5:
                    {
                        loginID.urlFour = "https://api5di.gameserver-two.example/Home/";

                        StartCoroutine(sentPointsAPI(i));
                        scanDone = false;
                        while (!scanDone)
                        {
                            yield return null;
                        }
                        break;


                    }
            }


        }
        
        UnityEngine.Debug.Log(buttonLogic.mainMoney);
        // Totals use default float formatting, unlike the rounded row text.
        totalPlay.text = sentPoints.ToString();
        totalcomision.text = commission.ToString();
        totalOpoint.text = opPoint.ToString();
        totalWin.text = winPoints.ToString();
        touchDisable.SetActive(false);
        // The PDF is written only here, after every queried host has answered, so it holds all the
        // rows.
        printAll();
    }
    /// <summary>
    /// Ledger counterpart of reportAll: the same host order and scanDone handshake, with
    /// ledgerPointsAPI as the worker.
    /// </summary>
    IEnumerator reportAllTwo()
    {
        for (int i = 0; i < 3; i++)
        {
            switch (i)
            {
                case 0:
                    {
                        loginID.urlFour = "https://api2.gameserver-one.example/Home/";
                        // urlFour is set first because ledgerPointsAPI builds its URL from it as
                        // soon as it starts.
                        StartCoroutine(ledgerPointsAPI(i));
                        scanDone = false;
                        while (!scanDone)
                        {
                            yield return null;
                        }
                        break;
                    }
                case 1:
                    {
                        loginID.urlFour = "https://api3.gameserver-one.example/Home/";

                        StartCoroutine(ledgerPointsAPI(i));
                        scanDone = false;
                        while (!scanDone)
                        {
                            yield return null;
                        }
                        break;


                    }
                case 2:
                    {

                        loginID.urlFour = "https://api4.gameserver-one.example/Home/";

                        StartCoroutine(ledgerPointsAPI(i));
                        scanDone = false;
                        while (!scanDone)
                        {
                            yield return null;
                        }
                        break;


                    }
                case 3:
                    {
                        loginID.urlFour = "https://api3.gameserver-two.example/Home/";

                        StartCoroutine(ledgerPointsAPI(i));
                        scanDone = false;
                        while (!scanDone)
                        {
                            yield return null;
                        }
                        break;


                    }
                case 4:
                    {
                        loginID.urlFour = "https://api512.gameserver-two.example/Home/";

                        StartCoroutine(ledgerPointsAPI(i));
                        scanDone = false;
                        while (!scanDone)
                        {
                            yield return null;
                        }
                        break;


                    }
                case 5:
                    {
                        loginID.urlFour = "https://api5di.gameserver-two.example/Home/";

                        StartCoroutine(ledgerPointsAPI(i));
                        scanDone = false;
                        while (!scanDone)
                        {
                            yield return null;
                        }
                        break;


                    }
            }


        }
        

        // Ledger totals are written after the last host has answered, and printAllTwo then builds
        // its PDF from the rows.
        ledgerPlay.text = sentPoints.ToString();
        ledgercomision.text = commission.ToString();
        ledgerwinning.text = winPoints.ToString();
        ledgerNpCom.text = ntwoCom.ToString();
        ledgerAgent.text = agentPay.ToString();
        touchDisable.SetActive(false);
        printAllTwo();
    }
    /// <summary>
    /// Path of the PDF written most recently, shared with PrintFiles; it is null until printAll or
    /// printAllTwo has run.
    /// </summary>
    private string path;
    /// <summary>
    /// Writes the cash summary to Ticket.pdf in the application data folder, on a 160 by 800 point
    /// page with 1-point margins. It adds a header with the range, print time and retailer ID, one
    /// block per row in claimPanelone, and totals recomputed from the row texts.
    /// </summary>
    public void printAll()
    {
        path = Application.dataPath + "/Ticket.pdf";


        // Deleting first means OpenOrCreate starts from an empty file instead of overwriting the
        // start of a longer, older one.
        if (File.Exists(path))
            File.Delete(path);

        using (FileStream stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
        {
            Document doc = new Document(new iTextSharp.text.Rectangle(160f, 800f), 1f, 1f, 1f, 1f);
            PdfWriter writer = PdfWriter.GetInstance(doc, stream);
            doc.Open();
            doc.NewPage();
            // One bold 8-point font is used for every line of the document.
            iTextSharp.text.Font Arial = FontFactory.GetFont("Arial", 8f, iTextSharp.text.Font.BOLD, BaseColor.BLACK);
            iTextSharp.text.Paragraph Paragraph1 = new iTextSharp.text.Paragraph(string.Format("                        " + loginID.logedId, new object[] { }), Arial);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("------------------------------------------------", new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Cash Summary", new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("------------------------------------------------", new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("From Date :" + label.text + "-" + label3.text + "-20" + label2.text, new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("To Date : " + label21.text + "-" + label23.text + "-20" + label22.text, new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Print Date: "+ System.DateTime.Now.ToString(), new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Retailer ID: " + loginID.logedId, new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            int totalQty = 0;
            float totalWin = 0;
            float totalComm = 0;
            float totalCoun = 0;
           
            // Rows come back in child order, which is the order they were added: host by host, and
            // in server order within each host.
            foreach (Transform child in claimPanelone)
            {
                UnityEngine.Debug.Log("hdfdh");
                claimData target = child.GetComponent<claimData>();

              
                iTextSharp.text.Font Arial0 = FontFactory.GetFont("Arial", 8f, iTextSharp.text.Font.BOLD, BaseColor.BLACK);
                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("--------------------------------------", new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);

                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Game: " + target.gamename.text, new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);

                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("--------------------------------------", new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);

                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Date : " + target.Ticket.text, new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);

                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Sale: " + target.qty.text, new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);

                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Winning: " + target.points.text, new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);

                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Commision: " + target.status.text, new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);

                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("At Counter: " + target.drawpoints.text, new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);

                UnityEngine.Debug.Log(target.status.text);
                // The totals are parsed from the displayed text. qty goes through int.Parse and
                // depends on the whole-number format, while the other fields accept the
                // two-decimal text.
                totalQty += int.Parse(target.qty.text);
                totalWin += float.Parse(target.points.text);
                totalComm += float.Parse(target.status.text);
                totalCoun += float.Parse(target.drawpoints.text);
                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("----------------------------------------------", new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);
            }

            
            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Total Sale: " + totalQty.ToString(), new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Total Winning: " + totalWin.ToString(), new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Total Commision: " + totalComm.ToString(), new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Total At Counter: " + totalCoun.ToString(), new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            // Closing the document finishes writing the PDF before the using block disposes the
            // stream.
            doc.Close();
            writer.Close();
        }
    }
    /// <summary>
    /// Sends the PDF written most recently to the shell's Print verb. It returns after a log
    /// message when no PDF has been written yet or the file no longer exists.
    /// </summary>
    public void PrintFiles()
    {

        UnityEngine.Debug.Log(path);
        if (path == null)
            return;

        if (File.Exists(path))
            UnityEngine.Debug.Log("file found");
        else
        {
            UnityEngine.Debug.Log("file not found");
            return;
        }
        try
        {
            System.Diagnostics.Process PrintPDF = new System.Diagnostics.Process();
            PrintPDF.StartInfo.CreateNoWindow = true;
            PrintPDF.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            // The Print verb needs shell execution, which hands the file to whatever application
            // the system has registered for PDFs.
            PrintPDF.StartInfo.UseShellExecute = true;
            PrintPDF.StartInfo.FileName = path;
            PrintPDF.StartInfo.Verb = "Print";
            PrintPDF.Start();
        }
        catch(System.Exception e)
        {
            UnityEngine.Debug.Log(e);
        }
    }

    /// <summary>
    /// Writes the ledger to TicketTwo.pdf in the same page format as printAll. Each row in
    /// claimPanelTwo gets one block with its date, winning and net points, followed by totals of
    /// those two columns.
    /// </summary>
    public void printAllTwo()
    {
        path = Application.dataPath + "/TicketTwo.pdf";
        

        // The old file is removed so OpenOrCreate writes into an empty file.
        if (File.Exists(path))
            File.Delete(path);

        using (FileStream stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
        {
            Document doc = new Document(new iTextSharp.text.Rectangle(160f, 800f), 1f, 1f, 1f, 1f);
            PdfWriter writer = PdfWriter.GetInstance(doc, stream);
            doc.Open();
            doc.NewPage();
            iTextSharp.text.Font Arial = FontFactory.GetFont("Arial", 8f, iTextSharp.text.Font.BOLD, BaseColor.BLACK);
            iTextSharp.text.Paragraph Paragraph1 = new iTextSharp.text.Paragraph(string.Format("                        " + loginID.logedId, new object[] { }), Arial);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("----------------------------------------------", new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Summarized Ledger", new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("----------------------------------------------", new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("From Date :" + label.text + "-" + label3.text + "-20" + label2.text, new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("To Date : " + label21.text + "-" + label23.text + "-20" + label22.text, new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);


            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Print Date: " + System.DateTime.Now.ToString(), new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Retailer ID: " + loginID.logedId, new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            float totalComm = 0;
            float totalCoun = 0;
            float totalQty = 0;
            iTextSharp.text.Font Arial0 = FontFactory.GetFont("Arial", 8f, iTextSharp.text.Font.BOLD, BaseColor.BLACK);

            // Ledger rows are read in the order reportAllTwo added them.
            foreach (Transform child in claimPanelTwo)
            {

                claimData target = child.GetComponent<claimData>();

                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("----------------------------------------------", new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);

                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Game: "+ target.gamename.text, new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);
                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("----------------------------------------------", new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);
                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Date : " + target.Ticket.text, new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);
                // In ledger rows drawpoints holds WINNING and amount holds NETTOPAY, as
                // ledgerPointsAPI set them.
                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Winning: " + target.drawpoints.text, new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);

                Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Net Points: " + target.amount.text, new object[] { }), Arial);
                Paragraph1.Alignment = Element.ALIGN_LEFT;
                doc.Add(Paragraph1);

                // Both totals are parsed from the two-decimal row text, so they add the rounded
                // figures shown on each row.
                totalComm += float.Parse(target.amount.text);
                totalCoun += float.Parse(target.drawpoints.text);
                totalQty += float.Parse(target.qty.text);
            }

           
            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("-------------------------------------------", new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Total Winning : " + totalCoun.ToString(), new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("Total Net Points : " + totalComm.ToString(), new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            Paragraph1 = new iTextSharp.text.Paragraph(string.Format("-------------------------------------------", new object[] { }), Arial);
            Paragraph1.Alignment = Element.ALIGN_LEFT;
            doc.Add(Paragraph1);

            // Closing the document finishes the PDF before the stream is disposed.
            doc.Close();
            writer.Close();
        }
    }


}
