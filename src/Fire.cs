/*
 * A fireball projectile. Initialize loads the fire texture into a sprite, and SetDirection then
 * sets its unit heading and rotation. Each Update moves the sprite at constant speed, steps a
 * three-frame animation and refreshes the public fireBounds rectangle. Initialize must run before
 * SetDirection or Update, since both use the sprite it creates. EnemyHandler advances
 * ClearDelayTimer to decide when to drop the fireball.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;

public class Fire : GameObject
{
    
    private const int FIRE_TILING_X = 5; // Number sprite per row in sprite sheet
    private const int FIRE_TILING_Y = 1; // Number of sprite per column in sprite sheet
    /// <summary>
    /// Speed is in units per second: at a deltaTime of 0.016 a ball moves 3.2.
    /// </summary>
    private const float speed = 200f;
    private int[] frameCountPerAnimation;
    private AnimationType currentAnimation = AnimationType.FireMove; 
    private Vector2f direction;

    public enum Direction
    {
        Up,
        Down,
        Left,
        Right
    }

    private float animationTime = 0f;
    private float animationSpeed = 8f;

    public Sprite fireSprite;
    private Vector2f originPosition;

    public float ClearDelayTimer = 0f;
    public FloatRect fireBounds;
    public override void Initialize()
    {
        AssetManager.Instance.LoadTexture("fireTexture", "./Assets/fire.png");

        fireSprite = new Sprite(AssetManager.Instance.Textures["fireTexture"]);
        fireSprite.Scale = new Vector2f(1.5f, 1.5f);
        fireSprite.Position = originPosition;

        frameCountPerAnimation = new int[]
        {
            3
        };

        fireSprite.TextureRect = new IntRect(0, 0, (int)(AssetManager.Instance.Textures["fireTexture"].Size.X / FIRE_TILING_X), (int)(AssetManager.Instance.Textures["fireTexture"].Size.Y/FIRE_TILING_Y));
        // The scale ends at 1.5 times 2, which is 3.
        fireSprite.Scale *= 2f;
    }

    enum AnimationType
    {
        FireMove
    }

    public override void Update(float deltaTime)
    {
        ProjectileMovement(deltaTime);

        animationTime += deltaTime * animationSpeed;
        // With speed 8 and three frames, animationTime 4.5 gives 4.5 % 3 = 1.5, so frame 1; the
        // frame steps about eight times a second.
        int currentFrame = (int)(animationTime % frameCountPerAnimation[(int)currentAnimation]);
        int xRect = currentFrame * fireSprite.TextureRect.Width;
        int yRect = (int)currentAnimation * fireSprite.TextureRect.Height; // Can replace 0 with y axis 

        fireSprite.TextureRect = new IntRect(xRect, yRect, fireSprite.TextureRect.Width, fireSprite.TextureRect.Height);

        // Recomputed in both Update and Draw, so the public rectangle follows the moving sprite.
        fireBounds = Utils.GetBounds(fireSprite, 50, 100, 100, 200);
    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(fireSprite);
        fireBounds = Utils.GetBounds(fireSprite, 50, 100, 100, 200);
    }

    public void ProjectileMovement(float deltaTime)
    {
        // move the object by direction and speed
        fireSprite.Position += direction * speed * deltaTime;
    }

    /// <summary>
    /// Directions are unit vectors in screen coordinates, where y grows downward, so Up is (0,-1).
    /// Right keeps the sheet's unrotated orientation.
    /// </summary>
    public void SetDirection(Direction dir)
    {
        switch(dir)
        {
            case Direction.Up:
                direction = new Vector2f(0, -1); 
                Utils.Rotate(fireSprite, 270f);
                break;
            case Direction.Down:
                direction = new Vector2f(0, 1);
                Utils.Rotate(fireSprite, 90f);
                break;
            case Direction.Left:
                direction = new Vector2f(-1, 0);
                Utils.Rotate(fireSprite, 180f);
                break;
            case Direction.Right:
                direction = new Vector2f(1, 0);
                break;
            default:
                break;
        }
    }
}
