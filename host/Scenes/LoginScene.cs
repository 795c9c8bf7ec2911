// Scene builder (the engine's part): the login scene (build 0, also loaded as "loginSlow", where networkErrortext
// shows loginID.networkError), with the persistent "allVal" object that every game finds.
using UnityEngine;

public static class LoginScene
{
    public static void Build()
    {
        AllVal();
        loginID login = Kit.Add<loginID>("login");
        login.login = login.gameObject;
        login.logId = Kit.Input("logId", login.transform);
        login.passwordId = Kit.Input("passwordId", login.transform);
        Kit.Fill(login, "exclam", "UpdateGame", "versionObj");
        Kit.Text("exclamText", login.exclam.transform, "Invalid ID or password");
        Kit.Text("versionText", login.versionObj.transform, "A new version is available: please update the game");
        Kit.On(login, "Login", "EnterFunc");
        Kit.On(login, "Exit", "exitFunc");
    }

    // allval and allValuesStored, kept by DontDestroyOnLoad (a second one, on a later load, removes itself)
    public static void AllVal()
    {
        GameObject keep = Kit.Obj("allVal");
        allval all = keep.AddComponent<allval>();
        all.lasta2b2 = all.lastsorat = all.lastwheel = all.laastHorse = all.lastdice = all.lasttwelveNums = all.lastCard = ""; // as the inspector holds them
        allValuesStored stored = keep.AddComponent<allValuesStored>();
        stored.allTargetStored = new float[10];
    }
}
