// Scene builder (the engine's part): the Sorat wheel (build 2) and the lucky double-ring wheel "newWheel" (build 10).
// wheelRotation sits on the marble's ball (a child of the turning "marble" pivot), so its 2D trigger meets the twelve
// segments of the outer ring (numPos); in newWheel secondWheel does the same on the inner ring (numPosTwo).
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class SoratScene
{
    /// <summary>
    /// These are the radii of the two rings. Each ball sits this far from its pivot, and Segments
    /// places the matching ring's colliders on a circle of the same radius.
    /// </summary>
    const float Outer = 100f, Inner = 40f;

    /// <summary>
    /// true builds the lucky double-ring layout: root "luckyWheel", a second ball and ring, glows,
    /// hidden cell money texts and an empty glowImage. false builds the single-ring Sorat.
    /// </summary>
    public static void Build(bool newWheel)
    {
        Transform root = Kit.Obj(newWheel ? "luckyWheel" : "sorat").transform;
        // The holder is created inactive, so the sprite images and the result-row prefab kept
        // under it stay hidden.
        Transform prefabs = Kit.Obj("prefabs", root, false).transform;

        // the wheel: segment i at angle 90 - 30 i; the marble's z rotation rotateHelp[i] puts the ball on it
        Transform marble = Kit.Obj("marble", root).transform;
        wheelRotation wheel = Kit.Add<wheelRotation>("ball", marble);
        wheel.transform.localPosition = new Vector3(Outer, 0, 0);
        wheel.gameObject.AddComponent<CircleCollider2D>().radius = 4;
        wheel.marble = marble;
        // For example, i=0 gives 90, i=3 gives 0 and i=11 gives -240. Turning the pivot by these z
        // angles carries the ball from local (Outer, 0) onto segment i, which Segments places at
        // the same angle.
        wheel.rotateHelp = Kit.Many(12, i => 90f - 30f * i);
        // The segment collider radius is 12 and the ball's is 4, so they touch within 16 units.
        // Neighbouring centres at radius 100 lie about 51.8 apart, so the ball can meet at most
        // one segment at a time.
        wheel.numPos = Segments("ring", root, Outer, 12);
        if (newWheel)
        {
            wheel.marbleTwo = Kit.Obj("marbleTwo", root).transform;
            secondWheel second = Kit.Add<secondWheel>("ballTwo", wheel.marbleTwo);
            second.transform.localPosition = new Vector3(Inner, 0, 0);
            second.gameObject.AddComponent<CircleCollider2D>().radius = 2;
            second.wheel = wheel;
            wheel.rotateHelpTwo = Kit.Many(12, i => 90f - 30f * i);
            // Inner contacts need centres within 7 units (5 + 2). The rings are 60 apart, which is
            // well beyond 14 (12 + 2) or 9 (4 + 5), so neither ball reaches the other ring.
            wheel.numPosTwo = Segments("ringTwo", root, Inner, 5);
            // The twelve glows and the glow wheel are created inactive and exist only in the
            // double-ring layout.
            wheel.glows = Kit.Many(12, i => Kit.Obj("glow" + i, root, false));
            wheel.glowWheel = Kit.Obj("glowWheel", root, false);
        }

        // the board: cells named by their numbers, each with its money text, coin, glow and highlight
        Transform board = Kit.Obj("board", root).transform;
        // Both sprite sets hang under the inactive prefabs holder. Cells start on the English
        // sprites, which matches dropLang's initial value 1.
        wheel.English = Kit.Many(12, i => Sprited("english" + i, prefabs));
        wheel.hindi = Kit.Many(12, i => Sprited("hindi" + i, prefabs));
        wheel.moneyclass = Kit.Many(12, i =>
        {
            // The button's name "0".."11" is also its bet name (nameBet), and clicking it calls
            // wheel.assignMoney.
            moneyClass cell = Kit.Button(i.ToString(), board, wheel.assignMoney).gameObject.AddComponent<moneyClass>();
            cell.buttonImage = cell.GetComponent<Image>();
            cell.buttonImage.sprite = wheel.English[i].sprite;
            cell.nameBet = i.ToString();
            cell.moneyText = Kit.Text("moneyText", cell.transform, "0");
            // The money text is always created but is shown only in the single-ring Sorat.
            cell.moneyText.gameObject.SetActive(!newWheel);
            cell.coinIm = Kit.Obj("coin", cell.transform, false);
            return cell;
        });
        // newWheel gets a zero-length array rather than null, and no blink glows are added under
        // its cells.
        wheel.glowImage = newWheel ? new blinkAtwo[0] : Kit.Many(12, i =>
        {
            blinkAtwo glow = Kit.Add<blinkAtwo>("glow", wheel.moneyclass[i].transform);
            glow.image = glow.gameObject.AddComponent<Image>();
            return glow;
        });
        wheel.highlights = Kit.Many(12, i => Kit.Obj("highlight", wheel.moneyclass[i].transform, false));
        holdButton[] holds = Kit.Many(12, i =>
        {
            holdButton h = wheel.moneyclass[i].gameObject.AddComponent<holdButton>();
            h.wheel = wheel;
            h.money = wheel.moneyclass[i];
            return h;
        });
        // Row r groups cells 3r, 3r+1 and 3r+2; row 2, for example, holds cells 6, 7 and 8. The
        // four rows cover the twelve cells without overlap.
        wheel.mult = Kit.Many(4, r =>
        {
            multipleBets row = Kit.Add<multipleBets>("rowBet" + r, board);
            row.index = r;
            row.hol = new[] { holds[3 * r], holds[3 * r + 1], holds[3 * r + 2] };
            row.buttonlog = wheel;
            return row;
        });

        // chips (coinmHighlights: 0 ten, 1 fifty, 2 hundred, 3 five hundred, 4 thousand, 5 five, 6 two thousand)
        Transform chips = Kit.Obj("chips", root).transform;
        // Each entry names both the chip button and the wheel method it calls, and its index gives
        // its coinmHighlights slot.
        string[] lit = { "tenCoins", "fifityCoins", "hundredCoins", "fiveHundredCoins", "thousandCoins", "fiveCoins", "twoThousandCoins" };
        // Each chip's inactive "chosen" marker is a child of the chip's own button. The one-coin
        // chip below has no marker.
        wheel.coinmHighlights = Kit.Many(7, i => Kit.Obj("chosen", Kit.On(wheel, lit[i], lit[i], chips).transform, false));
        Kit.On(wheel, "oneCoins", "oneCoins", chips);
        Transform random = Kit.Obj("random", root).transform;
        // Five buttons named "1".."5" all call randomSelect.
        for (int n = 1; n <= 5; n++) Kit.Button(n.ToString(), random, wheel.randomSelect);

        Kit.On(wheel, "saveButton", "showList", root);
        Kit.On(wheel, "repeat", "prevMoney", root);
        Kit.On(wheel, "clear", "clearMoney", root);
        Kit.On(wheel, "twoTimes", "twoTimes", root);
        Kit.On(wheel, "deleteButton", "cancelBetfromServer", root);
        Kit.On(wheel, "disableGlow", "disableGlowFunc", root).gameObject.SetActive(false);
        Kit.On(wheel, "claimPointFunc", "claimPointFunc", root);
        Kit.On(wheel, "reportTab", "reportTab", root);
        Kit.On(wheel, "receiveFunc", "receiveFunc", root);
        Transform games = Kit.Obj("games", root).transform;
        // The buttons are named by the scenes they pass to loadOtherGame.
        foreach (string scene in new[] { "menu", "Sorat", "newWheel" }) Kit.Button(scene, games, wheel.loadOtherGame);

        // last results and the ticket scanner
        info inf = Kit.Add<info>("info", root);
        wheel.Info = inf;
        inf.wheelRot = wheel;
        inf.imageRef = Kit.Sprites("symbol", 12);
        Transform strip = Kit.Obj("lastResults", inf.transform).transform;
        inf.image = Kit.Many(9, i => Kit.Image("result" + i, strip));
        inf.texts = Kit.Many(9, i => Kit.Text("time", inf.image[i].transform));
        // The scanner's callback ignores the scanned string and calls scanAuto.
        Kit.Scanner(inf, root, s => wheel.scanAuto());
        Kit.Fill(inf);
        // Both arrays hold nine entries, one per last-result slot.
        wheel.splitArray = new string[9];
        wheel.lastNineTimes = new string[9];

        // the ticket printer and its reprint panel (8 rows)
        printSorat print = Kit.Add<printSorat>("print", root);
        print.wheelrotation = wheel;
        wheel.Print = print;
        wheel.reprintObj = Kit.ReprintPanel(wheel, print, root);

        // results by date (row prefab under the inactive holder)
        Transform results = Kit.Obj("results", root).transform;
        // As zero-based indices into the month dropdown, where 0 is January, these are the months
        // of 31 days.
        wheel.dayContain = new List<int> { 0, 2, 4, 6, 7, 9, 11 };
        wheel.year = Kit.Dropdown("year", results);
        // The loop adds twelve options, "24" to "35".
        for (int y = 2024; y <= 2035; y++) wheel.year.options.Add(new TMP_Dropdown.OptionData((y % 100).ToString("00")));
        // The index counts years since 2024, so in 2026 the value is 2, the option "26".
        wheel.year.value = DateTime.Now.Year - 2024;
        wheel.month = Kit.Dropdown("month", results);
        for (int m = 1; m <= 12; m++) wheel.month.options.Add(new TMP_Dropdown.OptionData(m.ToString("00")));
        // Changing the month calls dayAdjust, which works with dayContain.
        wheel.month.onValueChanged.AddListener(v => wheel.dayAdjust());
        wheel.day = Kit.Dropdown("day", results);
        wheel.label = wheel.day.captionText;
        wheel.dateClear = Kit.Text("dateClear", results);
        wheel.indiParent = Kit.Obj("resultList", results).transform;
        // The result-row prefab lives under the inactive prefabs holder, and the list rows are
        // made from indiObj.
        indiResultAtwo row0 = Kit.Add<indiResultAtwo>("indiResult", prefabs);
        row0.nums = Kit.Text("nums", row0.transform);
        row0.image = row0.gameObject.AddComponent<Image>();
        wheel.indiObj = row0.gameObject;
        Kit.On(wheel, "openResults", "openResults", root);
        Kit.On(wheel, "dateChange", "dateChange", results);
        Kit.On(wheel, "clearResult", "clearResult", results);

        // language, settings, exit prompt
        wheel.dropLang = Kit.Dropdown("dropLang", root);
        wheel.dropLang.options.Add(new TMP_Dropdown.OptionData("Hindi"));
        wheel.dropLang.options.Add(new TMP_Dropdown.OptionData("English"));
        // Index 1 is English, matching the cells' starting sprites.
        wheel.dropLang.value = 1;
        wheel.dropLang.onValueChanged.AddListener(v => wheel.langChangeFunc());
        wheel.settingPanel = Kit.Obj("settingPanel", root, false);
        Kit.On(wheel, "settingPanelOpen", "settingPanelOpen", root);
        Kit.On(wheel, "settingPanelclose", "settingPanelclose", wheel.settingPanel.transform);
        wheel.exitPrompt = Kit.Obj("exitPrompt", root, false);
        // Exit both calls exitfunc and opens the prompt, whose no and LogOut buttons are wired
        // next.
        Kit.On(wheel, "exitButton", "exitfunc", root).onClick.AddListener(() => wheel.exitPrompt.SetActive(true));
        Kit.On(wheel, "no", "no", wheel.exitPrompt.transform);
        Kit.On(wheel, "LogOut", "LogOut", wheel.exitPrompt.transform);
        wheel.gifScreen = Kit.Obj("gifScreen", root, false);
        Kit.On(wheel, "okButton", "okButton", wheel.gifScreen.transform);

        recieveHelpSorat receive = Kit.Add<recieveHelpSorat>("recieveHelp", root);
        receive.receiveclass = Kit.Add<recieveClass>("recieveClass", receive.transform);

        wheel.multObj = Kit.Obj("multObj", root, false);
        wheel.multText = Kit.Text("multText", wheel.multObj.transform);
        wheel.imResult = Kit.Image("imResult", root);
        Kit.Fill(wheel, "touchDisable", "BetTimeOver");
    }

    // twelve trigger segments on a circle; the radii keep each ring's colliders out of reach of the other ring's ball
    static GameObject[] Segments(string name, Transform root, float radius, float r)
    {
        Transform ring = Kit.Obj(name, root).transform;
        return Kit.Many(12, i =>
        {
            GameObject seg = Kit.Obj("seg" + i, ring);
            double a = (90 - 30 * i) * Math.PI / 180;
            seg.transform.localPosition = new Vector3(radius * (float)Math.Cos(a), radius * (float)Math.Sin(a), 0);
            seg.AddComponent<CircleCollider2D>().radius = r;
            return seg;
        });
    }

    /// <summary>
    /// The image takes the sprite loaded under its own name.
    /// </summary>
    static Image Sprited(string name, Transform parent)
    {
        Image im = Kit.Image(name, parent);
        im.sprite = Kit.Sprite(name);
        return im;
    }
}
