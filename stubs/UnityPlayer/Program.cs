// Stand-in for the Unity player (engine not rebuilt): builds the boot scene's GameObjects with
// the components the first scene holds, with their serialized values from BootScene.json (see
// BootSceneValues), then runs the frame loop for a number of frames and ends.
// Usage: dotnet run --project stubs/UnityPlayer [frames]   (default 600 frames: 10 s, at a device's pace)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace UnityPlayer
{
    public static class Program
    {
        // The boot scene: each GameObject with its components, in the order the scene creates them.
        // Names are looked up in the game's assembly; a script missing from the build is reported and
        // skipped, as Unity reports a missing script.
        public static readonly string[][] BootScene =
        {
            new[] { "GameConfig", "MelriRia.GameConfig" },
            new[] { "ResourceManager", "ResourceManager" },
            new[] { "SoundManager", "UnityEngine.AudioSource", "MelriRia.SoundManager" },
            // The sound manager's second source (level-up sound, bonus music), kept in its secondarySource.
            new[] { "SoundManager secondary source", "UnityEngine.AudioSource" },
            // The scene's first stage: AppEnvironment adopts the object named "stage", which logs in
            // to the game's server and then asks for the next stage; it shows its progress on the text.
            new[] { "stage", "MelriRia.ConnectionStage" },
            new[] { "connecting text", "tk2dTextMesh" },
            new[] { "AppEnvironment", "MelriRia.AppEnvironment" },
        };

        public static int Main(string[] args)
        {
            int frames = args.Length > 0 && int.TryParse(args[0], out int requested) ? requested : 600;
            string prefs = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            Debug.Log("UnityPlayer: " + (File.Exists(prefs) ? "player preferences saved by an earlier start: " : "no player preferences saved yet: ") + prefs);
            Boot();
            Debug.Log("UnityPlayer: running " + frames + " frames");
            RunFrames(frames);
            EngineLoop.Quit();
            PlayerPrefs.Save();
            Debug.Log("UnityPlayer: ended at game time " + Time.time + " s");
            return 0;
        }

        // A device shows 60 frames a second: each frame waits for its moment, so the answers of the game's
        // server and other work off the main thread arrive within the frames, as they do on a device.
        static void RunFrames(int frames)
        {
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 0; i < frames && !EngineLoop.QuitRequested; i++)
            {
                EngineLoop.Step();
                long wait = (i + 1) * 1000L / 60 - clock.ElapsedMilliseconds;
                if (wait > 0)
                    Thread.Sleep((int)wait);
            }
        }

        public static List<GameObject> Boot()
        {
            var scene = new List<GameObject>();
            var game = typeof(PlayerPrefs).Assembly;
            foreach (string[] entry in BootScene)
            {
                var go = new GameObject(entry[0]);
                go.SetActive(false);
                for (int i = 1; i < entry.Length; i++)
                {
                    Type type = game.GetType(entry[i]);
                    if (type == null)
                    {
                        Debug.LogWarning("The referenced script " + entry[i] + " on " + entry[0] + " is missing");
                        continue;
                    }
                    go.AddComponent(type);
                }
                scene.Add(go);
            }
            // The serialized values are set once every object exists, so a value may name another of the scene's objects.
            foreach (GameObject go in scene)
            {
                foreach (Component component in go.GetComponents<Component>())
                {
                    BootSceneValues.Apply(go.name, component, scene);
                }
            }
            // Unity awakes the scene's objects once they are all loaded.
            foreach (GameObject go in scene)
            {
                go.SetActive(true);
                Debug.Log("UnityPlayer: " + go.name + " awake");
            }
            return scene;
        }
    }
}
