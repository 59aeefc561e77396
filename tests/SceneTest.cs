using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's singletons are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from fresh PlayerPrefs and the Battle scene as the host builds it, and drives it with
// the host's commands.
public abstract class SceneTest
{
    private readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Engine.LoadScene("Battle");
        Engine.Frame();
    }

    protected static void Run(params string[] lines) => Array.ForEach(lines, Program.Run);
    protected static T Get<T>(string path) => Program.Find(path).GetComponent<T>();
    protected static bool Active(string path) => Program.Find(path).activeInHierarchy;
    protected static float Alpha(string path) => Get<SpriteRenderer>(path).color.a;
    protected static Color ColorOf(string path) => Get<Graphic>(path).color;
    protected static string TextOf(string path) => Get<Text>(path).text;
    protected static Theme ThemeOf(int id) => ThemeCtrl.Instance.themes[id];

    // How many of the lines printed since the last call are this one.
    protected int Printed(string line)
    {
        int count = output.ToString().Split('\n').Count(l => l.TrimEnd() == line);
        output.GetStringBuilder().Clear();
        return count;
    }
}
