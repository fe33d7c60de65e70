using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the example does, from fresh PlayerPrefs and a fixed seed.</summary>
public static class Game
{
    public static void Load(string scene, params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        UnityEngine.Random.InitState(9);
        Scenes.Register();
        Host.Run("scene " + scene);
    }

    public static GameObject Obj(string name) => Engine.objects.Find(g => g.name == name);

    public static T Get<T>(string name) where T : class => Obj(name).GetComponent<T>();

    public static Controller Player => Get<Controller>("Player");

    public static Score Score => Get<Score>("Score");

    /// <summary>Runs the commands and returns what they print.</summary>
    public static string Run(params string[] commands)
    {
        var before = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (var command in commands)
            {
                Host.Run(command);
            }
        }
        finally
        {
            Console.SetOut(before);
        }
        return output.ToString();
    }

    /// <summary>Seconds since midnight, as Score and DoubleCoins count them.</summary>
    public static int Now => (int)DateTime.Now.TimeOfDay.TotalSeconds;
}
