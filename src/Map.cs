using SFML.Graphics;
using SFML.System;

/// <summary>
/// Represents the map in the game.
/// Inherits from the GameObject class.
/// </summary>
public class Map : GameObject
{
    /// <summary>
    /// Keys run "border1" to "border21", in the order of the position array.
    /// </summary>
    public readonly Dictionary<string, RectangleShape> borders = new Dictionary<string, RectangleShape>();
    private Sprite? mapSprite;
    private Sprite? rulesSprite;

    /// <summary>
    /// Initializes the map, loading textures and setting positions.
    /// </summary>
    public override void Initialize()
    {
        // Map is scaled three times, so border coordinates below are in scaled world units.
        AssetManager.Instance.LoadTexture("mapTexture", "./Assets/map.png");
        mapSprite = new Sprite(AssetManager.Instance.Textures["mapTexture"])
        {
            Scale = new Vector2f(3f, 3f)
        };

        AssetManager.Instance.LoadTexture("rulesTexture", "./Assets/rules.png");
        rulesSprite = new Sprite(AssetManager.Instance.Textures["rulesTexture"])
        {
            Scale = new Vector2f(1f, 1f),
            Position = new Vector2f(-480, -40)
        };

        // Borderline index arrays
        Vector2f[] bordersPositions = new Vector2f[]
        {
            // ARENA
            new Vector2f(290, 290),
            new Vector2f(290, 760),
            new Vector2f(650, 760),
            new Vector2f(650, 1270),
            new Vector2f(1660, 1270),
            new Vector2f(1660, 1075),
            new Vector2f(1030, 1075),
            new Vector2f(1030, 760),
            new Vector2f(1165, 760),
            new Vector2f(1165, 955),
            new Vector2f(1800, 955),
            new Vector2f(1800, 1170),
            new Vector2f(2420, 1170),
            new Vector2f(2420, 480),
            new Vector2f(2040, 480),
            new Vector2f(2040, 280),
            new Vector2f(1165, 275),
            new Vector2f(1170, 575),
            new Vector2f(655, 575),
            new Vector2f(655, 290),
            // SHOP
            new Vector2f(1770, 540)
        };
        // Each entry pairs with the position and size at the same index; all three arrays must
        // stay the same length or the loop reads past the shorter ones.
        int[] rotation = new int[]
        {
            // ARENA
            5, 360,
            5, 1010,
            5, -630,
            5, 135,
            5, 635,
            5, 620,
            5, -380,
            5, -875,
            5, -515,
            5, -365,
            // SHOP
            70
        };
        // Negative lengths extend the line the other way from its start point.
        int[] size = new int[]
        {
            // ARENA
            470, 5,
            500, 5,
            -195, 5,
            -315, 5,
            195, 5,
            215, 5,
            -690, 5,
            -200, 5,
            300, 5,
            -285, 5,
            // SHOP
            140
        };

        // Create all borderlines using the information provided above and save it in the dictionary
        for (int i = 0; i < bordersPositions.Length; i++)
        {
            // Names must be unique; Add throws on a duplicate key, so calling Initialize twice
            // fails.
            string name = "border" + (i + 1);
            // Transparent borders still collide but stay invisible over the map art.
            RectangleShape border = Utils.DrawBorderline(bordersPositions[i], rotation[i], size[i], Color.Transparent);
            borders.Add(name, border);
        }
    }
    /// <summary>
    /// Updates the map state based on the elapsed time.
    /// </summary>
    /// <param name="deltaTime">The time elapsed since the last update.</param>
    public override void Update(float deltaTime) { }
    /// <summary>
    /// Draws the map on the specified RenderWindow.
    /// </summary>
    /// <param name="window">The RenderWindow to draw on.</param>
    public override void Draw(RenderWindow window)
    {
        window.Draw(mapSprite);
        window.Draw(rulesSprite);
        // Borders are drawn last so they would sit above the map and rules if given a color.
        foreach(var border in borders.Values)
        {
            window.Draw(border);
        }
    }
}
