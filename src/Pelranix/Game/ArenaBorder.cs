/*
 * Builds eight transparent collision rectangles named border1 to border8. Four are 5-pixel walls
 * that frame the region from (1870, 50) to (3185, 1175), and four are 170 by 170 blocks in its
 * corners.
 */
using SFML.Graphics;
using SFML.System;

namespace Pelranix.Game;

/// <summary>
/// Invisible walls of the arena. Arena and CollisionArena read pvpEnabled; Arena clears it and sets it again.
/// </summary>
public class ArenaBorder : GameObject
{
    public readonly Dictionary<string, RectangleShape> borders = [];
    public bool pvpEnabled = true;
    public override void Initialize()
    {
        Vector2f[] positions =
        {
            new(3180, 50), new(1870, 50), new(1870, 1170), new(1870, 50), new(3000, 50), new(1870, 50), new(1870, 970), new(3000, 970)
        };
        // The three arrays are read by the same index, so an entry added to one must be added to
        // all three.
        int[] wValue = { 5, 1295, 1295, 5, 170, 170, 170, 170 };
        int[] hValue = { 1120, 5, 5, 1120, 170, 170, 170, 170 };

        for (int i = 0; i < positions.Length; i++)
        {
            string name = "border" + (i + 1);
            RectangleShape borderRectangle = Utils.DrawBorderline(positions[i], wValue[i], hValue[i], Color.Transparent);
            borders.Add(name, borderRectangle);
        }

    }

    public override void Update(float deltaTime)
    {

    }
    public override void Draw(RenderWindow window)
    {
        foreach (var i in borders.Values)
        {
            window.Draw(i);
        }
    }
}
