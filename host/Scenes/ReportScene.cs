// Scene builder (the engine's part): the report ("reportAtwoBtwo", resultTab): the date range dropdowns (captions
// label.. label23), the Result tab (cash summary rows, totals), the Ledger tab (summarized ledger rows, totals),
// Print, select all, Close; the claimHelp panel (a ticket's points per number in resultData rows, claim) and the
// passwordChange panel.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class ReportScene
{
    /// <summary>
    /// Option texts of both month dropdowns; index 0 is Jan.
    /// </summary>
    static readonly string[] Months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

    public static void Build()
    {
        resultTab r = Kit.Add<resultTab>("report");
        Transform t = r.transform;
        r.dates = Kit.Obj("dates", t);
        // Days are 1..31; years are the last five, two digits, newest first, so a year ending in
        // 02 gives 02, 01, 00, 99, 98.
        r.day = Dates(r.dates, "day", 31, i => (i + 1).ToString());
        r.month = Dates(r.dates, "month", 12, i => Months[i]);
        r.year = Dates(r.dates, "year", 5, i => ((DateTime.Now.Year - i) % 100).ToString("00"));
        r.dayTwo = Dates(r.dates, "dayTwo", 31, i => (i + 1).ToString());
        r.monthTwo = Dates(r.dates, "monthTwo", 12, i => Months[i]);
        r.yearTwo = Dates(r.dates, "yearTwo", 5, i => ((DateTime.Now.Year - i) % 100).ToString("00"));
        // label is the day caption, label2 the year and label3 the month, so the label order
        // differs from the dropdown order; the same holds for label21..label23.
        r.label = r.day.captionText;
        r.label2 = r.year.captionText;
        r.label3 = r.month.captionText;
        r.label21 = r.dayTwo.captionText;
        r.label22 = r.yearTwo.captionText;
        r.label23 = r.monthTwo.captionText;
        // Indexes 0, 2, 4, 6, 7, 9 and 11 of Months are Jan, Mar, May, Jul, Aug, Oct and Dec.
        r.dayContain = new List<int> { 0, 2, 4, 6, 7, 9, 11 };
        r.month.onValueChanged.AddListener(v => r.dayAdjust());
        r.monthTwo.onValueChanged.AddListener(v => r.dayAdjustwo());

        r.result_tab = Kit.Obj("result_tab", t);
        r.claimPanelone = Kit.Obj("claimPanelone", r.result_tab.transform).transform;
        r.claimAll = Kit.Obj("claimAll", r.result_tab.transform);
        // Fields are looked up by name, so a name resultTab lacks makes GetField return null and
        // stops Build with an exception.
        foreach (string n in new[] { "totalPlay", "totalcomision", "totalOpoint", "totalWin" })
            typeof(resultTab).GetField(n).SetValue(r, Kit.Text(n, r.result_tab.transform));
        // The Ledger tab starts hidden while the Result tab starts shown.
        r.claimTab = Kit.Obj("claimTab", t, false);
        r.claimPanelTwo = Kit.Obj("claimPanelTwo", r.claimTab.transform).transform;
        r.ledgerAll = Kit.Obj("ledgerAll", r.claimTab.transform);
        foreach (string n in new[] { "ledgerPlay", "ledgercomision", "ledgerwinning", "ledgerPurchase", "ledgerNpCom", "ledgerAgent" })
            typeof(resultTab).GetField(n).SetValue(r, Kit.Text(n, r.claimTab.transform));

        passwordChange p = Kit.Add<passwordChange>("passwordChange", t);
        r.passwordChange = p.gameObject;
        Kit.Fill(p, "passwordChanged");
        Kit.Text("passwordChangedText", p.passwordChanged.transform, "Password changed");
        Kit.On(p, "Update", "updatePassword");
        Kit.On(p, "Reset", "resetPassword");
        // Deactivated only after its buttons are wired, so the panel starts hidden with everything
        // in place.
        p.gameObject.SetActive(false);

        // Rows under the inactive prefabs object are neither visible nor reachable through Find.
        Transform prefabs = Kit.Obj("prefabs", t, false).transform;
        r.claimallprefab = Row("claimallprefab", prefabs).gameObject;
        r.resultPrefab = Row("resultPrefab", prefabs).gameObject;
        // The objects are named Result, Ledger and Password while the fields are result, claim and
        // passw; Kit.On wires them through the fields, so "click Ledger" runs ledger.
        r.result = Kit.Button("Result", t);
        r.claim = Kit.Button("Ledger", t);
        r.passw = Kit.Button("Password", t);
        r.selectAllTog = Kit.Add<Toggle>("SelectAll", t);
        r.selectAllTog.onValueChanged.AddListener(on => r.selectAll());
        r.allticket = Kit.Add<Toggle>("allticket", t);
        r.allticket.onValueChanged.AddListener(on => r.allClaim());
        r.winticket = Kit.Add<Toggle>("winticket", t);
        r.winticket.onValueChanged.AddListener(on => r.winClaim());
        // Runs after the fields set above; touchDisable and winHeader start inactive.
        Kit.Fill(r, "touchDisable", "winHeader");
        Kit.On(r, "result", "resultPanel");
        Kit.On(r, "claim", "ledger");
        Kit.On(r, "passw", "passwordPanel");
        // These become new buttons under the report unless resultTab has Button fields with these
        // names.
        Kit.On(r, "Print", "PrintFiles");
        Kit.On(r, "Close", "closeTab");

        claimHelp h = Kit.Add<claimHelp>("claimHelp");
        h.result = r;
        h.ticketPanel = Kit.Obj("ticketPanel", h.transform, false);
        Transform panel = h.ticketPanel.transform;
        foreach (string n in new[] { "time", "date", "retailerId", "ticketNumber", "totalNums" })
            typeof(claimHelp).GetField(n).SetValue(h, Kit.Text(n, panel));
        // There are 38 rows in index order, named "0".."36" and then "00" for the last one (i =
        // 37).
        h.sent = Kit.Many(38, i =>
        {
            resultData d = Kit.Add<resultData>(i == 37 ? "00" : i.ToString(), panel);
            d.result = Kit.Text("number", d.transform);
            d.time = Kit.Text("points", d.transform);
            d.draw = Kit.Text("draws", d.transform);
            d.qty = Kit.Text("total", d.transform);
            return d;
        });
        // ClosePanel sits inside the inactive ticketPanel, so Find reaches it only once that panel
        // is shown.
        Kit.On(h, "ClosePanel", "closePanel", panel);
        Kit.Fill(h);

        // the ledger rows claim the retailer's wins; the ticket row shows the ticket typed in ticketId and claims
        claimData ledgerRow = Row("claimPrefab", prefabs);
        r.claimPrefab = ledgerRow.gameObject;
        Kit.On(h, "claimRow", "resultClaim", ledgerRow.transform);
        // The false only limits which texts start at 0; the row lives in claimTab, which starts
        // inactive, so it can be found only after the Ledger tab is shown.
        claimData ticketRow = Row("ticketRow", r.claimTab.transform, false);
        // Each change copies the same text into both ID and Ticket, so "type ticketId 123" sets
        // both to 123.
        Kit.Input("ticketId", ticketRow.transform, s => ticketRow.ID.text = ticketRow.Ticket.text = s);
        Kit.On(h, "Show", "showTicket", ticketRow.transform);
        Kit.On(h, "Claim", "claimPoints", ticketRow.transform);
    }

    static TMP_Dropdown Dates(GameObject parent, string name, int count, Func<int, string> text)
    {
        TMP_Dropdown d = Kit.Dropdown(name, parent.transform);
        for (int i = 0; i < count; i++) d.options.Add(new TMP_Dropdown.OptionData(text(i)));
        // Without this refresh the caption would not show the options that were just added.
        d.RefreshShownValue();
        return d;
    }

    // a claimData row; its number texts start at 0 as laid out (the ticket row: the two claimHelp reads)
    static claimData Row(string name, Transform parent, bool all = true)
    {
        claimData row = Kit.Add<claimData>(name, parent);
        Kit.Fill(row);
        // Full rows zero six texts; the ticket row zeroes only points and amount and leaves ID and
        // Ticket to the ticketId input.
        TextMeshProUGUI[] zero = all ? new[] { row.ID, row.qty, row.points, row.status, row.drawpoints, row.amount } : new[] { row.points, row.amount };
        foreach (TextMeshProUGUI text in zero) text.text = "0";
        return row;
    }
}
