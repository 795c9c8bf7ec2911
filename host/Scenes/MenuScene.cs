// Scene builder (the engine's part): not yet written.
public static class MenuScene
{
    public static void Build()
    {
    }
}
