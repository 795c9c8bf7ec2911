// Scene builder (the engine's part): not yet written.
public static class FunTargetScene
{
    public static void Build()
    {
    }
}
