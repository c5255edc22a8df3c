// The start: does Unity's part for the game's scripts. Loads the first scene, PreSplash, creates each
// scene's objects as the game loads it (Scenes.Load), and runs the stand-in's frame loop.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Quiet = !args.Contains("--verbose");
        Host.SceneLoaded = scene =>
        {
            Console.WriteLine("scene loaded: " + scene);
            Scenes.Load(scene);
        };
        Host.LoadScene("PreSplash");
        for (int i = 0; i < 600 && Application.loadedLevelName != "Game" && Application.loadedLevelName != "Menu"; i++) Host.Frame();
        if (Application.loadedLevelName != "Game")
        {
            Console.WriteLine("progress is saved: the splash loads " + Application.loadedLevelName);
            return;
        }
        Host.Frame(5);
        GameObject guy = GameObject.Find("Guy");
        Console.WriteLine("level text: " + GameObject.Find("Level text").GetComponent<DynamicText>().GetText());
        Console.WriteLine("blocks placed: " + guy.GetComponent<ClickToChangeLevel>().blocksused);
        Console.WriteLine("the Guy stands at " + guy.transform.position);
        Input.SetKey(KeyCode.RightArrow, true);
        Host.Frame(60);
        Input.SetKey(KeyCode.RightArrow, false);
        Console.WriteLine("after a second of the right arrow the Guy stands at " + guy.transform.position);
    }
}
