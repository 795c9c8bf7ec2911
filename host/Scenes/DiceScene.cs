// Scene builder (the engine's part): not yet written.
public static class DiceScene
{
    public static void Build()
    {
    }
}
