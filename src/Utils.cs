using SFML.Graphics;
using SFML.System;

/// <summary>
/// Shared helpers for colours, rectangles, colliders and the camera.
/// </summary>
public static class Utils
{
    public static Color ColorFromRGB(int r, int g, int b)
    {
        return new Color((byte)r, (byte)g, (byte)b);
    }

    /// <summary>
    /// A filled rectangle, used for hearts and enemy markers.
    /// </summary>
    public static RectangleShape DrawRect(Vector2f position, float width, float height, Color color)
    {
        return new RectangleShape(new Vector2f(width, height))
        {
            Position = position,
            FillColor = color
        };
    }

    /// <summary>
    /// An unfilled rectangle outlined in color, used for hitboxes and the teleporter trigger.
    /// </summary>
    public static RectangleShape DrawRectOutline(Vector2f position, float width, float height, Color color)
    {
        return new RectangleShape(new Vector2f(width, height))
        {
            Position = position,
            FillColor = Color.Transparent,
            OutlineColor = color,
            OutlineThickness = 1f
        };
    }

    /// <summary>
    /// A wall from position; a negative width or height extends it the other way.
    /// </summary>
    public static RectangleShape DrawBorderline(Vector2f position, float width, float height, Color color)
    {
        return DrawRect(position, width, height, color);
    }

    /// <summary>
    /// The sprite's global bounds moved in by (left, top) and made width narrower and height lower.
    /// </summary>
    public static FloatRect GetBounds(Sprite sprite, float left, float top, float width, float height)
    {
        FloatRect bounds = sprite.GetGlobalBounds();
        return new FloatRect(bounds.Left + left, bounds.Top + top, bounds.Width - width, bounds.Height - height);
    }

    public static void Rotate(Sprite sprite, float angle)
    {
        sprite.Rotation = angle;
    }

    public static float Distance(Vector2f a, Vector2f b)
    {
        return MathF.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
    }

    /// <summary>
    /// Centres the window's view between the two dinos and keeps the view's size.
    /// </summary>
    public static void CameraViewPoint(Player player1, Player player2, RenderWindow window)
    {
        FloatRect first = player1.playerSprite.GetGlobalBounds();
        FloatRect second = player2.playerSprite.GetGlobalBounds();
        View view = window.GetView();
        view.Center = new Vector2f((first.Left + first.Width / 2 + second.Left + second.Width / 2) / 2,
            (first.Top + first.Height / 2 + second.Top + second.Height / 2) / 2);
        window.SetView(view);
    }
}
