// Scene builder (the engine's part): Dice (build 3). The bet goes through mainLogicSuperseven: a range button "0" (under
// 7), "1" (7) or "2" (over 7) picks the range, add/sub change the stake by 5; at the draw the two dice (diceOne, diceTwo)
// are turned to the result and shown in "bwl". The sphere's Animator holds animHelp. Last results and the ticket scanner
// (infoAB5, sprites by dice sum 0..12); the printer print5 with 8 reprint rows.
using UnityEngine;
using UnityEngine.UI;

public static class DiceScene
{
    public static void Build()
    {
        Transform root = Kit.Obj("dice").transform;
        root.gameObject.AddComponent<frameRateOptiScript>();
        mainLogicATwo5 game = Kit.Add<mainLogicATwo5>("game", root);
        game.timer = 300; // the inspector's round length: the first frames are no draw
        mainLogicSuperseven seven = Kit.Add<mainLogicSuperseven>("superSeven", root);
        game.superSeven = seven;
        seven.mgat = game;
        game.mainMoneyText = seven.mainMoneytext = Kit.Text("mainMoneyText", root);

        // the three ranges, each with its highlight and the glow the result check lights
        Transform ranges = Kit.Obj("ranges", root).transform;
        Button[] range = Kit.Many(3, i => Kit.Button(i.ToString(), ranges, seven.selectBet));
        seven.buttonHighlights = game.buttonHighlights = Kit.Many(3, i =>
        {
            Image lit = Kit.Image("highlight", range[i].transform);
            lit.gameObject.SetActive(false);
            return lit;
        });
        game.glowImage = Kit.Many(3, i =>
        {
            blinkAtwo glow = Kit.Add<blinkAtwo>("glow", range[i].transform, false);
            glow.image = glow.gameObject.AddComponent<Image>();
            return glow;
        });
        Kit.On(seven, "add", "addMoney", root).interactable = false;
        Kit.On(seven, "sub", "removeMoney", root).interactable = false;
        game.chipHighlights = new[] { Kit.Obj("chosen", seven.add.transform, false) }; // the one stake step, 5

        // the dice and the panel that shows them
        seven.bwl = Kit.Obj("bwl", root, false);
        seven.diceOneObj = Kit.Obj("diceOne", seven.bwl.transform).transform;
        seven.diceTwoObj = Kit.Obj("diceTwo", seven.bwl.transform).transform;
        seven.xRot = new float[] { 0, 0, 90, 90, 270, 270, 180 };
        seven.zPos = new float[] { 0, 0, 0, 0, 0, 0, 0 };
        seven.returnButton = Kit.On(seven, "returnButton", "backtoGame", seven.bwl.transform).gameObject;
        seven.disableTouch = Kit.Obj("disableTouch", root, false);
        game.sphereAnim = Kit.Add<Animator>("sphere", root);
        game.sphereAnim.gameObject.AddComponent<animHelp>().ml = seven;
        game.resultIm = Kit.Sprites("result", 13);
        game.all = new buttonHoldATwo[0];
        game.splitArray = new string[9];
        game.timetexts = new string[9];

        // bet, change, take, delete, result, leave
        ATwoScene.Controls(game, root, "Sorat", "A2B2", "Wheel", "Twelve", "Horse");

        // last results and the ticket scanner (its input is also the field the claim reads)
        infoAB5 info = Kit.Add<infoAB5>("info", root);
        game.abinfo = info;
        info.wheelRot = game;
        info.imageRef = Kit.Sprites("sum", 13);
        Transform strip = Kit.Obj("lastResults", info.transform).transform;
        info.image = Kit.Many(9, i => Kit.Image("result" + i, strip));
        info.texts = Kit.Many(9, i => Kit.Text("time", info.image[i].transform));
        game.ticketNumfield = Kit.Scanner(info, root, s => game.scanAuto());
        Kit.Fill(info);

        // the ticket printer and its reprint panel (8 rows)
        print5 printer = Kit.Add<print5>("print", root);
        printer.wheelrotation = game;
        game.Print = printer;
        game.reprintObj = Kit.ReprintPanel(game, printer, root);

        game.tickSound = Kit.Add<AudioSource>("tickSound", root);
        game.tickSound.gameObject.AddComponent<audio>();
        Kit.Fill(seven);
        Kit.Fill(game, "touchDisable");
    }
}
