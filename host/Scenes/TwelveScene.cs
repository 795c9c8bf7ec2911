// Scene builder (the engine's part): Twelve Numbers (build 6). Twelve number cells "0".."11" (buttonHoldATwo3), each
// with its highlight image that also blinks (blinkAtwo); four colour-group buttons "color0".."color3", group g holding
// the numbers g, g+4 and g+8 (colorButtonsTwelveNums3); the sphere (sphereAnim with sphereAnimScript3); last results and
// the ticket scanner (infoAB3); the two-column printer print3 with 8 reprint rows.
using UnityEngine;
using UnityEngine.UI;

public static class TwelveScene
{
    public static void Build()
    {
        Transform root = Kit.Obj("twelve").transform;
        Transform prefabs = Kit.Obj("prefabs", root, false).transform;
        root.gameObject.AddComponent<frameRateOptiScript>();
        mainLogicATwo3 game = Kit.Add<mainLogicATwo3>("game", root);
        game.timer = 300; // the inspector's round length: the first frames are no draw

        destroyCoins coin = Kit.Add<destroyCoins>("coin", prefabs);
        coin.gameObject.AddComponent<Image>();
        coin.gameObject.AddComponent<coinInstance>();

        // chips (chipHighlights: 0 five and one, 1 ten, 2 fifty, 3 hundred, 4 five hundred, 5 thousand, 6 five thousand);
        // a chip moves the passer, where the coins start from
        Transform chipRow = Kit.Obj("chips", root).transform;
        chipRow.localPosition = new Vector3(0, -300, 0);
        game.passer = Kit.Obj("passer", chipRow).transform;
        game.chipHighlights = ATwoScene.Chips(game, chipRow);

        // the board: cells named by their numbers, each with its money text and highlight (which blinks on the result)
        Transform board = Kit.Obj("board", root).transform;
        game.all = Kit.Many(12, i =>
        {
            buttonHoldATwo3 cell = Kit.Button(i.ToString(), board).gameObject.AddComponent<buttonHoldATwo3>();
            cell.transform.localPosition = new Vector3(100 * (i % 4), 100 * (i / 4), 0);
            cell.Atwo = game;
            cell.names = i.ToString();
            cell.lastButtonPress = i;
            cell.image = cell.GetComponent<Image>();
            cell.moneyText = Kit.Text("moneyText", cell.transform);
            cell.coinAnim = coin.gameObject;
            cell.passer = game.passer.gameObject;
            return cell;
        });
        game.buttonHighlights = Kit.Many(12, i => Kit.Image("highlight", game.all[i].transform));
        game.glowImage = Kit.Many(12, i =>
        {
            blinkAtwo glow = game.buttonHighlights[i].gameObject.AddComponent<blinkAtwo>();
            glow.image = game.buttonHighlights[i];
            glow.gameObject.SetActive(false);
            return glow;
        });
        Transform colours = Kit.Obj("colours", root).transform;
        game.colorButtonsone = Kit.Many(4, g =>
        {
            colorButtonsTwelveNums3 group = Kit.Button("color" + g, colours).gameObject.AddComponent<colorButtonsTwelveNums3>();
            group.Atwo = game;
            group.nums = new[] { game.all[g], game.all[g + 4], game.all[g + 8] };
            group.GetComponent<Button>().onClick.AddListener(group.colorButtonsFunc);
            return group;
        });
        game.resultIm = Kit.Sprites("result", 12);
        game.splitArray = new string[9];
        game.timetexts = new string[9];

        // the sphere turned at the draw
        game.sphereAnim = Kit.Add<Animator>("sphere", root);
        sphereAnimScript3 sphere = game.sphereAnim.gameObject.AddComponent<sphereAnimScript3>();
        sphere.sphere = game.sphereAnim.transform;
        sphere.rotPos = Kit.Many(12, i => 30f * i);

        // bet, change, take, delete, result, leave
        ATwoScene.Controls(game, root, "Sorat", "Dice", "A2B2", "Wheel", "Horse");

        // last results and the ticket scanner (its input is also the field the claim reads)
        infoAB3 info = Kit.Add<infoAB3>("info", root);
        game.abinfo = info;
        info.wheelRot = game;
        info.imageRef = Kit.Sprites("symbol", 12);
        Transform strip = Kit.Obj("lastResults", info.transform).transform;
        info.image = Kit.Many(9, i => Kit.Image("result" + i, strip));
        info.texts = Kit.Many(9, i => Kit.Text("time", info.image[i].transform));
        game.ticketNumfield = Kit.Scanner(info, root, s => game.scanAuto());
        Kit.Fill(info);

        // the ticket printer and its reprint panel (8 rows)
        print3 printer = Kit.Add<print3>("print", root);
        printer.wheelrotation = game;
        game.Print = printer;
        game.reprintObj = Kit.ReprintPanel(game, printer, root);

        game.tickSound = Kit.Add<AudioSource>("tickSound", root);
        game.tickSound.gameObject.AddComponent<audio>();
        Kit.Fill(game, "touchDisable");
    }
}
