// The start: dotnet run --project example -- [LEVEL [SETTINGS_URL SETTINGS_ID]], then typed lines:
// run N, tap X Y, key NAME.
using System;
using UnityEngine;

Levels.Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 2 ? args[1] : null, args.Length > 2 ? args[2] : null);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 2 && words[0] == "run")
    {
        for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
        foreach (string item in Engine.screen) Console.WriteLine("  " + item);
    }
    else if (words.Length == 3 && words[0] == "tap") Input.Tap(float.Parse(words[1]), float.Parse(words[2]));
    else if (words.Length == 2 && words[0] == "key") Input.Hold(words[1]);
    else if (words.Length > 0) Console.Error.WriteLine("expected: run N, tap X Y or key NAME");
}
