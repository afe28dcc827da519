using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Pelranix.Game;
using SFML.Graphics;
using SFML.System;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives a real GameManager a frame at a time, as its Run loop does, and presses keys on the X
/// server with xdotool.
/// </summary>
public sealed class GameHarness : IDisposable
{
    public readonly GameManager Game = new GameManager();

    public GameHarness(bool initialize = true)
    {
        if (initialize)
        {
            Call("Initialize");
        }
    }

    public RenderWindow Window => Get<RenderWindow>(Game, "window");
    public Menu Menu => Get<Menu>(Game, "menuScene");
    public MainGame MainGame => Get<MainGame>(Game, "mainGameScene");
    public Arena Arena => Get<Arena>(Game, "arenaScene");
    public string Scene => Get<object>(Game, "currentSceneType").ToString();
    public Player Player1 => Get<Player>(MainGame, "player1");
    public Player Player2 => Get<Player>(MainGame, "player2");

    public static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    public static string Animation(Player player) => Get<object>(player, "currentAnimation").ToString();

    public static Texture TextureOf(string path)
    {
        AssetManager.Instance.LoadTexture(path, path);
        return AssetManager.Instance.Textures[path];
    }

    public void Frame(float deltaTime = 1 / 60f)
    {
        Call("HandleEvents");
        Call("Update", deltaTime);
        Call("Draw");
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Frame();
        }
    }

    /// <summary>
    /// Holds a key (an xdotool key name) for the given frames, then lets go and waits out the
    /// attack cooldown, whose timer runs on the thread pool, so the next press counts again.
    /// </summary>
    public void Press(string key, int frames = 5)
    {
        Xdotool("keydown " + key);
        Thread.Sleep(50);
        Frames(frames);
        Xdotool("keyup " + key);
        Thread.Sleep(250);
        SpinWait.SpinUntil(() => Player1.canAttack && Player2.canAttack, 2000);
        Frames(2);
    }

    /// <summary>
    /// Space in the menu, as a player starts the level.
    /// </summary>
    public void StartLevel()
    {
        Frame();
        Press("space", 2);
    }

    /// <summary>
    /// Lights the four runes as the enemy kills do and walks both dinos onto the trigger.
    /// </summary>
    public void EnterArena()
    {
        StartLevel();
        Teleporter teleporter = Get<Teleporter>(MainGame, "teleporter");
        teleporter.isRune1active = teleporter.isRune2active = teleporter.isRune3active = teleporter.isRune4active = true;
        Frame();
        Place(Player1, 2180, 600);
        Place(Player2, 2180, 600);
        Frames(3);
    }

    public static void Place(Player player, float x, float y)
    {
        player.playerSprite.Position = new Vector2f(x, y);
        player.storePreviousPosition = player.playerSprite.Position;
    }

    public static string Xdotool(string arguments)
    {
        using Process process = Process.Start(new ProcessStartInfo("xdotool", arguments) { RedirectStandardOutput = true });
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output.Trim();
    }

    public static string WindowId() => Xdotool("search --name \"Dino Duell\"").Split('\n').Last();

    /// <summary>
    /// Asks the window to close the way a window manager's close button does.
    /// </summary>
    public static void SendClose(string windowId)
    {
        IntPtr display = XOpenDisplay(null);
        var message = new ClientMessage
        {
            Type = 33,
            Window = ulong.Parse(windowId),
            MessageType = XInternAtom(display, "WM_PROTOCOLS", false),
            Format = 32,
            Data0 = (long)XInternAtom(display, "WM_DELETE_WINDOW", false)
        };
        XSendEvent(display, message.Window, false, 0, ref message);
        XCloseDisplay(display);
    }

    public void Dispose()
    {
        Window.Close();
    }

    private void Call(string method, params object[] arguments)
    {
        typeof(GameManager).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Game, arguments);
    }

    [StructLayout(LayoutKind.Sequential, Size = 192)]
    private struct ClientMessage
    {
        public int Type;
        public ulong Serial;
        public int SendEvent;
        public IntPtr Display;
        public ulong Window;
        public ulong MessageType;
        public int Format;
        public long Data0;
    }

    [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(string name);
    [DllImport("libX11.so.6")] private static extern ulong XInternAtom(IntPtr display, string name, bool onlyIfExists);
    [DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, ulong window, bool propagate, long mask, ref ClientMessage message);
    [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
}
