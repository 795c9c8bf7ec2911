// Scene builder (the engine's part): not yet written.
public static class ATwoScene
{
    public static void Build()
    {
    }
}
