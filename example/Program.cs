// The start: dotnet run --project example -- [LEVEL] [android]
// Builds LEVEL (0 when not given) and plays it by the commands read from standard input, one a line:
// wait S, tap X Y, press X Y, release, back, quit. After each command it prints the screen.
using System;
using System.Linq;
using UnityEngine;

int level = args.Select(a => int.TryParse(a, out var n) ? n : -1).FirstOrDefault(n => n >= 0, 0);
Driver.Start(level, args.Contains("android"));
Console.Write(Driver.Screen());
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line == "quit") break;
    if (line.Length == 0 || !Driver.Run(line)) continue;
    Console.Write(Driver.Screen());
}
