// The start: hosts the game's scripts on the stand-in engine (written out in its own issue).
public static class Program
{
    public static void Main(string[] args) { }
}
