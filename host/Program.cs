// The host program: builds the scene, lets Launch load, then reads one command a line from standard
// input and prints the screen after each. Settings: RING_SEED (random seed), RING_PREFS (saved data
// file), RING_SERVER_URL (the game server's root address).
using System;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        string seedText = Environment.GetEnvironmentVariable("RING_SEED");
        int seed = int.TryParse(seedText, out int s) ? s : Environment.TickCount;
        GameScene scene = GameScene.Build(seed);
        Console.WriteLine(GameScene.Help);
        scene.Start();
        Console.Write(scene.Screen());
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            if (!scene.Run(line))
            {
                Console.WriteLine(GameScene.Help);
            }
            Console.Write(scene.Screen());
        }
        return 0;
    }
}
