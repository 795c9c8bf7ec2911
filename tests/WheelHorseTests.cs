// The Wheel game (scene 5) and the Horse race (scene 7) played through the host's scenes against the server stand-in.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Drives the Wheel scene (5) and the Horse scene (7) end to end through a Play session, checking
/// screen text, the balance the server reports and the PDFs written under printHistory. Each test
/// starts from Open, which logs in, moves the server clock to a new round and waits until the scene
/// has its countdown and balance. Helpers then feed click, key and type commands, wait on screen
/// changes, step the clock to a draw, and read back tickets, balances and PDF text. Wheel tickets
/// carry a "2W" prefix when printed and scanned, while Horse tickets are scanned bare. Both games
/// are held to the same rules: a balance limit, a 5000 cap per number, and betting that closes ten
/// seconds before the draw.
/// </summary>
public class WheelHorseTests
{
    /// <summary>
    /// The Wheel and Horse games answer on separate hosts, so balance and result queries must use
    /// the host of the scene under test.
    /// </summary>
    const string WheelHost = "/api.example/Home/", HorseHost = "/ng5hoapi.draws.example/Home/";

    // a fresh server with the retailer logged in, its clock at the start of a round, the scene loaded and its draw and balance answered
    static Play Open(int scene, string id = "1001", string password = "1234")
    {
        // Each call builds its own Play, so tests share no server state except the static
        // buttonLogic.mainMoney, which Open resets.
        Play p = new Play();
        p.Login(id, password);
        // Moving the clock before loading means the scene opens at the start of a round, with the
        // full countdown ahead for betting.
        p.ToNextDraw(scene == 5 ? WheelHost : HorseHost);
        buttonLogic.mainMoney = -1; // until the scene's balance request is answered, so no bet goes in before it
        p.Load(scene);
        // Both conditions are needed: the countdown text shows the draw answer has arrived, and a
        // non-negative mainMoney shows the balance has.
        p.Until(() => T("nextDrawText") != "" && buttonLogic.mainMoney >= 0);
        return p;
    }

    /// <summary>
    /// Returns the TextMeshProUGUI text of the object at that path, so every screen assertion
    /// compares strings such as "9920" rather than numbers.
    /// </summary>
    static string T(string path) => Host.Find(path).GetComponent<TextMeshProUGUI>().text;
    /// <summary>
    /// Matches on the object's name alone, not its path, and counts only objects active in the
    /// hierarchy.
    /// </summary>
    static bool Active(string path) => Engine.Objects.Any(g => g.name == path && g.activeInHierarchy);
    static mainLogicATwoWheel1 W(Play p) => p.Script<mainLogicATwoWheel1>();
    static mainLogicATwo2 H(Play p) => p.Script<mainLogicATwo2>();
    /// <summary>
    /// Reads api_result[0].BALANCE_POINTS from the server's balance answer as a float, which is why
    /// balance assertions compare with whole numbers such as 9920.
    /// </summary>
    static float Balance(Play p, string host, string id = "1001") =>
        JsonDocument.Parse(p.Get(host + "GetSP_GET_POINT_BALANCE/?username=" + id)).RootElement.GetProperty("api_result")[0].GetProperty("BALANCE_POINTS").GetSingle();
    /// <summary>
    /// Lists only file names, so tests can check the ticket prefix and the "  deleted.pdf" or
    /// "reprinted.pdf" endings that renaming adds.
    /// </summary>
    static string[] Pdfs(Play p, string game) => Directory.GetFiles(p.Data + "/printHistory/" + game).Select(Path.GetFileName).ToArray();

    // the commands, then Bet OK (or F6); returns the ticket number once it is shown
    static string Send(Play p, string commands, string send = "key F6")
    {
        // The ticket number is detected by a change in lastTransaction, so Send waits until the
        // game has accepted the bet and shown a new ticket.
        string before = T("lastTransaction");
        p.Run(commands + "\n" + send);
        p.Until(() => T("lastTransaction") != before);
        return T("lastTransaction");
    }

    static void Scan(Play p, string text)
    {
        // An empty type clears the scan field; if a previous result panel is still open it is
        // closed with gifDone, otherwise the Until below would succeed at once on the old panel.
        p.Run("type scanNum " + (Active("scanResult") ? "\nclick gifDone" : ""));
        p.Run("type scanNum " + text);
        p.Until(() => Active("scanResult"));
    }

    /// <summary>
    /// One 10 chip on each of the ten numbers costs 100, so exactly one number wins whatever the
    /// draw, paying 90 at the base rate.
    /// </summary>
    static string AllNumbers => "click tenCoins\n" + string.Join("\n", Enumerable.Range(0, 10).Select(i => "click board/" + i));

    // steps the round to its draw (server clock moved along) until the marble stops on the result
    static void WheelDraw(Play p)
    {
        mainLogicATwoWheel1 w = W(p);
        // The server clock moves first so the draw's result exists when the scene's countdown
        // reaches zero.
        p.ToNextDraw(WheelHost);
        while (w.timer > 1.5) p.Frames(1, (float)Math.Min(1.0, w.timer - 1.4));
        // The draw counts as over only when the marble has stopped rotating, its speed is zero and
        // resetOpti has cleared; this wait uses its own limit and step arguments.
        p.Until(() => !w.rotate && w.speed == 0 && !w.resetOpti, 20, Host.Frame);
    }

    // steps the round to its draw until the race has started
    static raceMain HorseDraw(Play p)
    {
        // Same stepping as WheelDraw, but the Horse draw ends once racemain becomes active, not
        // when the marble settles.
        mainLogicATwo2 h = H(p);
        p.ToNextDraw(HorseHost);
        while (h.timer > 1.5) p.Frames(1, (float)Math.Min(1.0, h.timer - 1.4));
        p.Until(() => h.racemain.gameObject.activeSelf, 10, 0.1f);
        return h.racemain;
    }

    static mainLogicATwo2 Reloaded(Play p, mainLogicATwo2 before)
    {
        // The Horse scene is loaded again after the race, so a new mainLogicATwo2 instance,
        // compared by reference, signals the reload.
        p.Until(() => H(p) != before, 20, 0.1f);
        // The new instance's countdown text shows its draw answer has arrived, so its fields can
        // be read.
        p.Until(() => T("nextDrawText") != "");
        return H(p);
    }

    // ---- Wheel ----

    [Fact]
    public void WheelOpensWithBalanceLastResultsAndCountdown()
    {
        using Play p = Open(5);
        mainLogicATwoWheel1 w = W(p);
        Assert.Equal("10000", T("mainMoneyText"));
        // The nine last-result images must show, in order, the numbers in splitArray, as sprites
        // named number plus the value.
        Assert.All(Enumerable.Range(0, 9), i => Assert.Equal("number" + w.splitArray[i], w.abinfo.image[i].sprite.name));
        string clock = T("timetext");
        // Waiting three seconds must change the countdown text, which proves the timer is running.
        p.Wait(3, 1);
        Assert.NotEqual(clock, T("timetext"));
        Assert.False(w.touchDisable.activeSelf);
    }

    [Fact]
    public void WheelOpenedOfflineGoesToTheSlowConnectionLogin()
    {
        using Play p = new Play();
        p.Login();
        // Going offline before the load makes the scene's first balance request fail.
        p.Offline();
        p.Load(5);
        p.Until(() => SceneManager.GetActiveScene().name == "loginSlow");
        // Connection is restored before the assertion so the login scene can be read back.
        p.Offline(false);
        p.Frames(1);
        Assert.Equal("Slow Connection Detected", T("networkErrortext")); // the balance request's error branch
    }

    [Fact]
    public void WheelBetIsSavedDebitedPrintedWithPrefix()
    {
        using Play p = Open(5);
        // Bets: 10 and 10 on 3, one held 10 on 5, then 50 on 7, for 80 in all; 10000 minus 80
        // gives 9920.
        p.Run("click tenCoins\nclick board/3\nclick board/3\nhold board/5 1\nclick fifityCoins\nclick board/7");
        Assert.Equal("10", T("money5")); // held: one chip (no repeat in buttonHoldATwoWheel1)
        string ticket = Send(p, "");
        Assert.Equal(9920, Balance(p, WheelHost));
        Assert.Equal("9920", T("mainMoneyText"));
        string pdf = Assert.Single(Pdfs(p, "wheel"));
        // The PDF name starts with the ticket number followed by "(".
        Assert.StartsWith(ticket + "(", pdf);
        string text = PdfText(p.Data + "/printHistory/wheel/" + pdf);
        // The printed ticket carries the "2W" prefix, which the scan tests must also type.
        Assert.Contains("2W" + ticket, text);
        // PdfText joins words with spaces, so each row is matched as number, space, amount, as in
        // "3 20".
        foreach (string row in new[] { "3 20", "5 10", "7 50", "Qty : 80" }) Assert.Contains(row, text);
        // The same PDF must also reach the printer spool folder.
        p.Until(() => File.Exists(Path.Combine(p.Spool, pdf)));
    }

    [Fact]
    public void WheelBetSentOfflineGoesToTheSlowConnectionLogin()
    {
        using Play p = Open(5);
        mainLogicATwoWheel1 w = W(p);
        // Offline is set before the bet, so the F6 send request is the one that fails.
        p.Offline();
        p.Run("click tenCoins\nclick board/3\nkey F6");
        p.Until(() => SceneManager.GetActiveScene().name == "loginSlow" || w.timer < 60); // well before the draw's own requests
        p.Offline(false);
        Assert.Equal("loginSlow", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WheelBetChangesUndoCancelAndRepeat()
    {
        using Play p = Open(5);
        Send(p, "click tenCoins\nclick board/3\nclick board/3");
        // Undo takes back only the last chip, so number 2 keeps nothing and number 1 keeps 10:
        // 10000 - 20 - 10 = 9970.
        p.Run("click board/1\nclick board/2\nclick board/2\nclick undo");
        Assert.Equal(("10", ""), (T("money1"), T("money2")));
        Assert.Equal("9970", T("mainMoneyText"));
        // F7 cancels the unsent board and refunds it; the sent 20 stays debited, giving 9980.
        p.Run("key F7");
        p.Frames(1);
        Assert.Equal("9980", T("mainMoneyText"));
        Assert.Equal("", T("money1"));
        // Repeat places the last sent bet again, 20 on number 3, bringing the balance from 9980 to
        // 9960.
        p.Run("click previousbetButton");
        Assert.Equal(("20", "9960"), (T("money3"), T("mainMoneyText")));
        // saveBet sends the bet just as F6 does.
        Send(p, "", "click saveBet");
        Assert.Equal(9960, Balance(p, WheelHost));
    }

    [Fact]
    public void WheelDeletesLastTicketRefundedAndRenamed()
    {
        using Play p = Open(5);
        Send(p, "click fifityCoins\nclick board/4");
        // The ticket just sent is deleted; its 50 is refunded and its PDF renamed with the "
        // deleted.pdf" ending.
        p.Run("click deleteButton");
        p.Until(() => Pdfs(p, "wheel")[0].EndsWith("  deleted.pdf"));
        Assert.Equal(10000, Balance(p, WheelHost));
        Assert.Equal("10000", T("mainMoneyText"));
        // After a delete the button stays disabled until another ticket is sent.
        Assert.False(W(p).deleteButton.interactable);
    }

    [Fact]
    public void WheelReprintsChosenTicket()
    {
        using Play p = Open(5);
        // Two tickets: the first is later reprinted, the second is deleted, so the reprint list
        // holds one live row and one deleted row.
        string first = Send(p, "click tenCoins\nclick board/1");
        Send(p, "click board/2");
        p.Run("click deleteButton");
        p.Until(() => Pdfs(p, "wheel").Any(f => f.Contains("deleted")));
        p.Run("click Reprint");
        rePrintTwelve[] rows = W(p).Print.reprintObj;
        Assert.Equal(2, rows.Count(r => r.textName.text != ""));
        // A deleted ticket's row can be seen but not chosen.
        Assert.False(rows.Single(r => r.textName.text.Contains("deleted")).button.interactable);
        // Rows are chosen by their object name inside reprintPanel, found from the row whose text
        // starts with the first ticket.
        p.Run("click reprintPanel/" + rows.Single(r => r.textName.text.StartsWith(first)).name + "\nclick ReprintButton");
        p.Until(() => Pdfs(p, "wheel").Any(f => f.StartsWith(first) && f.EndsWith("  reprinted.pdf"))); // after the printer is done
    }

    [Fact]
    public void WheelDrawStopsMarbleOnResultAndTakeCredits()
    {
        using Play p = Open(5);
        // Betting every number guarantees a win, so the take path always runs.
        Send(p, AllNumbers);
        WheelDraw(p);
        mainLogicATwoWheel1 w = W(p);
        // num, the number the marble is on, must be the same object as the result's entry in
        // numPos.
        Assert.Same(w.numPos[w.resultNum], w.num);
        Assert.True((w.marble.transform.GetChild(0).position - w.numPos[w.resultNum].transform.position).sqrMagnitude < 1); // the pointer rests on it
        Assert.Equal("number" + w.resultNum, w.abinfo.image[0].sprite.name);
        // The multiplier badge shows exactly when winType is not "1X".
        Assert.Equal(w.winType != "1X", w.multObj.activeSelf);
        // The multiplier is winType's first digit, so a winType starting with 2 pays 90 × 2 = 180,
        // and "1X" pays 90.
        float win = 90 * (w.winType == "1X" ? 1 : w.winType[0] - '0');
        p.Run("click resultButton");
        Assert.True(w.takeGlow.activeSelf);
        Assert.Equal(win.ToString(), T("result"));
        p.Run("click take");
        p.Until(() => T("result") == "0");
        // Before the take the balance is 9900 after the 100 bet; the credit adds the win, e.g.
        // 9900 + 180 = 10080.
        Assert.Equal(9900 + win, Balance(p, WheelHost));
        p.Until(() => T("mainMoneyText") == (9900 + win).ToString());   // the credited balance is shown
    }

    [Fact]
    public void WheelLastResultsFailingAfterATakeGoToTheSlowConnectionLogin()
    {
        using Play p = Open(5);
        mainLogicATwoWheel1 w = W(p);
        Send(p, AllNumbers);
        WheelDraw(p);
        p.Run("click resultButton");
        // Offline only after the result is shown, so the failing request is the one the take
        // triggers.
        p.Offline();
        p.Run("click take"); // the take then asks for the last results alone
        p.Until(() => SceneManager.GetActiveScene().name == "loginSlow" || w.timer < 60); // well before the draw's own requests
        p.Offline(false);
        Assert.Equal("loginSlow", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WheelScanShowsEachStatusAndClaimCreditsOnce()
    {
        using Play p = Open(5);
        infoABWheel1 inf = W(p).abinfo;
        // Four tickets: 100 + 10 + 10 + 10 debited, then the last (gone) is deleted and refunded,
        // leaving 9880.
        string all = Send(p, AllNumbers), zero = Send(p, "click board/0"), one = Send(p, "click board/1"), gone = Send(p, "click board/2");
        p.Run("click deleteButton");
        p.Until(() => Pdfs(p, "wheel").Any(f => f.Contains("deleted")));
        // Before the draw a valid ticket reads notDeclared, an unknown number invalid, and the
        // deleted one deleted.
        Scan(p, "2W" + all);
        Assert.Equal("notDeclared", inf.winImage.sprite.name);
        Scan(p, "2W9999999");
        Assert.Equal("invalid", inf.winImage.sprite.name);
        Scan(p, "2W" + gone);
        Assert.Equal("deleted", inf.winImage.sprite.name);
        WheelDraw(p);
        Scan(p, "2W" + all);
        // A winning scan shows the result number and the winning text image.
        Assert.Equal(("number" + W(p).resultNum, "winImtext"), (inf.winImage.sprite.name, inf.textIm.sprite.name));
        float before = Balance(p, WheelHost);
        p.Run("click claim");
        // The claim is seen once the screen balance leaves the 9880 it held before.
        p.Until(() => T("mainMoneyText") != "9880");
        Assert.True(Balance(p, WheelHost) > before);
        before = Balance(p, WheelHost);
        Scan(p, "2W" + all);
        Assert.Equal("alreadyClaimed", inf.winImage.sprite.name);
        // A second claim on the same ticket must leave the server balance as it was.
        p.Run("click claim");
        p.Wait(0.3f);
        Assert.Equal(before, Balance(p, WheelHost));
        // A ticket on one single number loses unless it is the result, so the one on 0 is used
        // unless 0 came up, and then the one on 1.
        Scan(p, "2W" + (W(p).resultNum == 0 ? one : zero));
        Assert.Equal("lost", inf.winImage.sprite.name);
    }

    [Fact]
    public void WheelClaimOfflineGoesToTheSlowConnectionLogin()
    {
        using Play p = Open(5);
        mainLogicATwoWheel1 w = W(p);
        string all = Send(p, AllNumbers);
        WheelDraw(p);
        Scan(p, "2W" + all);
        // Offline is set after the scan so that only the claim request fails.
        p.Offline();
        p.Run("click claim");
        p.Until(() => SceneManager.GetActiveScene().name == "loginSlow" || w.timer < 60); // well before the draw's own requests
        p.Offline(false);
        Assert.Equal("loginSlow", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WheelOddEvenDoubleAndRightClickRemoval()
    {
        using Play p = Open(5);
        p.Run("click tenCoins\nclick odd");
        // Odd puts the chosen chip on each of the five odd numbers 1, 3, 5, 7 and 9.
        Assert.Equal(new[] { "", "10", "", "10", "", "10", "", "10", "", "10" }, Enumerable.Range(0, 10).Select(i => T("money" + i)));
        // Even adds 10 on each even number, double brings all ten to 20 (200), and two right
        // clicks on 4 take away its two 10 chips, leaving 180 bet and 9820.
        p.Run("click even\nclick double\nclick board/4 right\nclick board/4 right");
        Assert.Equal(("20", ""), (T("money3"), T("money4")));
        Assert.Equal(("180", "9820"), (T("betText"), T("mainMoneyText")));
        Send(p, "");
        // Number 3 went to 20 through odd then double, and the PDF shows it.
        Assert.Contains("3 20", PdfText(p.Data + "/printHistory/wheel/" + Pdfs(p, "wheel")[0]));
        Assert.Equal(9820, Balance(p, WheelHost));
    }

    [Fact]
    public void WheelDoublesABetWhenTheChosenChipIsMoreThanTheBalance()
    {
        using Play p = Open(5, "1002", "5678");
        // Double with a 500 chip chosen still doubles only the 10 on the board, costing 10 and
        // leaving 480, since a 500 chip would exceed the 490.
        p.Run("click tenCoins\nclick board/3\nclick fiveHundredCoins\nclick double");
        Assert.Equal(("20", "480"), (T("money3"), T("mainMoneyText")));
    }

    [Fact]
    public void WheelResultsByDate()
    {
        using Play p = Open(5);
        mainLogicATwoWheel1 w = W(p);
        p.Run("click openResults");
        p.Until(() => w.indiParent.childCount > 0);
        // The newest result is the first child row.
        indiResultAtwo last = w.indiParent.GetChild(0).GetComponent<indiResultAtwo>();
        Assert.Equal("number" + w.splitArray[0], last.image.sprite.name);
        // The row text begins with the draw time in hh:mm tt form, read with the invariant culture
        // so AM and PM do not depend on the machine's settings.
        Assert.StartsWith(DateTime.Parse(w.drawtimetext).ToString("hh:mm tt", CultureInfo.InvariantCulture), last.nums.text);
        DateTime yesterday = DateTime.Now.AddDays(-1);
        // The picker indexes start at zero: the year counts from 2024, and month and day are one
        // less than their values.
        p.Run("pick results/year " + (yesterday.Year - 2024) + "\npick results/month " + (yesterday.Month - 1) + "\npick results/day " + (yesterday.Day - 1) + "\nclick dateChange");
        // The picked day is confirmed by the dateClear text and the test expects exactly 720 rows
        // for it.
        p.Until(() => T("dateClear").EndsWith(yesterday.Day.ToString("00")) && w.indiParent.childCount == 720);
        p.Run("click clearResult");
        p.Frames(1);
        Assert.Equal(0, w.indiParent.childCount);
    }

    [Fact]
    public void WheelResultsByDateShowEachDrawsOwnWinType()
    {
        using Play p = Open(5);
        mainLogicATwoWheel1 w = W(p);
        p.Run("click openResults");
        p.Until(() => w.indiParent.childCount > 0);
        DateTime yesterday = DateTime.Now.AddDays(-1);
        p.Run("pick results/year " + (yesterday.Year - 2024) + "\npick results/month " + (yesterday.Month - 1) + "\npick results/day " + (yesterday.Day - 1) + "\nclick dateChange");
        p.Until(() => T("dateClear").EndsWith(yesterday.Day.ToString("00")) && w.indiParent.childCount == 720);
        JsonElement rows = JsonDocument.Parse(p.Get(WheelHost + "Fun_GET_sp_searchresult_datewise?DRAWDATE1=" + yesterday.ToString("yyyy-MM-dd"))).RootElement.GetProperty("api_result");
        // Row i must read that draw's own drawtime and wintype from the server, in the server's
        // order, so no row repeats another draw's win type.
        Assert.Equal(rows.EnumerateArray().Select(r => r.GetProperty("drawtime").GetString() + " " + r.GetProperty("wintype").GetString()),
            Enumerable.Range(0, 720).Select(i => w.indiParent.GetChild(i).GetComponent<indiResultAtwo>().nums.text));
    }

    [Fact]
    public void WheelResultsByDateOfflineGoToLogin()
    {
        using Play p = Open(5);
        mainLogicATwoWheel1 w = W(p);
        // Offline before opening the results makes the results request fail, which leads to plain
        // login, not loginSlow.
        p.Offline();
        p.Run("click openResults");
        p.Until(() => SceneManager.GetActiveScene().name == "login" || w.timer < 60);
        p.Offline(false);
        Assert.Equal("login", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WheelLeavesToReportOtherGameAndLogin()
    {
        using Play p = Open(5);
        p.Run("click report");
        p.Frames(1);
        Assert.Equal("reportAtwoBtwo", SceneManager.GetActiveScene().name);
        // Each leave is tested from a fresh load of the scene.
        p.Load(5);
        p.Run("click games/Horse");
        p.Frames(1);
        Assert.Equal("Horse", SceneManager.GetActiveScene().name);
        p.Load(5);
        p.Run("click tenCoins\nclick board/1\nclick exitButton");
        p.Frames(1);
        Assert.Equal("login", SceneManager.GetActiveScene().name);
        // The exit refunded the unsent 10 before leaving.
        Assert.Equal(10000, buttonLogic.mainMoney); // the unsent bet went back
    }

    // ---- Horse race ----

    [Fact]
    public void HorseOpensWithBalanceLastResultsAndCountdown()
    {
        using Play p = Open(7);
        mainLogicATwo2 h = H(p);
        Assert.Equal("10000", T("mainMoneyText"));
        Assert.All(Enumerable.Range(0, 9), i => Assert.Equal("horse" + h.splitArray[i], h.abinfo.image[i].sprite.name));
        // The large result image shows the last result as a sprite named result plus the number.
        Assert.Equal("result" + h.resultNum, h.resultImage.sprite.name);
        string clock = T("timetext");
        p.Wait(3, 1);
        Assert.NotEqual(clock, T("timetext"));
        // No race is showing before the first draw.
        Assert.False(h.racemain.gameObject.activeSelf);
    }

    [Fact]
    public void HorseResumedOfflineGoesToLoginSlow()
    {
        using Play p = Open(7);
        p.Offline();
        // A pause and resume makes the scene check the connection again, and the failed request
        // sends it to loginSlow.
        p.Run("pause\nresume");
        p.Until(() => SceneManager.GetActiveScene().name == "loginSlow");
        p.Offline(false);
    }

    [Fact]
    public void HorseBetIsSavedDebitedAndPrinted()
    {
        using Play p = Open(7);
        p.Run("click tenCoins\nclick board/3\nclick board/3\nhold board/5 1\nclick fifityCoins\nclick board/7");
        Assert.Equal("10", T("money5")); // held: one chip (buttonHoldATwo2 only animates while held)
        string ticket = Send(p, "", "click saveBet");
        Assert.Equal(9920, Balance(p, HorseHost));
        string pdf = Assert.Single(Pdfs(p, "horse"));
        string text = PdfText(p.Data + "/printHistory/horse/" + pdf);
        Assert.Contains("Ticket Number : " + ticket, text);
        // Horse slips print board index plus one, so bets on 3, 5 and 7 read as Horse 4, 6 and 8.
        foreach (string row in new[] { "Horse 4 20", "Horse 6 10", "Horse 8 50", "Points : 80" }) Assert.Contains(row, text);
        p.Until(() => File.Exists(Path.Combine(p.Spool, pdf)));
    }

    [Fact]
    public void HorseBetSentOfflineGoesToLoginSlow()
    {
        using Play p = Open(7);
        p.Run("click tenCoins\nclick board/3");
        p.Offline();
        p.Run("click saveBet");
        p.Until(() => SceneManager.GetActiveScene().name == "loginSlow");
        p.Offline(false);
    }

    [Fact]
    public void HorseBetChangesUndoCancelAndRepeat()
    {
        using Play p = Open(7);
        Send(p, "click tenCoins\nclick board/3\nclick board/3");
        p.Run("click board/1\nclick board/2\nclick board/2\nclick undo");
        // Same undo and cancel arithmetic as the Wheel test: 10000 - 20 - 10 = 9970, then F7 gives
        // 9980 and repeat 9960.
        Assert.Equal(("10", "", "9970"), (T("money1"), T("money2"), T("mainMoneyText")));
        p.Run("key F7");
        p.Frames(1);
        Assert.Equal("9980", T("mainMoneyText"));
        p.Run("click previousbetButton");
        Assert.Equal(("20", "9960"), (T("money3"), T("mainMoneyText")));
        Send(p, "");
        Assert.Equal(9960, Balance(p, HorseHost));
    }

    [Fact]
    public void HorseDeletesLastTicketRefundedAndRenamed()
    {
        using Play p = Open(7);
        Send(p, "click fifityCoins\nclick board/4");
        p.Run("click deleteButton");
        p.Until(() => Pdfs(p, "horse")[0].EndsWith("  deleted.pdf"));
        Assert.Equal(10000, Balance(p, HorseHost));
        Assert.Equal("10000", T("mainMoneyText"));
    }

    [Fact]
    public void HorseReprintsChosenTicket()
    {
        using Play p = Open(7);
        string first = Send(p, "click tenCoins\nclick board/1"), second = Send(p, "click board/2");
        p.Run("click Reprint");
        rePrintTwelve[] rows = H(p).Print.reprintObj;
        Assert.Equal(2, rows.Count(r => r.textName.text != ""));
        p.Run("click reprintPanel/" + rows.Single(r => r.textName.text.StartsWith(second)).name + "\nclick ReprintButton");
        p.Until(() => Pdfs(p, "horse").Any(f => f.StartsWith(second) && f.EndsWith("reprinted.pdf")));
        // Reprinting the second ticket must not rename the first ticket's PDF.
        Assert.DoesNotContain(Pdfs(p, "horse"), f => f.StartsWith(first) && f.Contains("rep"));
    }

    [Fact]
    public void HorseReprintClosedBeforeThePrintEndsIsMarkedReprinted()
    {
        using Play p = Open(7);
        string ticket = Send(p, "click tenCoins\nclick board/1");
        // The panel is closed straight after ReprintButton, before the print can end, and the file
        // must still be renamed.
        p.Run("click Reprint\nclick reprintPanel/slip0\nclick ReprintButton\nclick reprintPanel/closePrint");
        p.Until(() => Pdfs(p, "horse").Single().EndsWith("reprinted.pdf"));
        Assert.StartsWith(ticket, Pdfs(p, "horse").Single());
    }

    [Fact]
    public void HorseRaceIsWonByDrawnHorseThenReloadShowsWinAndTakeCredits()
    {
        using Play p = Open(7);
        Send(p, AllNumbers);
        mainLogicATwo2 h = H(p);
        raceMain race = HorseDraw(p);
        // The race's winner is fixed to the drawn number before it is run.
        Assert.Equal(h.resultNum, race.winner);
        p.Until(() => race.finalObj.activeSelf, 20, 0.1f);
        // At the finish the horse with the greatest x position must be the drawn one.
        Assert.Equal(h.resultNum, race.horsespeed.OrderByDescending(x => x.transform.position.x).First().Name);
        Assert.Equal("winner" + h.resultNum, race.finalImage.sprite.name);
        mainLogicATwo2 after = Reloaded(p, h);
        Assert.True(after.takeGlow.activeSelf && after.takeButton.interactable);
        // All ten numbers were bet, so the win is 90 and the take brings 9900 up to 9990.
        Assert.Equal("90", T("result"));
        p.Run("click takeButton");
        p.Until(() => T("result") == "0");
        Assert.Equal(9990, Balance(p, HorseHost));
    }

    [Fact]
    public void HorseTakeOfflineKeepsTheWinAndTakeShowsTheCreditedBalance()
    {
        using Play p = Open(7);
        Send(p, AllNumbers);
        // The clock passes the draw and the scene is reloaded without racing, so the result must
        // come from the reload alone.
        p.ToNextDraw(HorseHost);
        p.Load(7);
        p.Until(() => T("result") == "90");
        p.Offline();
        // An offline take must leave the 90 in place so it can be taken again.
        p.Run("click takeButton");
        p.Wait(1);
        Assert.Equal("90", T("result"));
        p.Offline(false);
        p.Run("click takeButton");
        p.Until(() => T("mainMoneyText") == "9990");
        Assert.Equal("0", T("result"));
    }

    [Fact]
    public void HorseScanShowsEachStatusAndClaimCreditsOnce()
    {
        using Play p = Open(7);
        infoAB2 inf = H(p).abinfo;
        // The same four tickets as the Wheel scan test, bringing the balance to 9880 after the
        // delete, but scanned with no prefix.
        string all = Send(p, AllNumbers), zero = Send(p, "click board/0"), one = Send(p, "click board/1"), gone = Send(p, "click board/2");
        p.Run("click deleteButton");
        p.Until(() => Pdfs(p, "horse").Any(f => f.Contains("deleted")));
        Scan(p, all);
        Assert.Equal("notDeclared", inf.winImage.sprite.name);
        Scan(p, "9999999");
        Assert.Equal("invalid", inf.winImage.sprite.name);
        Scan(p, gone);
        Assert.Equal("deleted", inf.winImage.sprite.name);
        mainLogicATwo2 h = H(p);
        HorseDraw(p);
        h = Reloaded(p, h);
        inf = h.abinfo;
        Scan(p, all);
        Assert.Equal(("winner" + h.resultNum, "Win Points : 90"), (inf.winImage.sprite.name, T("scanText")));
        p.Run("click claim");
        p.Until(() => T("mainMoneyText") != "9880");
        // The claim of 90 on the all-numbers ticket takes 9880 to 9970.
        Assert.Equal(9970, Balance(p, HorseHost));
        Scan(p, all);
        Assert.Equal("alreadyClaimed", inf.winImage.sprite.name);
        p.Run("click claim");
        p.Wait(0.3f);
        Assert.Equal(9970, Balance(p, HorseHost));
        Scan(p, h.resultNum == 0 ? one : zero);
        Assert.Equal("lost", inf.winImage.sprite.name);
    }

    [Fact]
    public void HorseCameraKeysDroneTopLookAtAndOtherSide()
    {
        using Play p = Open(7);
        raceMain race = HorseDraw(p);
        // camera is the script on the race camera that holds the top, otherSide and lockat flags.
        camera view = race.cam.GetComponent<camera>();
        // C turns on the cinematic camera and disables the race camera.
        p.Run("key C");
        p.Frames(1);
        Assert.True(race.cineCamera.activeSelf && !race.cam.enabled);
        // C again returns to the race camera; T then turns on the top view.
        p.Run("key C\nkey T");
        p.Frames(1);
        Assert.True(!race.cineCamera.activeSelf && race.cam.enabled && view.top);
        p.Wait(3, 0.05f);
        // After three seconds the camera has moved to within one unit of topPos.
        Assert.True((view.cam.transform.position - view.topPos.position).sqrMagnitude < 1);
        // T turns top off again; O and L turn on the other side and look-at.
        p.Run("key T\nkey O\nkey L");
        p.Frames(1);
        Assert.True(view.otherSide && view.lockat && !view.top);
        p.Wait(3, 0.05f);
        Assert.True((view.cam.transform.position - view.otherSidePos.position).sqrMagnitude < 1);
        p.Until(() => race.endRace, 60, 0.1f);
        p.Run("key O");
        p.Frames(1);
        // After endRace, O no longer toggles, so otherSide stays true.
        Assert.True(view.otherSide); // the keys stop at the race's end
    }

    [Fact]
    public void HorseLookAtKeyKeepsTheCameraOnAHorse()
    {
        using Play p = Open(7);
        raceMain race = HorseDraw(p);
        Transform c = race.cam.transform;
        p.Run("key L");
        p.Wait(2, 0.05f);
        // f is the camera's forward direction from its rotation.
        Vector3 f = c.rotation * new Vector3(0, 0, 1);
        // Some horse must lie on the forward ray: f scaled to the horse's distance must land
        // within one unit of it.
        Assert.Contains(race.horsespeed, x => { Vector3 d = x.transform.position - c.position; return (f * (float)Math.Sqrt(d.sqrMagnitude) - d).sqrMagnitude < 1; });
    }

    [Fact]
    public void HorseLeavesToReportOtherGameAndLobby()
    {
        using Play p = Open(7);
        p.Run("click report");
        p.Frames(1);
        Assert.Equal("reportAtwoBtwo", SceneManager.GetActiveScene().name);
        p.Load(7);
        p.Run("click games/Wheel");
        p.Frames(1);
        Assert.Equal("Wheel", SceneManager.GetActiveScene().name);
        p.Load(7);
        p.Run("click tenCoins\nclick board/1\nclick exitButton");
        p.Frames(1);
        // Horse's exit goes to menu, while the Wheel's goes to login.
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.Equal(10000, buttonLogic.mainMoney);
    }

    // ---- rules both games rest on ----

    [Fact]
    public void BetsPastTheBalanceOrTheCapAreRefused()
    {
        using (Play p = Open(5, "1002", "5678"))
        {
            // With 500: 5000 is refused, three 100s on 0 leave 200, and odd (500) and double (300)
            // are both refused.
            p.Run("click fiveThousandCoins\nclick board/1\nclick hundredCoins\nclick board/0\nclick board/0\nclick board/0\nclick odd\nclick double");
            Assert.Equal(("300", "", "200"), (T("money0"), T("money1"), T("mainMoneyText"))); // odd needs 5 chips, double 2x the bet
            // Two more 100s on 1 leave 0; the third is refused.
            p.Run("click board/1\nclick board/1\nclick board/1");
            Assert.Equal(("200", "0"), (T("money1"), T("mainMoneyText")));
            Send(p, "");
            p.Run("click previousbetButton");
            // After sending, repeat would cost 500 but the balance is 0, so nothing is placed.
            Assert.Equal(("", "0"), (T("money0"), T("mainMoneyText"))); // the repeat costs 500
        }
        using (Play p = Open(7, "1002", "5678"))
        {
            // 1000 is refused, 500 on 2 leaves 0, and 500 on 3 is refused.
            p.Run("click thousandCoins\nclick board/1\nclick fiveHundredCoins\nclick board/2\nclick board/3");
            Assert.Equal(("", "500", "", "0"), (T("money1"), T("money2"), T("money3"), T("mainMoneyText")));
        }
        using (Play p = Open(7))
        {
            // The second 5000 on 3 and the added 1 are both refused by the cap, leaving 5000 bet
            // and 5000 balance.
            p.Run("click fiveThousandCoins\nclick board/3\nclick board/3\nclick oneCoins\nclick board/3");
            Assert.Equal(("5000", "5000"), (T("money3"), T("mainMoneyText"))); // 5000 a number at most
        }
    }

    [Fact]
    public void BettingClosesTenSecondsBeforeTheDrawRefundingUnsentBets()
    {
        using (Play p = Open(5))
        {
            mainLogicATwoWheel1 w = W(p);
            p.Run("click tenCoins\nclick board/1");
            while (w.timer > 9.5) p.Frames(1, (float)Math.Min(1.0, w.timer - 9.4));
            p.Frames(1);
            Assert.Equal(("", "10000", "Bet Time Over"), (T("money1"), T("mainMoneyText"), T("instructions")));
            // Once closed, new chips and F6 do nothing, so no bet or PDF appears.
            p.Run("click board/2\nkey F6");
            p.Wait(0.3f);
            Assert.Equal("", T("money2"));
            Assert.Empty(Pdfs(p, "wheel"));
        }
        using (Play p = Open(7))
        {
            mainLogicATwo2 h = H(p);
            p.Run("click tenCoins\nclick board/1");
            while (h.timer > 9.5) p.Frames(1, (float)Math.Min(1.0, h.timer - 9.4));
            p.Frames(1);
            Assert.Equal(("", "10000", "Bet Time Over"), (T("money1"), T("mainMoneyText"), T("instructions")));
            // Horse also disables its exit once betting has closed.
            Assert.False(h.exitButton.interactable);
        }
    }

    [Fact]
    public void ScanWaitsForTheWholeTicketNumberAndTheWheelPrefix()
    {
        using (Play p = Open(5))
        {
            string ticket = Send(p, "click tenCoins\nclick board/1");
            // A ticket with its first digit dropped, or with a wrong prefix, must not open a
            // result.
            foreach (string text in new[] { "2W" + ticket.Substring(1), "2X" + ticket })
            {
                p.Run("type scanNum " + text);
                p.Wait(0.3f);
                Assert.False(Active("scanResult"), text);
            }
            // The prefix is accepted in lower case too.
            Scan(p, "2w" + ticket);
            Assert.Equal("notDeclared", W(p).abinfo.winImage.sprite.name);
        }
        using (Play p = Open(7))
        {
            string ticket = Send(p, "click tenCoins\nclick board/1");
            // Horse scans need the whole number, with no prefix.
            p.Run("type scanNum " + ticket.Substring(1));
            p.Wait(0.3f);
            Assert.False(Active("scanResult"));
            Scan(p, ticket);
            Assert.Equal("notDeclared", H(p).abinfo.winImage.sprite.name);
        }
    }

    [Fact]
    public void ReenteringWithATicketInTheDrawLocksTheBoard()
    {
        using Play p = Open(5);
        string ticket = Send(p, "click tenCoins\nclick board/1");
        // Reloading the scene in the same round with a ticket already sent restores that ticket
        // and locks the board.
        p.Load(5);
        p.Until(() => T("instructions") == "Your Bet has been Accepted");
        Assert.Equal(ticket, T("lastTransaction"));
        p.Run("click board/2");
        // Clicking the board places nothing and the balance stays 9990.
        Assert.Equal(("", "9990"), (T("money2"), T("mainMoneyText")));
    }

    static string PdfText(string path)
    {
        using var doc = UglyToad.PdfPig.PdfDocument.Open(path);
        // Words on a page are joined by single spaces and pages by newlines, so a row's cells can
        // be matched as one string.
        return string.Join("\n", doc.GetPages().Select(pg => string.Join(" ", pg.GetWords().Select(x => x.Text))));
    }
}
