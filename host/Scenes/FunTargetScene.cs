// Scene builder (the engine's part): Fun Target "funTarget" (build 11), a 0-9 wheel with ten hold-to-bet targets.
// funTargetmainLogic sits on the fixed pointer (a 2D trigger) above the turning wheel, whose ten segments (numPos) pass
// under it: segment i at angle 90 - 36 i, so the wheel's z rotation 36 i (sphereRotateperfect[i]) puts it there.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class FunTargetScene
{
    /// <summary>
    /// The pointer and the segments share this radius, so a z rotation of 36 i lands segment i
    /// exactly on the pointer at (0, 10).
    /// </summary>
    const float Radius = 10f;

    public static void Build()
    {
        Transform root = Kit.Obj("funTarget").transform;
        funTargetmainLogic ft = Kit.Add<funTargetmainLogic>("pointer", root);
        ft.transform.localPosition = new Vector3(0, Radius, 0);
        ft.gameObject.AddComponent<CircleCollider2D>().radius = 1;

        // the wheel and its segments
        ft.wheel = Kit.Obj("wheel", root);
        ft.numPos = Kit.Many(10, i =>
        {
            GameObject seg = Kit.Obj("seg" + i, ft.wheel.transform);
            double a = (90 - 36 * i) * Math.PI / 180;
            seg.transform.localPosition = new Vector3(Radius * (float)Math.Cos(a), Radius * (float)Math.Sin(a), 0);
            seg.AddComponent<CircleCollider2D>().radius = 1;
            return seg;
        });
        // Entry i turns segment i from 90 - 36 i up to 90. For example, segment 3 sits at -18 and
        // needs 108.
        ft.sphereRotateperfect = Kit.Many(10, i => 36f * i);
        ft.perfectRotate = new float[3];
        ft.sphere = Kit.Obj("sphere", root);

        // the targets "0".."9": red until bet on, green with a bet; each blinks through its spriteChange
        ft.redbuttons = Kit.Image("redbuttons", root);
        // The red sprite must be set before the targets are built, because each target copies it
        // as its starting image.
        ft.redbuttons.sprite = Kit.Sprite("red");
        ft.greenbuttons = Kit.Image("greenbuttons", root);
        ft.greenbuttons.sprite = Kit.Sprite("green");
        Transform targets = Kit.Obj("targets", root).transform;
        ft.allTarget = Kit.Many(10, i =>
        {
            buttonHold_target t = Kit.Add<buttonHold_target>(i.ToString(), targets);
            t.image = t.gameObject.AddComponent<Image>();
            t.image.sprite = ft.redbuttons.sprite;
            t.funtarget = ft;
            t.lastButtonPress = i;
            t.moneyText = Kit.Text("moneyText", t.transform, "0");
            return t;
        });
        ft.anims = Kit.Many(10, i =>
        {
            // anims[i] lives on allTarget[i], so the two arrays share their index.
            spriteChange s = ft.allTarget[i].gameObject.AddComponent<spriteChange>();
            s.funTar = ft;
            return s;
        });

        // chips (buttonHighlights: 0 one, 1 five, 2 ten, 3 fifty, 4 hundred, 5 five hundred, 6 thousand, 7 five thousand)
        Transform chips = Kit.Obj("chips", root).transform;
        // chip[i] must stay in buttonHighlights order, since index i marks chip i.
        string[] chip = { "oneCoins", "fiveCoins", "tenCoins", "fifityCoins", "hundredCoins", "fiveHundredCoins", "thousandCoins", "fiveThousandCoins" };
        ft.buttonHighlights = Kit.Many(8, i => Kit.Image("chosen", Kit.On(ft, chip[i], chip[i], chips).transform));

        Kit.On(ft, "endBetbutton", "mainBetsend", root);
        ft.previousBetObj = Kit.Obj("previousBetObj", root, false);
        Kit.On(ft, "previousbetButton", "previousBet", ft.previousBetObj.transform);
        Kit.On(ft, "cancelSpecificBet", "cancelSpecificBet", root);
        Kit.On(ft, "cancelBet", "cancelBet", root);
        Kit.On(ft, "takeButton", "takeMoney", root).interactable = false;
        Kit.On(ft, "exitButton", "exit", root);
        Kit.Fill(ft, "touchDisable", "disableAll", "glowdisable", "takeGlow", "takeMoneyAdjust");
    }
}
