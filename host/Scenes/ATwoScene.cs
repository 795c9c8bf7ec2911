// Scene builder (the engine's part): A2B2 (build 4). Ten number cells "0".."9" (buttonHoldATwo: the chip goes on at
// release; while a cell is held a destroyCoins coin flies from the chosen chip to it), each cell with its highlight
// image that also blinks (blinkAtwo); last results and the ticket scanner (infoAB); the printer with 8 reprint rows.
using UnityEngine;
using UnityEngine.UI;

public static class ATwoScene
{
    public static void Build()
    {
        Transform root = Kit.Obj("a2b2").transform;
        Transform prefabs = Kit.Obj("prefabs", root, false).transform;
        root.gameObject.AddComponent<frameRateOptiScript>();
        mainLogicATwo game = Kit.Add<mainLogicATwo>("game", root);
        game.timer = 300; // the inspector's round length: the first frames are no draw

        destroyCoins coin = Kit.Add<destroyCoins>("coin", prefabs);
        coin.gameObject.AddComponent<Image>();
        coin.gameObject.AddComponent<coinInstance>();

        // chips (chipHighlights: 0 five and one, 1 ten, 2 fifty, 3 hundred, 4 five hundred, 5 thousand, 6 five thousand)
        Transform chipRow = Kit.Obj("chips", root).transform;
        chipRow.localPosition = new Vector3(0, -300, 0);
        GameObject passer = Kit.Obj("passer", chipRow);
        game.chipHighlights = Chips(game, chipRow);

        // the board: cells named by their numbers, each with its money text and highlight (which blinks on the result)
        Transform board = Kit.Obj("board", root).transform;
        game.all = Kit.Many(10, i =>
        {
            buttonHoldATwo cell = Kit.Button(i.ToString(), board).gameObject.AddComponent<buttonHoldATwo>();
            cell.transform.localPosition = new Vector3(100 * i, 0, 0);
            cell.Atwo = game;
            cell.names = i.ToString();
            cell.lastButtonPress = i;
            cell.image = cell.GetComponent<Image>();
            cell.moneyText = Kit.Text("moneyText", cell.transform);
            cell.coinAnim = coin.gameObject;
            cell.passer = passer;
            return cell;
        });
        game.buttonHighlights = Kit.Many(10, i => Kit.Image("highlight", game.all[i].transform));
        game.glowImage = Kit.Many(10, i =>
        {
            blinkAtwo glow = game.buttonHighlights[i].gameObject.AddComponent<blinkAtwo>();
            glow.image = game.buttonHighlights[i];
            glow.gameObject.SetActive(false);
            return glow;
        });
        game.resultIm = Kit.Sprites("result", 10);
        game.splitArray = new string[9];
        game.timetexts = new string[9];

        // bet, change, take, delete, result, leave
        Controls(game, root, "Sorat", "Dice", "Wheel", "Twelve", "Horse");
        game.takeButton.interactable = false;

        // last results and the ticket scanner (its input is also the field the claim reads)
        infoAB info = Kit.Add<infoAB>("info", root);
        game.abinfo = info;
        info.wheelRot = game;
        info.imageRef = Kit.Sprites("symbol", 10);
        Transform strip = Kit.Obj("lastResults", info.transform).transform;
        info.image = Kit.Many(9, i => Kit.Image("result" + i, strip));
        info.texts = Kit.Many(9, i => Kit.Text("time", info.image[i].transform));
        game.ticketNumfield = Kit.Scanner(info, root, s => game.scanAuto());
        Kit.Fill(info);

        // the ticket printer and its reprint panel (8 rows)
        print printer = Kit.Add<print>("print", root);
        printer.wheelrotation = game;
        game.Print = printer;
        game.reprintObj = Kit.ReprintPanel(game, printer, root);

        game.tickSound = Kit.Add<AudioSource>("tickSound", root);
        game.tickSound.gameObject.AddComponent<audio>();
        Kit.Fill(game, "touchDisable");
    }

    // The A-Two shell's controls: bet, change, take, delete, result, claim and leave, and a button for each other game
    // (loadOtherGame loads the clicked button's name).
    public static void Controls(MonoBehaviour game, Transform root, params string[] otherGames)
    {
        Button save = Kit.On(game, "saveBet", "showList", root);
        save.gameObject.AddComponent<buttonSprite>().glow = Kit.Obj("glow", save.transform, false);
        Kit.On(game, "clearBet", "cancelBetOpti", root);
        Kit.On(game, "undoBet", "cancelSpecificBet", root);
        Kit.On(game, "previousbetButton", "previousBet", root);
        Kit.On(game, "takeButton", "takeMoney", root);
        GameObject takeGlow = Kit.Obj("takeGlow", root, false);
        takeGlow.AddComponent<Image>();
        takeGlow.AddComponent<blinkButton>().startBlink = true;
        game.GetType().GetField("takeGlow").SetValue(game, takeGlow);
        Kit.On(game, "deleteButton", "deleteticket", root);
        Kit.On(game, "resultButton", "winCheck", root);
        GameObject glowOff = Kit.On(game, "disableGlowObj", "disableGlow", root).gameObject;
        glowOff.SetActive(false);
        game.GetType().GetField("disableGlowObj").SetValue(game, glowOff);
        Kit.On(game, "claim", "claimPointsFunc", root);
        Kit.On(game, "report", "reportScene", root);
        Kit.On(game, "exitButton", "exit", root);
        Transform games = Kit.Obj("games", root).transform;
        foreach (string scene in otherGames) Kit.On(game, scene, "loadOtherGame", games);
    }

    // The chip buttons, each with its highlight (the script's chipHighlights: 0 five and one, 1 ten, 2 fifty, 3 hundred,
    // 4 five hundred, 5 thousand, 6 five thousand).
    public static GameObject[] Chips(MonoBehaviour game, Transform chipRow)
    {
        string[] lit = { "fiveCoins", "tenCoins", "fifityCoins", "hundredCoins", "fiveHundredCoins", "thousandCoins", "fiveThousandCoins" };
        Kit.On(game, "oneCoins", "oneCoins", chipRow).gameObject.AddComponent<chips>();
        return Kit.Many(7, i =>
        {
            Button chip = Kit.On(game, lit[i], lit[i], chipRow);
            chip.gameObject.AddComponent<chips>();
            chip.transform.localPosition = new Vector3(100 * i, 0, 0);
            return Kit.Obj("chosen", chip.transform, false);
        });
    }
}
