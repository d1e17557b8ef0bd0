using System;

/// <summary>
/// The start: plays the game's scenes from typed commands.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Console.WriteLine("The ant game: no scenes yet.");
    }
}
