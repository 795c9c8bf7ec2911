// Scene builder (the engine's part): not yet written.
public static class LoginPanelScene
{
    public static void Build()
    {
    }
}
