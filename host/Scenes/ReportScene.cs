// Scene builder (the engine's part): not yet written.
public static class ReportScene
{
    public static void Build()
    {
    }
}
