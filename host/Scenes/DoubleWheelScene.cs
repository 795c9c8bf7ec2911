// Scene builder (the engine's part): not yet written.
public static class DoubleWheelScene
{
    public static void Build()
    {
    }
}
