// Scene builder (the engine's part): not yet written.
public static class HorseScene
{
    public static void Build()
    {
    }
}
