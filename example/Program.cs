// Starts the game as the Unity player would and reads the commands, one a line, until quit or the end of input.
using System;

public static class Program
{
    public static void Main()
    {
        Game.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Game.Run(line))
            {
                return;
            }
        }
        Game.Run("quit");
    }
}
