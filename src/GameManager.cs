/*
 * Owns the window, the two players and the menu, main game and arena scenes, and runs the main
 * loop. Run initializes every scene. Then, each frame, it measures elapsed seconds and dispatches
 * window events. It updates and draws the gameObjects list, followed by whichever scene
 * currentSceneType selects, and displays the result. Scenes request a switch by raising events
 * whose handlers change currentSceneType, so the change applies at the next Update or Draw switch.
 */
using System;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using System.Collections.Generic;
using Pelranix.Game;

public class GameManager
{
    enum SceneType
    {
        Menu,
        MainGame,
        Arena

    }
    /// <summary>
    /// Defaults to Menu, the enum's first value, so the game opens on the menu.
    /// </summary>
    private SceneType currentSceneType;

    private readonly Menu menuScene; // stores the reference to the menuScene object
    private readonly MainGame mainGameScene; // stores the reference to the mainGameScene object
    private readonly Arena arenaScene;
    public readonly List<GameObject> gameObjects = new List<GameObject>();
    private readonly RenderWindow window;
    private Player player1;
    private Player player2;
    
    /// <summary>
    /// Builds the window, two players with separate keys, and three scenes that all share those
    /// same two Player objects.
    /// </summary>
    public GameManager()
    {
        var videoMode = new VideoMode(800, 600);
        window = new RenderWindow(videoMode, "Dino Duell");
        window.Closed += OnWindowClose;
        window.Resized += OnWindowResized;
        
        Player player1 = new Player();
        player1.Initialize();
        KeyBindings(player1, Keyboard.Key.Space, Keyboard.Key.W, Keyboard.Key.S, Keyboard.Key.D, Keyboard.Key.A);
        Player player2 = new Player();
        player2.Initialize();
        KeyBindings(player2, Keyboard.Key.Enter, Keyboard.Key.Numpad8, Keyboard.Key.Numpad5, Keyboard.Key.Numpad6, Keyboard.Key.Numpad4);

        // Passing in player scripts
        menuScene = new Menu(window, player1, player2);
        mainGameScene = new MainGame(window, player1, player2);
        arenaScene = new Arena(window, player1, player2);

        // Scene changes form a cycle: menu to main game, main game to arena, and arena back to
        // menu. Each handler switches only when its flag is true.
        menuScene.MainGameRequest += OnMainGameRequestFromMenu;
        mainGameScene.ArenaRequest += OnArenaRequestFromMainGame;
        arenaScene.MenuRequest += OnMenuRequestFromArena;
    }

    private void OnWindowResized(object sender, SizeEventArgs e)
    {
        // A view sized to the new window keeps one world unit per pixel and the same center, so
        // resizing shows more or less of the scene instead of stretching it.
        window.SetView(
        new View(window.GetView().Center, (Vector2f)window.Size)
        );
    }

    private void OnWindowClose(object sender, EventArgs e)
    {
        window.Close();
    }

    public void Run()
    {
        Initialize();
        
        var clock = new Clock();
        while (window.IsOpen)
        {
            // Update
            float deltaTime = clock.Restart().AsSeconds();
            // Events are dispatched first, so the close and resize handlers run before this
            // frame's update and draw.
            HandleEvents();
            Update(deltaTime);
            // Draw
            Draw();
        }
    }

    private void Initialize()
    {
        menuScene.Initialize();
        mainGameScene.Initialize();
        arenaScene.Initialize();
        InputManager.Instance.Initialize(window);


        // Centered at half the window size so that world (0,0) is the top-left corner; an 800x600
        // window gives a center of (400,300).
        View initialView = new View(
            new Vector2f(window.Size.X / 2, window.Size.Y / 2),
            (Vector2f)window.Size
        );
        window.SetView(initialView);
    }

    private void Update(float deltaTime)
    {
        // Objects in gameObjects update, and later draw, before the current scene in each frame.
        foreach (var gameObject in gameObjects)
        {
            gameObject.Update(deltaTime);
        }
        switch (currentSceneType)
        {
            case SceneType.Menu:
                menuScene.Update(deltaTime);
                break;
            case SceneType.MainGame:
                mainGameScene.Update(deltaTime);
                break;
            case SceneType.Arena:
                arenaScene.Update(deltaTime);
                break;
        }
    }

    private void Draw()
    {
        foreach (var gameObject in gameObjects)
        {
            gameObject.Draw(window);
        }

        switch (currentSceneType)
        {
            case SceneType.Menu:
                menuScene.Draw();
                break;
            case SceneType.MainGame:
                mainGameScene.Draw(window);
                break;
            case SceneType.Arena:
                arenaScene.Draw(window);
                break;
        }

        // Display presents the frame only after all drawing has finished.
        window.Display();
    }

    private void HandleEvents()
    {
        window.DispatchEvents();
    }

    
    private void OnMainGameRequestFromMenu(object sender, MenuSceneEventArgs e)
    {
        if (e.MainGameRequested)
        {
            currentSceneType = SceneType.MainGame;
        }
    }

    private void OnArenaRequestFromMainGame(object sender, MainGameSceneEventArgs e)
    {
        if(e.ArenaRequested)
        {
            currentSceneType = SceneType.Arena;
        }
    }

    
    private void OnMenuRequestFromArena(object sender, ArenaSceneEventArgs e)
    {
        if(e.MenuRequest)
        {
            currentSceneType = SceneType.Menu;
        }
    }
      

    /// <summary>
    /// Player 1 gets Space and W/S/D/A; player 2 gets Enter and numpad 8/5/6/4. The keys are for
    /// attack, up, down, right and left, in that order.
    /// </summary>
    private void KeyBindings(Player player, Keyboard.Key attack, Keyboard.Key upKey, Keyboard.Key downKey, Keyboard.Key rightKey, Keyboard.Key leftKey)
    {
        player.attackKey = attack;
        player.up = upKey;
        player.down = downKey;
        player.right = rightKey;
        player.left = leftKey;
    }
}
