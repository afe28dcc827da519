/// <summary>
/// Main entry point of the program
/// </summary>
public static class Program
{
    static void Main()
    {
        // GameManager owns the window and scene loop; Run returns when the game ends.
        GameManager gameManager = new GameManager();
        gameManager.Run();
    }
}
