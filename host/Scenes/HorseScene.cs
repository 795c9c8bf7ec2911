// Scene builder (the engine's part): the Horse race (build 7, mainLogicATwo2). The board's numbers are named "0".."9"
// (the bets go out under these names; horse i is number i). The race (raceMain) starts switched off: the new result
// switches it on. Its ten horses (horseSpeed, 3D triggers) run along x from 0 in lanes 0.01 apart past "midRace" marks
// every 8 units, a "MainCamera" mark (the drone view) and the "Finish" mark; cameraHelp carries the camera rig along.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class HorseScene
{
    const int Marks = 25;
    /// <summary>
    /// Finish = 25 * 8 + 6 = 206, which is six units past the last midRace mark at 200.
    /// </summary>
    const float Gap = 8f, Finish = Marks * Gap + 6f;

    public static void Build()
    {
        Transform root = Kit.Obj("horseGame").transform;
        Transform prefabs = Kit.Obj("prefabs", root, false).transform;
        mainLogicATwo2 h = Kit.Add<mainLogicATwo2>("mainLogic", root);
        h.timer = 300; // the round's length until the first results answer sets it
        root.gameObject.AddComponent<frameRateOptiScript>();
        root.gameObject.AddComponent<audio>();

        // the board: numbers with their money text, glow and highlight; a coin prefab flies from the chip row
        Transform board = Kit.Obj("board", root).transform;
        board.gameObject.AddComponent<assignMoney>();
        GameObject coin = Kit.Obj("coin", prefabs);
        coin.AddComponent<destroyCoins>();
        coin.AddComponent<coinInstance>();
        Transform chipRow = Kit.Obj("chips", root).transform;
        chipRow.gameObject.AddComponent<chips>();
        h.all = Kit.Many(10, i =>
        {
            buttonHoldATwo2 n = Kit.Image(i.ToString(), board).gameObject.AddComponent<buttonHoldATwo2>();
            n.image = n.GetComponent<Image>();
            n.Atwo = h;
            // Labels count from 1 while lastButtonPress stays 0-based, so number 0 shows as "Horse
            // 1".
            n.names = "Horse " + (i + 1);
            n.lastButtonPress = i;
            n.moneyText = Kit.Text("money" + i, n.transform);
            n.coinAnim = coin;
            n.passer = chipRow.gameObject;
            return n;
        });
        h.glowImage = Kit.Many(10, i =>
        {
            blinkAtwo2 g = Kit.Add<blinkAtwo2>("glow", h.all[i].transform, false);
            g.image = g.gameObject.AddComponent<Image>();
            return g;
        });
        h.buttonHighlights = Kit.Many(10, i => Kit.Add<Image>("highlight", h.all[i].transform, false));

        // chips (chipHighlights: 0 one and five, 1 ten, 2 fifty, 3 hundred, 4 five hundred, 5 thousand, 6 five thousand)
        h.chipHighlights = Kit.Many(7, i => Kit.Obj("chosen" + i, chipRow, false));
        foreach (string c in new[] { "oneCoins", "fiveCoins", "tenCoins", "fifityCoins", "hundredCoins", "fiveHundredCoins", "thousandCoins", "fiveThousandCoins" })
            Kit.On(h, c, c, chipRow);

        // bet, change, take, delete, leave
        Button save = Kit.On(h, "saveBet", "showList", root);
        save.gameObject.AddComponent<buttonSprite>().glow = Kit.Obj("glow", save.transform, false);
        Kit.On(h, "previousbetButton", "previousBet", root);
        Kit.On(h, "undo", "cancelSpecificBet", root);
        Kit.On(h, "clear", "cancelBetOpti", root);
        Kit.On(h, "deleteButton", "deleteticket", root).interactable = false;
        Kit.On(h, "resultButton", "winCheck", root);
        Kit.On(h, "takeButton", "takeMoney", root).interactable = false;
        h.takeGlow = Kit.Image("takeGlow", root).gameObject;
        h.takeGlow.AddComponent<blinkButton>().startBlink = true;
        h.takeGlow.SetActive(false);
        h.disableGlowObj = Kit.On(h, "disableGlowObj", "disableGlow", root).gameObject;
        h.disableGlowObj.SetActive(false);
        Kit.On(h, "exitButton", "exit", root);
        Kit.On(h, "report", "reportScene", root);
        Transform games = Kit.Obj("games", root).transform;
        foreach (string scene in new[] { "Sorat", "Dice", "A2B2", "Wheel", "Twelve", "Horse" }) Kit.Button(scene, games, h.loadOtherGame);

        // last results and the ticket scanner (its field is both ticketNumfield and scanNum)
        infoAB2 inf = Kit.Add<infoAB2>("info", root);
        h.abinfo = inf;
        inf.wheelRot = h;
        inf.imageRef = Kit.Sprites("horse", 10);
        Transform strip = Kit.Obj("lastResults", inf.transform).transform;
        inf.image = Kit.Many(9, i => Kit.Image("result" + i, strip));
        inf.texts = Kit.Many(9, i => Kit.Text("time", inf.image[i].transform));
        h.ticketNumfield = Kit.Scanner(inf, root, s => h.scanAuto());
        Kit.On(h, "claim", "claimPointsFunc", root);
        Kit.Fill(inf);
        // Each array has nine entries, one per slot of the nine-image result strip.
        h.splitArray = new string[9];
        h.timetexts = new string[9];
        h.resultIm = Kit.Sprites("result", 10);

        // the ticket printer and its reprint panel (8 rows)
        print2 print = Kit.Add<print2>("print", root);
        print.wheelrotation = h;
        h.Print = print;
        h.reprintObj = Kit.ReprintPanel(h, print, root);

        h.racemain = Race(root, h);
        Kit.Fill(h, "touchDisable");
    }

    static raceMain Race(Transform root, mainLogicATwo2 h)
    {
        raceMain race = Kit.Add<raceMain>("race", root, false);
        Transform t = race.transform;
        race.mainlogic = h;
        race.ims = Kit.Sprites("winner", 10);
        race.finalObj = Kit.Obj("finalObj", t, false);
        race.finalImage = Kit.Image("finalImage", race.finalObj.transform);
        race.closedDoors = Kit.Obj("closedDoors", t);
        race.closedDoors.AddComponent<animDisable>().anim = race.closedDoors.AddComponent<Animator>();
        race.OpenDoors = Kit.Obj("OpenDoors", t, false);
        race.cineCamera = Kit.Obj("cineCamera", t, false);
        race.camShake = race.cineCamera.AddComponent<Animator>();
        Kit.Text("view", race.cineCamera.transform, "drone camera");

        // the camera rig: cameraHelp moves it, the camera script eases the camera to the chosen view
        race.one = Kit.Add<cameraHelp>("cameraRig", t);
        race.one.racemain = race;
        race.one.speedboost = 0.5f;
        camera view = Kit.Add<camera>("Main Camera", race.one.transform);
        // The camera starts at the side view's offset, (0, 3, -10) from the rig.
        view.transform.localPosition = new Vector3(0, 3, -10);
        race.cam = view.gameObject.AddComponent<Camera>();
        view.cam = race.cam;
        view.racemain = race;
        view.speed = 2;
        view.sidePos = Kit.Obj("sidePos", race.one.transform).transform;
        view.sidePos.localPosition = new Vector3(0, 3, -10);
        view.otherSidePos = Kit.Obj("otherSidePos", race.one.transform).transform;
        view.otherSidePos.localPosition = new Vector3(0, 3, 10);
        view.topPos = Kit.Obj("topPos", race.one.transform).transform;
        view.topPos.localPosition = new Vector3(0, 20, 0);
        view.centreLookat = Kit.Obj("centreLookat", race.one.transform).transform;

        // the track: marks (trigger spheres) across the lanes, the finish line
        Transform track = Kit.Obj("track", t).transform;
        // midRace marks are placed at x = 8, 16, ... 200.
        for (int m = 1; m <= Marks; m++) Mark("midRace", track, m * Gap);
        // 15 * 8 + 4 = 124, which falls between the 15th and 16th midRace marks.
        Mark("MainCamera", track, 15 * Gap + 4);
        Transform finish = Mark("Finish", track, Finish).transform;

        // the horses, numbers 0..9, each with its rank label moved to the rank slot of its place
        Transform ranks = Kit.Obj("ranks", t).transform;
        race.textNums = Kit.Many(10, i => Kit.Obj("rank" + (i + 1), ranks).transform);
        race.horsespeed = Kit.Many(10, i =>
        {
            horseSpeed horse = Kit.Add<horseSpeed>("horse" + i, track);
            // Lanes run from z = 0 to 0.09. A mark at z 0.045 with radius 0.5 spans -0.455 to
            // 0.545, so every horse crosses every mark.
            horse.transform.localPosition = new Vector3(0, 0, 0.01f * i);
            horse.gameObject.AddComponent<SphereCollider>().radius = 0.5f;
            horse.anim = horse.gameObject.AddComponent<Animator>();
            horse.Name = i;
            horse.racemain = race;
            horse.one = race.one;
            horse.cam = view;
            horse.finishLine = finish;
            // Labels hang under the race rather than the horse, and they read 1..10 for horses
            // 0..9.
            horse.textNums = Kit.Text("label" + i, t, (i + 1).ToString()).transform;
            return horse;
        });
        // This is a separate array holding the same horses in number order, so reordering
        // horsespeed later leaves horsespeedRef indexed by number.
        race.horsespeedRef = (horseSpeed[])race.horsespeed.Clone();
        // anims[i] is horse i's own Animator, so this line must come after the horses are created.
        race.anims = Kit.Many(10, i => race.horsespeed[i].anim);
        Kit.Fill(race);
        return race;
    }

    static GameObject Mark(string tag, Transform track, float x)
    {
        GameObject mark = Kit.Obj(tag, track);
        // Assigning a tag that is missing from the project's tag list throws, so "midRace" and
        // "Finish" must be defined there.
        mark.tag = tag;
        mark.transform.localPosition = new Vector3(x, 0, 0.045f);
        mark.AddComponent<SphereCollider>().radius = 0.5f;
        return mark;
    }
}
