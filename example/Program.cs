/*
 * The host's part of the start. Unity loads scene 0, whose "Main" object carries ManagerMain with the
 * other scene-0 components the boot reads (LevelManager, ManagerAudio with its AudioSource and clip
 * list), and then runs frames. Here those objects are created by hand and frames run at
 * Application.targetFrameRate until Application.Quit is called or the seconds given on the command
 * line pass. Debug.Log lines are printed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    // Scene 0's clip list: blank placeholders under the names the code plays (no sound here).
    private static readonly string[] ClipNames =
    {
        "battle_win", "battle_lose", "tower_fire_02_with_fall", "tower_hit_01", "steal_coins_01",
        "steal_crystal_01", "building_destroyed_01", "apple_drop", "apple_bomb", "cat_shooting_01",
        "bear_drop", "bear_attack_01", "bear_death", "cat_drop", "cat_attack_01", "cat_death",
        "fly_attack_01", "fly_death", "gebulin_attack_01", "gebulin_death", "hedgehog_drop",
        "hedgehog_attack_01", "hedgehog_death", "penguin_drop", "penguin_attack_01", "penguin_death",
        "suslik_drop", "suslik_attack_01", "suslik_death", "icePenguin_drop", "icePenguin_attack_01", "icePenguin_death"
    };

    public static GameObject CreateScene()
    {
        GameObject main = new GameObject("Main");
        main.AddComponent<LevelManager>();
        ManagerAudio audio = main.AddComponent<ManagerAudio>();
        audio.m_AudioMgr = main.AddComponent<AudioSource>();
        audio.audioList = new List<AudioClip>();
        foreach (string name in ClipNames)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            audio.audioList.Add(clip);
        }
        main.AddComponent<ManagerMain>();
        return main;
    }

    public static int Main(string[] args)
    {
        double seconds = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : 5;
        CreateScene();
        Stopwatch clock = Stopwatch.StartNew();
        while (!Engine.QuitRequested && clock.Elapsed.TotalSeconds < seconds)
        {
            long start = clock.ElapsedMilliseconds;
            float frame = 1f / Math.Max(1, Application.targetFrameRate);
            Engine.RunFrame(frame);
            int rest = (int)(frame * 1000) - (int)(clock.ElapsedMilliseconds - start);
            if (rest > 0)
            {
                Thread.Sleep(rest);
            }
        }
        return 0;
    }
}
