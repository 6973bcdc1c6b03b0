/*
 * The start: does the engine player's part on the engine stand-in. It loads scene 0, or the scene
 * given, and reads typed commands, one a line, until quit, the game's Quit or the end of input.
 * Points count in pixels from the top left, as `screen` and `objects` show them.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Engine.prefsFile = "PlayerPrefs.txt";
Engine.Begin(Scenes.Count, Scenes.Build);
Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
var scene = -1;
Run(1);
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) {
    var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) continue;
    if (w[0] == "quit") break;
    if (w[0] == "tap" && w.Length == 3) Touch(Point(w[1], w[2]), Point(w[1], w[2]));
    else if (w[0] == "swipe" && w.Length == 5) Touch(Point(w[1], w[2]), Point(w[3], w[4]));
    else if (w[0] == "press" && w.Length > 1) Press(line.Trim().Substring(6));
    else if (w[0] == "wait" && w.Length == 2) Run((int)(float.Parse(w[1], CultureInfo.InvariantCulture) * 30));
    else if (w[0] == "screen") ShowScreen();
    else if (w[0] == "objects") ShowObjects();
    else Console.WriteLine("commands: tap X Y, swipe X1 Y1 X2 Y2, press TEXT, wait S, screen, objects, quit");
}

void Run(int frames) {
    for (var i = 0; i < frames && !Engine.quit; i++) {
        Engine.Step();
        if (scene != Application.loadedLevel) Console.WriteLine("scene " + (scene = Application.loadedLevel));
    }
}

Vector2 Point(string x, string y) {
    return new Vector2(float.Parse(x, CultureInfo.InvariantCulture), Screen.height - float.Parse(y, CultureInfo.InvariantCulture));
}

// A touch takes two frames; a few more let what it started show.
void Touch(Vector2 from, Vector2 to) {
    Engine.Touch(from, to);
    Run(5);
}

void Press(string text) {
    var button = Engine.drawn.LastOrDefault(d => d.kind == "Button" && d.text == text);
    if (button == null) {
        Console.WriteLine("no button \"" + text + "\"");
        return;
    }
    var centre = new Vector2(button.rect.x + button.rect.width / 2, Screen.height - button.rect.y - button.rect.height / 2);
    Touch(centre, centre);
}

void ShowScreen() {
    Console.WriteLine("scene " + Application.loadedLevel);
    foreach (var d in Engine.drawn) Console.WriteLine(d);
}

void ShowObjects() {
    foreach (var go in Engine.Objects()) {
        var p = go.transform.position;
        var s = Camera.main ? Camera.main.WorldToScreenPoint(p) : Vector3.zero;
        var inView = s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
        Console.WriteLine(go.name + " [" + go.tag + "] " + p + (inView ? string.Format(" screen {0:0} {1:0}", s.x, Screen.height - s.y) : ""));
    }
}
