// Scene builder (the engine's part): the lobby (menuCombine, build 1): id and balance, each game's last result
// (sor..die) and the countdown, the game buttons and Play, Report, Exit; the lucky pick (LP toggle, qty, Buy) and
// the local ticket scan (scanNum, Scan, the anim panel with each game's status, total win and Claim).
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    public static void Build()
    {
        menuCombine m = Kit.Add<menuCombine>("menu");
        Transform t = m.transform;
        // touchDisable, anim and ticketInfoText start inactive, so Find reaches the scan panel's
        // objects only after anim is shown.
        m.touchDisable = Kit.Obj("touchDisable", t, false);
        m.anim = Kit.Obj("anim", t, false);
        m.ticketInfoText = Kit.Obj("ticketInfoText", m.anim.transform, false);
        Kit.Text("ticketInfo", m.ticketInfoText.transform, "Winning ticket: claim it");
        m.scanEmote = Kit.Many(6, i => Kit.Image("scanEmote" + i, m.anim.transform));
        m.scanTextIm = Kit.Many(6, i => Kit.Image("scanTextIm" + i, m.anim.transform));
        m.scanTextAc = Kit.Many(6, i => Kit.Text("scanTextAc" + i, m.anim.transform));
        m.totalWIntxt = Kit.Text("totalWIntxt", m.anim.transform);
        m.okButton = Kit.Button("Claim", m.anim.transform);

        // The six-element arrays match the six game buttons below; the sprite counts follow each
        // game's results, as with the 13 dice sprites for sums 0..12 that DiceScene uses.
        m.winScans = Kit.Many(6, i => "");
        m.ticketNumbers = Kit.Many(6, i => "");
        m.points = new int[10];
        m.horseNames = Kit.Many(10, i => "Horse " + (i + 1));
        m.aTwoNames = Kit.Many(10, i => i.ToString());
        m.previews = Kit.Sprites("preview", 6);
        m.imageRef = Kit.Many(6, i => Kit.Image("lpGame" + i, t));
        m.highlightIm = Kit.Sprites("highlight", 6);
        m.normalIm = Kit.Sprites("normal", 6);
        m.soratRef = Kit.Sprites("sorat", 12);
        m.horseRef = Kit.Sprites("horse", 10);
        m.ATwoRef = Kit.Sprites("atwo", 10);
        m.WheelRef = Kit.Sprites("wheel", 10);
        m.TwelveRef = Kit.Sprites("twelve", 12);
        m.diceRef = Kit.Sprites("dice", 13);
        m.texts = new TextMeshProUGUI[0];

        // These objects are named Play, Buy and Scan while the fields are playBut, lpPlaybutton
        // and scanButton; Kit.On finds them through the fields, so "click Play" runs playButton.
        m.playBut = Kit.Button("Play", t);
        m.lpPlaybutton = Kit.Button("Buy", t);
        m.scanButton = Kit.Button("Scan", t);
        m.lptog = Kit.Add<Toggle>("LP", t);
        // The toggle's new value is ignored; lpToggle reads the state itself.
        m.lptog.onValueChanged.AddListener(on => m.lpToggle());
        // Every change to qty, such as "type qty 3", calls textValChange.
        m.qty = Kit.Input("qty", t, s => m.textValChange());
        m.scanNum = Kit.Input("scanNum", t);
        // Runs after the fields set above, so it creates only the remaining ones; apiTouchDisable
        // starts inactive.
        Kit.Fill(m, "apiTouchDisable");

        Kit.On(m, "playBut", "playButton");
        Kit.On(m, "okButton", "clam");
        Kit.On(m, "lpPlaybutton", "ticketLocalButton");
        Kit.On(m, "scanButton", "localScanButton");
        // Where menuCombine has no Button field with the name, Kit.On makes a new button under the
        // menu named after the game, which is the name Find uses.
        Kit.On(m, "Sorat", "soratScene");
        Kit.On(m, "Dice", "diceScene");
        Kit.On(m, "A2B2", "abScene");
        Kit.On(m, "Wheel", "wheelScene");
        Kit.On(m, "Twelve", "tweleveScene");
        Kit.On(m, "Horse", "HorseScene");
        Kit.On(m, "Report", "reportButton");
        Kit.On(m, "Exit", "exitFunc");
    }
}
