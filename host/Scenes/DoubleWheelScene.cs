// Scene builder (the engine's part): the WebGL double wheel "doubleWheel" (build 12), 00-99 on two rings of ten digits.
// Each ring's pointer (hitboxEbgl, a 2D trigger) is a child of its turning pivot (marble / marbleTwo) and meets the ten
// segments of its ring (numPos / numPosTwo): segment i at angle 90 - 36 i, so the pivot's z rotation 90 - 36 i
// (rotateHelp[i]) puts the pointer on it.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class DoubleWheelScene
{
    /// <summary>
    /// Ring radii in scene units: the outer ring's pointer and segments sit 10 from the centre, the
    /// inner ring's 5.
    /// </summary>
    const float Outer = 10f, Inner = 5f;

    public static void Build()
    {
        Transform root = Kit.Obj("doubleWheel").transform;
        Transform prefabs = Kit.Obj("prefabs", root, false).transform;
        webglDoubleWheel w = Kit.Add<webglDoubleWheel>("webglDoubleWheel", root);

        // the two rings
        w.marble = Pointer("pointer", root, Outer, 1f, false, w);
        // The inner ring's pointer gets the smaller 0.5 trigger and is flagged as the second ring.
        // Each call returns the pivot, and that pivot is what the script turns.
        w.marbleTwo = Pointer("pointerTwo", root, Inner, 0.5f, true, w);
        // The segments use the same radius and collider size as their pointer, so a pointer
        // rotated onto a segment's angle overlaps it.
        w.numPos = Segments("ring", root, Outer, 1f);
        w.numPosTwo = Segments("ringTwo", root, Inner, 0.5f);
        // Segment 3 worked through: 90 - 108 = -18, so a pivot z of -18 degrees brings the pointer
        // from (10, 0) to about (9.51, -3.09), where segment 3 sits.
        w.rotateHelp = Kit.Many(10, i => 90f - 36f * i);
        // Both rings share one table, since their segments are laid out at the same angles.
        w.rotateHelpTwo = Kit.Many(10, i => 90f - 36f * i);

        // the board: cells 00..99 named by their numbers
        Transform board = Kit.Obj("board", root).transform;
        w.moneyclass = Kit.Many(100, i =>
        {
            // ToString("00") names the cells "00" to "99", and nameBet copies that name. A click
            // on any cell calls assignMoney.
            moneyClass cell = Kit.Button(i.ToString("00"), board, w.assignMoney).gameObject.AddComponent<moneyClass>();
            cell.buttonImage = cell.GetComponent<Image>();
            cell.nameBet = cell.name;
            cell.moneyText = Kit.Text("moneyText", cell.transform, "0");
            cell.coinIm = Kit.Obj("coin", cell.transform, false);
            return cell;
        });
        // These glows hang straight under root as "glow0" to "glow9", not under any cell.
        w.glowImage = Kit.Many(10, i =>
        {
            blinkAtwo glow = Kit.Add<blinkAtwo>("glow" + i, root);
            glow.image = glow.gameObject.AddComponent<Image>();
            return glow;
        });
        // Inactive highlight objects go only under the first twelve cells, "00" to "11".
        w.highlights = Kit.Many(12, i => Kit.Obj("highlight", w.moneyclass[i].transform, false));

        // chips (coinmHighlights: 0 ten, 1 fifty, 2 hundred, 3 five hundred, 4 thousand, 5 five, 6 two thousand)
        Transform chips = Kit.Obj("chips", root).transform;
        string[] lit = { "tenCoins", "fifityCoins", "hundredCoins", "fiveHundredCoins", "thousandCoins", "fiveCoins", "twoThousandCoins" };
        // Index k of coinmHighlights is the "chosen" child of the button for lit[k]. On throws if
        // w has no parameterless method named lit[k].
        w.coinmHighlights = Kit.Many(7, i => Kit.Obj("chosen", Kit.On(w, lit[i], lit[i], chips).transform, false));
        // "oneCoins" gets a button but no highlight entry.
        Kit.On(w, "oneCoins", "oneCoins", chips);
        Transform random = Kit.Obj("random", root).transform;
        // Five buttons named "1" to "5" all call randomSelect.
        for (int n = 1; n <= 5; n++) Kit.Button(n.ToString(), random, w.randomSelect);

        Kit.On(w, "saveButton", "showList", root);
        // Repeat and delete start non-interactable.
        Kit.On(w, "repeat", "prevMoney", root).interactable = false;
        Kit.On(w, "clear", "clearMoney", root);
        Kit.On(w, "twoTimes", "twoTimes", root);
        Kit.On(w, "doubleMoney", "doubleMoney", root);
        Kit.On(w, "deleteButton", "cancelBetfromServer", root).interactable = false;
        Kit.On(w, "claimPointFunc", "claimPointFunc", root);
        Kit.On(w, "soundChange", "soundChange", root);
        Kit.On(w, "reportTab", "reportTab", root);
        Transform games = Kit.Obj("games", root).transform;
        foreach (string scene in new[] { "menu", "Sorat", "newWheel", "funTarget" }) Kit.Button(scene, games, w.loadOtherGame);
        w.resultSound = Kit.Add<AudioSource>("resultSound", root);
        w.wheelRotateSound = Kit.Add<AudioSource>("wheelRotateSound", root);
        // The order is resultSound first, then wheelRotateSound.
        w.audioSources = new[] { w.resultSound, w.wheelRotateSound };

        // the ticket scanner
        info inf = Kit.Add<info>("info", root);
        w.Info = inf;
        inf.webWheel = w;
        inf.imageRef = Kit.Sprites("number", 100);
        // Scanner sets the info script's scanNum, anim, winImage, textIm, ticketInfoText and
        // scanText fields by name. The input it returns is not stored on w.
        Kit.Scanner(inf, root, s => w.scanAuto());
        // Fill runs after Scanner, so the fields Scanner set are already non-null and are skipped.
        Kit.Fill(inf);

        // the ticket printer (printSorat through its webWheel field) and its reprint panel (8 rows)
        printSorat print = Kit.Add<printSorat>("print", root);
        print.webWheel = w;
        w.Print = print;
        // ReprintPanel also wires w's "Reprint" button, so w needs a parameterless Reprint method.
        w.reprintObj = Kit.ReprintPanel(w, print, root);

        // dates (month "01".."12", year "22".. as Start picks value = yy - 22; Start fills the days) and results by date
        w.dayContain = new List<int> { 0, 2, 4, 6, 7, 9, 11 };
        w.day = Kit.Dropdown("day", root);
        w.month = Kit.Dropdown("month", root);
        // Month option index is m - 1, so "01" is option 0.
        for (int m = 1; m <= 12; m++) w.month.options.Add(new TMP_Dropdown.OptionData(m.ToString("00")));
        w.year = Kit.Dropdown("year", root);
        // "24", for example, is option 2.
        for (int y = 22; y <= 35; y++) w.year.options.Add(new TMP_Dropdown.OptionData(y.ToString()));
        // The label is the caption text that Kit.Dropdown created for the day dropdown.
        w.label = w.day.captionText;
        w.resultObj = Kit.Obj("resultObj", root, false);
        w.indiParent = Kit.Obj("resultList", w.resultObj.transform).transform;
        // The row template lives under the inactive prefabs object, so it never shows itself.
        indiResultsSepOne row0 = Kit.Add<indiResultsSepOne>("indiResult", prefabs);
        row0.nums = Kit.Text("nums", row0.transform);
        w.indiObj = row0.gameObject;
        Kit.On(w, "result", "result", root);

        // panels
        w.settingPanel = Kit.Obj("settingPanel", root, false);
        Kit.On(w, "settingPanelOpen", "settingPanelOpen", root);
        Kit.On(w, "settingPanelclose", "settingPanelclose", w.settingPanel.transform);
        w.exitPrompt = Kit.Obj("exitPrompt", root, false);
        // The button gets two listeners, exitfunc first and then the prompt, and they run in the
        // order they were added.
        Kit.On(w, "exitButton", "exitfunc", root).onClick.AddListener(() => w.exitPrompt.SetActive(true));
        Kit.On(w, "no", "no", w.exitPrompt.transform);
        Kit.On(w, "LogOut", "LogOut", w.exitPrompt.transform);
        w.gifScreen = Kit.Obj("gifScreen", root, false);
        Kit.On(w, "okButton", "okButton", w.gifScreen.transform);
        // disableGlow is built with no click listener and starts hidden.
        w.disableGlow = Kit.Button("disableGlow", root);
        w.disableGlow.gameObject.SetActive(false);
        // Fill runs last, so it only creates objects for fields still null. The names listed here
        // start switched off.
        Kit.Fill(w, "touchDisable", "maintouchDis", "disableAll", "multObj", "slowCoonection", "resultScreen", "glowWheel");
    }

    // a turning pivot with its pointer at (radius, 0)
    static Transform Pointer(string name, Transform root, float radius, float r, bool second, webglDoubleWheel w)
    {
        // The pivot is named "marble" for the outer pointer and "marbleTwo" otherwise. These are
        // the fields the script turns.
        Transform pivot = Kit.Obj(name == "pointer" ? "marble" : "marbleTwo", root).transform;
        hitboxEbgl hit = Kit.Add<hitboxEbgl>(name, pivot);
        // At pivot z 0 the pointer sits at angle 0, on the +x axis.
        hit.transform.localPosition = new Vector3(radius, 0, 0);
        hit.gameObject.AddComponent<CircleCollider2D>().radius = r;
        hit.secondObj = second;
        hit.mainLog = w;
        return pivot;
    }

    static GameObject[] Segments(string name, Transform root, float radius, float r)
    {
        Transform ring = Kit.Obj(name, root).transform;
        return Kit.Many(10, i =>
        {
            GameObject seg = Kit.Obj("seg" + i, ring);
            // The angle is converted to radians. Segment 0 is at 90 degrees, so it sits at (0,
            // radius), the top of the ring.
            double a = (90 - 36 * i) * Math.PI / 180;
            seg.transform.localPosition = new Vector3(radius * (float)Math.Cos(a), radius * (float)Math.Sin(a), 0);
            seg.AddComponent<CircleCollider2D>().radius = r;
            return seg;
        });
    }
}
