// Scene builder (the engine's part): not yet written.
public static class TwelveScene
{
    public static void Build()
    {
    }
}
