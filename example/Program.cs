/*
 * Builds the named scene by hooking Scenes.Build to sceneLoaded before loading it, then plays the
 * input one line at a time. For each line it holds the line's keys through StandIn for some frames
 * and then releases them. It then prints the player's name and position, every enabled text on an
 * active object, and any sounds that line added.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: builds the scene named by the first argument (Scene by default) and
/// plays one command a line from standard input, KEY[+KEY...] [frames] or wait N.
/// </summary>
public static class Program
{
    public static void Main(string[] args) => Play(args.Length > 0 ? args[0] : "Scene", Console.In, Console.Out);

    public static void Play(string scene, TextReader input, TextWriter output)
    {
        StandIn.Reset();
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.LoadScene(scene);
        int sounds = 0;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // Key names go through Enum.Parse, so they must match KeyCode names exactly; an
            // unknown one throws and ends the run. A wait line holds no keys.
            var keys = words[0] == "wait" ? new KeyCode[0] : words[0].Split('+').Select(Enum.Parse<KeyCode>).ToArray();
            foreach (var key in keys) StandIn.Hold(key);
            // With no count one frame passes, so a line of just Z steps one frame with Z held.
            for (int i = 0; i < (words.Length > 1 ? int.Parse(words[1]) : 1); i++) StandIn.Frame();
            foreach (var key in keys) StandIn.Release(key);

            var player = GameObject.Find("Player") ?? GameObject.Find("CustomPlayer");
            output.WriteLine($"{player?.name} at {player?.transform.position}");
            foreach (var text in Scenes.texts.Where(t => t && t.enabled && t.gameObject.activeInHierarchy))
                output.WriteLine($"  {text.name}: {text.text.Replace("\n", " ")}");
            // sounds keeps the count already printed, so each line lists only its own new sounds.
            if (StandIn.Sounds.Count > sounds) output.WriteLine("  sounds: " + string.Join(", ", StandIn.Sounds.Skip(sounds)));
            sounds = StandIn.Sounds.Count;
        }
    }
}
