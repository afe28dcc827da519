/*
 * Runs the two-player arena scene. Initialize loads the backdrop and banner sprites, registers
 * both players, the invisible border and the boss helmet in gameObjects, and prepares the sounds.
 * Each Update handles the M key, resolves walls, the helmet pickup and PvP hits through
 * CollisionArena, moves the camera, sets each player's speed from isDead, then updates every
 * registered object. Draw paints the backdrop, a banner chosen from the two life counts, then the
 * registered objects on top. Initialize must run before Update or Draw, because the sprites and
 * the helmet are created there.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace Pelranix.Game;

public class Arena : GameObject
{
    /// <summary>
    /// Objects are updated and drawn in insertion order: player1, player2, border, helmet. The
    /// helmet is therefore drawn over the players.
    /// </summary>
    private readonly List<GameObject> gameObjects = [];
    private readonly RenderWindow window;
    private readonly BossHelmet bossHelmet = new();
    private readonly ArenaBorder arenaBorder = new();
    private readonly GameSound gameSound = new();

    private float gameTime = 0;
    private Sprite? arena;
    private readonly Player player1;
    private readonly Player player2;
    private Sprite? winDino1;
    private Sprite? winDino2;
    private Sprite? attackGo;
    private int whoWon;

    /// <summary>
    /// These speeds are written to the players on every frame, so a player whose isDead is cleared
    /// gets AliveSpeed back on the next Update.
    /// </summary>
    private const float AliveSpeed = 300f;
    private const float DeadSpeed = 0f;

    public event EventHandler<ArenaSceneEventArgs>? MenuRequest;

    public Arena(RenderWindow window, Player player1, Player player2)
    {
        this.window = window;
        this.player1 = player1;
        this.player2 = player2;
    }

    public override void Initialize()
    {
        AssetManager.Instance.LoadTexture("arenaTexture", "./Assets/boss_arena.png");
        arena = new Sprite(AssetManager.Instance.Textures["arenaTexture"])
        {
            Scale = new Vector2f(2f, 2f),
            Position = new Vector2f(700f, -600f)
        };

        gameObjects.Add(player1);
        gameObjects.Add(player2);

        arenaBorder.Initialize();
        gameObjects.Add(arenaBorder);

        // The banner sprites must exist before the first Draw, which draws them with no null
        // check.
        WinSpriteLoad();
        bossHelmet.Initialize();
        gameObjects.Add(bossHelmet);

        gameSound.Initialize();

    }

    public override void Update(float deltaTime)
    {
        // M raises MenuRequest first and then resets both players and switches PvP back on, so the
        // next arena visit starts with them at the spawn point, holding three hearts, and hits land.
        if (InputManager.Instance.GetKeyPressed(Keyboard.Key.M))
        {
            var gameStateArgs = new ArenaSceneEventArgs
            {
                MenuRequest = true,
            };

            MenuRequest?.Invoke(this, gameStateArgs);
            RestartGameFor(player1);
            RestartGameFor(player2);
            arenaBorder.pvpEnabled = true;
        }

        gameTime += deltaTime;
        CollisionArena.ColisionWhenArena(player1, player2, bossHelmet, arenaBorder, gameSound);
        Utils.CameraViewPoint(player1, player2, window);

        // A dead player is frozen and PvP is switched off, so no more hits land after the first
        // death until M.
        if (player1.isDead == true)
        {
            player1.speed = DeadSpeed;
            arenaBorder.pvpEnabled = false;
        }
        else
        {
            player1.speed = AliveSpeed;
        }

        if (player2.isDead == true)
        {
            player2.speed = DeadSpeed;
            arenaBorder.pvpEnabled = false;
        }
        else
        {
            player2.speed = AliveSpeed;
        }

        foreach (var gameObject in gameObjects)
        {
            gameObject.Update(deltaTime);
        }

        // InputManager is updated last, after every GetKeyPressed check of the frame, both here
        // and in CollisionArena.
        InputManager.Instance.Update(deltaTime);
    }

    public override void Draw(RenderWindow window)
    {
        window.Clear(Color.Black);
        window.Draw(arena);

        // If player1 is out of lives, winDino2 is shown; if player2 is out, winDino1 is shown;
        // while both are above zero, attackGo is shown. If both are at or below zero, both win
        // banners are drawn at the same spot and the later one covers the other.
        if (player1.numPlayerLives <= 0)
        {
            window.Draw(winDino2);
        }
        if (player2.numPlayerLives <= 0)
        {
            window.Draw(winDino1);
        }
        if (player1.numPlayerLives > 0 && player2.numPlayerLives > 0)
        {
            window.Draw(attackGo);
        }

        foreach (var gameObject in gameObjects)
        {
            gameObject.Draw(window);
        }

    }
    private void WinSpriteLoad()
    {
        AssetManager.Instance.LoadTexture("win1Texture", "./Assets/win_dino1.png");
        winDino1 = new Sprite(AssetManager.Instance.Textures["win1Texture"]);
        InitializeSpriteDetails(winDino1);

        AssetManager.Instance.LoadTexture("win2Texture", "./Assets/win_dino2.png");
        winDino2 = new Sprite(AssetManager.Instance.Textures["win2Texture"]);
        InitializeSpriteDetails(winDino2);

        AssetManager.Instance.LoadTexture("attackTexture", "./Assets/attack.png");
        attackGo = new Sprite(AssetManager.Instance.Textures["attackTexture"]);
        InitializeSpriteDetails(attackGo);
    }

    /// <summary>
    /// All three banners get the same scale and position, so whichever one Draw paints last covers
    /// the others.
    /// </summary>
    private void InitializeSpriteDetails(Sprite sprite)
    {
        sprite.Scale = new Vector2f(1.5f, 1.5f);
        sprite.Position = new Vector2f(1890f, 20f);

    }
    /// <summary>
    /// Puts a player back at (400, 350) with exactly three red hearts at x = 0, 20 and 40. This
    /// drops any extra hearts from pickups and clears every pickup flag.
    /// </summary>
    public void RestartGameFor(Player player)
    {
        player.playerSprite.Position = new Vector2f(400f, 350f);
        player.playerLives.Clear();
        player.numPlayerLives = 3;

        for (int i = 0; i < 3; i++)
        {
            RectangleShape heart = Utils.DrawRect(new Vector2f(i * 20, 10), 15, 15, Color.Red);
            player.playerLives.Add(heart);
        }
        player.isDead = false;
        player.IsCollitionCrownPlayer = false;
        player.IsCollitionHelmetPlayer = false;
        player.IsCollitionSpeedPlayer = false;
        player.IsCollitionShrinkPlayer = false;
        player.IsCollitionSwordPlayer = false;
        player.normalSpritePath = "./Assets/dino1_move_normal.png";
    }
}
