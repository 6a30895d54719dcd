using System;

// Plays the level from standard input, one line at a time (see README), with a status line after each.
var level = Level.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length > 0)
    {
        level.Play(line);
        Console.WriteLine(level.Status());
    }
}
