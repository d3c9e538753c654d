using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, as a new run of the program, with its save in a folder of
/// the test's own.
/// </summary>
static class Game
{
    public static void Start(string saveFolder = null)
    {
        Engine.Restart();
        Utils.ins = null;
        Application.persistentDataPath = saveFolder ?? Directory.CreateTempSubdirectory().FullName;
        Scenes.Register();
        Engine.Load(0);
        Engine.Play(0.1f);
    }

    /// <summary>
    /// Plays level n from the level picker, with every level unlocked and every upgrade owned.
    /// </summary>
    public static void Level(int n)
    {
        Start();
        Utils.ins.Total_Lvl_Unlocked = 16;
        Utils.ins.isTruckUnlocked = Utils.ins.isMountedUnlocked = Utils.ins.isLAdderUnlocked = true;
        Player.Run("click Main_Menu.Level_Selection_J" + n);
        Engine.Play(0.5f);
    }

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
}
