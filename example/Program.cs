// The engine's part for the Start scene: the main camera, StartSceneController and TestVersion with
// its label and target, then a few seconds of frames; prints what the scene shows.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        // Reads the data folder from the first argument, or else uses PersistentData under the
        // current directory, and makes it absolute before any object is created.
        Host.Reset(Path.GetFullPath(args.Length > 0 ? args[0] : "PersistentData"));

        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        var scene = new GameObject("StartSceneController");
        // Both objects start inactive so their components can be added and wired (label, target)
        // before Awake and OnEnable run; Unity holds those calls until activation.
        scene.SetActive(false);
        scene.AddComponent<StartSceneController>();

        var version = new GameObject("TestVersion");
        version.SetActive(false);
        var testVersion = version.AddComponent<TestVersion>();
        testVersion.label = new GameObject("VersionLabel").AddComponent<UILabel>();
        // target is a non-public instance field, so reflection sets it to the controller's
        // GameObject; renaming that field makes GetField return null and this line throw.
        typeof(TestVersion).GetField("target", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(testVersion, scene);

        // Activating the controller first runs its Awake and OnEnable before those of TestVersion.
        scene.SetActive(true);
        version.SetActive(true);
        Host.RunSeconds(3f);

        Console.WriteLine("Label: " + testVersion.label.text);
        Console.WriteLine("Language: " + Localization.language);
        Console.WriteLine("Saved version: " + DataBaseController.GetCurrentVersion());
        Console.WriteLine("Coins: " + DataBaseController.GetCoinCount());
        // An empty loadedLevelName counts as no level loaded, and only then is the expired flag
        // printed.
        Console.WriteLine(Application.loadedLevelName == "" ? "No level loaded" + (StartSceneController.expired ? ": this version has expired." : ".")
                                                            : "Loaded level: " + Application.loadedLevelName);
    }
}
