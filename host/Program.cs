// The start: plays the engine's part for the game (see README).
public static class Program
{
    public static int Main(string[] args)
    {
        GameHost.Build();
        GameHost.Boot();
        GameHost.RunAll(System.Console.In, System.Console.Out);
        UnityEngine.EngineLoop.Quit();
        return 0;
    }
}
