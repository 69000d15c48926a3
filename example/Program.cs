using System;
using UnityEngine;

public static class Program
{
    /// <summary>Reads the saved preferences before the first frame and saves them when the game
    /// stops, as Unity does on the device.</summary>
    public static void Main()
    {
        PlayerPrefs.Load();
        Host host = new Host();
        host.Start();
        host.Run(Console.In);
        PlayerPrefs.Save();
    }
}
