// The A2B2 (4), Twelve Numbers (6) and Dice (3) scenes run against the server stand-in: one test per thing a retailer
// does, then the rules and error paths they rest on; first the printer, blinking highlight and coin through their scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using TMPro;
using UglyToad.PdfPig;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its own Play, disposed by the using block, and drives a scene through script
/// commands such as click, hold, key, type and wait. It then reads the outcome twice: from the
/// scene's objects and from the game servers' JSON endpoints. The asserts assume that every fresh
/// Play starts user 1001 at 10000 points and numbers its first ticket 1000001.
/// </summary>
public class ATwoTests
{
    /// <summary>
    /// Each prefix ends in "/Home/", so endpoint names are appended straight after it. Json passes
    /// the combined path to play.Get, while Spend prefixes play.Base for its direct POST.
    /// </summary>
    const string A2 = "/ng2api1.draws.example/Home/", TW = "/api.game-server.example/Home/", DI = "/draws.example/Home/";

    // logs in, moves the server's clock just past a draw (a whole round to bet in) and opens the game
    static Play Open(int scene)
    {
        Play play = new Play();
        play.Login();
        play.ToNextDraw(GameHost(scene));
        buttonLogic.mainMoney = -1; // until the game's balance request is answered
        play.Load(scene);
        // Both conditions are needed: nextDrawTime filled shows that the draw-time answer arrived,
        // and mainMoney at zero or above shows that the balance answer did. mainMoney is static,
        // so without the -1 reset a value left over from an earlier test would satisfy the check
        // at once.
        play.Until(() => Text("nextDrawTime") != "" && buttonLogic.mainMoney >= 0);
        return play;
    }

    /// <summary>
    /// Scene 4 maps to A2 and scene 6 to TW; any other number, Dice's 3 among them, maps to DI.
    /// </summary>
    static string GameHost(int scene) => scene == 4 ? A2 : scene == 6 ? TW : DI;

    /// <summary>
    /// Every on-screen text assert goes through this lookup by hierarchy path.
    /// </summary>
    static string Text(string path) => Host.Find(path).GetComponent<TextMeshProUGUI>().text;

    /// <summary>
    /// The JsonDocument is deliberately not disposed, because disposing it would invalidate the
    /// RootElement returned to the caller.
    /// </summary>
    static JsonElement Json(Play play, string pathAndQuery) => JsonDocument.Parse(play.Get(pathAndQuery)).RootElement;

    /// <summary>
    /// Reads BALANCE_POINTS from the first api_result row for user 1001. Twelve and Dice tests pass
    /// TW or DI as the host.
    /// </summary>
    static decimal Balance(Play play, string host = A2) =>
        Json(play, host + "GetSP_GET_POINT_BALANCE/?username=1001").GetProperty("api_result")[0].GetProperty("BALANCE_POINTS").GetDecimal();

    /// <summary>
    /// The tests treat the first row of the last-five list as the latest draw and parse its RESULT
    /// as an int.
    /// </summary>
    static string LastResult(Play play, string host) =>
        Json(play, host + "Fun_sp_last5result/?PlayerID=1001").GetProperty("api_result")[0].GetProperty("RESULT").GetString();

    /// <summary>
    /// The game folder names used here are "ATwo", "twelve" and "dice". Deleted and reprinted
    /// tickets stay in the same folder under new name endings.
    /// </summary>
    static string[] Pdfs(Play play, string game) => Directory.GetFiles(Path.Combine(play.Data, "printHistory", game), "*.pdf");

    static string PdfText(string file)
    {
        using PdfDocument doc = PdfDocument.Open(file);
        // Pages are joined by newlines and words within a page by single spaces. That lets asserts
        // such as "2 50 10 1500" match a cell followed by its amount, whatever the PDF spacing, as
        // long as the words come out in that order.
        return string.Join("\n", doc.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))));
    }

    // clicks each cell, then Bet OK, and waits for the answer
    static void Bet(Play play, string chip, params int[] cells)
    {
        // The chip is chosen once and each listed cell is clicked once, so every cell gets one
        // chip's value. With no cells, Bet sends whatever is already on the board.
        play.Run("click chips/" + chip);
        foreach (int c in cells) play.Run("click board/" + c);
        play.Run("click saveBet");
        // The tests take Bet OK becoming interactable again as the sign that the save answer has
        // been handled.
        play.Until(() => Host.Find("saveBet").GetComponent<Button>().interactable);
    }

    // steps the game's countdown and the server's clock past the draw; the result animation then runs, game time held
    // still until the new results are in (they come well within the animation's seconds)
    static void Draw(Play play, double timer, int scene)
    {
        // The current label is kept so that the final wait can tell when the game has moved on to
        // the following draw.
        string next = Text("nextDrawTime");
        play.ToNextDraw(GameHost(scene));
        // Waits out the game's own remaining countdown plus a small margin, so the game reaches
        // zero after the server clock has already passed the draw.
        play.Wait((float)timer + 0.2f, 0.5f);
        play.Until(() => Text("nextDrawTime") != next, 10, 0);
    }

    // types a ticket number into the scanner and waits for the status image
    static void Scan(Play play, string ticket, string shown)
    {
        play.Run("type scanNum \ntype scanNum " + ticket);
        // The object is found by name in Engine.Objects rather than by path. The sprite may be
        // unset, hence ?., and polling continues until the expected status sprite is shown.
        play.Until(() => Engine.Objects.First(o => o.name == "textIm").GetComponent<Image>().sprite?.name == shown);
    }

    static string Image(string path) => Host.Find(path).GetComponent<Image>().sprite?.name;

    // spends on the server from another terminal (a Twelve ticket: the balance is shared)
    static void Spend(Play play, decimal points)
    {
        // A ticket number is first generated on the Twelve server, because SaveTicket_advance10 is
        // posted against that number.
        string n = Json(play, TW + "SaveTicket_Generatenew2/?username=1001&usercode=1001").GetProperty("SaveTicket_Generatenew2_result")[0].GetProperty("Ticket_Number").GetString();
        // The ticket stakes all the points on number 0, with the values comma-terminated as in the
        // form lists. .Result blocks until the answer arrives, and EnsureSuccessStatusCode throws
        // on a non-success status, so a failed spend fails the test.
        new HttpClient().PostAsync(play.Base + TW + "SaveTicket_advance10/", new FormUrlEncodedContent(new Dictionary<string, string>
            { ["retailerid"] = "1001", ["ticketnumber"] = n, ["number"] = "0,", ["qty"] = points + "," })).Result.EnsureSuccessStatusCode();
    }

    // ---- first tests: the printer, the blinking highlight and the coin, through their scripts

    [Fact]
    public void PrinterGenerateFileWritesTheTicketNumberAndBets()
    {
        using Play play = Open(6);
        // The printer reads the game's fields directly, so they are set here without placing bets.
        mainLogicATwo3 game = play.Script<mainLogicATwo3>();
        game.ticketNumprint = "7654321";
        game.all[2].Money = 50;
        game.all[10].Money = 1500;
        game.betMoneyTarget = 1550;
        play.Script<print3>().GenerateFile();
        string text = PdfText(play.Script<print3>().path);
        Assert.Contains("Ticket Number : 7654321", text);
        // Cells 3 to 9, whose Money is zero, must not appear, because the assert expects cell 10
        // right after cell 2's amount.
        Assert.Contains("2 50 10 1500", text);
        Assert.Contains("Points : 1550", text);
    }

    [Fact]
    public void BlinkingHighlightChangesItsColourOverFrames()
    {
        using Play play = new Play();
        blinkAtwo glow = Kit.Add<blinkAtwo>("glow");
        glow.image = glow.gameObject.AddComponent<Image>();
        // Before startBlink is set, the image keeps plain white.
        play.Frames(2);
        Assert.Equal(Color.white, glow.image.color);
        glow.startBlink = true;
        HashSet<Color> seen = new HashSet<Color>();
        // Five steps of 0.05 s; at least four distinct colours means the colour changes on nearly
        // every frame.
        for (int i = 0; i < 5; i++) { play.Frames(1, 0.05f); seen.Add(glow.image.color); }
        Assert.True(seen.Count >= 4);
        // Every sampled colour is a grey no brighter than 0.9, so blinking dims the image rather
        // than tinting it.
        Assert.All(seen, c => Assert.True(c.r == c.g && c.g == c.b && c.r <= 0.9f));
    }

    [Fact]
    public void HeldCellSendsACoinThatFliesToItAndIsGoneAfterASecond()
    {
        using Play play = Open(4);
        play.Run("click chips/tenCoins");
        // Press holds the cell without releasing it, which is what spawns the coin under board/6.
        Host.Press("board/6");
        play.Frames(1);
        GameObject coin = Host.Find("board/6/coin(Clone)");
        Vector3 target = Host.Find("board/6").transform.position;
        float d0 = (coin.transform.position - target).sqrMagnitude;
        play.Frames(10);
        float d1 = (coin.transform.position - target).sqrMagnitude;
        // Squared distances are compared, so a drop below a quarter means the real distance more
        // than halved in ten frames; for example, 400 falling below 100 means 20 shrank below 10.
        Assert.True(d1 < d0 / 4, d0 + " -> " + d1);
        Host.Release("board/6");
        play.Frames(50);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "coin(Clone)");
        // Holding and releasing the cell placed exactly one ten-point chip.
        Assert.Equal(10, play.Script<mainLogicATwo>().all[6].Money);
    }

    // ---- A2B2

    [Fact]
    public void ATwoOpensWithTheBalanceTheLastResultsAndARunningCountdown()
    {
        using Play play = Open(4);
        mainLogicATwo game = play.Script<mainLogicATwo>();
        Assert.Equal("10000", Text("mainMoneyText"));
        // splitArray[0] matches the server's latest result, so the array holds results newest
        // first.
        Assert.Equal(LastResult(play, A2), game.splitArray[0]);
        for (int i = 0; i < 9; i++) Assert.Equal("symbol" + game.splitArray[i], Image("lastResults/result" + i));
        // Only a loose range is checked, because the countdown depends on how far past the draw
        // ToNextDraw put the server.
        Assert.InRange(game.timer, 1, 300);
        string t0 = Text("timetext");
        play.Wait(2);
        // A changed label after two seconds shows that the countdown is ticking.
        Assert.NotEqual(t0, Text("timetext"));
    }

    [Fact]
    public void ATwoOpenedOfflineGoesToTheSlowConnectionScene()
    {
        using Play play = new Play();
        play.Login();
        // Going offline before Load makes the scene's first request fail.
        play.Offline();
        play.Load(4);
        play.Until(() => SceneManager.GetActiveScene().name == "loginSlow");
        // Reconnects before the using block disposes play.
        play.Offline(false);
    }

    [Fact]
    public void ATwoBetIsSavedDebitedAndPrinted()
    {
        using Play play = Open(4);
        // Trace: two fifties on cell 3 make 100, holding cell 5 for 0.3 s adds one 50, and cell 7
        // adds 50, for 200 in total. F6 acts as Bet OK.
        play.Run("click chips/fifityCoins\nclick board/3\nclick board/3\nhold board/5 0.3\nclick board/7\nkey F6");
        play.Until(() => Text("lastTransaction") == "1000001");
        // 10000 - 200 = 9800, both on the server and on screen.
        Assert.Equal(9800, Balance(play));
        Assert.Equal("9800", Text("mainMoneyText"));
        string pdf = Assert.Single(Pdfs(play, "ATwo"));
        // Printed files are named with the ticket number followed by "(".
        Assert.StartsWith("1000001(", Path.GetFileName(pdf));
        string text = PdfText(pdf);
        Assert.Contains("Ticket Number : 1000001", text);
        Assert.Contains("3 100 5 50 7 50", text);
        Assert.Contains("Points : 200", text);
        // The spool copy keeps the same file name as the history file.
        play.Until(() => File.Exists(Path.Combine(play.Spool, Path.GetFileName(pdf))));
    }

    [Fact]
    public void ATwoBetOkOfflineGoesToTheSlowConnectionScene()
    {
        using Play play = Open(4);
        play.Run("click chips/tenCoins\nclick board/3");
        play.Offline();
        play.Run("key F6");
        play.Until(() => SceneManager.GetActiveScene().name == "loginSlow");
        play.Offline(false);
    }

    [Fact]
    public void ATwoRefusesBetsPastTheBalanceOrTheCap()
    {
        using Play play = Open(4);
        mainLogicATwo game = play.Script<mainLogicATwo>();
        // The server is left with 50 points while the game still shows 10000, so the local and
        // server balances disagree.
        Spend(play, 9950);
        // Trace: the second 5000 on cell 3 is refused even though 5000 is still unspent, which
        // shows a per-cell cap of 5000. The 5000 on cell 4 uses up the local balance, so the 5 on
        // cell 5 is refused.
        play.Run("click chips/fiveThousandCoins\nclick board/3\nclick board/3\nclick board/4\nclick chips/fiveCoins\nclick board/5");
        Assert.Equal(new float[] { 5000, 5000, 0 }, new[] { game.all[3].Money, game.all[4].Money, game.all[5].Money });
        Assert.Equal(0, buttonLogic.mainMoney);

        // the server refuses what its balance (spent meanwhile) does not cover: nothing printed, Bet OK usable again
        play.Run("click saveBet");
        play.Until(() => Text("lastTransaction") == "Ticket Not Saved");
        Assert.Empty(Pdfs(play, "ATwo"));
        Assert.True(game.saveBet.interactable);
        // A refused save leaves the server balance untouched.
        Assert.Equal(50, Balance(play));
    }

    [Fact]
    public void ATwoBetChangesBeforeSending()
    {
        using Play play = Open(4);
        mainLogicATwo game = play.Script<mainLogicATwo>();
        // F7 clears the board: the stakes return to mainMoney, and both cell totals and
        // betMoneyTarget fall to zero.
        play.Run("click chips/tenCoins\nclick board/1\nclick board/2\nkey F7\nwait 0.1");
        Assert.Equal(10000, buttonLogic.mainMoney);
        Assert.Equal(0, game.all[1].Money + game.all[2].Money + game.betMoneyTarget);

        // After 4, 6, 6 the balance is 9970. Undo returns it to 9990 and empties cell 6, so undo
        // takes back both chips on cell 6, not just one.
        play.Run("click board/4\nclick board/6\nclick board/6\nclick undoBet");
        Assert.Equal(9990, buttonLogic.mainMoney);
        Assert.Equal(0, game.all[6].Money);
        // Sends only the ten left on cell 4.
        Bet(play, "tenCoins");
        // previousbetButton puts the last sent bet back on the board for another send.
        play.Run("click previousbetButton");
        Assert.Equal(10, game.all[4].Money);
        Bet(play, "tenCoins");
        // Two ten-point tickets: 10000 - 10 - 10 = 9980, with one PDF each.
        Assert.Equal(9980, Balance(play));
        Assert.Equal(2, Pdfs(play, "ATwo").Length);
    }

    [Fact]
    public void ATwoDeletesTheLastTicketOnce()
    {
        using Play play = Open(4);
        // Stakes 100 on each of cells 2 and 8, 200 in all, which the delete fully refunds.
        Bet(play, "hundredCoins", 2, 8);
        play.Run("click deleteButton");
        play.Until(() => Pdfs(play, "ATwo").Any(f => f.EndsWith("deleted.pdf")));
        play.Until(() => Text("mainMoneyText") == "10000");
        Assert.Equal(10000, Balance(play));
        // The server keeps the deleted ticket but marks its STATUS as DELETED.
        Assert.Equal("DELETED", Json(play, A2 + "Get_TICKETDETAILS?username=1001&TICKETNUMBER=1000001")
            .GetProperty("Get_TICKETDETAILS_Result")[0].GetProperty("STATUS").GetString());

        // nothing left to delete: the server says so and nothing changes
        play.Run("click deleteButton");
        play.Wait(0.5f);
        // The single file is the one renamed on the first delete; no second deleted file appears.
        Assert.Single(Pdfs(play, "ATwo"));
        Assert.Equal(10000, Balance(play));
    }

    [Fact]
    public void ATwoReprintListsTheLastEightNewestFirstAndPrintsTheChosen()
    {
        using Play play = Open(4);
        // Nine tickets, 1000001 to 1000009, with five points on cell i for ticket i+1.
        for (int i = 0; i < 9; i++) Bet(play, "fiveCoins", i);
        // Deletes 1000009, the last ticket.
        play.Run("click deleteButton");
        play.Until(() => Pdfs(play, "ATwo").Any(f => f.EndsWith("deleted.pdf")));
        play.Run("click Reprint");
        string[] rows = Enumerable.Range(0, 8).Select(i => Text("reprintPanel/slip" + i + "/textName")).ToArray();
        // Range(2, 8) reversed gives 9 down to 2, so the rows run from 1000009 to 1000002, newest
        // first, and 1000001 drops off the list. The first seven characters of a row are the
        // ticket number.
        Assert.Equal(Enumerable.Range(2, 8).Reverse().Select(n => "100000" + n), rows.Select(r => r.Substring(0, 7)));
        Assert.Equal(8, Pdfs(play, "ATwo").Length);
        // The deleted ticket, shown in the first row, cannot be chosen.
        Assert.False(Host.Find("reprintPanel/slip0").GetComponent<Button>().interactable);

        // slip1 holds 1000008, the newest ticket that is not deleted.
        play.Run("click reprintPanel/slip1\nclick ReprintButton");
        play.Until(() => Pdfs(play, "ATwo").Any(f => f.Contains("1000008(") && f.EndsWith("reprinted.pdf")));
        Assert.Contains(Directory.GetFiles(play.Spool), f => f.Contains("1000008("));
        play.Run("click closePrint");
        // Closing the panel clears the print component's CurrentDataPath.
        Assert.Null(play.Script<print>().CurrentDataPath);
    }

    // with two tickets printed: reprints the newest and chooses the other before the printer is done, then reprints
    // that one and closes the panel before the printer is done; each time the ticket reprinted is the one renamed
    static void ReprintThenChooseAnotherAndClose(Play play, string game, string newest, string other)
    {
        play.Run("click Reprint\nclick reprintPanel/slip0\nclick ReprintButton\nclick reprintPanel/slip1");
        // The newest ticket's file must be renamed even though slip1 was chosen right after
        // ReprintButton.
        play.Until(() => Pdfs(play, game).Any(f => f.Contains(newest + "(") && f.EndsWith("reprinted.pdf")));
        play.Run("click ReprintButton\nclick closePrint");
        play.Until(() => Pdfs(play, game).Any(f => f.Contains(other + "(") && f.EndsWith("reprinted.pdf")));
    }

    [Fact]
    public void ATwoReprintRenamesItsTicketThoughAnotherIsChosenOrThePanelClosedMeanwhile()
    {
        using Play play = Open(4);
        Bet(play, "fiveCoins", 1);
        Bet(play, "fiveCoins", 2);
        // In the reprint list, slip0 is 1000002 and slip1 is 1000001.
        ReprintThenChooseAnotherAndClose(play, "ATwo", "1000002", "1000001");
    }

    [Fact]
    public void ATwoDrawRunsTheHighlightsAndAWinIsTaken()
    {
        using Play play = Open(4);
        mainLogicATwo game = play.Script<mainLogicATwo>();
        // Five points on all ten cells cost 50, and exactly one of them wins.
        Bet(play, "fiveCoins", 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
        Draw(play, game.timer, 4);
        // Right after the draw, exactly one highlight is lit.
        Assert.Single(game.buttonHighlights, h => h.gameObject.activeSelf);
        play.Until(() => game.glowImage.Any(g => g.startBlink));
        int result = int.Parse(LastResult(play, A2));
        // The game's resultNum must match the server's latest result, which also picks the glow
        // and highlight that are checked.
        Assert.Equal(result, game.resultNum);
        Assert.True(game.glowImage[result].startBlink && game.buttonHighlights[result].gameObject.activeSelf);
        Assert.Equal("result" + result, game.resultImage.sprite.name);

        play.Run("click resultButton");
        Assert.Equal("Congratulations!!! You Win ", Text("instructions"));
        // A five-point stake on the winning cell shows a win of 45.
        Assert.Equal("45", Text("result"));
        play.Run("click takeButton");
        play.Until(() => Text("result") == "0");
        // 10000 - 50 + 45 = 9995.
        Assert.Equal(9995, Balance(play));
    }

    [Fact]
    public void ATwoWinTakenOfflineStaysAndTheTakenWinIsShown()
    {
        using Play play = Open(4);
        mainLogicATwo game = play.Script<mainLogicATwo>();
        Bet(play, "fiveCoins", 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
        Draw(play, game.timer, 4);
        play.Until(() => game.glowImage.Any(g => g.startBlink));
        play.Run("click resultButton");
        play.Offline();
        // Taking the win while offline must leave the win in place.
        play.Run("click takeButton\nwait 0.5");
        play.Offline(false);
        Assert.Equal("45", Text("result"));
        // While offline, the server has only the 50 of stakes debited.
        Assert.Equal(9950, Balance(play));
        play.Run("click takeButton");
        play.Until(() => Text("result") == "0");
        // After reconnecting, a second take succeeds: 10000 - 50 + 45.
        Assert.Equal("9995", Text("mainMoneyText"));
    }

    [Fact]
    public void ATwoScanShowsEachStatusAndAWinIsClaimedOnce()
    {
        using Play play = Open(4);
        mainLogicATwo game = play.Script<mainLogicATwo>();
        // Ticket 1 covers cells 0 to 4 and ticket 2 covers cells 5 to 9, so exactly one of them
        // wins. Ticket 3 exists only to be deleted.
        Bet(play, "tenCoins", 0, 1, 2, 3, 4);
        Bet(play, "tenCoins", 5, 6, 7, 8, 9);
        Bet(play, "tenCoins", 0);
        play.Run("click deleteButton");
        // 10000 - 110 + 10 = 9900 after the third ticket is refunded.
        play.Until(() => Text("mainMoneyText") == "9900");
        Scan(play, "1000003", "deleteText");
        Scan(play, "9999999", "invalidtext");
        // A ticket scanned before its draw shows the not-declared status.
        Scan(play, "1000001", "notDecText");
        Draw(play, game.timer, 4);
        play.Until(() => game.glowImage.Any(g => g.startBlink));

        // A result below 5 falls in ticket 1's cells; otherwise ticket 2 wins.
        string win = int.Parse(LastResult(play, A2)) < 5 ? "1000001" : "1000002", lose = win == "1000001" ? "1000002" : "1000001";
        Scan(play, lose, "lostText");
        Scan(play, win, "winImtext");
        // One ten-point chip on the winning cell pays 90, nine times the stake, as 5 pays 45.
        Assert.Equal("Win Points : 90", Text("scanText"));
        play.Run("click claim");
        // 9900 + 90 = 9990.
        play.Until(() => Text("mainMoneyText") == "9990");
        Scan(play, lose, "lostText");
        Scan(play, win, "alreadyText");
        // A second claim on an already claimed ticket changes nothing on the server.
        play.Run("click claim\nwait 0.5");
        Assert.Equal(9990, Balance(play));
        // The scan field is left empty after the claim.
        Assert.Equal("", Host.Find("scanNum").GetComponent<TMP_InputField>().text);
    }

    [Fact]
    public void ATwoClosesBetsUnderTenSecondsAndRefundsUnsentOnes()
    {
        using Play play = Open(4);
        mainLogicATwo game = play.Script<mainLogicATwo>();
        play.Run("click chips/hundredCoins\nclick board/5");
        // Waits until about 9.5 seconds remain, inside the last ten seconds of the round.
        play.Wait((float)game.timer - 9.5f, 0.5f);
        Assert.Equal("Bet Time Over", Text("instructions"));
        // The unsent 100 on cell 5 has been refunded to mainMoney, and the cell has been cleared.
        Assert.Equal(10000, buttonLogic.mainMoney);
        Assert.Equal(0, game.all[5].Money);
        // Neither a new chip nor F6 gets through once betting has closed.
        play.Run("click board/5\nkey F6\nwait 0.2");
        Assert.Equal(0, game.all[5].Money);
        Assert.Empty(Pdfs(play, "ATwo"));
    }

    [Fact]
    public void ATwoLeavesForTheReportTheLobbyOrAnotherGame()
    {
        using Play play = Open(4);
        play.Run("click report\nwait 0.1");
        Assert.Equal("reportAtwoBtwo", SceneManager.GetActiveScene().name);
        play.Load(4);
        // mainMoney is not reset here, so only the draw time is awaited.
        play.Until(() => Text("nextDrawTime") != "");
        play.Run("click chips/tenCoins\nclick board/2\nclick exitButton\nwait 0.1");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        // Leaving with an unsent ten on cell 2 gives it back to mainMoney.
        Assert.Equal(10000, buttonLogic.mainMoney);
        play.Load(4);
        play.Run("click games/Twelve\nwait 0.1");
        Assert.Equal("Twelve", SceneManager.GetActiveScene().name);
    }

    // ---- Twelve Numbers

    [Fact]
    public void TwelveOpenedOfflineGoesToTheSlowConnectionScene()
    {
        using Play play = new Play();
        play.Login();
        play.Offline();
        play.Load(6);
        play.Until(() => SceneManager.GetActiveScene().name == "loginSlow");
        play.Offline(false);
    }

    [Fact]
    public void TwelveColourGroupBetsAndTheirUndo()
    {
        using Play play = Open(6);
        mainLogicATwo3 game = play.Script<mainLogicATwo3>();
        Assert.Equal("1001", Text("IDtext"));
        // A fifty on cell 3 first, then a colour click that puts fifty on more cells.
        play.Run("click chips/fifityCoins\nclick board/3\nclick colours/color1");
        Assert.Equal(new float[] { 50, 50, 50, 50 }, new[] { 1, 3, 5, 9 }.Select(i => game.all[i].Money));
        play.Run("click undoBet");
        // Undo takes back the whole colour click at once: 150 across cells 1, 5 and 9, leaving the
        // 50 on cell 3, a balance of 9950 and a target of 50.
        Assert.Equal(9950, buttonLogic.mainMoney);
        Assert.Equal(50, game.betMoneyTarget);
        Assert.Equal(0, game.all[1].Money + game.all[5].Money + game.all[9].Money);
        // The first undo removes cell 11. The assert on the next line shows that the second undo
        // leaves the colour2 group in place.
        play.Run("click colours/color2\nclick board/11\nclick undoBet\nclick undoBet");
        Assert.Equal(new float[] { 50, 50, 50, 50, 0 }, new[] { 2, 3, 6, 10, 11 }.Select(i => game.all[i].Money));
        play.Run("key F6");
        play.Until(() => Text("lastTransaction") == "1000001");
        JsonElement t = Json(play, TW + "getticketdetials?id=1000001").GetProperty("getticketdetials_Result")[0];
        // The server lists the ticket's cells in ascending order, joined by commas.
        Assert.Equal("2,3,6,10", t.GetProperty("num").GetString());
        // Four cells at 50 each: 10000 - 200 = 9800.
        Assert.Equal(9800, Balance(play, TW));
        Assert.StartsWith("1000001(", Path.GetFileName(Assert.Single(Pdfs(play, "twelve"))));
    }

    [Fact]
    public void TwelveDrawChasesToTheResultAndAWinIsTaken()
    {
        using Play play = Open(6);
        mainLogicATwo3 game = play.Script<mainLogicATwo3>();
        // Ten points on all twelve cells cost 120, and one of them wins 110.
        Bet(play, "tenCoins", Enumerable.Range(0, 12).ToArray());
        Draw(play, game.timer, 6);
        Assert.Equal("sphereAnim", game.sphereAnim.playedState);
        List<int> lit = new List<int>();
        play.Until(() =>
        {
            int on = Array.FindIndex(game.buttonHighlights, h => h.gameObject.activeSelf);
            // Records each highlight index once, adding it only when it differs from the last one
            // recorded.
            if (on >= 0 && (lit.Count == 0 || lit[lit.Count - 1] != on)) lit.Add(on);
            return game.glowImage.Any(g => g.startBlink);
        });
        int result = int.Parse(LastResult(play, TW));
        Assert.Equal(result, lit[lit.Count - 1]);
        // Between 29 and 42 steps, which is about two and a half to three and a half laps of the
        // twelve cells.
        Assert.InRange(lit.Count, 29, 42);
        // Each step moves one cell forward and wraps, so 11 is followed by 0. This holds only if
        // polling catches every step.
        for (int i = 1; i < lit.Count; i++) Assert.Equal((lit[i - 1] + 1) % 12, lit[i]);
        Assert.True(game.glowImage[result].startBlink);

        play.Run("click resultButton\nclick takeButton");
        Assert.Equal("Congratulations!!! You Win ", Text("instructions"));
        play.Until(() => Text("result") == "0");
        Assert.Equal(10000 - 120 + 110, Balance(play, TW));
    }

    [Fact]
    public void TwelveWinClaimedOrTakenOfflineStaysAndTheTakenWinIsShown()
    {
        using Play play = Open(6);
        mainLogicATwo3 game = play.Script<mainLogicATwo3>();
        Bet(play, "tenCoins", Enumerable.Range(0, 12).ToArray());
        Draw(play, game.timer, 6);
        play.Until(() => game.glowImage.Any(g => g.startBlink));
        Scan(play, "1000001", "winImtext");
        play.Run("click resultButton");
        play.Offline();
        // Both the claim and the take are attempted while offline.
        play.Run("click claim\nclick takeButton\nwait 0.5");
        play.Offline(false);
        // The scan field is emptied even though the claim could not reach the server.
        Assert.Equal("", Host.Find("scanNum").GetComponent<TMP_InputField>().text);
        Assert.Equal("110", Text("result"));
        // Only the 120 of stakes is debited while offline.
        Assert.Equal(9880, Balance(play, TW));
        play.Run("click takeButton");
        play.Until(() => Text("result") == "0");
        // 10000 - 120 + 110 = 9990 once the take goes through.
        Assert.Equal("9990", Text("mainMoneyText"));
    }

    [Fact]
    public void TwelveDeletesReprintsAndLeaves()
    {
        using Play play = Open(6);
        Bet(play, "fiveCoins", 4);
        Bet(play, "fiveCoins", 7);
        play.Run("click deleteButton");
        play.Until(() => Pdfs(play, "twelve").Any(f => f.EndsWith("deleted.pdf")));
        // The second ticket, on cell 7, is refunded, leaving 10000 - 5.
        Assert.Equal(9995, Balance(play, TW));
        // slip1 is 1000001, because slip0 holds the deleted 1000002.
        play.Run("click Reprint\nclick reprintPanel/slip1\nclick ReprintButton");
        play.Until(() => Pdfs(play, "twelve").Any(f => f.Contains("1000001(") && f.EndsWith("reprinted.pdf")));
        play.Run("click closePrint\nclick board/2\nclick exitButton\nwait 0.1");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        // The unsent five on cell 2 comes back on exit, so 9995 remains.
        Assert.Equal(9995, buttonLogic.mainMoney);
    }

    [Fact]
    public void TwelveReprintRenamesItsTicketThoughAnotherIsChosenOrThePanelClosedMeanwhile()
    {
        using Play play = Open(6);
        Bet(play, "fiveCoins", 4);
        Bet(play, "fiveCoins", 7);
        ReprintThenChooseAnotherAndClose(play, "twelve", "1000002", "1000001");
    }

    // ---- Dice

    [Fact]
    public void DiceOpenedOfflineGoesToTheSlowConnectionScene()
    {
        using Play play = new Play();
        play.Login();
        play.Offline();
        play.Load(3);
        play.Until(() => SceneManager.GetActiveScene().name == "loginSlow");
        play.Offline(false);
    }

    [Fact]
    public void DiceRangeBetThroughSuperSeven()
    {
        using Play play = Open(3);
        mainLogicSuperseven seven = play.Script<mainLogicSuperseven>();
        // Each add stakes five on the chosen range, and sub takes five back. The result is a net
        // of two adds on range 2, ten points, so the balance shows 9990.
        play.Run("click sub\nclick ranges/2\nclick sub\nclick add\nclick add\nclick add\nclick sub");
        Assert.Equal(2, seven.betrange);
        Assert.Equal(new[] { "20", "30", "20" }, new[] { Text("twoT"), Text("sevT"), Text("eightT") });
        Assert.Equal("9990", Text("mainMoneyText"));
        play.Run("key F7\nwait 0.1");
        Assert.Equal(10000, buttonLogic.mainMoney);
        // After F7 clears the bet, add is left disabled.
        Assert.False(seven.add.interactable);

        play.Run("click ranges/1\nclick add\nclick add\nkey F6");
        play.Until(() => Text("lastTransaction") == "1000001");
        JsonElement t = Json(play, DI + "getticketdetials?id=1000001").GetProperty("getticketdetials_Result")[0];
        // Two adds on range 1 are saved as 10 in point1, with point0 and point2 at 0.
        Assert.Equal(new[] { "0", "10", "0" }, new[] { "point0", "point1", "point2" }.Select(p => t.GetProperty(p).GetString()));
        Assert.Equal(9990, Balance(play, DI));
        string text = PdfText(Assert.Single(Pdfs(play, "dice")));
        Assert.Contains("Ticket Number : 1000001", text);
        Assert.Contains("Points : 10", text);
    }

    [Fact]
    public void DiceDrawShowsTheDiceAndAWinIsScannedAndTaken()
    {
        using Play play = Open(3);
        mainLogicATwo5 game = play.Script<mainLogicATwo5>();
        mainLogicSuperseven seven = play.Script<mainLogicSuperseven>();
        foreach (int r in new[] { 0, 1, 2 })
        {
            // One add on each of ranges 0, 1 and 2 makes three five-point tickets, 1000001 to
            // 1000003.
            play.Run("click ranges/" + r + "\nclick add\nclick saveBet");
            play.Until(() => Text("lastTransaction") == "100000" + (r + 1));
        }
        Draw(play, game.timer, 3);
        // bwl stays visible while the dice are shown.
        play.Until(() => seven.bwl.activeSelf);
        int sum = int.Parse(LastResult(play, DI));
        // The two shown dice must add up to the server's result.
        Assert.Equal(sum, seven.diceOne + seven.diceTwo);
        Assert.Equal("sum" + sum, Image("lastResults/result0"));
        // By 7.5 seconds later, bwl has been hidden again.
        play.Wait(7.5f, 0.5f);
        Assert.False(seven.bwl.activeSelf);

        // Ticket 1 covers sums below 7, ticket 2 exactly 7 and ticket 3 sums above 7.
        string win = "100000" + (sum < 7 ? 1 : sum == 7 ? 2 : 3);
        Scan(play, win, "winImtext");
        Assert.Equal("sum" + sum, Image("winImage"));
        // A five-point stake pays 15 on exactly 7 and 10 otherwise.
        string won = sum == 7 ? "15" : "10";
        play.Run("click resultButton");
        Assert.Equal(won, Text("result"));
        play.Run("click takeButton");
        play.Until(() => Text("result") == "0");
        // Example: a sum of 9 gives 10000 - 15 + 10 = 9995.
        Assert.Equal(10000 - 15 + decimal.Parse(won), Balance(play, DI));
    }

    [Fact]
    public void DiceWinClaimedOfflineClearsTheScan()
    {
        using Play play = Open(3);
        mainLogicATwo5 game = play.Script<mainLogicATwo5>();
        foreach (int r in new[] { 0, 1, 2 })
        {
            play.Run("click ranges/" + r + "\nclick add\nclick saveBet");
            play.Until(() => Text("lastTransaction") == "100000" + (r + 1));
        }
        Draw(play, game.timer, 3);
        int sum = int.Parse(LastResult(play, DI));
        Scan(play, "100000" + (sum < 7 ? 1 : sum == 7 ? 2 : 3), "winImtext");
        play.Offline();
        play.Run("click claim\nwait 0.5");
        play.Offline(false);
        Assert.Equal("", Host.Find("scanNum").GetComponent<TMP_InputField>().text);
        // 10000 - 15: the offline claim paid nothing.
        Assert.Equal(9985, Balance(play, DI));
    }

    [Fact]
    public void DiceDeletesReprintsAndLeaves()
    {
        using Play play = Open(3);
        play.Run("click ranges/0\nclick add\nclick saveBet");
        play.Until(() => Text("lastTransaction") == "1000001");
        play.Run("click deleteButton");
        play.Until(() => Pdfs(play, "dice").Any(f => f.EndsWith("deleted.pdf")));
        // The delete refunds the single five-point stake in full.
        Assert.Equal(10000, Balance(play, DI));
        play.Run("click ranges/0\nclick add\nclick saveBet");
        play.Until(() => Text("lastTransaction") == "1000002");
        // slip0 is 1000002, the newest ticket.
        play.Run("click Reprint\nclick reprintPanel/slip0\nclick ReprintButton");
        play.Until(() => Pdfs(play, "dice").Any(f => f.Contains("1000002(") && f.EndsWith("reprinted.pdf")));
        // The games menu switches straight to the A2B2 scene.
        play.Run("click closePrint\nclick games/A2B2\nwait 0.1");
        Assert.Equal("A2B2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DiceReprintRenamesItsTicketThoughAnotherIsChosenOrThePanelClosedMeanwhile()
    {
        using Play play = Open(3);
        foreach (string t in new[] { "1000001", "1000002" })
        {
            play.Run("click ranges/0\nclick add\nclick saveBet");
            play.Until(() => Text("lastTransaction") == t);
        }
        // Both tickets are five-point bets on range 0; only their numbers matter to the reprint
        // helper.
        ReprintThenChooseAnotherAndClose(play, "dice", "1000002", "1000001");
    }
}
