// Scene builder (the engine's part): not yet written.
public static class SoratScene
{
    public static void Build(bool newWheel)
    {
    }
}
