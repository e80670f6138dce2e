using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start does: the example's scenes and commands on the stand-in's host,
/// with the saved game in a temporary file.
/// </summary>
public static class Play
{
    static string prefs;

    public static HomeController home
    {
        get { return HomeController.instance; }
    }

    // A new player: no saved game, an unpaid store, the Loading scene loaded and no frame run.
    public static void OpenNew()
    {
        prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Reopen();
    }

    // The next start with the same saved game, run until the home screen has started.
    public static void Restart()
    {
        Reopen();
        Host.Run(1);
    }

    public static HomeController NewGame()
    {
        OpenNew();
        Host.Run(1);
        return home;
    }

    static void Reopen()
    {
        Host.objects.Clear();
        MainManager._instance = null;
        UM_InAppPurchaseManager.Client = new UM_InAppPurchaseManager();
        Advertisement.result = ShowResult.Finished;
        Program.Open(prefs);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    public static ParkingPlace Place(int index)
    {
        return home.parkingManager.places[index];
    }

    public static float Coins
    {
        get { return CurrencyController.GetBalance(CurrencyController.CurrencyType.Coin); }
    }

    public static float Rubies
    {
        get { return CurrencyController.GetBalance(CurrencyController.CurrencyType.Ruby); }
    }

    public static string LastSound
    {
        get { return Sound.instance.GetComponent<AudioSource>().clip.name; }
    }
}
