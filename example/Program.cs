// Stands in for the Unity player's start: loads the "Menu" scene and reads commands, one a line,
// from standard input: click NAME, touch X Y, release, wait SECONDS, show.
using System;
using System.Globalization;

var game = new Game(Environment.TickCount);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    string[] numbers = words.Length > 1 ? words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
    float Number(int i) => float.Parse(numbers[i], CultureInfo.InvariantCulture);
    try
    {
        switch (words[0])
        {
            case "click" when words.Length > 1: game.Click(words[1]); break;
            case "touch" when numbers.Length == 2: game.Touch(Number(0), Number(1)); break;
            case "release": game.Release(); break;
            case "wait" when numbers.Length == 1: game.Wait(Number(0)); break;
            case "show": Console.Write(game.Show()); break;
            default: Console.WriteLine("Commands: click NAME, touch X Y, release, wait SECONDS, show"); break;
        }
    }
    catch (FormatException)
    {
        Console.WriteLine("Not a number: " + words[1]);
    }
}
