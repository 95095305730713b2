using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the game in the scene that the start builds, in a folder of its own for the saves:
/// clicks and frames as the start delivers them, and a look at what the screen shows.
/// </summary>
public class Game : IDisposable
{
    public Scene scene;
    public string folder { get; } = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    string before = Directory.GetCurrentDirectory();

    public Game()
    {
        Directory.CreateDirectory(Path.Combine(folder, "saves"));
        Directory.SetCurrentDirectory(Path.Combine(folder, "saves"));
        UnityEngine.Random.InitState(1);
        restart();
    }

    /// <summary>
    /// Quits and starts the program again in the same folder.
    /// </summary>
    public void restart()
    {
        scene = new Scene();
        scene.start();
    }

    public main m => scene.game;

    public void press(params string[] names)
    {
        foreach (string name in names)
        {
            Assert.True(scene.click(name), name + " is not there: " + string.Join(" ", scene.buttons().Select(b => b.name)));
        }
    }

    public bool can(string name)
    {
        return scene.buttons().Any(b => b.name == name);
    }

    public string screen()
    {
        return scene.screen();
    }

    /// <summary>
    /// The text of the first label of that name anywhere under the UI root.
    /// </summary>
    public string text(string name)
    {
        return scene.tree(scene.root).First(g => g.name == name).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// A new game with its opening script read and closed.
    /// </summary>
    public void newgame()
    {
        press("startbtn", "jubennextpage", "jubenclose");
    }

    public object state(string name)
    {
        return typeof(main).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(m);
    }

    public void put(string name, object value)
    {
        typeof(main).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(m, value);
    }

    /// <summary>
    /// Calls one of main's own methods, to set a test's scene up.
    /// </summary>
    public object call(string name, params object[] arguments)
    {
        object result = typeof(main).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(m, arguments);
        scene.frames();
        return result;
    }

    public main.Mypro pro
    {
        get => (main.Mypro)state("mypro");
        set => put("mypro", value);
    }

    public void change(Func<main.Mypro, main.Mypro> edit)
    {
        pro = edit(pro);
    }

    /// <summary>
    /// Unlocks the ten main buttons, as the story does by the end.
    /// </summary>
    public void unlock()
    {
        put("mainbtnlist", Enumerable.Repeat(true, 10).ToList());
        call("updatemainbtn");
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(before);
        Directory.Delete(folder, true);
    }
}
