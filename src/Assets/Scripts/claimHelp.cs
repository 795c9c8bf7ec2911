/*
 * Lets the player claim winnings and view the details of a ticket, using two HTTP GET coroutines
 * against the base URL held in loginID.url. Each public handler is meant for a UI button. It finds
 * the clicked object through the EventSystem, reads values from the claimData component above it,
 * and starts one request. A claim sends the player id and an amount, then resets
 * buttonLogic.betMoney and calls resultTab.winClaim. A ticket lookup sends the stored id, then
 * fills the panel labels and one row in sent for each number with a positive point value. The
 * handlers share the id and total fields with ticketAPI, so the handler must set id before the
 * coroutine is started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Networking;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Registers itself with resultTab on Start, then drives the claim and ticket requests. The
/// inspector wires up the labels, the panel and the row array.
/// </summary>
public class claimHelp : MonoBehaviour
{
    /// <summary>
    /// Receives the winClaim call after a claim request succeeds, so it must be assigned in the
    /// inspector.
    /// </summary>
    public resultTab result;
    /// <summary>
    /// Ticket id that ticketAPI puts into its query string. Each handler sets it just before it
    /// starts the coroutine.
    /// </summary>
    string id;
    public GameObject ticketPanel,ticketPrefab;
    /// <summary>
    /// Labels on the ticket panel. ticketAPI fills date, time, retailerId and totalNums, each with
    /// a fixed prefix such as "Date : ".
    /// </summary>
    public TextMeshProUGUI time, date, retailerId, ticketNumber, totalNums;
    public Transform ticketContent;
    /// <summary>
    /// Rows of the ticket panel, indexed by drawn number. ticketAPI uses index 0 through 37, so the
    /// array needs at least 38 elements or it throws IndexOutOfRangeException.
    /// </summary>
    public resultData[] sent;
    /// <summary>
    /// Points of the ticket being shown. The handler sets it from the list row, and a successful
    /// ticketAPI response then replaces it.
    /// </summary>
    float total=0;

    void Start()
    {
        // Publishes this instance through a static field on resultTab so other code can reach it
        // without an inspector reference. The field holds only the most recently started instance.
        resultTab.claimObjHelp = this;
    }

    public void claimPoints()
    {
        // Activated first because Unity cannot start a coroutine on an inactive GameObject. The
        // StartCoroutine call below depends on this.
        this.gameObject.SetActive(true);
        id = null;
        // The button that fired this handler is the EventSystem's current selection. If nothing is
        // selected, go is null and the next call throws.
        GameObject go = EventSystem.current.currentSelectedGameObject;

        // GetComponentInParent searches the button and then its ancestors, so the button must sit
        // under a claimData row. Otherwise dt is null.
        claimData dt = go.GetComponentInParent<claimData>();

        id = dt.Ticket.text;
        // float.Parse uses the current culture and throws FormatException on empty or non-numeric
        // text, so no request is sent in that case.
        float amount = float.Parse(dt.amount.text);
        StartCoroutine(takebuttonAPI(amount));

    }

    /// <summary>
    /// Opens the ticket panel for a list row and loads its details by the row's ID text. It does
    /// not activate this GameObject, so that object must already be active for StartCoroutine to
    /// work.
    /// </summary>
    public void showTicket()
    {
        GameObject go = EventSystem.current.currentSelectedGameObject;

        claimData dt = go.GetComponentInParent<claimData>();

        // The panel is shown before the request completes. Until the response arrives it still
        // holds the values from the previous ticket.
        ticketPanel.SetActive(true);
        id = dt.ID.text;
        // Provisional total from the row. If the request succeeds, ticketAPI overwrites it with
        // the points field from the response.
        total = float.Parse(dt.points.text);
        StartCoroutine(ticketAPI());

    }

    /// <summary>
    /// Same as showTicket, except that the lookup id comes from the row's Ticket text instead of
    /// its ID text.
    /// </summary>
    public void showTicketwin()
    {
        GameObject go = EventSystem.current.currentSelectedGameObject;

        claimData dt = go.GetComponentInParent<claimData>();

        ticketPanel.SetActive(true);
        id = dt.Ticket.text;
        total = float.Parse(dt.points.text);
        StartCoroutine(ticketAPI());
    }

    /// <summary>
    /// Hides only the ticket panel. The row states and label texts stay as they are until the next
    /// ticketAPI response.
    /// </summary>
    public void closePanel()
    {
        ticketPanel.SetActive(false);
    }
    public void selectAll(string id)
    {
    }

    /// <summary>
    /// Claims the amount on the clicked row, like claimPoints, but leaves the id field unchanged.
    /// </summary>
    public void resultClaim()
    {
        this.gameObject.SetActive(true);
        GameObject go = EventSystem.current.currentSelectedGameObject;

        claimData dt = go.GetComponentInParent<claimData>();


        // Parsed with the current culture. takebuttonAPI then formats it with the invariant
        // culture, so for example "12,5" read in a comma-decimal culture is sent as "12.5".
        float amount = float.Parse(dt.amount.text);

        StartCoroutine(takebuttonAPI(amount));
    }

    /// <summary>
    /// Response shape for gettakepoints: an array under gettakepoints_Result, with field names
    /// matching the JSON keys for JsonUtility.
    /// </summary>
    [Serializable]
    public class takeMoneyclassObj
    {
        public takeButtonclass[] gettakepoints_Result;
    }
    /// <summary>
    /// One entry of the claim response. Field names and case must match the JSON keys exactly,
    /// because JsonUtility maps keys by name.
    /// </summary>
    [Serializable]
    public class takeButtonclass
    {
        public bool Result;
        public string PlayerID;
        public float WINAMOUNT;
    }

    /// <summary>
    /// Sends the claim as a GET with PlayerID from loginID.logedId and the amount in invariant
    /// format. On success it resets buttonLogic.betMoney to 0 and asks resultTab to run winClaim.
    /// </summary>
    IEnumerator takebuttonAPI(float amount)
    {
        // The request is declared with a using statement, so it is disposed when the coroutine
        // ends, on both the error and the success branch.
        takeMoneyclassObj data = new takeMoneyclassObj();
        using UnityWebRequest www = UnityWebRequest.Get(loginID.url + "gettakepoints?PlayerID=" + loginID.logedId+"&amount="+amount.ToString(System.Globalization.CultureInfo.InvariantCulture));
        // Logs the URL with the amount in the current culture, so in a comma-decimal culture the
        // logged text can differ from the URL actually sent.
        Debug.Log(loginID.url + "gettakepoints?PlayerID=" + loginID.logedId + "&amount=" + amount.ToString());

        // Suspends the coroutine until the request finishes or fails. Everything below runs on a
        // later frame.
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        // Only a non-null error counts as failure. The body is not parsed, so any response without
        // an error takes the success branch.
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
        }
        else
        {
            // Clears the static bet amount held by buttonLogic before resultTab reacts to the
            // claim.
            buttonLogic.betMoney = 0;
            result.winClaim();
        }

    }

    /// <summary>
    /// One ticket record from getticketdetials. point0 to point37 hold per-number points as strings
    /// that ticketAPI parses one by one, and points holds the ticket total.
    /// </summary>
    [Serializable]
    public class ticketPointsclass
    {
        public string drawtime;
        public string drawDate;
        /// <summary>
        /// Declared as float, so a numeric JSON value maps here directly. The label shows it with
        /// default float-to-string formatting.
        /// </summary>
        public float retailerId;
        public string ticketNumber;
        public string totalQuantity;
        public string points;
        public string num;

        /// <summary>
        /// point0 through point36 map to rows 0 through 36 and to labels "0" to "36". point37 maps
        /// to row 37, which is labelled "00".
        /// </summary>
        public string point0;
        public string point1;
        public string point2;
        public string point3;
        public string point4;
        public string point5;
        public string point6;
        public string point7;
        public string point8;
        public string point9;
        public string point10;
        public string point11;
        public string point12;
        public string point13;
        public string point14;
        public string point15;
        public string point16;
        public string point17;
        public string point18;
        public string point19;
        public string point20;
        public string point21;
        public string point22;
        public string point23;
        public string point24;
        public string point25;
        public string point26;
        public string point27;
        public string point28;
        public string point29;
        public string point30;
        public string point31;
        public string point32;
        public string point33;
        public string point34;
        public string point35;
        public string point36;
        public string point37;
        /// <summary>
        /// Comma-separated list of draw slots. ticketAPI prints it on the time label and derives
        /// the draw count from its number of parts.
        /// </summary>
        public string TIMESLOT;
    }
    /// <summary>
    /// Wrapper whose field name matches the JSON key of the result array, so that JsonUtility can
    /// parse the response body.
    /// </summary>
    [Serializable]
    public class ticketObj
    {
        public ticketPointsclass[] getticketdetials_Result;
    }
    /// <summary>
    /// Fetches the details for id and fills the panel. On a request error it only logs, and the
    /// labels and rows keep their earlier contents.
    /// </summary>
    IEnumerator ticketAPI() 
    {
        ticketObj data = new ticketObj();
        using UnityWebRequest www = UnityWebRequest.Get(loginID.url + "getticketdetials?id=" + id);
        // The request URL is built before this yield, so changing id during the wait does not
        // affect this request.
        yield return www.SendWebRequest();
        Debug.Log(loginID.url + "getticketdetials?id=" + id);
        Debug.Log(www.downloadHandler.text);

        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
        }
        else
        {
            // Only element 0 of the result array is used. An empty array throws
            // IndexOutOfRangeException here before any label changes.
            data = JsonUtility.FromJson<ticketObj>(www.downloadHandler.text);
            date.text = "Date : " + data.getticketdetials_Result[0].drawDate;

            time.text = "Time : " + data.getticketdetials_Result[0].TIMESLOT;

            retailerId.text = "Retailer ID : " + data.getticketdetials_Result[0].retailerId;

            // Counts the comma-separated parts of TIMESLOT. "10:00" gives 1, "10:00,10:15" gives
            // 2, and "10:00,10:15,10:30" gives 3.
            int timeSlot = data.getticketdetials_Result[0].TIMESLOT.Split(char.Parse(",")).Length;
            // Any count above 1 is reduced by one, so 2 parts become 1 and 3 parts become 2. A
            // single part stays 1, so the multiplier is never 0.
            if (timeSlot>1)
            {
                timeSlot--;
            }

            // Every row is activated first so that rows hidden by the previous ticket can show
            // again. The checks below then hide the rows whose points are zero or negative.
            for (int n = 0; n < sent.Length; n++)
            {
                sent[n].gameObject.SetActive(true);
            }

            // Each block parses its point string with the current culture. Empty or non-numeric
            // text throws, which stops the coroutine and leaves the later rows and the total
            // unchanged.
            if (float.Parse(data.getticketdetials_Result[0].point0)>0)
            {
                // The row's time label shows the raw point string, draw shows the slot count, qty
                // shows points times slots, and result shows the number.
                sent[0].time.text = data.getticketdetials_Result[0].point0;
                sent[0].draw.text = timeSlot.ToString();
                // Quantity is shown to three decimals. For example, point0 "2.5" with timeSlot 2
                // displays "5.000".
                sent[0].qty.text = ((float.Parse(data.getticketdetials_Result[0].point0)) * timeSlot).ToString("f3");
                sent[0].result.text = "0";
            }
            else
            {
                // A value of zero or less hides the row, so the panel lists only numbers that
                // carry points on this ticket.
                sent[0].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point1) > 0 )
            {
                sent[1].time.text = data.getticketdetials_Result[0].point1;
                sent[1].draw.text = timeSlot.ToString();
                sent[1].qty.text = ((float.Parse(data.getticketdetials_Result[0].point1)) * timeSlot).ToString("f3");
                sent[1].result.text = "1";
            }
            else
            {
                sent[1].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point2) > 0)
            {
                sent[2].time.text = data.getticketdetials_Result[0].point2;
                sent[2].draw.text = timeSlot.ToString();
                sent[2].qty.text = ((float.Parse(data.getticketdetials_Result[0].point2)) * timeSlot).ToString("f3");
                sent[2].result.text = "2";
            }else
            {
                sent[2].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point3) > 0)
            {
                sent[3].time.text = data.getticketdetials_Result[0].point3;
                sent[3].draw.text = timeSlot.ToString();
                sent[3].qty.text = ((float.Parse(data.getticketdetials_Result[0].point3)) * timeSlot).ToString("f3");
                sent[3].result.text = "3";
            }else
            {
                sent[3].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point4) > 0)
            {
                sent[4].time.text = data.getticketdetials_Result[0].point4;
                sent[4].draw.text = timeSlot.ToString();
                sent[4].qty.text = ((float.Parse(data.getticketdetials_Result[0].point4)) * timeSlot).ToString("f3");
                sent[4].result.text = "4";
            }else
            {
                sent[4].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point5) > 0)
            {
                sent[5].time.text = data.getticketdetials_Result[0].point5;
                sent[5].draw.text = timeSlot.ToString();
                sent[5].qty.text = ((float.Parse(data.getticketdetials_Result[0].point5)) * timeSlot).ToString("f3");
                sent[5].result.text = "5";
            }else
            {
                sent[5].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point6) > 0)
            {
                sent[6].time.text = data.getticketdetials_Result[0].point6;
                sent[6].draw.text = timeSlot.ToString();
                sent[6].qty.text = ((float.Parse(data.getticketdetials_Result[0].point6)) * timeSlot).ToString("f3");
                sent[6].result.text = "6";
            }else
            {
                sent[6].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point7) > 0)
            {
                sent[7].time.text = data.getticketdetials_Result[0].point7;
                sent[7].draw.text = timeSlot.ToString();
                sent[7].qty.text = ((float.Parse(data.getticketdetials_Result[0].point7)) * timeSlot).ToString("f3");
                sent[7].result.text = "7";
            }else
            {
                sent[7].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point8) > 0)
            {
                sent[8].time.text = data.getticketdetials_Result[0].point8;
                sent[8].draw.text = timeSlot.ToString();
                sent[8].qty.text = ((float.Parse(data.getticketdetials_Result[0].point8)) * timeSlot).ToString("f3");
                sent[8].result.text = "8";
            }else
            {
                sent[8].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point9) > 0)
            {
                sent[9].time.text = data.getticketdetials_Result[0].point9;
                sent[9].draw.text = timeSlot.ToString();
                sent[9].qty.text = ((float.Parse(data.getticketdetials_Result[0].point9)) * timeSlot).ToString("f3");
                sent[9].result.text = "9";
            }else
            {
                sent[9].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point10) > 0)
            {
                sent[10].time.text = data.getticketdetials_Result[0].point10;
                sent[10].draw.text = timeSlot.ToString();
                sent[10].qty.text = ((float.Parse(data.getticketdetials_Result[0].point10)) * timeSlot).ToString("f3");
                sent[10].result.text = "10";
            }else
            {
                sent[10].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point11) > 0)
            {
                sent[11].time.text = data.getticketdetials_Result[0].point11;
                sent[11].draw.text = timeSlot.ToString();
                sent[11].qty.text = ((float.Parse(data.getticketdetials_Result[0].point11)) * timeSlot).ToString("f3");
                sent[11].result.text = "11";
            }else
            {
                sent[11].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point12) > 0)
            {
                sent[12].time.text = data.getticketdetials_Result[0].point12;
                sent[12].draw.text = timeSlot.ToString();
                sent[12].qty.text = ((float.Parse(data.getticketdetials_Result[0].point12)) * timeSlot).ToString("f3");
                sent[12].result.text = "12";
            }else
            {
                sent[12].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point13) > 0)
            {
                sent[13].time.text = data.getticketdetials_Result[0].point13;
                sent[13].draw.text = timeSlot.ToString();
                sent[13].qty.text = ((float.Parse(data.getticketdetials_Result[0].point13)) * timeSlot).ToString("f3");
                sent[13].result.text = "13";
            }
            else
            {
                sent[13].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point14) > 0)
            {
                sent[14].time.text = data.getticketdetials_Result[0].point14;
                sent[14].draw.text = timeSlot.ToString();
                sent[14].qty.text = ((float.Parse(data.getticketdetials_Result[0].point14)) * timeSlot).ToString("f3");
                sent[14].result.text = "14";
            }else
            {
                sent[14].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point15) > 0)
            {
                sent[15].time.text = data.getticketdetials_Result[0].point15;
                sent[15].draw.text = timeSlot.ToString();
                sent[15].qty.text = ((float.Parse(data.getticketdetials_Result[0].point15)) * timeSlot).ToString("f3");
                sent[15].result.text = "15";
            }else
            {
                sent[15].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point16) > 0)
            {
                sent[16].time.text = data.getticketdetials_Result[0].point16;
                sent[16].draw.text = timeSlot.ToString();
                sent[16].qty.text = ((float.Parse(data.getticketdetials_Result[0].point16)) * timeSlot).ToString("f3");
                sent[16].result.text = "16";
            }else
            {
                sent[16].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point17) > 0)
            {
                sent[17].time.text = data.getticketdetials_Result[0].point17;
                sent[17].draw.text = timeSlot.ToString();
                sent[17].qty.text = ((float.Parse(data.getticketdetials_Result[0].point17)) * timeSlot).ToString("f3");
                sent[17].result.text = "17";
            }else
            {
                sent[17].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point18) > 0)
            {
                sent[18].time.text = data.getticketdetials_Result[0].point18;
                sent[18].draw.text = timeSlot.ToString();
                sent[18].qty.text = ((float.Parse(data.getticketdetials_Result[0].point18)) * timeSlot).ToString("f3");
                sent[18].result.text = "18";
            }else
            {
                sent[18].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point19) > 0)
            {
                sent[19].time.text = data.getticketdetials_Result[0].point19;
                sent[19].draw.text = timeSlot.ToString();
                sent[19].qty.text = ((float.Parse(data.getticketdetials_Result[0].point19)) * timeSlot).ToString("f3");
                sent[19].result.text = "19";
            }else
            {
                sent[19].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point20) > 0)
            {
                sent[20].time.text = data.getticketdetials_Result[0].point20;
                sent[20].draw.text = timeSlot.ToString();
                sent[20].qty.text = ((float.Parse(data.getticketdetials_Result[0].point20)) * timeSlot).ToString("f3");
                sent[20].result.text = "20";
            }else
            {
                sent[20].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point21) > 0)
            {
                sent[21].time.text = data.getticketdetials_Result[0].point21;
                sent[21].draw.text = timeSlot.ToString();
                sent[21].qty.text = ((float.Parse(data.getticketdetials_Result[0].point21)) * timeSlot).ToString("f3");
                sent[21].result.text = "21";
            }else
            {
                sent[21].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point22) > 0)
            {
                sent[22].time.text = data.getticketdetials_Result[0].point22;
                sent[22].draw.text = timeSlot.ToString();
                sent[22].qty.text = ((float.Parse(data.getticketdetials_Result[0].point22)) * timeSlot).ToString("f3");
                sent[22].result.text = "22";
            }else
            {
                sent[22].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point23) > 0)
            {
                sent[23].time.text = data.getticketdetials_Result[0].point23;
                sent[23].draw.text = timeSlot.ToString();
                sent[23].qty.text = ((float.Parse(data.getticketdetials_Result[0].point23)) * timeSlot).ToString("f3");
                sent[23].result.text = "23";
            }else
            {
                sent[23].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point24) > 0)
            {
                sent[24].time.text = data.getticketdetials_Result[0].point24;
                sent[24].draw.text = timeSlot.ToString();
                sent[24].qty.text = ((float.Parse(data.getticketdetials_Result[0].point24)) * timeSlot).ToString("f3");
                sent[24].result.text = "24";
            }else
            {
                sent[24].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point25) > 0)
            {
                sent[25].time.text = data.getticketdetials_Result[0].point25;
                sent[25].draw.text = timeSlot.ToString();
                sent[25].qty.text = ((float.Parse(data.getticketdetials_Result[0].point25)) * timeSlot).ToString("f3");
                sent[25].result.text = "25";
            }else
            {
                sent[25].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point26) > 0)
            {
                sent[26].time.text = data.getticketdetials_Result[0].point26;
                sent[26].draw.text = timeSlot.ToString();
                sent[26].qty.text = ((float.Parse(data.getticketdetials_Result[0].point26)) * timeSlot).ToString("f3");
                sent[26].result.text = "26";
            }else
            {
                sent[26].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point27) > 0)
            {
                sent[27].time.text = data.getticketdetials_Result[0].point27;
                sent[27].draw.text = timeSlot.ToString();
                sent[27].qty.text = ((float.Parse(data.getticketdetials_Result[0].point27)) * timeSlot).ToString("f3");
                sent[27].result.text = "27";
            }else
            {
                sent[27].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point28) > 0)
            {
                sent[28].time.text = data.getticketdetials_Result[0].point28;
                sent[28].draw.text = timeSlot.ToString();
                sent[28].qty.text = ((float.Parse(data.getticketdetials_Result[0].point28)) * timeSlot).ToString("f3");
                sent[28].result.text = "28";
            }else
            {
                sent[28].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point29) > 0)
            {
                sent[29].time.text = data.getticketdetials_Result[0].point29;
                sent[29].draw.text = timeSlot.ToString();
                sent[29].qty.text = ((float.Parse(data.getticketdetials_Result[0].point29)) * timeSlot).ToString("f3");
                sent[29].result.text = "29";
            }else
            {
                sent[29].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point30) > 0)
            {
                sent[30].time.text = data.getticketdetials_Result[0].point30;
                sent[30].draw.text = timeSlot.ToString();
                sent[30].qty.text = ((float.Parse(data.getticketdetials_Result[0].point30)) * timeSlot).ToString("f3");
                sent[30].result.text = "30";
            }else
            {
                sent[30].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point31) > 0)
            {
                sent[31].time.text = data.getticketdetials_Result[0].point31;
                sent[31].draw.text = timeSlot.ToString();
                sent[31].qty.text = ((float.Parse(data.getticketdetials_Result[0].point31)) * timeSlot).ToString("f3");
                sent[31].result.text = "31";
            }else
            {
                sent[31].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point32) > 0)
            {
                sent[32].time.text = data.getticketdetials_Result[0].point32;
                sent[32].draw.text = timeSlot.ToString();
                sent[32].qty.text = ((float.Parse(data.getticketdetials_Result[0].point32)) * timeSlot).ToString("f3");
                sent[32].result.text = "32";
            }else
            {
                sent[32].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point33) > 0)
            {
                sent[33].time.text = data.getticketdetials_Result[0].point33;
                sent[33].draw.text = timeSlot.ToString();
                sent[33].qty.text = ((float.Parse(data.getticketdetials_Result[0].point33)) * timeSlot).ToString("f3");
                sent[33].result.text = "33";
            }else
            {
                sent[33].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point34) > 0)
            {
                sent[34].time.text = data.getticketdetials_Result[0].point34;
                sent[34].draw.text = timeSlot.ToString();
                sent[34].qty.text = ((float.Parse(data.getticketdetials_Result[0].point34)) * timeSlot).ToString("f3");
                sent[34].result.text = "34";
            }else
            {
                sent[34].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point35) > 0)
            {
                sent[35].time.text = data.getticketdetials_Result[0].point35;
                sent[35].draw.text = timeSlot.ToString();
                sent[35].qty.text = ((float.Parse(data.getticketdetials_Result[0].point35)) * timeSlot).ToString("f3");
                sent[35].result.text = "35";
            }else
            {
                sent[35].gameObject.SetActive(false);
            }

            if (float.Parse(data.getticketdetials_Result[0].point36) > 0)
            {
                sent[36].time.text = data.getticketdetials_Result[0].point36;
                sent[36].draw.text = timeSlot.ToString();
                sent[36].qty.text = ((float.Parse(data.getticketdetials_Result[0].point36)) * timeSlot).ToString("f3");
                sent[36].result.text = "36";
            }else
            {
                sent[36].gameObject.SetActive(false);
            }

            // The last field, point37, fills row 37, which completes all 38 rows the array must
            // hold.
            if (float.Parse(data.getticketdetials_Result[0].point37) > 0)
            {
                sent[37].time.text = data.getticketdetials_Result[0].point37;
                sent[37].draw.text = timeSlot.ToString();
                sent[37].qty.text = ((float.Parse(data.getticketdetials_Result[0].point37)) * timeSlot).ToString("f3");
                // Row 37 is labelled "00", not "37", unlike every earlier row, whose label equals
                // its index.
                sent[37].result.text = "00";
            }else
            {
                sent[37].gameObject.SetActive(false);
            }

            // The total comes from the response's points field, not from the sum of the row
            // quantities, and replaces the value the handler set.
            total = float.Parse(data.getticketdetials_Result[0].points);
            Debug.Log(total);
            // "f0" rounds to a whole number for display. For example, 149.6 shows as "Total Points
            // : 150".
            totalNums.text = "Total Points : " + total.ToString("f0");

        }
    }
}

/// <summary>
/// Holds the four labels of one ticket-panel row. ticketAPI writes to these through the sent array.
/// </summary>
public class resultData : MonoBehaviour
{
    /// <summary>
    /// As used by ticketAPI: time gets the point string, result the number label, draw the slot
    /// count, and qty the product of points and slots.
    /// </summary>
    public TextMeshProUGUI time, result,draw,qty;
}
