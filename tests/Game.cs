/*
 * Test helpers: start a scene from example/'s builder with a fresh LevelManager and a PlayerPrefs
 * file of the tests' own, then play it with frames and touches as the start does.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game {
    public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-PlayerPrefs.txt");

    public static void Start(int scene, string savedPrefs = "") {
        File.WriteAllText(Prefs, savedPrefs);
        Engine.prefsFile = Prefs;
        Engine.SetScreen(800, 480);
        foreach (var field in typeof(LevelManager).GetFields(BindingFlags.Public | BindingFlags.Static))
            if (!field.FieldType.IsArray) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        Engine.Begin(Scenes.Count, Scenes.Build);
        Engine.Load(scene);
        Engine.Step();
    }

    public static void Seconds(float seconds) {
        for (var i = 0; i < Math.Round(seconds * 30); i++) Engine.Step();
    }

    // Points count from the top left, as the start's commands take them.
    public static void Swipe(float x1, float y1, float x2, float y2) {
        Engine.Touch(new Vector2(x1, Screen.height - y1), new Vector2(x2, Screen.height - y2));
        Seconds(2 / 30f);
    }

    public static void Tap(float x, float y) { Swipe(x, y, x, y); }

    public static void Tap(GameObject go) {
        var p = Camera.main.WorldToScreenPoint(go.transform.position);
        Tap(p.x, Screen.height - p.y);
    }

    public static void Press(string text) {
        var r = Shown(text, "Button").rect;
        Tap(r.x + r.width / 2, r.y + r.height / 2);
    }

    public static Drawn Shown(string text, string kind = null) {
        return Engine.drawn.LastOrDefault(d => d.text == text && (kind == null || d.kind == kind));
    }

    public static GameObject Find(string name) { return Engine.Objects().FirstOrDefault(o => o.name == name); }
    public static int Count(string name) { return Engine.Objects().Count(o => o.name == name); }

    public static T Get<T>(string name) where T : Component { return (T)Find(name).GetComponent(typeof(T)); }

    // A swipe, then a second for the grenade it throws to land.
    public static GameObject Throw(float x1, float y1, float x2, float y2) {
        Swipe(x1, y1, x2, y2);
        Seconds(1);
        return Engine.Objects().LastOrDefault(o => o.name == "Grenade(Clone)");
    }

    // A grenade thrown from the bottom middle lands at (0, 6.9), among the first two zombies and
    // the crate of an early level.
    public static GameObject ThrowAhead() { return Throw(400, 470, 400, 250); }

    public static string Output(Action play) {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try {
            play();
        } finally {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
