using System;
using System.IO;
using BELTELIO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens the game's scene as the host does, each start with the game's static state new, as in a new process.</summary>
static class Scene
{
    /// <summary>GameManager's static flags as a new process has them (re-running its type initializer does not reset them).</summary>
    static readonly (System.Reflection.FieldInfo, object)[] _GameManager初值 = Array.ConvertAll(typeof(GameManager).GetFields(
        System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly), f => (f, f.GetValue(null)));

    public static void Open(bool keepSave = false)
    {
        if (!keepSave)
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        foreach (var (f, v) in _GameManager初值) f.SetValue(null, v);
        Program.OpenScene();
    }

    /// <summary>Typed host commands; each must find what it acts on.</summary>
    public static void Do(params string[] commands)
    {
        foreach (var c in commands) Assert.Null(Program.Run(c));
    }

    public static T Get<T>() where T : MonoBehaviour => BELTELIO_MonoSingleton<T>.Instance;

    /// <summary>Starts a game from the main menu and waits for the map to show.</summary>
    public static PlayerController StartGame()
    {
        Do("click _Btn_开始游戏", "wait 1.5");
        Assert.Equal(Enum_UIState.游戏主界面, Get<UIManager>()._FSM.currStateName);
        return UnityEngine.Object.FindObjectOfType<PlayerController>();
    }
}
