// Scene builder (the engine's part): not yet written.
public static class WheelScene
{
    public static void Build()
    {
    }
}
