using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test is a fresh install driven through the host's scenes, commands and frames.</summary>
public abstract class HostTest : IDisposable
{
    protected readonly Host host = new Host();
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected HostTest()
    {
        PlayerPrefs.DeleteAll();
        Advertisement.ready = true;
        UnityEngine.Random.InitState(7);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Output);
    }

    protected string Output { get { return output.ToString(); } }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) host.Execute(command);
    }

    /// <summary>Launches and gives ad consent, then waits for the main menu.</summary>
    protected void ToMenus()
    {
        host.Start();
        Run("call Splash.SeeReleventAds", "wait 4");
    }

    /// <summary>From the menus into a level through the level pages; the level's Start is next.</summary>
    protected void ToLevel(int map, int button)
    {
        ToMenus();
        Run("call OnOffManager.SetActive LevelScreen", "call LevelSelect.SetMap " + map, "call OnOffManager.SetActive LevelsPage",
            "call LevelSelect.LoadLevel " + button);
        while (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex < 2) host.Wait(Engine.frameLength);
    }

    protected string Text(string name) { return host.Find(name).GetComponent<Text>().text; }
    protected bool Active(string name) { return host.Find(name).activeInHierarchy; }
    protected float Fill(string name) { return host.Find(name).GetComponent<Image>().fillAmount; }
    protected int Pref(string key) { return PlayerPrefs.GetInt(key); }
    protected int Count<T>() where T : Component { return Engine.SceneObjects().Count(g => g.GetComponent<T>() != null); }
}
