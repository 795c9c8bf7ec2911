// The WebGL double wheel ("doubleWheel") and Fun Target ("funTarget") through the host's
// scenes against the in-process server stand-in.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using UglyToad.PdfPig;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test builds its own Play, which starts a fresh server on a free port and a fresh copy of
/// the data folder. Play turns off parallel tests for the assembly, because the engine state and
/// the environment variables it sets are shared. Waits use Play.Until, which fails with "timed out"
/// once the given seconds of real time pass.
/// </summary>
public class DoubleWheelFunTargetTests
{
    // ---------------- the double wheel ----------------

    static webglDoubleWheel OpenWheel(Play play, string id = "1001", string password = "1234")
    {
        // Login passes through the login scene and waits for the menu, so the wheel scene is
        // always loaded from the lobby.
        play.Login(id, password);
        play.Load("doubleWheel");
        webglDoubleWheel w = play.Script<webglDoubleWheel>();
        // Both texts filling in means the scene's first answers (last result and balance) have
        // arrived. Frames of 0.04 s keep game time moving slowly meanwhile.
        play.Until(() => w.resultText.text != "" && w.mainMoneytext.text != "", 10, 0.04f);
        // The real time left until the next draw, taken from the server's last draw time. It can
        // be negative if the draw is already past, which is why the sleep below clamps it at zero.
        TimeSpan left = NextDraw(play) - DateTime.Now;
        if (w.milli < 20)   // opened at the end of a round (the client's countdown, behind the clock by the first spin): open it again on the next one
        {
            // The sleep is in real time, to the draw plus two seconds. The whole login and load
            // then repeat, so the returned script belongs to a newly opened scene.
            Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0, left.TotalSeconds) + 2));
            return OpenWheel(play, id, password);
        }
        return w;
    }

    /// <summary>
    /// Only the first row of the server's answer is used as the newest draw, so the answer must
    /// hold at least one row.
    /// </summary>
    static JsonElement LastDraw(Play play) => JsonDocument.Parse(play.Get("/gameapi.example/Home/Fun_sp_lastresult")).RootElement[0];

    /// <summary>
    /// Draws are ten minutes apart: a last draw at 10:20 gives a next draw at 10:30.
    /// </summary>
    static DateTime NextDraw(Play play) => DateTime.Parse(LastDraw(play).GetProperty("drawtime").GetString()).AddMinutes(10);

    /// <summary>
    /// The query always uses username 1001, whichever player is logged in. NARRATION holds the
    /// ticket's state text that the tests compare.
    /// </summary>
    static string Ticket(Play play, string number) =>
        JsonDocument.Parse(play.Get("/gameapi.example/Home/Get_TICKETDETAILS?username=1001&TICKETNUMBER=" + number))
            .RootElement.GetProperty("Get_TICKETDETAILS_Result")[0].GetProperty("NARRATION").GetString();

    static string PdfText(string path)
    {
        using var doc = PdfDocument.Open(path);
        // Words on a page are joined with spaces, pages likewise, and every run of whitespace is
        // collapsed to a single space. The Contains checks then do not depend on how the PDF lays
        // out its text.
        return Regex.Replace(string.Join(" ", doc.GetPages().Select(p => string.Join(" ", p.GetWords().Select(x => x.Text)))), @"\s+", " ");
    }

    // The countdown (client clock, from the server's last draw) runs out with large frames while the server clock is
    // moved past that draw, so the server has made it when the script asks; then, once its answer is in (game time
    // crawling meanwhile, as the spin runs on it), the rings spin and stop.
    static void Draw(Play play, webglDoubleWheel w)
    {
        // The due time is read before the server clock moves, so later checks compare against this
        // round and not the next one.
        DateTime due = NextDraw(play);
        // The cast drops the fraction before two seconds are added: a draw 90.6 s away moves the
        // server 92 s, past the draw.
        play.AdvanceServer((int)(due - DateTime.Now).TotalSeconds + 2);
        // One-second frames run the client's countdown out quickly in game time.
        play.Until(() => w.milli < 2, 10, 1f);
        // The countdown jumping above 100 seconds shows that the client has started the next
        // round.
        play.Until(() => w.milli > 100, 10, 0.04f);
        // The draw's answer is in once the next-draw label shows the due time plus ten minutes, in
        // the same 12-hour format.
        play.Until(() => w.nextDraw.text == due.AddMinutes(10).ToString("hh:mm"), 10, 0.001f);
        // The spin is over only when the spin flag and both ring reset flags are all false.
        play.Until(() => !w.rotate && !w.resetOptiOne && !w.resetOptiTwo, 10, 0.04f);
    }

    static void AssertRingsOn(webglDoubleWheel w, string digits)
    {
        // The result is two digit characters, one per ring: "47" gives index 4 on the first ring
        // and 7 on the second.
        int a = digits[0] - '0', b = digits[1] - '0';
        Assert.Equal(digits, w.resultText.text);
        Assert.Equal(digits[0] + "|" + digits[1], w.resultOne.text + "|" + w.resultTwo.text);
        // Assert.Same checks that the stopped number is the very object in the ring's position
        // array, not just one with an equal value.
        Assert.Same(w.numPos[a], w.num);
        Assert.Same(w.numPosTwo[b], w.numTwo);
        // A squared distance under 1e-4 means the pointer sits within 0.01 units of the digit's
        // position.
        Assert.True((Host.Find("pointer").transform.position - w.numPos[a].transform.position).sqrMagnitude < 1e-4f);
        Assert.True((Host.Find("pointerTwo").transform.position - w.numPosTwo[b].transform.position).sqrMagnitude < 1e-4f);
    }

    [Fact]
    public void DoubleWheelOpensOnTodayWithTheLastResultBalanceAndCountdownToTheNextTenMinuteDraw()
    {
        using Play play = new Play();
        webglDoubleWheel w = OpenWheel(play);
        JsonElement last = LastDraw(play);
        DateTime next = DateTime.Parse(last.GetProperty("drawtime").GetString()).AddMinutes(10);
        // The date dropdowns show a two-digit month, the day without a leading zero and a
        // two-digit year, for today's date.
        Assert.Equal(DateTime.Now.ToString("MM") + "/" + DateTime.Now.Day + "/" + DateTime.Now.ToString("yy"),
            w.month.captionText.text + "/" + w.day.captionText.text + "/" + w.year.captionText.text);
        // dayContain is checked with a zero-based month index. Months it holds get 31 day options;
        // every other month gets 30.
        Assert.Equal(w.dayContain.Contains(DateTime.Now.Month - 1) ? 31 : 30, w.day.options.Count);
        AssertRingsOn(w, last.GetProperty("result").GetString());
        Assert.Equal(next.ToString("hh:mm"), w.nextDraw.text);
        double left = (next - DateTime.Now).TotalSeconds;
        Assert.InRange(w.milli, left - 20, left + 1);   // it counts game time, faster here than the clock
        // The timer is expected to start with "0" and the minutes, which holds while less than ten
        // minutes are left in a round.
        TimeSpan t = TimeSpan.FromSeconds(w.milli);
        Assert.StartsWith("0" + t.Minutes + ":", w.timerText.text);
        // Player 1001 starts with 10000 points.
        Assert.Equal("10000", w.mainMoneytext.text);
    }

    [Fact]
    public void SaveSendsTheBetOnItsNumbersWritesAndPrintsTheTicketThenRepeatSendsItAgain()
    {
        using Play play = new Play();
        webglDoubleWheel w = OpenWheel(play);
        // With the ten chip, 00 gets 10, 07 gets 20 from two clicks and 99 gets 10, for a stake of
        // 40.
        play.Run("click tenCoins\nclick 00\nclick 07\nclick 07\nclick 99\nclick saveButton");
        // This is checked straight after the clicks, while the save request is still pending.
        Assert.False(w.saveButton.interactable);
        play.Until(() => w.saveButton.interactable);
        Assert.True(w.repeat.interactable && w.deleteButton.interactable);
        // A saved ticket clears every cell.
        Assert.All(w.moneyclass, c => Assert.Equal(0f, c.money));
        // The data folder is fresh for each test, so exactly one PDF exists, named from the ticket
        // number.
        string pdf = Directory.GetFiles(play.Data + "/printHistory/sorat").Single();
        Assert.StartsWith("1000001(", Path.GetFileName(pdf));
        play.Until(() => File.Exists(Path.Combine(play.Spool, Path.GetFileName(pdf))));   // the game does not wait for the printer
        string text = PdfText(pdf);
        // The printed ticket number carries the "2S" prefix in front of the number the server
        // gave.
        foreach (string s in new[] { "Draw Time :" + w.nextDraw.text, "Ticket Number : 2S1000001", "10", "20", "Qty : 40" })
            Assert.Contains(s, text);
        Assert.Equal("RESULT NOT DECLARED", Ticket(play, "1000001"));
        // 10000 - 40 = 9960.
        Assert.Equal("9960", w.mainMoneytext.text);

        play.Run("click repeat");
        // Repeat turns itself off after one use.
        Assert.False(w.repeat.interactable);
        Assert.Equal(new[] { 10f, 20f, 10f }, new[] { w.moneyclass[0].money, w.moneyclass[7].money, w.moneyclass[99].money });
        // Repeat refills the last saved cells, 10 + 20 + 10, so the stake is 40 again.
        Assert.Equal(40f, w.betMoney);
        play.Run("click saveButton");
        play.Until(() => w.saveButton.interactable);
        Assert.Equal(2, Directory.GetFiles(play.Data + "/printHistory/sorat").Length);
        // The balance is checked on the server this time: 9960 - 40 = 9920.
        Assert.Contains("9920", play.Get("/gameapi.example/Home/GetSP_GET_POINT_BALANCE/?username=1001"));
    }

    [Fact]
    public void DeleteTakesBackOnlyTheLastTicketAndMarksItsPdf()
    {
        using Play play = new Play();
        webglDoubleWheel w = OpenWheel(play);
        // The first ticket stakes 10 on 12; the second stakes 20 on 34.
        play.Run("click tenCoins\nclick 12\nclick saveButton");
        play.Until(() => w.saveButton.interactable);
        play.Run("click 34\nclick 34\nclick saveButton");
        play.Until(() => w.saveButton.interactable);
        play.Run("click deleteButton");
        play.Until(() => !w.deleteButton.interactable);
        // Ordering by name puts ticket 1000001 first.
        string[] pdfs = Directory.GetFiles(play.Data + "/printHistory/sorat").Select(Path.GetFileName).OrderBy(f => f).ToArray();
        Assert.StartsWith("1000001(", pdfs[0]);
        Assert.DoesNotContain("deleted", pdfs[0]);
        // Only the second ticket's PDF is renamed: its name ends with its stake of 20 and the
        // deleted marker.
        Assert.Matches(@"^1000002\(.*\(20\(  deleted\.pdf$", pdfs[1]);
        // Only the last ticket's 20 comes back: 10000 - 10 - 20 + 20 = 9990.
        Assert.Equal("9990", w.mainMoneytext.text);
        Assert.Equal("DELETED", Ticket(play, "1000002"));
        Assert.Equal("RESULT NOT DECLARED", Ticket(play, "1000001"));
        // Delete has already turned itself off, so this click leaves the first ticket as it was.
        play.Run("click deleteButton");
        Assert.Equal("RESULT NOT DECLARED", Ticket(play, "1000001"));
    }

    [Fact]
    public void AtTheDrawBothRingsStopOnTheDrawnDigits()
    {
        using Play play = new Play();
        webglDoubleWheel w = OpenWheel(play);
        DateTime due = NextDraw(play);
        Draw(play, w);
        JsonElement last = LastDraw(play);
        // The server's newest draw is the one this round was due at, so the rings show this
        // round's result.
        Assert.Equal(due, DateTime.Parse(last.GetProperty("drawtime").GetString()));
        AssertRingsOn(w, last.GetProperty("result").GetString());
        Assert.Equal(due.AddMinutes(10).ToString("hh:mm"), w.nextDraw.text);
    }

    [Fact]
    public void ALastResultRequestThatFailsAtTheDrawShowsTheSlowConnectionNoticeAndIsSentAgain()
    {
        using Play play = new Play();
        webglDoubleWheel w = OpenWheel(play);
        // The server clock moves just past the draw before the app is cut off, so the client's
        // request for the result fails.
        play.AdvanceServer((int)(NextDraw(play) - DateTime.Now).TotalSeconds + 2);
        play.Offline();
        // One-second frames run the countdown out so the result request is made while offline.
        play.Until(() => w.slowCoonection.activeSelf, 10, 1f);
        play.Offline(false);
        // The notice goes away only after a later request gets through.
        play.Until(() => !w.slowCoonection.activeSelf);
        play.Until(() => !w.rotate && !w.resetOptiOne && !w.resetOptiTwo, 10, 0.04f);
        AssertRingsOn(w, LastDraw(play).GetProperty("result").GetString());
    }

    [Fact]
    public void ScanTellsATicketsStateAndClaimCreditsItsWinOnce()
    {
        using Play play = new Play();
        webglDoubleWheel w = OpenWheel(play);
        // One coin on every cell, 00 to 99, stakes 100, so any draw wins and the balance drops to
        // 9900.
        play.Run("click oneCoins\n" + string.Join("\n", Enumerable.Range(0, 100).Select(i => "click " + i.ToString("00"))) + "\nclick saveButton");
        play.Until(() => w.saveButton.interactable);
        // ticketNumprint holds the last printed ticket number. The scan types the field empty
        // first and then the full ticket text.
        string scan = "type scanNum\ntype scanNum 2S" + w.ticketNumprint;
        play.Run(scan);
        play.Until(() => w.Info.anim.activeSelf);
        // Before the draw the scan shows the not-declared sprite.
        Assert.Same(w.Info.notDecText, w.Info.textIm.sprite);
        Assert.False(w.Info.youWin);

        Draw(play, w);
        JsonElement last = LastDraw(play);
        string wintype = last.GetProperty("wintype").GetString();
        // The win is 90 times the multiplier in wintype: "2X" gives 2, so 180.
        int win = 90 * int.Parse(wintype.TrimEnd('X'));
        play.Run(scan);
        play.Until(() => w.Info.youWin);
        Assert.Equal("Win Points : " + win + "   " + wintype, w.Info.scanText.text);
        // The win picture is the imageRef entry indexed by the drawn two-digit number.
        Assert.Same(w.Info.imageRef[int.Parse(last.GetProperty("result").GetString())], w.Info.winImage.sprite);
        play.Run("click claimPointFunc");
        // The scan field clearing shows that the claim has finished.
        play.Until(() => w.Info.scanNum.text == "");
        Assert.Equal((9900 + win).ToString(), w.mainMoneytext.text);
        play.Run(scan + "\nclick claimPointFunc");
        // A second claim of the same ticket shows the already-claimed sprite and credits nothing.
        play.Until(() => w.Info.textIm.sprite == w.Info.alreadyText);
        play.Until(() => w.Info.scanNum.text == "");
        Assert.Equal((9900 + win).ToString(), w.mainMoneytext.text);
    }

    [Fact]
    public void ResultsListTheChosenDaysDraws()
    {
        using Play play = new Play();
        webglDoubleWheel w = OpenWheel(play);
        // Today's day and one other: day 0, or day 1 when today is day 0. The dropdown value is
        // zero-based, hence day + 1 below.
        foreach (int day in new[] { w.day.value, w.day.value == 0 ? 1 : 0 })
        {
            play.Run("pick day " + day + "\nclick result");
            string date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, day + 1).ToString("dd/MM/yyyy");
            // The expected rows come from the server with the date in dd/MM/yyyy form.
            JsonElement rows = JsonDocument.Parse(play.Get("/gameapi.example/Home/Fun_GET_sp_searchresult_datewise?drawdate1=" + date)).RootElement;
            // Each row becomes one child; the first child shows the draw time, six spaces, then
            // the result. An empty day only needs zero children.
            play.Until(() => w.indiParent.childCount == rows.GetArrayLength() && (rows.GetArrayLength() == 0
                || w.indiParent.GetChild(0).GetComponent<indiResultsSepOne>().nums.text == rows[0].GetProperty("drawtime").GetString() + "      " + rows[0].GetProperty("result").GetString()));
            Assert.True(w.resultObj.activeSelf);
        }
    }

    [Fact]
    public void SoundTurnsOffAndOn()
    {
        using Play play = new Play();
        webglDoubleWheel w = OpenWheel(play);
        play.Run("click soundChange");
        // Each audio source goes to volume 0, then back to 1.
        Assert.All(w.audioSources, a => Assert.Equal(0f, a.volume));
        play.Run("click soundChange");
        Assert.All(w.audioSources, a => Assert.Equal(1f, a.volume));
    }

    [Fact]
    public void UnsentBetsAreTakenBackTenSecondsBeforeTheDrawAndF7AndF6DoNothingFromThen()
    {
        using Play play = new Play();
        webglDoubleWheel w = OpenWheel(play);
        play.Run("click tenCoins\nclick 05");
        // One-second frames run the countdown to under 9.5 s; the short wait lets the refund at
        // ten seconds take effect.
        play.Until(() => w.milli < 9.5, 10, 1f);
        play.Wait(0.1f);
        // The unsent 10 on 05 is taken back and the balance returns to 10000.
        Assert.Equal(0f, w.moneyclass[5].money);
        Assert.Equal("10000", w.mainMoneytext.text);
        play.Run("click 06\nkey F7\nwait 0.1");
        // A chip can still be placed after the cutoff, but F7 no longer clears it.
        Assert.Equal(10f, w.moneyclass[6].money);
        play.Run("key F6\nwait 0.1");
        // F6 sent nothing, so save stays on and delete stays off.
        Assert.True(w.saveButton.interactable && !w.deleteButton.interactable);   // nothing sent
    }

    [Fact]
    public void F7ClearsF6SavesAndABetPlacedAfterASavedTicketIsTakenBackTenSecondsBeforeTheDraw()
    {
        using Play play = new Play();
        webglDoubleWheel w = OpenWheel(play);
        play.Run("click tenCoins\nclick 06\nkey F7\nwait 0.1");
        // F7 before the cutoff clears the cell and returns the 10 to the balance.
        Assert.Equal(0f, w.moneyclass[6].money);
        Assert.Equal(10000f, w.mainMoney);
        play.Run("click 08\nkey F6");
        // Delete turning on shows that the F6 ticket was accepted.
        play.Until(() => w.deleteButton.interactable);
        Assert.Contains("9990", play.Get("/gameapi.example/Home/GetSP_GET_POINT_BALANCE/?username=1001"));
        play.Run("click 05");
        play.Until(() => w.milli < 9.5, 10, 1f);
        play.Wait(0.1f);
        // The 05 bet placed after the saved ticket is refunded, while the saved ticket's 10 stays
        // spent.
        Assert.Equal(0f, w.moneyclass[5].money);
        Assert.Equal("9990", w.mainMoneytext.text);
    }

    [Fact]
    public void ACellTakesAtMost5000()
    {
        using Play play = new Play();
        webglDoubleWheel w = OpenWheel(play);
        // Two 2000 chips make 4000; a third would make 6000, past the 5000 cap, so it is refused.
        play.Run("click twoThousandCoins\nclick 42\nclick 42\nclick 42");
        Assert.Equal(4000f, w.moneyclass[42].money);
        // The 1000 chip reaches exactly 5000; the ten chip after it is refused. The balance is
        // 10000 - 5000.
        play.Run("click thousandCoins\nclick 42\nclick tenCoins\nclick 42");
        Assert.Equal(5000f, w.moneyclass[42].money);
        Assert.Equal(5000f, w.betMoney);
        Assert.Equal(5000f, w.mainMoney);
    }

    [Fact]
    public void ChipsAndTwoTimesStopAtTheBalance()
    {
        using Play play = new Play();
        // Player 1002 holds 500: the 500 chip on 01 uses it all, so 02 gets nothing.
        webglDoubleWheel w = OpenWheel(play, "1002", "5678");
        play.Run("click fiveHundredCoins\nclick 01\nclick 02");
        Assert.Equal(new[] { 500f, 0f }, new[] { w.moneyclass[1].money, w.moneyclass[2].money });
        // twoTimes would double 500 past the balance, so the cell stays at 500.
        play.Run("click twoTimes");
        Assert.Equal(500f, w.moneyclass[1].money);
        Assert.Equal("0", w.mainMoneytext.text);
    }

    [Fact]
    public void ATicketTheServerRefusesIsNotPrintedAndCannotBeDeleted()
    {
        using Play play = new Play();
        webglDoubleWheel w = OpenWheel(play, "1002", "5678");
        play.Run("click fiveHundredCoins\nclick 01");
        // This spends 100 for 1002 straight on the server, so the 500 ticket exceeds the remaining
        // 400 and is refused.
        play.Get("/ftapi.gamehost-one.example/Home/SaveTicket?memberid=1002&amount=100&points1=100");   // 100 spent elsewhere meanwhile
        play.Run("click saveButton");
        play.Until(() => w.saveButton.interactable);
        // A refused ticket turns on neither delete nor repeat.
        Assert.False(w.deleteButton.interactable || w.repeat.interactable);
        Assert.Empty(Directory.GetFiles(play.Data + "/printHistory/sorat"));
        Assert.Equal("500", w.mainMoneytext.text);   // the refused stake is back
        Assert.Contains("400", play.Get("/gameapi.example/Home/GetSP_GET_POINT_BALANCE/?username=1002"));
    }

    // ---------------- Fun Target ----------------

    // Opens at the start of a round: the server clock is moved to the next minute first (the round runs on server time).
    static funTargetmainLogic OpenTarget(Play play, string id = "1001", string password = "1234")
    {
        play.Login(id, password);
        // Assuming the server clock starts level with the local one, this moves it to one second
        // past the next minute: at second 15 it moves 46 s; at second 0, 61 % 60 gives 1.
        play.AdvanceServer((61 - DateTime.Now.Second) % 60);
        play.Load("funTarget");
        funTargetmainLogic ft = play.Script<funTargetmainLogic>();
        // lastRecords filling in means the scene's first answer has arrived.
        play.Until(() => ft.lastRecords.text != "");
        return ft;
    }

    /// <summary>
    /// The first row of the player's last-records answer, holding balance, ticket count and the
    /// recent numbers.
    /// </summary>
    static JsonElement Records(Play play, string id = "1001") =>
        JsonDocument.Parse(play.Get("/ftapi.gamehost-one.example/Home/getlast5records?PlayerID=" + id)).RootElement.GetProperty("getlast5records_Result")[0];

    // The round runs out (the server clock moved to the next minute), the wheel spins and, once the round's answer is in, stops.
    static void Round(Play play, funTargetmainLogic ft)
    {
        // jackpotnumber is parsed as a time; 61 minus its second moves the server to one second
        // past the next minute, e.g. second 40 gives 21.
        play.AdvanceServer(61 - DateTime.Parse(Records(play).GetProperty("jackpotnumber").GetString()).Second);
        // Half-second frames run the round's countdown out quickly.
        play.Until(() => ft.betLimit < 1, 10, 0.5f);
        play.Until(() => ft.rotate, 10, 0.04f);
        // The records are read after the round has run out, so they include the number just drawn.
        string records = Records(play).GetProperty("last12records").GetString();
        play.Until(() => ft.lastRecords.text == records, 10, 0.001f);   // the round's answer is in before the spin runs on
        // A longer timeout than the other waits, for the full spin and reset.
        play.Until(() => !ft.rotate && !ft.resetOpti, 15, 0.04f);
    }

    /// <summary>
    /// Each space-separated name becomes one click: "tenCoins 3" picks the ten chip, then clicks
    /// target 3.
    /// </summary>
    static void Click(Play play, string names) => play.Run(string.Join("\n", names.Split(' ').Select(n => "click " + n)));

    [Fact]
    public void FunTargetOpensWithBalanceLastRecordsAndTheSixtySecondRound()
    {
        using Play play = new Play();
        funTargetmainLogic ft = OpenTarget(play);
        play.Wait(0.1f);
        JsonElement r = Records(play);
        Assert.Equal("10000", ft.moneyText.text);
        Assert.Equal(r.GetProperty("last12records").GetString(), ft.lastRecords.text);
        // The record line holds twelve space-separated numbers.
        Assert.Equal(12, ft.lastRecords.text.Split(' ').Length);
        // Opened at the start of a round, the countdown shows between 55 and 60 seconds.
        Assert.InRange(ft.betLimit, 55f, 60f);
        // The time text is "0:" plus the whole seconds, rounded by F0.
        Assert.Equal("0:" + ft.betLimit.ToString("F0"), ft.timeText.text);
        // The default chip is 1.
        Assert.Equal(1, ft.chipMoney);
        Assert.False(ft.touchDisable.activeSelf);
    }

    [Fact]
    public void FunTargetOpenedOfflineGoesBackToLogin()
    {
        using Play play = new Play();
        play.Login();
        play.Offline();
        play.Load("funTarget");
        play.Until(() => SceneManager.GetActiveScene().name == "login");
        play.Offline(false);
    }

    [Fact]
    public void ChipsAndHoldingATargetPutTheChipOnIt()
    {
        using Play play = new Play();
        funTargetmainLogic ft = OpenTarget(play);
        Click(play, "tenCoins 3");
        Assert.Equal(10, ft.chipMoney);
        // Of the eight chip highlights, only the ten chip's (index 2) is on.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 8).Where(i => ft.buttonHighlights[i].gameObject.activeSelf));
        Assert.Equal(10f, ft.allTarget[3].Money);
        Assert.Same(ft.greenbuttons.sprite, ft.allTarget[3].image.sprite);
        // Holding target 5 for one second with the fifty chip is expected to total 250.
        play.Run("click fifityCoins\nhold 5 1");
        Assert.Equal(250f, ft.allTarget[5].Money);
        Assert.Equal("250", ft.allTarget[5].moneyText.text);
        // 10 + 250 = 260 staked, taken from the static balance: 10000 - 260 = 9740.
        Assert.Equal(260f, ft.betMoneyTarget);
        Assert.Equal(9740f, buttonLogic.mainMoney);
    }

    [Fact]
    public void BetOkSendsTheBet()
    {
        using Play play = new Play();
        funTargetmainLogic ft = OpenTarget(play);
        // Two tens on 2 and one on 6 stake 30. The accepted text starts with a space here.
        Click(play, "tenCoins 2 2 6 endBetbutton");
        play.Until(() => ft.instructions.text == " Your Bet has been Accepted");
        Assert.False(ft.endBetbutton.interactable);
        // touchDisable blocks the targets once a bet is accepted, so the click on 4 places
        // nothing.
        Assert.True(ft.touchDisable.activeSelf);
        JsonElement r = Records(play);
        Assert.Equal(1, r.GetProperty("ticketcount").GetInt32());
        Assert.Equal(9970f, r.GetProperty("balance").GetSingle());
        Click(play, "4");
        Assert.Equal(0f, ft.allTarget[4].Money);
    }

    [Fact]
    public void ABetSentOfflineGoesBackToLogin()
    {
        using Play play = new Play();
        funTargetmainLogic ft = OpenTarget(play);
        play.Offline();
        Click(play, "tenCoins 2 endBetbutton");
        // The countdown falling under 30 ends the wait without a timeout; the assert below then
        // fails if login was not reached.
        play.Until(() => SceneManager.GetActiveScene().name == "login" || ft.betLimit < 30); // well before the round's own requests
        play.Offline(false);
        Assert.Equal("login", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnUnsentBetIsSentByItselfWithTenSecondsLeftAndNoMoreBetsAreTaken()
    {
        using Play play = new Play();
        funTargetmainLogic ft = OpenTarget(play);
        Click(play, "tenCoins 1");
        // With under ten seconds left the unsent bet goes out by itself.
        play.Until(() => ft.betLimit < 10, 10, 0.5f);
        play.Until(() => ft.instructions.text == " Your Bet has been Accepted");
        Assert.Equal(1, Records(play).GetProperty("ticketcount").GetInt32());
        // After the cutoff a new chip is not taken.
        Click(play, "tenCoins 7");
        Assert.Equal(0f, ft.allTarget[7].Money);
    }

    [Fact]
    public void TheWheelStopsOnTheDrawnNumberThroughItsTrigger()
    {
        using Play play = new Play();
        funTargetmainLogic ft = OpenTarget(play);
        Round(play, ft);
        JsonElement r = Records(play);
        Assert.Equal(r.GetProperty("lastnumber").GetInt32(), ft.resultNum);
        Assert.Same(ft.numPos[ft.resultNum], ft.num);
        // The script's own transform is the one expected at the drawn target's position.
        Assert.True((ft.transform.position - ft.numPos[ft.resultNum].transform.position).sqrMagnitude < 1e-4f);
        Assert.Equal(r.GetProperty("last12records").GetString(), ft.lastRecords.text);
        Assert.Equal("Game Over. Press PreBetOK Button or Make Bet.", ft.instructions.text);
        play.Until(() => ft.allTarget[ft.resultNum].image.sprite == ft.greenbuttons.sprite);   // the drawn target blinks
        play.Until(() => ft.allTarget[ft.resultNum].image.sprite == ft.redbuttons.sprite);
        // Every other target stays on the red sprite.
        Assert.All(ft.allTarget.Where(t => t != ft.allTarget[ft.resultNum]), t => Assert.Same(ft.redbuttons.sprite, t.image.sprite));
    }

    [Fact]
    public void AWinShowsTakeCountsItIntoTheBalanceAndPreBetRepeatsTheLastBet()
    {
        using Play play = new Play();
        funTargetmainLogic ft = OpenTarget(play);
        // The default 1 chip on all ten targets stakes 10, so every draw wins and the balance
        // drops to 9990.
        Click(play, "0 1 2 3 4 5 6 7 8 9 endBetbutton");
        play.Until(() => ft.instructions.text == " Your Bet has been Accepted");
        Round(play, ft);
        Assert.Equal("Congratulations!!! You Win ", ft.instructions.text);
        // The win shown is 9, so taking it gives 9990 + 9 = 9999.
        Assert.Equal("9", ft.result.text);
        Assert.True(ft.takeButton.interactable && ft.takeMoneyAdjust.activeSelf);
        float left = ft.betLimit;
        play.Wait(1);
        // The countdown stays where it is while the win waits to be taken.
        Assert.Equal(left, ft.betLimit);

        Click(play, "takeButton");
        play.Until(() => !ft.takeMoneyAdjust.activeSelf);
        Assert.Equal(9999f, buttonLogic.mainMoney);
        Assert.Equal(9999f, Records(play).GetProperty("balance").GetSingle());
        Assert.False(ft.takeButton.interactable);

        Click(play, "previousbetButton");
        // PreBet restores 1 on each target, 10 in all: 9999 - 10 = 9989.
        Assert.All(ft.allTarget, t => Assert.Equal(1f, t.Money));
        Assert.Equal(10f, ft.betMoneyTarget);
        Assert.Equal(9989f, buttonLogic.mainMoney);
    }

    [Fact]
    public void ATakeThatFailsCreditsNothingAndGoesBackToLogin()
    {
        using Play play = new Play();
        funTargetmainLogic ft = OpenTarget(play);
        Click(play, "0 1 2 3 4 5 6 7 8 9 endBetbutton");
        play.Until(() => ft.instructions.text == " Your Bet has been Accepted");
        Round(play, ft);
        play.Offline();
        Click(play, "takeButton");
        play.Until(() => SceneManager.GetActiveScene().name == "login" || ft.betLimit < 30); // well before the round's own requests
        play.Offline(false);
        Assert.Equal("login", SceneManager.GetActiveScene().name);
        // The failed take credits nothing, so the balance stays at 9990.
        Assert.Equal(9990f, buttonLogic.mainMoney);
    }

    [Fact]
    public void CancelTakesBackTheLastTargetsWholeBetAndCancelAllEveryBet()
    {
        using Play play = new Play();
        funTargetmainLogic ft = OpenTarget(play);
        // Ten on 1, then twenty on 4; cancelling takes back the whole 20 on 4, the last target
        // bet.
        Click(play, "tenCoins 1 4 4 cancelSpecificBet");
        Assert.Equal(new[] { 10f, 0f }, new[] { ft.allTarget[1].Money, ft.allTarget[4].Money });
        Assert.Equal(9990f, buttonLogic.mainMoney);
        Click(play, "cancelSpecificBet");
        // A second cancel leaves target 1 alone, since only the last target's bet is cancelled.
        Assert.Equal(10f, ft.allTarget[1].Money);
        Click(play, "6 cancelBet");
        // Cancel all clears every target back to red and restores the full 10000.
        Assert.All(ft.allTarget, t => Assert.Equal(0f, t.Money));
        Assert.All(ft.allTarget, t => Assert.Same(ft.redbuttons.sprite, t.image.sprite));
        Assert.Equal(10000f, buttonLogic.mainMoney);
        Assert.Equal(0f, ft.betMoneyTarget);
    }

    [Fact]
    public void LeavingTheAppRefundsAnUnsentBetButKeepsASentOne()
    {
        using Play play = new Play();
        funTargetmainLogic ft = OpenTarget(play);
        Click(play, "tenCoins 8 8");
        // Pausing refunds the unsent 20 on 8 and shows disableAll.
        play.Run("pause");
        Assert.Equal(10000f, buttonLogic.mainMoney);
        Assert.Equal(0f, ft.allTarget[8].Money);
        Assert.True(ft.disableAll.activeSelf);
        play.AdvanceServer(10);   // back a few seconds into the round, so the resume does not replay its start
        play.Run("resume");
        play.Until(() => !ft.disableAll.activeSelf);
        Assert.Equal(10000f, buttonLogic.mainMoney);

        // The ten chip is still picked, so this stakes 10 on 8; once sent, a pause keeps it.
        Click(play, "8 endBetbutton");
        play.Until(() => ft.instructions.text == " Your Bet has been Accepted");
        play.Run("pause");
        Assert.Equal(9990f, buttonLogic.mainMoney);
        Assert.Equal(10f, ft.allTarget[8].Money);
    }

    [Fact]
    public void ExitGoesToTheLobby()
    {
        using Play play = new Play();
        OpenTarget(play);
        Click(play, "exitButton");
        // One frame lets the scene change take effect.
        play.Frames(1);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ReopeningAfterASentBetShowsItAcceptedWithItsTargets()
    {
        using Play play = new Play();
        funTargetmainLogic ft = OpenTarget(play);
        // Two five chips on 3 make 10.
        Click(play, "fiveCoins 3 3 endBetbutton");
        play.Until(() => ft.instructions.text == " Your Bet has been Accepted");
        Click(play, "exitButton");
        play.Load("funTarget");
        ft = play.Script<funTargetmainLogic>();
        // On reopening, the accepted text has no leading space, unlike the one shown right after
        // sending.
        play.Until(() => ft.instructions.text == "Your Bet has been Accepted");
        Assert.Equal("10", ft.allTarget[3].moneyText.text);
        Assert.Equal(10f, ft.betMoneyTarget);
        Assert.True(ft.touchDisable.activeSelf);
    }

    [Fact]
    public void BetsStopAtTheBalanceAndAt5000OnATarget()
    {
        using Play play = new Play();
        funTargetmainLogic ft = OpenTarget(play);
        // The first 5000 on 1 reaches the cap, so the second click is refused. The 5000 on 2
        // empties the balance, so 3 gets nothing.
        Click(play, "fiveThousandCoins 1 1 2 3");
        Assert.Equal(new[] { 5000f, 5000f, 0f }, new[] { ft.allTarget[1].Money, ft.allTarget[2].Money, ft.allTarget[3].Money });
        Assert.Equal(0f, buttonLogic.mainMoney);
    }
}
