// Scene builder (the engine's part): the login scene (build 0, also loaded as "loginSlow"), with the persistent
// "allVal" object that every game finds.
using UnityEngine;

public static class LoginScene
{
    public static void Build()
    {
        GameObject keep = Kit.Obj("allVal");
        keep.AddComponent<allval>();
        allValuesStored stored = keep.AddComponent<allValuesStored>();
        stored.allTargetStored = new float[10];

        loginID login = Kit.Add<loginID>("login");
        login.login = login.gameObject;
        login.logId = Kit.Input("logId", login.transform);
        login.passwordId = Kit.Input("passwordId", login.transform);
        Kit.Fill(login, "exclam", "UpdateGame", "versionObj");
        Kit.On(login, "Login", "EnterFunc");
        Kit.On(login, "Exit", "exitFunc");
    }
}
