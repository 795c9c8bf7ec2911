// Scene builder (the engine's part): the Wheel game (build 5, mainLogicATwoWheel1). The marble's pointer (wheelHitbox1,
// a 2D trigger) is a child of the turning "marble" pivot and meets the ten number segments of the wheel (numPos):
// segment i at angle 90 - 36 i, so the pivot's z rotation 90 - 36 i (rotateHelp[i]) puts the pointer on it.
// The board's numbers are named "0".."9" (the bets go out under these names).
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class WheelScene
{
    const float Radius = 100f;

    public static void Build()
    {
        Transform root = Kit.Obj("wheelGame").transform;
        Transform prefabs = Kit.Obj("prefabs", root, false).transform;
        mainLogicATwoWheel1 w = Kit.Add<mainLogicATwoWheel1>("mainLogic", root);
        root.gameObject.AddComponent<frameRateOptiScript>();
        root.gameObject.AddComponent<audio>();

        // the wheel
        w.marble = Kit.Obj("marble", root);
        wheelHitbox1 pointer = Kit.Add<wheelHitbox1>("pointer", w.marble.transform);
        pointer.transform.localPosition = new Vector3(Radius, 0, 0);
        // The pointer, with radius 4, sits Radius units out along the pivot's x axis, so only the
        // pivot's rotation moves it.
        pointer.gameObject.AddComponent<CircleCollider2D>().radius = 4;
        pointer.mainLog = w;
        w.speed = 3;
        w.timer = 120; // the round's length until the first results answer sets it
        // Entry i lands the pointer on segment i: 0 gives 90, 5 gives -90, 9 gives -234.
        w.rotateHelp = Kit.Many(10, i => 90f - 36f * i);
        Transform ring = Kit.Obj("wheel", root).transform;
        w.numPos = Kit.Many(10, i =>
        {
            GameObject seg = Kit.Obj("seg" + i, ring);
            double a = (90 - 36 * i) * Math.PI / 180;
            seg.transform.localPosition = new Vector3(Radius * (float)Math.Cos(a), Radius * (float)Math.Sin(a), 0);
            // Neighbouring centres lie 2 * 100 * sin 18° ≈ 61.8 apart. The arc point midway
            // between them is 31.3 from both, more than 25 + 4, so a pointer there touches no
            // segment.
            seg.AddComponent<CircleCollider2D>().radius = 25;
            return seg;
        });

        // the board: numbers with their money text, glow and highlight; a coin prefab flies from the chosen chip
        Transform board = Kit.Obj("board", root).transform;
        board.gameObject.AddComponent<assignMoney>();
        GameObject coin = Kit.Obj("coin", prefabs);
        coin.AddComponent<destroyCoins>();
        coin.AddComponent<coinInstance>();
        // This is built before the cells, since every cell takes it as its passer.
        w.coinParent = Kit.Obj("coinParent", root).transform;
        w.all = Kit.Many(10, i =>
        {
            buttonHoldATwoWheel1 n = Kit.Image(i.ToString(), board).gameObject.AddComponent<buttonHoldATwoWheel1>();
            n.image = n.GetComponent<Image>();
            n.Atwo = w;
            n.names = i.ToString();
            n.lastButtonPress = i;
            n.moneyText = Kit.Text("money" + i, n.transform);
            n.coinAnim = coin;
            n.passer = w.coinParent.gameObject;
            return n;
        });
        // odd and even are picked by index, so all must stay in number order.
        w.odd = new[] { w.all[1], w.all[3], w.all[5], w.all[7], w.all[9] };
        w.even = new[] { w.all[0], w.all[2], w.all[4], w.all[6], w.all[8] };
        w.glowImage = Kit.Many(10, i =>
        {
            blinkAtwoWheel1 g = Kit.Add<blinkAtwoWheel1>("glow", w.all[i].transform, false);
            g.image = g.gameObject.AddComponent<Image>();
            return g;
        });
        // glowImage[i] and buttonHighlights[i] both hang on cell i.
        w.buttonHighlights = Kit.Many(10, i => Kit.Add<Image>("highlight", w.all[i].transform, false));
        Kit.On(w, "odd", "oddButtons", board);
        Kit.On(w, "even", "evenButtons", board);
        Kit.On(w, "double", "doubleAmount", board);

        // chips (chipHighlights: 0 one and five, 1 ten, 2 fifty, 3 hundred, 4 five hundred, 6 five thousand; 5 unused)
        Transform chipRow = Kit.Obj("chips", root).transform;
        chipRow.gameObject.AddComponent<chips>();
        w.chipHighlights = Kit.Many(7, i => Kit.Obj("chosen" + i, chipRow, false));
        foreach (string c in new[] { "oneCoins", "fiveCoins", "tenCoins", "fifityCoins", "hundredCoins", "fiveHundredCoins", "thousandCoins", "fiveThousandCoins" })
            Kit.On(w, c, c, chipRow);

        // bet, change, take, delete, leave
        Button save = Kit.On(w, "saveBet", "showList", root);
        save.gameObject.AddComponent<buttonSprite>().glow = Kit.Obj("glow", save.transform, false);
        Kit.On(w, "previousbetButton", "previousBet", root);
        Kit.On(w, "undo", "cancelSpecificBet", root);
        Kit.On(w, "clear", "cancelBetOpti", root);
        Kit.On(w, "deleteButton", "deleteticket", root).interactable = false;
        Kit.On(w, "resultButton", "winCheck", root);
        Kit.On(w, "take", "takeMoney", root);
        w.takeGlow = Kit.Image("takeGlow", root).gameObject;
        w.takeGlow.AddComponent<blinkButton>().startBlink = true;
        w.takeGlow.SetActive(false);
        w.disableGlowObj = Kit.On(w, "disableGlowObj", "disableGlow", root).gameObject;
        w.disableGlowObj.SetActive(false);
        Kit.On(w, "exitButton", "exit", root);
        Kit.On(w, "report", "reportScene", root);
        Transform games = Kit.Obj("games", root).transform;
        foreach (string scene in new[] { "Sorat", "Dice", "A2B2", "Wheel", "Twelve", "Horse" }) Kit.Button(scene, games, w.loadOtherGame);
        w.multObj = Kit.Obj("multObj", root, false);
        w.multText = Kit.Text("multText", w.multObj.transform);

        // last results and the ticket scanner (its field is both ticketNumfield and scanNum)
        infoABWheel1 inf = Kit.Add<infoABWheel1>("info", root);
        w.abinfo = inf;
        inf.wheelRot = w;
        inf.imageRef = Kit.Sprites("number", 10);
        Transform strip = Kit.Obj("lastResults", inf.transform).transform;
        inf.image = Kit.Many(9, i => Kit.Image("result" + i, strip));
        w.ticketNumfield = Kit.Scanner(inf, root, s => w.scanAuto());
        Kit.On(w, "claim", "claimPointsFunc", root);
        Kit.Fill(inf);
        // Each array has nine entries, one per slot of the nine-image strip.
        w.splitArray = new string[9];
        w.timetexts = new string[9];
        w.resultIm = Kit.Sprites("result", 10);

        // the ticket printer and its reprint panel (8 rows)
        printWheel1 print = Kit.Add<printWheel1>("print", root);
        print.wheelrotation = w;
        w.Print = print;
        w.reprintObj = Kit.ReprintPanel(w, print, root);

        // results by date (row prefab under the inactive holder)
        Transform results = Kit.Obj("results", root).transform;
        // These are the month-dropdown indices (0 = "01") of the 31-day months: January, March,
        // May, July, August, October and December.
        w.dayContain = new List<int> { 0, 2, 4, 6, 7, 9, 11 };
        w.year = Kit.Dropdown("year", results);
        // Labels run "24".."35", and the index is year - 2024, so 2026 selects 2.
        for (int y = 2024; y <= 2035; y++) w.year.options.Add(new TMP_Dropdown.OptionData((y % 100).ToString("00")));
        // The options must exist before the value is set. The index covers only 2024 through 2035.
        w.year.value = DateTime.Now.Year - 2024;
        w.month = Kit.Dropdown("month", results);
        for (int m = 1; m <= 12; m++) w.month.options.Add(new TMP_Dropdown.OptionData(m.ToString("00")));
        w.month.onValueChanged.AddListener(v => w.dayAdjust());
        w.day = Kit.Dropdown("day", results);
        w.label = w.day.captionText;
        w.dateClear = Kit.Text("dateClear", results);
        w.indiParent = Kit.Obj("resultList", results).transform;
        indiResultAtwo row0 = Kit.Add<indiResultAtwo>("indiResult", prefabs);
        row0.nums = Kit.Text("nums", row0.transform);
        row0.image = row0.gameObject.AddComponent<Image>();
        w.indiObj = row0.gameObject;
        Kit.On(w, "openResults", "openResults", root);
        Kit.On(w, "dateChange", "dateChange", results);
        Kit.On(w, "clearResult", "clearResult", results);

        Kit.Fill(w, "touchDisable", "BettimeOver");
    }
}
