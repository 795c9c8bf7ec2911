// The build's scene list, as menuCombine loads it (0 login, 1 menu, 2 Sorat, 3 Dice, 4 A2B2, 5 Wheel, 6 Twelve,
// 7 Horse) and the scenes the scripts load by name.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene(0, "login", LoginScene.Build);
        Engine.RegisterScene(1, "menu", MenuScene.Build);
        Engine.RegisterScene(2, "Sorat", () => SoratScene.Build(false));
        Engine.RegisterScene(3, "Dice", DiceScene.Build);
        Engine.RegisterScene(4, "A2B2", ATwoScene.Build);
        Engine.RegisterScene(5, "Wheel", WheelScene.Build);
        Engine.RegisterScene(6, "Twelve", TwelveScene.Build);
        Engine.RegisterScene(7, "Horse", HorseScene.Build);
        Engine.RegisterScene(8, "reportAtwoBtwo", ReportScene.Build);
        Engine.RegisterScene(9, "loginSlow", LoginScene.Build);
        Engine.RegisterScene(10, "newWheel", () => SoratScene.Build(true));
        Engine.RegisterScene(11, "funTarget", FunTargetScene.Build);
        Engine.RegisterScene(12, "doubleWheel", DoubleWheelScene.Build);
        Engine.RegisterScene(13, "loginPanel", LoginPanelScene.Build);
    }
}
