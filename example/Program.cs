// Plays the host of the game's way in, the level-selection screen: builds its buttons, runs the first
// frame, clicks the button named on the command line (Level1 when none is) and prints the scene loaded.
using System;
using StandIn;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        string button = args.Length > 0 ? args[0] : "Level1";
        Host.NewWorld();
        Host.LoadScene("Level_selection");
        for (int i = 1; i <= 10; i++) new GameObject("Level" + i).AddComponent<Object_Listener>();
        new GameObject("Level_selection").AddComponent<Level_selection>();
        Host.Frame();
        Host.Click(GameObject.Find(button));
        Console.WriteLine(Application.loadedLevelName);
    }
}
