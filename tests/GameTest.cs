// Test set-up: the engine's part before each test — a clean persistent-data folder, a clean engine,
// and the game's statics as they were when the program started.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static List<KeyValuePair<FieldInfo, object>> statics;
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "tank-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(dataPath);
        Host.Reset(dataPath);
        RestoreStatics();
    }

    public void Dispose()
    {
        Host.Reset(dataPath);
        Directory.Delete(dataPath, true);
    }

    // An inactive object carrying T, so the test can set the fields a scene would set before Awake.
    protected static T Place<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // What a test placed, made active (Awake, then Start on the next frame).
    protected static T On<T>(T c) where T : Component { c.gameObject.SetActive(true); return c; }

    protected static T Child<T>(Component parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    // The scene's main camera (Camera.main).
    protected static Camera MainCamera() { return new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>(); }

    // What a battle scene holds: the scene controller with EasyTouch (inactive, for the test to finish) and a ground.
    protected static GameSceneController BattleScene()
    {
        var gsc = Place<GameSceneController>("GameSceneController");
        gsc.gameObject.AddComponent<EasyTouch>();
        var ground = new GameObject("Ground").AddComponent<BoxCollider>();
        ground.size = new Vector3(200, 1, 200);
        ground.transform.position = new Vector3(0, -0.5f, 0);
        return gsc;
    }

    protected static void Set(object target, string field, object value)
    {
        var type = target.GetType();
        FieldInfo f = null;
        for (; f == null && type != null; type = type.BaseType)
            f = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        f.SetValue(target, value);
    }

    // Captures every static field of the game's assembly once, then puts back a copy of each value.
    static void RestoreStatics()
    {
        if (statics == null)
        {
            statics = new List<KeyValuePair<FieldInfo, object>>();
            foreach (var type in typeof(TankWorldBase).Assembly.GetTypes())
            {
                if (type.ContainsGenericParameters || type.IsDefined(typeof(CompilerGeneratedAttribute), true))
                    continue;
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral)
                        statics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
            }
        }
        foreach (var s in statics)
        {
            if (!s.Key.IsInitOnly)
                s.Key.SetValue(null, Copy(s.Value));
            else if (s.Value is IList)
            {
                var list = (IList)s.Key.GetValue(null);
                list.Clear();
                foreach (var item in (IList)s.Value) list.Add(item);
            }
        }
    }

    static object Copy(object value)
    {
        if (value is Array) return ((Array)value).Clone();
        if ((value is IList || value is IDictionary) && value.GetType().GetConstructor(Type.EmptyTypes) != null)
        {
            var copy = Activator.CreateInstance(value.GetType());
            if (value is IList) foreach (var item in (IList)value) ((IList)copy).Add(item);
            else foreach (DictionaryEntry e in (IDictionary)value) ((IDictionary)copy)[e.Key] = e.Value;
            return copy;
        }
        return value;
    }
}
