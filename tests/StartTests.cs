// The start: the login scene, the loginPanel login, the lobby with its lucky pick and local ticket scan,
// and the report (cash summary, ledger, a ticket's details and claim, password change), through the host's scenes.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UglyToad.PdfPig;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Drives the login, loginPanel, menu and report scenes by typing and clicking through the host.
/// Server state is set up and checked with direct requests.
/// </summary>
public class StartTests
{
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Host.Find resolves a path in the scene hierarchy, and the component of type T is taken from
    /// that object.
    /// </summary>
    static T Find<T>(string path) => Host.Find(path).GetComponent<T>();
    static string Text(string path) => Find<TextMeshProUGUI>(path).text;
    /// <summary>
    /// Page texts are joined with line breaks, so checks match text within one page's text.
    /// </summary>
    static string PdfText(string file) => string.Join("\n", PdfDocument.Open(file).GetPages().Select(p => p.Text));

    // a ticket of the retailer on a game host, as a game scene places it: a number, then the bets
    static string Bet(Play play, string host, string numbers, string qtys, string retailer = "1001")
    {
        // Asks the host for a new seven-digit ticket number, then places the comma-separated
        // numbers and quantities under it. The reply must contain "True".
        string n = Regex.Match(play.Get("/" + host + "/Home/SaveTicket_Generatenew2?username=" + retailer), "\\d{7}").Value;
        Assert.Contains("\"True\"", play.Get("/" + host + "/Home/SaveTicket_advance10?retailerid=" + retailer + "&ticketnumber=" + n + "&number=" + numbers + "&qty=" + qtys));
        return n;
    }

    /// <summary>
    /// BALANCE_POINTS is cut out of the raw reply and parsed with the invariant culture, so a
    /// decimal point reads the same under any locale.
    /// </summary>
    static float ServerBalance(Play play, string retailer = "1001") =>
        float.Parse(Regex.Match(play.Get("/api38.gamehost-one.example/Home/GetSP_get_point_balance?username=" + retailer), "BALANCE_POINTS\":([\\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

    /// <summary>
    /// The WINAMOUNT the server reports for that ticket of retailer 1001.
    /// </summary>
    static float Win(Play play, string host, string ticket) =>
        float.Parse(Regex.Match(play.Get("/" + host + "/Home/Get_TICKETDETAILS?username=1001&TICKETNUMBER=" + ticket), "WINAMOUNT\":([\\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

    // moves the server clock to `into` seconds after the start of the next round of that length
    static void IntoRound(Play play, int round, int into)
    {
        // An advance of zero seconds only returns the server's current time.
        DateTime now = DateTime.Parse(Regex.Match(play.Get("/_clock/advance?seconds=0"), "\\d{4}-[^\"]+").Value, CultureInfo.InvariantCulture);
        // The seconds into the current round, counted from the hour. For example, with a round of
        // 300 at 12:07:40, s = (7×60 + 40) % 300 = 160. Advancing 300 − 160 + 10 = 150 s then
        // gives 12:10:10, which is 10 s into the next round.
        int s = (now.Minute * 60 + now.Second) % round;
        play.AdvanceServer(round - s + into);
    }

    // logs in and waits for the lobby's last results of the six games
    static menuCombine Lobby(Play play)
    {
        play.Login();
        menuCombine m = play.Script<menuCombine>();
        // The lobby is ready once its touch blocker is gone and all six last-result images have a
        // sprite.
        play.Until(() => !m.apiTouchDisable.activeSelf && new[] { m.sor, m.hor, m.atw, m.whee, m.twel, m.die }.All(im => im.sprite != null));
        return m;
    }

    // logs in 10 s into a round and turns the lucky pick on: its six ticket numbers fetched
    static menuCombine LuckyPickOn(Play play)
    {
        // Being 10 s into the round leaves 290 s, far from the last 20 s in which the lucky pick
        // is locked.
        IntoRound(play, 300, 10);
        menuCombine m = Lobby(play);
        play.Run("click LP");
        // The toggle becomes usable once the six ticket numbers have been fetched.
        play.Until(() => m.lptog.interactable);
        return m;
    }

    // ---- 1. the login scene ----

    [Fact]
    public void Login_SetsTheBalance_ThenTheLobbyAfterASecond()
    {
        using Play play = new Play();
        play.Load(0);
        play.Run("type logId 1001\ntype passwordId 1234\nclick Login");
        // The balance is set while the login scene is still showing. The menu follows after about
        // a second.
        play.Until(() => buttonLogic.mainMoney == 10000f);
        Assert.Equal("login", Scene);
        play.Wait(1.1f);
        Assert.Equal("menu", Scene);
        Assert.Equal("1001", loginID.logedId);
    }

    [Fact]
    public void Login_WrongPasswordWarns_AnEmptyFieldSendsNothing()
    {
        using Play play = new Play();
        play.Load(0);
        loginID login = play.Script<loginID>();
        play.Run("type logId 1001\ntype passwordId 9999\nclick Login");
        play.Until(() => login.exclam.activeSelf);
        play.Wait(1.5f);
        Assert.Equal("login", Scene);
        // Sends an empty password, then an empty id. Neither may bring up the warning, whether
        // checked at once or a second later.
        foreach (string fields in new[] { "type passwordId ", "type logId \ntype passwordId 9999" })
        {
            play.Run(fields + "\nclick Login");
            Assert.False(login.exclam.activeSelf);
            play.Wait(1f); // a request with the wrong or empty password would bring the warning back
            Assert.False(login.exclam.activeSelf);
        }
    }

    [Fact]
    public void Login_ServerVersionOtherThanTheApps_ShowsTheUpdateNotice()
    {
        using Play play = new Play();
        // UNITY_VERSION is set to 0.9 before the scene loads, and the login must then show the
        // version notice and stay on the login scene.
        Environment.SetEnvironmentVariable("UNITY_VERSION", "0.9");
        play.Load(0);
        loginID login = play.Script<loginID>();
        play.Run("type logId 1001\ntype passwordId 1234\nclick Login");
        play.Until(() => login.versionObj.activeSelf);
        play.Wait(1.5f);
        Assert.Equal("login", Scene);
        Assert.Contains("please update", play.Show());
    }

    [Fact]
    public void Login_AnotherRetailer_ClearsThePrintHistory()
    {
        using Play play = new Play();
        string[] games = { "ATwo", "dice", "horse", "sorat", "twelve", "wheel" };
        play.Login();
        // A dummy PDF is put in each game's history folder. Logging in again as the same retailer
        // keeps them.
        foreach (string g in games) File.WriteAllText(Path.Combine(play.Data, "printHistory", g, "t.pdf"), "x");
        play.Login();
        Assert.All(games, g => Assert.True(File.Exists(Path.Combine(play.Data, "printHistory", g, "t.pdf"))));
        // Logging in as another retailer empties every folder and loads that retailer's 500
        // points.
        play.Login("1002", "5678");
        Assert.All(games, g => Assert.Empty(Directory.GetFiles(Path.Combine(play.Data, "printHistory", g))));
        Assert.Equal(500f, buttonLogic.mainMoney);
    }

    [Fact]
    public void Login_ExitQuits_LoginSlowShowsTheNetworkError()
    {
        using Play play = new Play();
        // loginSlow shows the static networkError text.
        loginID.networkError = "Slow Connection Detected";
        play.Load("loginSlow");
        Assert.Equal("Slow Connection Detected", Text("networkErrortext"));
        play.Run("click Exit");
        // Exit asks the engine to quit.
        Assert.True(Engine.QuitRequested);
    }

    // ---- 2. the loginPanel login ----

    [Fact]
    public void LoginPanel_WrongShowsInvalid_LoginOpensTheLobby()
    {
        using Play play = new Play();
        play.Load("loginPanel");
        loginPanel panel = play.Script<loginPanel>();
        play.Run("type logId 1001\ntype passwordId 1111\nclick Login");
        play.Until(() => panel.invalid.activeSelf);
        play.Run("type passwordId 1234\nclick Login");
        // The invalid notice is hidden as soon as Login is clicked again.
        Assert.False(panel.invalid.activeSelf);
        play.Until(() => Scene == "menu");
        // A few frames let the menu fill in the id and balance texts.
        play.Frames(3);
        Assert.Equal("1001", Text("id"));
        Assert.Equal("10000", Text("balance"));
    }

    // ---- 3. the lobby ----

    [Fact]
    public void Lobby_ShowsAccountLastResultsAndCountdown_ButtonsLoadScenes()
    {
        using Play play = new Play();
        // Being 60 s into a round of 300 leaves 240 s, so the timer reads about 04:00 or just
        // under it.
        IntoRound(play, 300, 60);
        menuCombine m = Lobby(play);
        Assert.Equal("1001", m.id.text);
        Assert.Equal("10000", m.balance.text);
        // The hosts, images and sprite name prefixes share one order. Each image's sprite is named
        // by its prefix followed by that game's newest result number.
        string[] hosts = { "ng2api2", "ng5hoapi", "ng2api1", "ng2api3", "ng512api", "ng5diapi" };
        UnityEngine.UI.Image[] shown = { m.sor, m.hor, m.atw, m.whee, m.twel, m.die };
        string[] sprites = { "sorat", "horse", "atwo", "wheel", "twelve", "dice" };
        for (int i = 0; i < 6; i++)
        {
            string result = Regex.Match(play.Get("/" + hosts[i] + ".draws.example/Home/Fun_sp_last5result?PlayerID=1001"), "RESULT\":\"(\\d+)").Groups[1].Value;
            Assert.Equal(sprites[i] + result, shown[i].sprite.name);
        }
        Assert.Matches("^0[34]:\\d\\d$", m.timetext.text);
        string next = m.nextDrawTime.text;

        // the countdown runs out at the draw: the results are asked again and the next draw is shown
        play.AdvanceServer(300);
        // After 300 s the draw has passed. The lobby asks for the results again and shows a new
        // next-draw time, checked in 1 s frames.
        play.Until(() => m.nextDrawTime.text != next, 10, 1f);
        Assert.Matches("^0[34]:\\d\\d$", m.timetext.text);

        // Twelve and then Play loads the scene at build index 6. Load(1) returns to the menu for
        // the next button.
        play.Run("click Twelve\nclick Play");
        play.Frames(1);
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        play.Load(1);
        play.Run("click Report");
        play.Frames(1);
        Assert.Equal("reportAtwoBtwo", Scene);
        play.Load(1);
        play.Run("click Exit");
        play.Frames(1);
        Assert.Equal("login", Scene);
    }

    // ---- 4. the lucky pick ----

    [Fact]
    public void LuckyPick_BuysATicketOnEachGame_PrintsIt_ScanShowsStatusesAndClaimCredits()
    {
        using Play play = new Play();
        IntoRound(play, 300, 10);
        menuCombine m = Lobby(play);
        play.Run("click LP");
        play.Until(() => m.lptog.interactable);
        play.Run("type qty 2");
        // A quantity of 2 costs 120, which is 60 per unit.
        Assert.Equal("120", m.totalmult.text);
        play.Run("click Buy");
        // The purchase is done once the toggle is off and the PDF has moved from the data folder
        // to the spool.
        play.Until(() => !m.lptog.isOn && File.Exists(Path.Combine(play.Spool, "printlp.pdf")) && !File.Exists(Path.Combine(play.Data, "printlp.pdf")));
        Assert.Equal(10000f - 120f, buttonLogic.mainMoney);
        Assert.Equal("9880", m.balance.text);
        Assert.False(File.Exists(Path.Combine(play.Data, "printlp.pdf")));
        string pdf = PdfText(Path.Combine(play.Spool, "printlp.pdf"));
        // The print names the local ticket number 1 and every one of the six games.
        foreach (string game in new[] { "Ticket Number  : 1", "Sorat", "Horse Game", "A2B2", "Wheel Game", "Twelve Numbers", "Dice" })
            Assert.Contains(game, pdf);

        // one ticket on each of the six game servers, kept under the local ticket number 1
        string[] tickets = PlayerPrefs.GetString("1").TrimEnd(',').Split(',');
        // The order of the game hosts matches the order of the stored ticket numbers.
        string[] hosts = { "ng2api2", "ng5hoapi", "ng2api1", "ng2api3", "ng512api", "ng5diapi" };
        Assert.Equal(6, tickets.Length);
        for (int i = 0; i < 6; i++)
            Assert.Contains("RESULT NOT DECLARED", play.Get("/" + hosts[i] + ".draws.example/Home/Get_TICKETDETAILS?username=1001&TICKETNUMBER=" + tickets[i]));

        // an unknown local number scans nothing; before the draw each game is not declared
        play.Run("type scanNum 7\nclick Scan");
        // An unknown local number opens nothing.
        Assert.False(m.anim.activeSelf);
        play.Run("type scanNum 1\nclick Scan");
        play.Until(() => m.scanNum.text == "");
        Assert.All(m.scanTextIm, im => Assert.Equal(m.notDecText, im.sprite));

        play.AdvanceServer(300);
        // The expected total is the sum of the server's win amounts for the six tickets after the
        // draw.
        float win = Enumerable.Range(0, 6).Sum(i => Win(play, hosts[i] + ".draws.example", tickets[i]));
        play.Run("type scanNum 1\nclick Scan");
        play.Until(() => m.scanNum.text == "");
        Assert.Equal(win.ToString(), m.totalWIntxt.text);
        int[] won = Enumerable.Range(0, 6).Where(i => Win(play, hosts[i] + ".draws.example", tickets[i]) > 0).ToArray();
        // Each game shows the win sprite if its ticket won, and the lost sprite otherwise.
        for (int i = 0; i < 6; i++) Assert.Equal(won.Contains(i) ? m.winImtext : m.lostText, m.scanTextIm[i].sprite);
        play.Run("click Claim");
        play.Until(() => !m.anim.activeSelf);
        // The claim credits the total win on top of the 9880 left after the purchase.
        Assert.Equal((9880f + win).ToString(), m.balance.text);
        Assert.Equal(9880f + win, ServerBalance(play));

        // scanned again, the claimed games say so
        play.Run("type scanNum 1\nclick Scan");
        play.Until(() => m.scanNum.text == "");
        for (int i = 0; i < 6; i++) Assert.Equal(won.Contains(i) ? m.alreadyText : m.lostText, m.scanTextIm[i].sprite);
    }

    [Fact]
    public void LuckyPick_InTheLast20SecondsOfADraw_ClearsTheQuantityAndBuysNothing()
    {
        using Play play = new Play();
        // Being 290 s into the round leaves 10 s, under the 20 s limit. The quantity is cleared,
        // the lucky pick is blocked, and Buy spends nothing.
        IntoRound(play, 300, 290);
        menuCombine m = Lobby(play);
        Assert.True(m.timer < 20);
        play.Run("type qty 2");
        play.Frames(1);
        Assert.Equal("", m.qty.text);
        Assert.True(m.lpTouchDisable.activeSelf);
        play.Run("click Buy");
        Assert.False(m.touchDisable.activeSelf);
        Assert.Equal(10000f, ServerBalance(play));
    }

    [Fact]
    public void LuckyPick_CostingMoreThanTheBalance_BuysNothing()
    {
        using Play play = new Play();
        menuCombine m = LuckyPickOn(play);
        play.Run("type qty 200\nclick Buy"); // 200 x 60 = 12000 points, the balance is 10000
        Assert.False(m.touchDisable.activeSelf);
        play.Wait(1f);
        Assert.Equal(10000f, ServerBalance(play));
    }

    [Fact]
    public void LuckyPick_ATicketTheServerRefuses_IsNotPrinted()
    {
        using Play play = new Play();
        menuCombine m = LuckyPickOn(play);
        Bet(play, "ng2api2.draws.example", "0", "9950"); // spent elsewhere: 50 points left for the 120 of the pick
        play.Run("type qty 2\nclick Buy");
        // The server refuses the 120 against the 50 left, and the lobby goes to loginSlow.
        play.Until(() => Scene == "loginSlow");
        play.Wait(1f);
        // No lucky pick ticket reaches the printer.
        Assert.False(File.Exists(Path.Combine(play.Spool, "printlp.pdf")));
    }

    [Fact]
    public void LuckyPick_TurnedOnTwiceBeforeBuying_ScansTheTicketsBought()
    {
        using Play play = new Play();
        menuCombine m = LuckyPickOn(play);
        // The lucky pick is turned off and on once more before buying. The scan of local number 2
        // must still find the tickets bought.
        play.Run("click LP\nclick LP");
        play.Until(() => m.lptog.interactable);
        play.Run("type qty 1\nclick Buy");
        play.Until(() => !m.lptog.isOn && File.Exists(Path.Combine(play.Spool, "printlp.pdf")));
        play.Run("type scanNum 2\nclick Scan");
        play.Until(() => m.scanNum.text == "");
        Assert.All(m.scanTextIm, im => Assert.Equal(m.notDecText, im.sprite));
    }

    [Fact]
    public void LuckyPick_WhileThePrinterIsStillPrinting_TheLobbyRunsOn()
    {
        using Play play = new Play();
        // The spool copy is held back by 2 s.
        play.SlowPrinter(2);
        menuCombine m = LuckyPickOn(play);
        play.Run("type qty 1\nclick Buy");
        play.Until(() => !m.lptog.isOn);
        // The purchase ends before the printer has the file.
        Assert.False(File.Exists(Path.Combine(play.Spool, "printlp.pdf")));
        play.Until(() => File.Exists(Path.Combine(play.Spool, "printlp.pdf")) && !File.Exists(Path.Combine(play.Data, "printlp.pdf")));
    }

    [Fact]
    public void LuckyPick_AFailedRequest_OpensLoginSlow()
    {
        using Play play = new Play();
        menuCombine m = LuckyPickOn(play);
        play.Run("type scanNum 1\nclick Scan");
        play.Until(() => m.scanNum.text == "");
        m.winScans[0] = PlayerPrefs.GetString("1").Split(',')[0]; // as a scan that found a win leaves it
        // Each action is tried offline in turn: claim, scan, turning the lucky pick on, and
        // loading the menu. Every one must reach loginSlow, after which the test comes back online
        // and logs in again.
        foreach (Action action in new Action[] { () => play.Run("click Claim"), () => play.Run("type scanNum 1\nclick Scan"), () => play.Run("click LP"), () => play.Load(1) })
        {
            play.Offline();
            action();
            play.Until(() => Scene == "loginSlow");
            play.Offline(false);
            m = Lobby(play);
            play.Wait(5f); // the lobby asks the last results twice (Start, then Update's first frame): both done
        }
    }

    // ---- 5. the report ----

    [Fact]
    public void Report_ResultAndLedgerSumTheThreeServers_WritePdfs_PrintSelectAllClose()
    {
        using Play play = new Play();
        string[] hosts = { "api2.gameserver-one.example", "api3.gameserver-one.example", "api4.gameserver-one.example" };
        // On each of the three servers, 10 goes on each of ten numbers, which is 100 per server
        // and 300 in all.
        string[] tickets = hosts.Select(h => Bet(play, h, "0,1,2,3,4,5,6,7,8,9", "10,10,10,10,10,10,10,10,10,10")).ToArray();
        // Moves to 5 s into the next 120 s round, so these bets have been drawn.
        IntoRound(play, 120, 5);
        float win = Enumerable.Range(0, 3).Sum(i => Win(play, hosts[i], tickets[i]));
        play.Login();
        play.Run("click Report");
        string ticketPdf = Path.Combine(play.Data, "Ticket.pdf"), ledgerPdf = Path.Combine(play.Data, "TicketTwo.pdf");
        play.Until(() => File.Exists(ticketPdf));
        resultTab r = play.Script<resultTab>();
        // The date dropdown shows today's day of the month.
        Assert.Equal(DateTime.Now.Day.ToString(), r.label.text);
        // One claim row per server, in this order.
        Assert.Equal(new[] { "Sorat", "Royals", "Lucky Card" }, r.claimPanelone.Cast<Transform>().Select(c => c.GetComponent<claimData>().gamename.text));
        Assert.Equal("300", r.totalPlay.text);
        Assert.Equal(win.ToString(), r.totalWin.text);
        // The report shows 30 as the commission on the 300 played.
        Assert.Equal("30", r.totalcomision.text);
        // Net points are 300 − 30 − win.
        Assert.Equal((300 - 30 - win).ToString(), r.totalOpoint.text);
        string pdf = PdfText(ticketPdf);
        Assert.Contains("Total Sale: 300", pdf);
        Assert.Contains("Total Winning: " + win, pdf);

        play.Run("click Ledger");
        play.Until(() => File.Exists(ledgerPdf));
        Assert.Equal(3, r.claimPanelTwo.childCount);
        Assert.Equal("300", r.ledgerPlay.text);
        Assert.Equal(win.ToString(), r.ledgerwinning.text);
        Assert.Equal((300 - 30 - win).ToString(), r.ledgerAgent.text);
        Assert.Contains("Total Winning : " + win, PdfText(ledgerPdf));
        play.Run("click Print");
        // Print sends the ledger PDF to the spool.
        play.Until(() => File.Exists(Path.Combine(play.Spool, "TicketTwo.pdf")));
        play.Run("click SelectAll");

        // a range of last year has none of today's tickets
        play.Run("pick year 1\npick yearTwo 1\nclick Result");
        // The range of last year gives no rows and a total of 0 once the request is over.
        play.Until(() => r.claimPanelone.childCount == 0 && r.totalPlay.text == "0" && !r.touchDisable.activeSelf);
        play.Run("click Close");
        play.Frames(1);
        Assert.Equal("menu", Scene);
    }

    [Fact]
    public void Report_AFailedResultOrLedgerRequest_OpensLoginSlow()
    {
        using Play play = new Play();
        play.Login();
        play.Offline();
        play.Run("click Report");
        play.Until(() => Scene == "loginSlow");
        play.Offline(false);
        play.Login();
        play.Run("click Report");
        play.Until(() => File.Exists(Path.Combine(play.Data, "Ticket.pdf")));
        play.Offline();
        play.Run("click Ledger");
        // The ledger request fails offline and goes to loginSlow like the result request.
        play.Until(() => Scene == "loginSlow");
        play.Offline(false);
    }

    [Fact]
    public void Report_MonthPick_SetsTheDaysOfThatMonth()
    {
        using Play play = new Play();
        play.Load("reportAtwoBtwo");
        resultTab r = play.Script<resultTab>();
        foreach (var (month, days) in new[] { (3, 30), (1, 29), (0, 31) })
        {
            play.Run("pick month " + month + "\npick monthTwo " + month);
            // Both day dropdowns get one option for each day of the picked month.
            Assert.Equal(days, r.day.options.Count);
            Assert.Equal(days, r.dayTwo.options.Count);
        }
    }

    // ---- 6. a ticket's details and claim on the report ----

    [Fact]
    public void ClaimHelp_ShowsATicketsPointsPerNumber_ClaimCreditsTheWin()
    {
        using Play play = new Play();
        string host = "api2.gameserver-one.example";
        // Twelve numbers at 10 each, except number 11 at 20, make 130 points.
        string ticket = Bet(play, host, "0,1,2,3,4,5,6,7,8,9,10,11", "10,10,10,10,10,10,10,10,10,10,10,20");
        IntoRound(play, 120, 5);
        float win = Win(play, host, ticket);
        Assert.True(win > 0);
        play.Login();
        play.Load("reportAtwoBtwo");
        claimHelp h = play.Script<claimHelp>();
        play.Run("click Ledger\ntype ticketId " + ticket + "\nclick Show");
        play.Until(() => h.retailerId.text == "Retailer ID : 1001");
        Assert.True(h.ticketPanel.activeSelf);
        // Only the first 12 of the 38 number rows are shown, each with its own quantity.
        for (int n = 0; n < 38; n++)
        {
            Assert.Equal(n < 12, h.sent[n].gameObject.activeSelf);
            if (n < 12) Assert.Equal(n == 11 ? "20" : "10", h.sent[n].time.text);
        }
        Assert.Equal("Total Points : 130", h.totalNums.text);
        play.Run("click ClosePanel");
        Assert.False(h.ticketPanel.activeSelf);

        float before = ServerBalance(play);
        play.Run("click Claim");
        play.Until(() => ServerBalance(play) == before + win);
        // A second claim must leave the balance unchanged.
        play.Run("click Claim");
        play.Wait(0.5f);
        Assert.Equal(before + win, ServerBalance(play)); // a win is credited once
    }

    // ---- 7. password change ----

    [Fact]
    public void PasswordChange_MismatchWrongOldMatchAndReset_TheNewOneLogsIn()
    {
        using Play play = new Play();
        play.Login();
        play.Load("reportAtwoBtwo");
        play.Run("click Password");
        passwordChange p = play.Script<passwordChange>();
        play.Run("type oldPassword 1234\ntype newPassword 4321\ntype confirmPassword 4322\nclick Update");
        // The mismatch is reported at once, without a request.
        Assert.Equal("New Passwords do not match", p.passResult.text);
        play.Run("type oldPassword 9999\ntype confirmPassword 4321\nclick Update");
        // With a matching new password, the wrong old one is refused by the server.
        play.Until(() => p.passResult.text == "Invalid Password");
        Assert.False(p.passwordChanged.activeSelf);
        play.Run("type oldPassword 1234\nclick Update");
        play.Until(() => p.passResult.text == "Password Updated");
        Assert.True(p.passwordChanged.activeSelf);
        play.Run("click Reset");
        // Reset sets each field to a single space.
        Assert.Equal(new[] { " ", " ", " " }, new[] { p.oldPassword.text, p.newPassword.text, p.confirmPassword.text });

        // The new password now logs in and opens the menu.
        play.Login("1001", "4321");
        Assert.Equal("menu", Scene);
    }
}
