/*
 * Provides an animated pickup that sits at one of five fixed arena spots. Initialize loads a
 * two-frame texture, picks a spot with RandomDrop and crops the sprite to one frame. Update steps
 * the frame. Draw paints the sprite and refreshes helmetBounds, which the collision code reads.
 * Destroy parks it far off screen.
 */
using SFML.Graphics;
using SFML.System;

namespace Pelranix.Game;

public class BossHelmet : GameObject
{
    public Sprite? helmetSprite;

    /// <summary>
    /// animationTime grows by 2 for each second of deltaTime, which sets the frame rate.
    /// </summary>
    private readonly float animationSpeed = 2f;
    private readonly List<int> list = [0, 1, 2, 3, 4];
    private readonly Random random = new();

    private bool isCollected;
    private bool isSpawned;
    private float animationTime;
    /// <summary>
    /// The texture holds 2 frames side by side in 1 row, and each frame is a half-width crop.
    /// </summary>
    private const int SPRITE_TILING_X = 2;
    private const int SPRITE_TILING_Y = 1;
    private int[]? frameCountPerAnimation;
    private AnimationType currentAnimation = AnimationType.SpriteUPDown;

    public FloatRect helmetBounds;

    public enum AnimationType
    {
        SpriteUPDown,

    }
    public override void Initialize()
    {
        AssetManager.Instance.LoadTexture("helmetTexture", "./Assets/idle_boss_helmet.png");
        helmetSprite = new Sprite(AssetManager.Instance.Textures["helmetTexture"])
        {
            Scale = new Vector2f(2f, 2f)
        };

        // RandomDrop writes helmetSprite.Position, so it must follow the sprite's creation.
        RandomDrop();

        frameCountPerAnimation =
        [
            SPRITE_TILING_X
        ];

        helmetSprite.TextureRect = new IntRect(0, 0, (int)AssetManager.Instance.Textures["helmetTexture"].Size.X / SPRITE_TILING_X, (int)AssetManager.Instance.Textures["helmetTexture"].Size.Y / SPRITE_TILING_Y);
    }

    public override void Update(float deltaTime)
    {
        animationTime += deltaTime * animationSpeed;
        // The frame index is the whole part of animationTime mod 2. At 1.3 it is 1, so x equals
        // one frame width; at 2.4 it is 0 again. The frame therefore switches every 0.5 seconds.
        int textureCoordX = (int)(animationTime % frameCountPerAnimation[(int)currentAnimation]) * helmetSprite.TextureRect.Width;
        int textureCoordY = (int)currentAnimation * helmetSprite.TextureRect.Height;
        helmetSprite.TextureRect = new IntRect(textureCoordX, textureCoordY, helmetSprite.TextureRect.Width, helmetSprite.TextureRect.Height);
    }
    public override void Draw(RenderWindow window)
    {
        window.Draw(helmetSprite);
        // Bounds are refreshed only here, so collision tests between draws use the box from the
        // last drawn frame.
        helmetBounds = Utils.GetBounds(helmetSprite, 20, 30, 50, 50);

    }
    public void Destroy()
    {
        helmetSprite.Position = new Vector2f(-6000, -6000);
        isSpawned = false;
    }
    public void RandomDrop()
    {
        // Each of the five spots is equally likely, and the switch covers every value the list
        // holds.
        int randomDrop = random.Next(list.Count);
        switch (list[randomDrop])
        {
            case 0:
                helmetSprite.Position = new Vector2f(2400, 200);
                break;
            case 1:
                helmetSprite.Position = new Vector2f(3000, 200);
                break;
            case 2:
                helmetSprite.Position = new Vector2f(2400, 1000);
                break;
            case 3:
                helmetSprite.Position = new Vector2f(2000, 800);
                break;
            case 4:
                helmetSprite.Position = new Vector2f(3000, 800);
                break;
        }
    }
}
