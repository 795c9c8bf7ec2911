// Scene builder (the engine's part): the loginPanel login (loginPanel.cs), with the "allVal" object the lobby finds.
public static class LoginPanelScene
{
    public static void Build()
    {
        // This runs first so that "allVal" exists before the panel.
        LoginScene.AllVal();
        loginPanel panel = Kit.Add<loginPanel>("loginPanel");
        panel.logId = Kit.Input("logId", panel.transform);
        panel.passwordId = Kit.Input("passwordId", panel.transform);
        // Fill must set invalid before the next line reads its transform.
        Kit.Fill(panel, "invalid");
        Kit.Text("invalidText", panel.invalid.transform, "Invalid ID or password");
        Kit.On(panel, "Login", "nextScene");
        Kit.On(panel, "Exit", "quitFunc");
    }
}
