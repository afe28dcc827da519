using SFML.Graphics;
using SFML.System;
using SFML.Window;

using static Utils;
using static Program;
using static InputManager;
using static AssetManager;
using static GameManager;

/// <summary>
/// Represents the menu screen of the dinosaur arena game.
/// </summary>
public class Menu
{
    private RenderWindow window;
    public Sprite title;
    private Sprite leftSelection;
    private Sprite rightSelection;
    public event EventHandler<MenuSceneEventArgs>? MainGameRequest;
    // Store players
    private readonly Player player1, player2;
    // Paths to load different dino sprites selections
    public string spritePathLeftSelection = "./Assets/menu_dino1_left.png";
    /// <summary>
    /// These current paths change on key presses; the numbered ones below stay fixed as the
    /// choices.
    /// </summary>
    public string spritePathRightSelection = "./Assets/menu_dino1_right.png";
    public string spritePathLeftSelection1 = "./Assets/menu_dino1_left.png";
    public string spritePathRightSelection1 = "./Assets/menu_dino1_right.png";
    public string spritePathLeftSelection2 = "./Assets/menu_dino2_left.png";
    public string spritePathRightSelection2 = "./Assets/menu_dino2_right.png";
    public string spritePathLeftSelection3 = "./Assets/menu_dino3_left.png";
    public string spritePathRightSelection3 = "./Assets/menu_dino3_right.png";
    private readonly GameSound gameSound = new GameSound();
/// <summary>
/// Initializes a new instance of the Menu class with the given window.
/// </summary>
/// <param name="window">The render window for the menu.</param>
    public Menu(RenderWindow window, Player player1, Player player2)
    {
        this.window = window;
        this.player1 = player1;
        this.player2 = player2;
    }
/// <summary>
/// Initializes the menu screen by loading textures and setting up sprites.
/// </summary>
public void Initialize()
{
    // Input must be bound to the window before the first Update polls keys.
    InputManager.Instance.Initialize(window);

    AssetManager.Instance.LoadTexture("titleTexture", "./Assets/title_controls.png");
    title = new Sprite(AssetManager.Instance.Textures["titleTexture"]);
    InitializeSpriteDetails(title);
    LoadSprite();

    // Setting the window's own view back is a no-op unless the view was changed elsewhere.
    View centerView = window.GetView();
    window.SetView(centerView);

    gameSound.Initialize();
    // Music keeps playing until Space is pressed in Update.
    gameSound.menuMusic.Play();


}
/// <summary>
/// Updates the menu screen based on the elapsed time.
/// </summary>
/// <param name="deltaTime">The time elapsed since the last update.</param>
public void Update(float deltaTime) 
{
    // Called every frame, so a held number key keeps reapplying the same choice.
    PickDinoSprite();

    // LoadSprite already applies these details; repeating them here has no further effect.
    InitializeSpriteDetails(leftSelection);
    InitializeSpriteDetails(rightSelection);

    // The event fires on each frame Space reads as pressed, and music stops right after the
    // handlers run.
    if(InputManager.Instance.GetKeyPressed(Keyboard.Key.Space))
    {
        var args = new MenuSceneEventArgs { MainGameRequested = true };
        MainGameRequest?.Invoke(this, args);

        gameSound.menuMusic.Stop();
    }
}
/// <summary>
/// Draws the menu screen.
/// </summary>
public void Draw()
{
    Color color  = ColorFromRGB(4,55,90); 
    window.Clear(color);
    window.Draw(title);
    window.Draw(leftSelection);
    window.Draw(rightSelection);
}
/// <summary>
/// Allows players to pick a dino sprite for themselves.
/// </summary>
    public void PickDinoSprite()
    {
        // Keys 1 to 3 choose player 1's dino, 8, 9 and 0 player 2's; within a player the first
        // matching key wins.
        if(InputManager.Instance.GetKeyPressed(Keyboard.Key.Num1))
        {
            // Player 1 dino selection changes normal sprites
            player1.normalSpritePath = "./Assets/dino1_move_normal.png";
            player1.spritePathCrown = "./Assets/dino1_move_crown.png";
            player1.spritePathHelmet = "./Assets/dino1_move_helmet.png";
            spritePathLeftSelection = spritePathLeftSelection1;
        }
        else if(InputManager.Instance.GetKeyPressed(Keyboard.Key.Num2))
        {
            // Player 1 dino selection changes normal sprites
            player1.normalSpritePath = "./Assets/dino2_move_normal.png";
            player1.spritePathCrown = "./Assets/dino2_move_crown.png";
            player1.spritePathHelmet = "./Assets/dino2_move_helmet.png";
            spritePathLeftSelection = spritePathLeftSelection2;
        }
        else if(InputManager.Instance.GetKeyPressed(Keyboard.Key.Num3))
        {
            // Player 1 dino selection changes normal sprites
            player1.normalSpritePath = "./Assets/dino3_move_normal.png";
            player1.spritePathCrown = "./Assets/dino3_move_crown.png";
            player1.spritePathHelmet = "./Assets/dino3_move_helmet.png";
            spritePathLeftSelection = spritePathLeftSelection3;
        }

        if(InputManager.Instance.GetKeyPressed(Keyboard.Key.Num8))
        {
            // Player 2 dino selection changes normal sprites
            player2.normalSpritePath = "./Assets/dino1_move_normal.png";
            player2.spritePathCrown = "./Assets/dino1_move_crown.png";
            player2.spritePathHelmet = "./Assets/dino1_move_helmet.png";
            spritePathRightSelection = spritePathRightSelection1;
        }
        else if(InputManager.Instance.GetKeyPressed(Keyboard.Key.Num9))
        {
            // Player 2 dino selection changes normal sprites
            player2.normalSpritePath = "./Assets/dino2_move_normal.png";
            player2.spritePathCrown = "./Assets/dino2_move_crown.png";
            player2.spritePathHelmet = "./Assets/dino2_move_helmet.png";
            spritePathRightSelection = spritePathRightSelection2;
        }
        else if(InputManager.Instance.GetKeyPressed(Keyboard.Key.Num0))
        {
            // Player 2 dino selection changes normal sprites
            player2.normalSpritePath = "./Assets/dino3_move_normal.png";
            player2.spritePathCrown = "./Assets/dino3_move_crown.png";
            player2.spritePathHelmet = "./Assets/dino3_move_helmet.png";
            spritePathRightSelection = spritePathRightSelection3;
        }

        // Textures reload every frame, even when no key was pressed.
        LoadSprite();
    }
    /// <summary>
    /// Loads selection sprites
    /// </summary>
    private void LoadSprite()
    {
        // Fixed keys are reused so a new selection replaces the earlier texture under the same
        // name.
        AssetManager.Instance.LoadTexture("selectionleftTexture", spritePathLeftSelection);
        AssetManager.Instance.LoadTexture("selectionrightTexture", spritePathRightSelection);

        leftSelection = new Sprite(AssetManager.Instance.Textures["selectionleftTexture"]);
        rightSelection = new Sprite(AssetManager.Instance.Textures["selectionrightTexture"]);
        InitializeSpriteDetails(leftSelection);
        InitializeSpriteDetails(rightSelection);
    }
/// <summary>
/// Sets the scale and position of a sprite.
/// </summary>
/// <param name="sprite">The sprite to initialize.</param>
    private void InitializeSpriteDetails(Sprite sprite)
    {
        sprite.Scale = new Vector2f(1.6f, 1.6f);
        // Both selection sprites share this spot, so the art must place each dino on its own side.
        sprite.Position = new Vector2f(-200, -200); 
    }
}
