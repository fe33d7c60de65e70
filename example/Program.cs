using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: loads the scene Menu, then reads one command a line until quit or the end of input,
/// and saves PlayerPrefs in prefs.txt in the working folder.
/// </summary>
public static class Program
{
    public static void Main()
    {
        const string prefs = "prefs.txt";
        if (File.Exists(prefs))
        {
            PlayerPrefs.Load(File.ReadAllLines(prefs));
        }
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        SceneManager.Flush();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Host.Run(line))
            {
                break;
            }
        }
        File.WriteAllLines(prefs, PlayerPrefs.Lines());
    }
}
