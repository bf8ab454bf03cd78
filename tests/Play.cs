// Test helper: starts the game as a fresh process would (fresh statics, its own save folder) through the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static string DataPath { get; private set; }

    /// <summary>Starts the game, as a player would, and waits until the Main scene runs.</summary>
    public static void Start(bool keepSave = false)
    {
        if (!keepSave || DataPath == null)
        {
            DataPath = Path.Combine(Path.GetTempPath(), "minergame-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
        }
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
        foreach (var pair in initial) pair.Key.SetValue(null, Renew(pair.Value));
        Host.Boot();
        Host.Wait(1);
    }

    // Static fields start again as in a new process: values as first seen, events and lists new and empty.
    static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

    static Play()
    {
        var types = typeof(SaveLoad).Assembly.GetTypes().Concat(new[] { typeof(GooglePlayGames.PlayGamesPlatform), typeof(UnityEngine.Social), typeof(UnityEngine.Advertisements.Advertisement) });
        foreach (Type t in types.Where(t => !t.ContainsGenericParameters))
        {
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
        }
    }

    static object Renew(object value) =>
        value == null || value is string || value is Array || value.GetType().IsValueType || value.GetType().GetConstructor(Type.EmptyTypes) == null
            ? value : Activator.CreateInstance(value.GetType());

    /// <summary>Destroys every block and power-up on the field, as shots that break them all would.</summary>
    public static void ClearField() { foreach (GameObject b in BlockCreator.instance.blocks.Where(b => b != null).ToList()) UnityEngine.Object.Destroy(b); Host.Wait(0.1f); }

    public static GameObject Find(string name) => Host.Find(name);
    public static string Text(string name) => Find(name).GetComponent<Text>().text;
}
