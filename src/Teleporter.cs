using SFML.Graphics;
using SFML.System;

/// <summary>
/// Represents a teleporter object in the game.
/// </summary>
public class Teleporter : GameObject
{
    /// <summary>
    /// Stays off screen until all runes are lit, so collision can't touch it earlier.
    /// </summary>
    public RectangleShape trigger;
    /// <summary>
    /// Texture paths of the different teleport activation runes and the teleporter.
    /// </summary>
    public readonly string[] texturePaths = new string[] 
    { 
        "./Assets/teleporter_off.png", 
        "./Assets/teleporter_1.png", 
        "./Assets/teleporter_2.png", 
        "./Assets/teleporter_3.png", 
        "./Assets/teleporter_4.png" 
    };
    /// <summary>
    /// Array of teleporter sprites.
    /// </summary>
    private readonly Sprite[] teleporterSprites = new Sprite[textureNames.Length];
    public Sprite? teleportSprite; 
    public Sprite? rune1Sprite; 
    public Sprite? rune2Sprite; 
    public Sprite? rune3Sprite; 
    public Sprite? rune4Sprite; 
    public bool isRune1active;
    public bool isRune2active;
    public bool isRune3active;
    public bool isRune4active;
    public bool triggerTrue;

    /// <summary>
    /// A static field is initialized before instance fields, so the array size above is already
    /// known.
    /// </summary>
    static readonly string[] textureNames = new string[]
    {
        "teleportTexture",
        "rune1Texture",
        "rune2Texture",
        "rune3Texture",
        "rune4Texture",
    };
/// <summary>
/// Initializes the teleporter by loading textures and creating sprite instances.
/// </summary>
    public override void Initialize()
    {
        for (int i = 0; i < textureNames.Length; i++)
        {
            AssetManager.Instance.LoadTexture(textureNames[i], texturePaths[i]);

            // All sprites share one position, so each rune image is an overlay over the base
            // teleporter.
            teleporterSprites[i] = new Sprite(AssetManager.Instance.Textures[textureNames[i]])
            {
                Scale = new Vector2f(3f, 3f),
                Position = new Vector2f(2065, 490)
            };
        }
        // Index 0 is the inactive teleporter, 1 to 4 are the runes, matching the path order.
        teleportSprite = teleporterSprites[0];
        rune1Sprite = teleporterSprites[1];
        rune2Sprite = teleporterSprites[2];
        rune3Sprite = teleporterSprites[3];
        rune4Sprite = teleporterSprites[4];
        // Transparent outline at a far off-screen point keeps it away from the players until
        // moved.
        trigger = Utils.DrawRectOutline(new Vector2f(-66666, -66666), 110, 80, SFML.Graphics.Color.Transparent);
    }
/// <summary>
/// Updates the teleporter based on the elapsed time.
/// </summary>
/// <param name="deltaTime">The time elapsed since the last update.</param>
    public override void Update(float deltaTime) 
    { 
        // Runes can be lit in any order; the trigger moves once all four are set and stays there.
        if(isRune1active && isRune2active && isRune3active && isRune4active)
        {
            trigger.Position = new Vector2f(2220, 600);
        }
    }
/// <summary>
/// Draws the teleporter onto the specified RenderWindow.
/// </summary>
/// <param name="window">The RenderWindow to draw on.</param>
    public override void Draw(RenderWindow window) 
    {
        window.Draw(teleportSprite);

        // Each lit rune is drawn over the base, so lit runes add up.
        if(isRune1active)
        {
            window.Draw(rune1Sprite);
        }
        if(isRune2active)
        {
            window.Draw(rune2Sprite);
        }
        if(isRune3active)
        {
            window.Draw(rune3Sprite);
        }
        if(isRune4active)
        {
            window.Draw(rune4Sprite);
        }
        
        window.Draw(trigger);
    }
}
