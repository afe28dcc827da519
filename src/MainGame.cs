using SFML.Graphics;
using SFML.System;
using SFML.Window;
using static Pelranix.Game.CollisionMainGame;
using static Utils;

/// <summary>
/// Represents the main game in the dinosaur arena game, inheriting from the GameObject class.
/// </summary>
public class MainGame : GameObject
{
    /// <summary>
    /// Kept so the arena request can reuse the same window; Draw also receives it as a parameter
    /// each frame.
    /// </summary>
    private readonly RenderWindow window;
    private float gameTime;
    private Player player1;
    private Player player2;
    private const float normalSpeed = 10f;
    private const float highSpeed = 400f;
    private const float maxSpeed = 1000f;
    private float distance;
    private GameManager gameManager;
    public event EventHandler<MainGameSceneEventArgs>? ArenaRequest;
    private readonly List<GameObject> gameObjects = new List<GameObject>();
    private readonly Map map = new Map();
    private readonly ItemsHandler items = new ItemsHandler();
    private readonly ItemDropManager itemDropManager = new ItemDropManager();
    private readonly EnemyHandler enemy = new EnemyHandler();
    private readonly Teleporter teleporter = new Teleporter();
    private readonly GameSound gameSound = new GameSound();
/// <summary>
/// Initializes a new instance of the MainGame class.
/// </summary>
/// <param name="window">The render window.</param>
/// <param name="player1">The first player object.</param>
/// <param name="player2">The second player object.</param>
    public MainGame(RenderWindow window, Player player1, Player player2)
    {
        this.window = window;
        this.player1 = player1;
        this.player2 = player2;
    }
/// <summary>
/// Initializes the main game objects.
/// </summary>
    public override void Initialize()
    {
        map.Initialize();
        gameObjects.Add(map);

        teleporter.Initialize();
        gameObjects.Add(teleporter);

        items.Initialize();
        gameObjects.Add(items);

        gameObjects.Add(player1);
        gameObjects.Add(player2);

        itemDropManager.Initialize(items);

        enemy.Initialize();
        gameObjects.Add(enemy);

        gameSound.Initialize();
    }
/// <summary>
/// Updates the main game logic.
/// </summary>
/// <param name="deltaTime">The time elapsed since the last update.</param>
    public override void Update(float deltaTime)
    {
        // The trigger flag raises the arena request once and is cleared. The rest of this frame is
        // skipped, so ColisionWhen can't set it again while both dinos still stand on the trigger.
        if(teleporter.triggerTrue == true)
        {
            var args = new MainGameSceneEventArgs { ArenaRequested = true };
            ArenaRequest?.Invoke(this, args);
            teleporter.triggerTrue = false;
            return;
        }

        gameTime += deltaTime;
        
        // Collisions run before speeds and object updates, so item flags set here take effect in
        // this same frame.
        ColisionWhen(player1, player2, map , enemy.projectiles, enemy, itemDropManager, teleporter, items, gameSound);
        
        Utils.CameraViewPoint(player1, player2, window);
        // Speeds are set before player updates, because Player.Update reads speed to move.
        GetPlayerSpeed();

        // Order matches Initialize: map, teleporter, items, players, enemies; Draw uses the same
        // order, so later entries paint on top.
        foreach(var gameObject in gameObjects)
        {
            gameObject.Update(deltaTime);
        }

        // Runs after the objects so their key checks this frame see the state from the previous
        // input update.
        InputManager.Instance.Update(deltaTime);
    }
/// <summary>
/// Draws the main game graphics.
/// </summary>
/// <param name="window">The render window.</param>
    public override void Draw(RenderWindow window)
    {
        Color color  = ColorFromRGB(4,55,90); 
        window.Clear(color);

        foreach(var gameObject in gameObjects)
        {
            gameObject.Draw(window);
        }
    }
/// <summary>
/// Adjusts the speed of the players based on their distance from each other.
/// </summary>
    private void GetPlayerSpeed()
    {
        Vector2f posPlayer1 = player1.playerSprite.Position;
        Vector2f posPlayer2 = player2.playerSprite.Position;
        distance = Utils.Distance(posPlayer1, posPlayer2);

        // maxSpeed doubles as a distance threshold here: at 1000 or more units apart a player
        // without the speed item drops to 10.
        if(distance >= maxSpeed)
        {
            player1.speed = player1.IsCollitionSpeedPlayer ? maxSpeed : normalSpeed;
            player2.speed = player2.IsCollitionSpeedPlayer ? maxSpeed : normalSpeed;
        }
        else if(distance >= 600)
        {
            player1.speed = player1.IsCollitionSpeedPlayer ? highSpeed : normalSpeed;
            player2.speed = player2.IsCollitionSpeedPlayer ? highSpeed : normalSpeed;
        }
        else
        {
            // Under 600 apart both move at 400, or 1000 with the speed item.
            player1.speed = player1.IsCollitionSpeedPlayer ? maxSpeed : highSpeed;
            player2.speed = player2.IsCollitionSpeedPlayer ? maxSpeed : highSpeed;
        }
    }
}
