// The start: dotnet run --project example -- [LEVEL [SETTINGS_URL SETTINGS_ID]], then typed lines:
// run N, tap X Y, key NAME, and for the scripts outside this project, destroy NAME (a weapon's kill) and
// send NAME MESSAGE [NUMBER] (an enemy's Damage, say).
using System;
using System.Linq;
using UnityEngine;

Levels.Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 2 ? args[1] : null, args.Length > 2 ? args[2] : null);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = words.Length > 0 ? words[0] + words.Length : "";
    if (command == "run2")
    {
        for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
        foreach (string item in Engine.screen) Console.WriteLine("  " + item);
        Console.WriteLine("  scene: " + string.Join(", ", Engine.scene.Where(go => go.activeSelf).GroupBy(go => go.name)
            .Select(same => same.Count() > 1 ? same.Key + " x" + same.Count() : same.Key)));
    }
    else if (command == "tap3") Input.Tap(float.Parse(words[1]), float.Parse(words[2]));
    else if (command == "key2") Input.Hold(words[1]);
    else if (command == "destroy2" || command == "send3" || command == "send4")
    {
        GameObject target = GameObject.Find(words[1]);
        if (target == null) Console.Error.WriteLine("no active object " + words[1]);
        else if (command == "destroy2") UnityEngine.Object.Destroy(target);
        else target.SendMessage(words[2], words.Length > 3 ? float.Parse(words[3]) : null);
    }
    else if (command != "") Console.Error.WriteLine("expected: run N, tap X Y, key NAME, destroy NAME or send NAME MESSAGE [NUMBER]");
}
