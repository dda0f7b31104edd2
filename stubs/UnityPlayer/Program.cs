// Stand-in for the Unity player (engine not rebuilt): builds the boot scene's GameObjects with
// the components the first scene holds, with their serialized values from BootScene.json (see
// BootSceneValues), then runs the frame loop for a number of frames and ends.
// Usage: dotnet run --project stubs/UnityPlayer [frames]   (default 600 frames, 10 s of game time)
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityPlayer
{
    public static class Program
    {
        // The boot scene: each GameObject with its components, in the order the scene creates them.
        // Names are looked up in the game's assembly, so a script that is not in the build yet is
        // reported and skipped, as Unity reports a missing script.
        public static readonly string[][] BootScene =
        {
            new[] { "GameConfig", "MelriRia.GameConfig" },
            new[] { "ResourceManager", "ResourceManager" },
            new[] { "SoundManager", "UnityEngine.AudioSource", "SoundManager" },
            // The scene's first stage: AppEnvironment adopts the object named "stage", which logs in
            // to the game's server and then asks for the next stage.
            new[] { "stage", "MelriRia.ConnectionStage" },
            new[] { "connecting text", "tk2dTextMesh" },
            new[] { "AppEnvironment", "MelriRia.AppEnvironment" },
        };

        public static int Main(string[] args)
        {
            int frames = args.Length > 0 && int.TryParse(args[0], out int n) ? n : 600;
            Boot();
            Debug.Log("UnityPlayer: running " + frames + " frames");
            EngineLoop.Run(frames);
            EngineLoop.Quit();
            PlayerPrefs.Save();
            Debug.Log("UnityPlayer: ended at game time " + Time.time + " s");
            return 0;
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
