// The example host: starts the game at the Logo scene and reads the phone's taps and presses as
// typed commands (see README). The log goes to stderr; the save to the file named below.
using System;
using System.IO;
using UnityEngine;

var save = args.Length > 1 && args[0] == "--save"
    ? args[1]
    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ropeball", "PlayerPrefs.txt");
Console.WriteLine("save: " + save + "  (commands: tap X Y, click NAME, key Escape, frames N, show, prefs KEY..., quit)");
var host = new Host(Console.Out, Console.Error, save);
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
    host.Execute(line);
