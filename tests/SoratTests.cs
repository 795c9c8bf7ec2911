// The Sorat wheel (scene 2) and the lucky double-ring wheel ("newWheel") through the host's
// scenes against the in-process server stand-in.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using UglyToad.PdfPig;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so the constructor and Dispose wrap every test.
/// Console.Error is sent into a buffer for that time, and most tests end by asserting the buffer is
/// empty. Anything the game writes to stderr therefore fails the test.
/// </summary>
public class SoratTests : IDisposable
{
    /// <summary>
    /// The error writer in place before the test, which Dispose puts back.
    /// </summary>
    readonly TextWriter stderr = Console.Error;
    /// <summary>
    /// Collects everything written to stderr while one test runs.
    /// </summary>
    readonly StringWriter errors = new StringWriter();

    public SoratTests() { Console.SetError(errors); }
    public void Dispose() { Console.SetError(stderr); }

    /// <summary>
    /// The newWheel scene reads its draws from the api4 path, and every other scene from the api2
    /// path. LastDraw builds its request from this.
    /// </summary>
    static string GameHost(wheelRotation w) => w.sceneName == "newWheel" ? "/api4.wheel-draws.example/Home/" : "/api2.wheel-draws.example/Home/";

    /// <summary>
    /// Logs in, then reads the time left until the draw from the newest api2 result. With less than
    /// 30 s left, the server clock is moved past that draw so the scene opens early in a fresh
    /// round. The scene is then loaded and the game script returned once the balance and the draw
    /// time have both arrived. The defaults are retailer 1001 with password 1234.
    /// </summary>
    static wheelRotation Open(Play play, object scene, string id = "1001", string password = "1234")
    {
        play.Login(id, password);
        JsonElement d = JsonDocument.Parse(play.Get("/api2.wheel-draws.example/Home/Fun_sp_last5result/?PlayerID=1001")).RootElement.GetProperty("api_result")[0];
        // The seconds left are CURRENTDRAWTIME minus ServerTime of the newest entry. For example,
        // 12.4 s left is under 30, so the clock moves (int)12.4 + 1 = 13 s, just past the draw.
        double left = (DateTime.Parse(d.GetProperty("CURRENTDRAWTIME").GetString()) - DateTime.Parse(d.GetProperty("ServerTime").GetString())).TotalSeconds;
        if (left < 30) play.AdvanceServer((int)left + 1);   // room for betting before the draw closes it
        play.Load(scene);
        wheelRotation w = play.Script<wheelRotation>();
        // Both values come from server requests, so the scene is not ready for bets until the
        // balance is above zero and the draw time text is filled.
        play.Until(() => w.mainMoney > 0 && w.currentdrawid.text != "");
        return w;
    }

    /// <summary>
    /// Entry 0 of the last-five-results list, taken from the host of the scene under test.
    /// </summary>
    static JsonElement LastDraw(Play play, wheelRotation w) =>
        JsonDocument.Parse(play.Get(GameHost(w) + "Fun_sp_last5result/?PlayerID=1001")).RootElement.GetProperty("api_result")[0];

    /// <summary>
    /// The server's balance for 1001. It is read apart from the game's own figure, so both can be
    /// checked.
    /// </summary>
    static float Balance(Play play) =>
        JsonDocument.Parse(play.Get("/api2.wheel-draws.example/Home/GetSP_GET_POINT_BALANCE/?username=1001"))
            .RootElement.GetProperty("api_result")[0].GetProperty("BALANCE_POINTS").GetSingle();

    /// <summary>
    /// Joins the words of all pages with spaces and collapses any whitespace run to one space, so
    /// Contains checks do not depend on how lines were laid out.
    /// </summary>
    static string PdfText(string path)
    {
        using var doc = PdfDocument.Open(path);
        return Regex.Replace(string.Join(" ", doc.GetPages().Select(p => string.Join(" ", p.GetWords().Select(x => x.Text)))), @"\s+", " ");
    }

    /// <summary>
    /// The game keeps each printed ticket as a PDF under printHistory/&lt;folder&gt; in the data
    /// directory.
    /// </summary>
    static string[] Pdfs(Play play, string folder) => Directory.GetFiles(Path.Combine(play.Data, "printHistory", folder), "*.pdf");

    // Ten on every symbol (four row bets), saved: a ticket that wins whatever is drawn.
    static string SaveAllCells(Play play, wheelRotation w)
    {
        // The previous ticket text is kept so the wait below notices the new ticket number.
        string before = w.prevTransaction.text;
        play.Run("click chips/tenCoins\nclick rowBet0\nclick rowBet1\nclick rowBet2\nclick rowBet3\nclick saveButton");
        // The text must change and the save button must be usable again, which marks the end of
        // the save request.
        play.Until(() => w.prevTransaction.text != before && w.saveButton.interactable);
        return w.prevTransaction.text;
    }

    // The countdown runs out with large frames while the server clock moves on by as much, so the draw is made when
    // the wheel asks for it; then the marble spins (small frames) until the wheel has shown the result.
    static void Round(Play play, wheelRotation w)
    {
        // The current draw time. A change in it shows that the draw has been made and the next
        // round set.
        DateTime next = w.dateValue5;
        // Moves the server clock by the countdown rounded up plus one. For example, milli 42.3
        // moves it 44 s.
        play.AdvanceServer((int)Math.Ceiling(w.milli) + 1);
        play.Until(() => w.milli < 1, 10, 0.5f);
        play.Until(() => w.dateValue5 != next, 10, 0.05f);
        // Each scene marks the result differently: newWheel activates glows[resultNum], while
        // sorat sets startBlink on glowImage[resultNum].
        play.Until(() => w.sceneName == "newWheel" ? w.glows[w.resultNum].activeSelf : w.glowImage[w.resultNum].startBlink, 10, 0.05f);
    }

    static void Scan(Play play, string code)
    {
        // The scan field is typed empty before the code, then the scene is given 0.1 s to act on
        // it.
        play.Run("type scanNum \ntype scanNum " + code);
        play.Wait(0.1f);
    }

    [Fact]
    public void SoratOpensWithBalanceLastResultsAndCountdown()
    {
        using Play play = new Play();
        wheelRotation w = Open(play, 2);
        JsonElement last = LastDraw(play, w);
        info inf = w.Info;
        // A fresh retailer 1001 starts with 10000 points.
        Assert.Equal("10000", w.mainMoneytext.text);
        // The info panel's first line is the newest draw's time and win type, and its first image
        // is the sprite for that draw's result number.
        Assert.Equal(last.GetProperty("drawtime1").GetString() + " " + last.GetProperty("wintype").GetString(), inf.texts[0].text);
        Assert.Same(inf.imageRef[int.Parse(last.GetProperty("RESULT").GetString())], inf.image[0].sprite);
        // The current draw is shown as the hour and minute of CURRENTDRAWTIME.
        Assert.Equal(DateTime.Parse(last.GetProperty("CURRENTDRAWTIME").GetString()).ToString("h:mm"), w.currentdrawid.text);
        // The timer format accepts both "04:37" and "04: 07", where single-digit seconds are
        // written as " 0" and a digit.
        Assert.Matches(@"^0\d:( 0)?\d+$", w.timerText.text);
        // milli follows game time. Two seconds of 0.5 s frames must lower it by 2, to three
        // decimal places.
        double left = w.milli;
        play.Wait(2, 0.5f);
        Assert.Equal(left - 2, w.milli, 3);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void SoratChipsCellsRandomTwiceClearRowBetsAndF6SaveAPrintedTicket()
    {
        using Play play = new Play();
        wheelRotation w = Open(play, 2);
        // The fifty chip goes twice on cell 3 (100), random/2 adds stakes elsewhere, and twoTimes
        // doubles every stake. The expected result is 400 in all, 9600 left, and at least 200 on
        // cell 3.
        play.Run("click chips/fifityCoins\nclick board/3\nclick board/3\nclick random/2\nclick twoTimes");
        Assert.Equal(400f, w.betMoney);
        Assert.Equal(9600f, w.mainMoney);
        Assert.Equal(400f, w.moneyclass.Sum(c => c.money));
        Assert.True(w.moneyclass[3].money >= 200);
        // F7 takes back every stake. The short wait lets the balance text catch up.
        play.Run("key F7\nwait 0.02");
        Assert.Equal(0f, w.betMoney);
        Assert.Equal("10000", w.mainMoneytext.text);
        Assert.All(w.moneyclass, c => Assert.Equal(0f, c.money));

        // The ten chip on row 1 covers its three cells (30), and board/0 adds 10, making 40. F6
        // saves the ticket, which is why Qty is 40 and the server balance becomes 9960.
        play.Run("click chips/tenCoins\nclick rowBet1\nclick board/0\nkey F6");
        play.Until(() => w.prevTransaction.text != "" && w.saveButton.interactable);
        string ticket = w.prevTransaction.text;
        string pdf = Assert.Single(Pdfs(play, "sorat"));
        // The history file name is the ticket number, "(", the draw time as h_mm, "(", the
        // quantity, then "(.pdf".
        Assert.Equal(ticket + "(" + w.dateValue5.ToString("h_mm") + "(40(.pdf", Path.GetFileName(pdf));
        string text = PdfText(pdf);
        // The printed ticket number carries the "2S" prefix that the scan tests type.
        Assert.Contains("Ticket Number : 2S" + ticket, text);
        Assert.Contains("Qty : 40", text);
        play.Until(() => File.Exists(Path.Combine(play.Spool, Path.GetFileName(pdf))));   // the game does not wait for the printer
        // 10000 minus the 40 staked.
        Assert.Equal(9960f, Balance(play));
        // allval keeps the last sorat ticket number.
        Assert.Equal(ticket, play.Script<allval>().lastsorat);
        // After a save, the ticket can be deleted or its bets repeated.
        Assert.True(w.deleteButton.interactable && w.repeat.interactable);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void SoratDeletesTheLastTicketRepeatsItAndReprints()
    {
        using Play play = new Play();
        wheelRotation w = Open(play, 2);
        play.Run("click chips/hundredCoins\nclick board/5\nclick saveButton");
        play.Until(() => w.prevTransaction.text != "" && w.saveButton.interactable);
        string first = w.prevTransaction.text;
        // Waiting for the print first means the delete below acts on a ticket that has already
        // gone to the printer.
        play.Until(() => Directory.Exists(play.Spool) && Directory.GetFiles(play.Spool).Length == 1);   // printed before it is deleted
        play.Run("click deleteButton");
        // A deleted ticket leaves a PDF whose name ends in two spaces and "deleted".
        play.Until(() => Pdfs(play, "sorat").Any(f => f.EndsWith("  deleted.pdf")));
        play.Wait(0.1f);
        // The 100 comes back both in the scene and on the server.
        Assert.Equal(10000f, w.mainMoney);
        Assert.Equal(10000f, Balance(play));
        // Delete switches itself off, so the same ticket cannot be deleted twice.
        Assert.False(w.deleteButton.interactable);

        // Repeat puts back the stakes of the last ticket, and the save makes a new ticket costing
        // 100, so the balance is 9900.
        play.Run("click repeat\nclick saveButton");
        play.Until(() => w.prevTransaction.text != first && w.saveButton.interactable);
        string second = w.prevTransaction.text;
        Assert.Equal(9900f, Balance(play));
        play.Run("click Reprint");
        rePrintTwelve[] rows = w.Print.reprintObj;
        // Each reprint row starts with its ticket number, so the deleted and kept tickets are
        // found by prefix.
        rePrintTwelve deleted = rows.Single(r => r.textName.text.StartsWith(first)), kept = rows.Single(r => r.textName.text.StartsWith(second));
        // The deleted ticket's row cannot be reprinted.
        Assert.False(deleted.button.interactable);
        Assert.True(kept.button.interactable);
        play.Run("click reprintPanel/" + kept.name + "\nclick ReprintButton");
        // A reprint is stored under the ticket's usual name, with "(100(" and "  reprinted" before
        // ".pdf".
        play.Until(() => Pdfs(play, "sorat").Any(f => f.EndsWith(second + "(" + w.dateValue5.ToString("h_mm") + "(100(  reprinted.pdf")));
        play.Run("click closePrint");
        Assert.False(w.reprintObj.activeSelf);
        play.Until(() => Directory.GetFiles(play.Spool).Length == 2);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void TheGameRunsOnWhileTheTicketIsPrinting()
    {
        using Play play = new Play();
        // The spool copy is held back by 3 s.
        play.SlowPrinter(3);
        SaveAllCells(play, Open(play, 2));
        string printed = Path.Combine(play.Spool, Path.GetFileName(Assert.Single(Pdfs(play, "sorat"))));
        // Right after the save finished, the history PDF exists but the spool copy does not, so
        // the save did not wait for the printer.
        Assert.False(File.Exists(printed));
        play.Until(() => File.Exists(printed));
    }

    [Fact]
    public void AReprintClosedAtOnceStillMarksItsPdf()
    {
        using Play play = new Play();
        wheelRotation w = Open(play, 2);
        SaveAllCells(play, w);
        // closePrint comes in the same run as ReprintButton. The reprinted PDF must still appear.
        play.Run("click Reprint\nclick reprintPanel/" + w.Print.reprintObj[0].name + "\nclick ReprintButton\nclick closePrint");
        play.Until(() => Pdfs(play, "sorat").Any(f => f.EndsWith("  reprinted.pdf")));
    }

    [Fact]
    public void SoratRoundStopsTheMarbleOnTheDrawnNumberThroughItsTriggerAndBlinksTheWinningCell()
    {
        using Play play = new Play();
        wheelRotation w = Open(play, 2);
        // A ticket on every symbol, so the round always has a winning cell.
        SaveAllCells(play, w);
        Round(play, w);
        int r = int.Parse(LastDraw(play, w).GetProperty("RESULT").GetString());
        Assert.Equal(r, w.resultNum);
        Assert.Same(w.numPos[r], w.num);
        // The wheel's transform must lie within about 0.03 units of the drawn number's position,
        // since the square of that distance is below 1e-3.
        Assert.True((w.transform.position - w.numPos[r].transform.position).sqrMagnitude < 1e-3f);
        // Exactly one cell blinks.
        Assert.Single(w.glowImage, g => g.startBlink);
        Color a = w.glowImage[r].image.color;
        play.Wait(0.1f);
        // Blinking changes the cell's colour within 0.1 s.
        Assert.NotEqual(a, w.glowImage[r].image.color);
        Assert.Same(w.Info.imageRef[r], w.Info.image[0].sprite);
        // Once the round is over, the touch blocker is off and bets can be placed again.
        Assert.False(w.touchDisable.activeSelf);

        // a ticket of the next round can still be deleted (the bet close only switches the button off until then)
        play.Run("click chips/tenCoins\nclick board/1\nclick saveButton");
        play.Until(() => w.deleteButton.interactable && w.saveButton.interactable);
        float balance = Balance(play);
        play.Run("click deleteButton");
        play.Until(() => !w.deleteButton.interactable);
        // Deleting the new ticket returns its 10 points on the server.
        Assert.Equal(balance + 10, Balance(play));
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void SoratScanShowsEachTicketStateAndClaimPaysAWinOnce()
    {
        using Play play = new Play();
        wheelRotation w = Open(play, 2);
        // A ticket is saved and deleted here so its deleted state can be scanned below.
        play.Run("click chips/tenCoins\nclick board/2\nclick saveButton");
        play.Until(() => w.prevTransaction.text != "" && w.saveButton.interactable);
        string deleted = w.prevTransaction.text;
        play.Run("click deleteButton");
        play.Until(() => !w.deleteButton.interactable);
        string ticket = SaveAllCells(play, w);
        info inf = w.Info;

        // Only four digits of the ticket are typed, which must not open the info animation.
        play.Run("type scanNum 2S" + ticket.Substring(0, 4));
        play.Wait(0.1f);
        Assert.False(inf.anim.activeSelf);
        Scan(play, "2S" + deleted);
        play.Until(() => inf.textIm.sprite == inf.deleteText);
        Scan(play, "2S" + ticket);
        // Before the draw, the ticket shows as not declared and not won.
        play.Until(() => inf.textIm.sprite == inf.notDecText);
        Assert.False(inf.youWin);

        Round(play, w);
        JsonElement draw = LastDraw(play, w);
        // The expected win is 10 per symbol times 11 times the multiplier in wintype. For example,
        // "2X" gives 10 × 11 × 2 = 220.
        float win = 10 * 11 * int.Parse(draw.GetProperty("wintype").GetString().TrimEnd('X'));
        Scan(play, "2S" + ticket);
        play.Until(() => inf.youWin);
        Assert.Same(inf.imageRef[w.resultNum], inf.winImage.sprite);
        Assert.Equal("Win Points : " + win + "   " + draw.GetProperty("wintype").GetString(), inf.scanText.text);
        float before = Balance(play);
        play.Run("click claimPointFunc");
        // The claim is finished when the scan field is cleared.
        play.Until(() => inf.scanNum.text == "");
        // The win reaches the scene's balance and the server's balance.
        Assert.Equal(before + win, w.mainMoney);
        Assert.Equal(before + win, Balance(play));
        Scan(play, "2S" + ticket);
        // A second scan after the claim shows the already-claimed sprite.
        play.Until(() => inf.textIm.sprite == inf.alreadyText);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void SoratResultsByDateLanguageSettingsAndLogOut()
    {
        using Play play = new Play();
        wheelRotation w = Open(play, 2);
        DateTime today = DateTime.Now;
        play.Run("click openResults");
        play.Until(() => w.indiParent.childCount > 0);
        // The server's results for today's date, to compare with the rows the scene built.
        JsonElement rows = JsonDocument.Parse(play.Get("/api2.wheel-draws.example/Home/Fun_GET_sp_searchresult_datewise?DRAWDATE1="
            + today.ToString("yyyy-MM-dd"))).RootElement.GetProperty("api_result");
        // The date label uses spaced dashes, such as "2024 - 05 - 09" in that layout.
        Assert.Equal(today.ToString("yyyy - MM - dd"), w.dateClear.text);
        Assert.Equal(rows.GetArrayLength(), w.indiParent.childCount);
        indiResultAtwo row = w.indiParent.GetChild(0).GetComponent<indiResultAtwo>();
        // Row 0 shows the draw time followed by the scene's winType.
        Assert.Equal(rows[0].GetProperty("drawtime").GetString() + " " + w.winType, row.nums.text);
        Assert.Same(w.Info.imageRef[int.Parse(rows[0].GetProperty("number").GetString())], row.image.sprite);
        // The short wait lets the removed rows disappear from the parent.
        play.Run("click clearResult\nwait 0.02");
        Assert.Equal(0, w.indiParent.childCount);

        // Option 0 shows the Hindi sprites on all 12 cells and option 1 the English ones.
        play.Run("pick dropLang 0");
        Assert.All(Enumerable.Range(0, 12), i => Assert.Same(w.hindi[i].sprite, w.moneyclass[i].buttonImage.sprite));
        play.Run("pick dropLang 1");
        Assert.All(Enumerable.Range(0, 12), i => Assert.Same(w.English[i].sprite, w.moneyclass[i].buttonImage.sprite));

        play.Run("click settingPanelOpen");
        Assert.True(w.settingPanel.activeSelf);
        play.Run("click settingPanel/settingPanelclose");
        Assert.False(w.settingPanel.activeSelf);

        // A stake of 100 is placed, then the exit prompt is answered no, which keeps the scene
        // open.
        play.Run("click chips/hundredCoins\nclick board/9\nclick exitButton\nclick exitPrompt/no");
        Assert.False(w.exitPrompt.activeSelf);
        play.Run("click exitButton\nclick exitPrompt/LogOut\nwait 0.04");
        Assert.Equal("login", SceneManager.GetActiveScene().name);
        // After logging out, the static balance is back at 10000, so the unsent 100 stake was
        // returned.
        Assert.Equal(10000f, buttonLogic.mainMoney);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void ResultsByDateShowEachDrawsOwnWinType()
    {
        using Play play = new Play();
        wheelRotation w = Open(play, 2);
        play.Run("click openResults");
        play.Until(() => w.indiParent.childCount > 0);
        JsonElement rows = JsonDocument.Parse(play.Get("/api2.wheel-draws.example/Home/Fun_GET_sp_searchresult_datewise?DRAWDATE1="
            + DateTime.Now.ToString("yyyy-MM-dd"))).RootElement.GetProperty("api_result");
        // Unlike the check in the test above, each row must carry its own draw's win type.
        Assert.All(Enumerable.Range(0, rows.GetArrayLength()), i => Assert.Equal(rows[i].GetProperty("drawtime").GetString() + " "
            + rows[i].GetProperty("wintype").GetString(), w.indiParent.GetChild(i).GetComponent<indiResultAtwo>().nums.text));
    }

    [Fact]
    public void NewWheelStopsBothRingsOnTheDrawnNumberShowsTheMultiplierAndPrintsLuckyWheelTickets()
    {
        using Play play = new Play();
        wheelRotation w = Open(play, "newWheel");
        Assert.Equal("newWheel", w.sceneName);
        // newWheel tickets are printed to the luckyWheel folder with a "2L" prefix, and nothing
        // goes to the sorat folder.
        string ticket = SaveAllCells(play, w);
        string pdf = Assert.Single(Pdfs(play, "luckyWheel"));
        Assert.Contains("Ticket Number : 2L" + ticket, PdfText(pdf));
        Assert.Empty(Pdfs(play, "sorat"));

        Round(play, w);
        JsonElement draw = LastDraw(play, w);
        int r = int.Parse(draw.GetProperty("RESULT").GetString());
        string type = draw.GetProperty("wintype").GetString();
        Assert.Equal(r, w.resultNum);
        Assert.Same(w.numPos[r], w.num);
        // Both rings stop on the drawn number: the outer ring through numPos and the inner ring
        // through numPosTwo.
        Assert.Same(w.numPosTwo[r], w.numTwo);
        Assert.True((w.transform.position - w.numPos[r].transform.position).sqrMagnitude < 1e-3f);
        // The inner ring is the object carrying the secondWheel script.
        Transform inner = play.Script<secondWheel>().transform;
        Assert.True((inner.position - w.numPosTwo[r].transform.position).sqrMagnitude < 1e-3f);
        Assert.True(w.glowWheel.activeSelf);
        Assert.Single(w.glows, g => g.activeSelf);
        Assert.Same(w.Info.imageRef[r], w.imResult.sprite);
        // A "1X" draw is shown as "N". Any other multiplier is shown as it is, and its panel is
        // active.
        Assert.Equal(type == "1X" ? "N" : type, w.multText.text);
        if (type != "1X") Assert.True(w.multObj.activeSelf);
        // The info panel's first text starts with the same multiplier text and a line break.
        Assert.StartsWith((type == "1X" ? "N" : type) + "\n", w.Info.texts[0].text);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void BettingClosesTenSecondsBeforeTheDrawAndRefundsAnUnsentBet()
    {
        using Play play = new Play();
        wheelRotation w = Open(play, 2);
        // 500 on cell 6 lowers the balance to 9500.
        play.Run("click chips/fiveHundredCoins\nclick board/6");
        Assert.Equal(9500f, w.mainMoney);
        play.Until(() => w.milli < 10, 10, 0.5f);
        // One more frame after the countdown falls below 10 lets the bet close take effect.
        play.Wait(Host.Frame);
        // The unsent stake is refunded and its cell is emptied.
        Assert.Equal(10000f, w.mainMoney);
        Assert.Equal(0f, w.moneyclass[6].money);
        // The bet-over notice and the touch blocker both stay up until the draw.
        Assert.True(w.BetTimeOver.activeSelf && w.touchDisable.activeSelf);
        Assert.False(w.deleteButton.interactable);
        Assert.Empty(Pdfs(play, "sorat"));
    }

    [Fact]
    public void ATicketTheServerRefusesIsNotPrinted()
    {
        using Play play = new Play();
        // Retailer 1002 starts with 500 points.
        wheelRotation w = Open(play, 2, "1002", "5678");
        play.Run("click chips/fiveHundredCoins\nclick board/1");
        play.Get("/ftapi.gamehost-one.example/Home/SaveTicket?memberid=1002&amount=100&points1=100");   // 100 spent elsewhere meanwhile
        play.Run("click saveButton");
        play.Until(() => w.prevTransaction.text != "" && w.saveButton.interactable);
        // The refused save shows "Ticket Not Saved" and clears the stakes from the table.
        Assert.Equal("Ticket Not Saved", w.prevTransaction.text);
        Assert.Empty(Pdfs(play, "sorat"));
        Assert.Equal(0f, w.betMoney);
        Assert.Equal(500f, w.mainMoney);   // the refused stake is back
        // The server holds 400, which is 500 minus the 100 spent elsewhere. Nothing is taken for
        // the refused ticket.
        Assert.Equal(400f, JsonDocument.Parse(play.Get("/api2.wheel-draws.example/Home/GetSP_GET_POINT_BALANCE/?username=1002"))
            .RootElement.GetProperty("api_result")[0].GetProperty("BALANCE_POINTS").GetSingle());
    }

    [Fact]
    public void ASaveThatCannotReachTheServerGoesToTheSlowConnectionLogin()
    {
        using Play play = new Play();
        Open(play, 2);
        play.Run("click chips/tenCoins\nclick board/3");
        // With requests failing, the save sends the game to the loginSlow scene.
        play.Offline();
        play.Run("click saveButton");
        play.Until(() => SceneManager.GetActiveScene().name == "loginSlow");
        play.Offline(false);
    }

    [Fact]
    public void CellsStopAtTheStakeCapAndRowBetsNeedThreeChipsAndRightClickTakesThemBack()
    {
        using Play play = new Play();
        wheelRotation w = Open(play, 2);
        // The third 2000 chip on cell 0 is not placed, because the cell stops at 4000. That leaves
        // 6000.
        play.Run("click chips/twoThousandCoins\nclick board/0\nclick board/0\nclick board/0");
        Assert.Equal(4000f, w.moneyclass[0].money);
        Assert.Equal(6000f, w.mainMoney);
        // Cell 0 is at the cap, so the row bet adds 2000 only on cells 1 and 2, costing 4000 and
        // leaving 2000.
        play.Run("click rowBet0");
        Assert.Equal(new[] { 4000f, 2000f, 2000f }, w.moneyclass.Take(3).Select(c => c.money));
        Assert.Equal(2000f, w.mainMoney);
        // With 2000 left, less than the three chips of a row, the second row bet places nothing.
        play.Run("click rowBet0");
        Assert.Equal(2000f, w.mainMoney);
        // A right click takes one chip from each cell of the row: 4000 to 2000 and 2000 to 0
        // twice. That returns 6000, giving 8000 left and 2000 still staked.
        play.Run("click rowBet0 right");
        Assert.Equal(new[] { 2000f, 0f, 0f }, w.moneyclass.Take(3).Select(c => c.money));
        Assert.Equal(8000f, w.mainMoney);
        Assert.Equal(2000f, w.betMoney);
    }

    [Fact]
    public void ChipsAndTwoTimesStopAtTheBalance()
    {
        using Play play = new Play();
        wheelRotation w = Open(play, 2, "1002", "5678");
        // The first 500 chip uses all of 1002's balance, so cell 2 gets nothing.
        play.Run("click chips/fiveHundredCoins\nclick board/1\nclick board/2");
        Assert.Equal(new[] { 500f, 0f }, new[] { w.moneyclass[1].money, w.moneyclass[2].money });
        // Doubling would need another 500, so nothing changes.
        play.Run("click twoTimes");
        Assert.Equal(500f, w.moneyclass[1].money);
        Assert.Equal(0f, w.mainMoney);
    }
}
