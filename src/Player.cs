/*
 * Runs one player dinosaur. Initialize must run before Update or Draw, because it builds the
 * timers, the frame-count table, the sprite and the hearts. Each Update picks an animation state
 * from the input keys and from flags that other code sets (isDead, isHurt, the IsCollition*
 * flags). It then moves the sprite by speed times deltaTime, cuts the matching cell from a 5-by-24
 * sprite sheet and reloads the texture from normalSpritePath. Draw refreshes playerBounds. Two
 * one-shot timers later return attack and hurt animations to their idle pose.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using System.Timers;

using static Utils;
using static InputManager;
using static AssetManager;


/// <summary>
/// Represents the player object in the game.
/// </summary>
public class Player : GameObject
{
// For default dino sprite
public string normalSpritePath = "./Assets/dino1_move_normal.png";
// Collition spirte paths
public string spritePathCrown = "./Assets/dino1_move_crown.png";
public string spritePathHelmet = "./Assets/dino1_move_helmet.png";
/// <summary>
/// The sprite position is the player's world position; MainGame reads it to compute the distance
/// between the players.
/// </summary>
public Sprite playerSprite;
// Different keys to move the player
public Keyboard.Key attackKey;
public Keyboard.Key up;
public Keyboard.Key down;
public Keyboard.Key right;
public Keyboard.Key left;
    /// <summary>
    /// Other code sets these flags. Here, Sword switches the attack variant, Helmet or Crown swaps
    /// the texture path, Shrink sets the scale, and MainGame reads Speed to pick the movement
    /// speed.
    /// </summary>
    public bool IsCollitionCrownPlayer = false;
    public bool IsCollitionHelmetPlayer = false;
    public bool IsCollitionSwordPlayer = false;
    public bool IsCollitionSpeedPlayer = false;
    public bool IsCollitionShrinkPlayer = false;
    public bool IsCollitionFirePlayer = false;
    /// <summary>
    /// The sheet is split into 5 equal columns of frames and 24 rows. For example, a 500x2400
    /// texture gives 100x100 cells.
    /// </summary>
    public const int PLAYER_TILING_X = 5;
    public const int PLAYER_TILING_Y = 24;
    private enum AnimationType
    {
        IdleRight, IdleLeft, IdleDown, IdleUp, RunRight, HurtRight, DeadRight, RunLeft, HurtLeft, DeadLeft, RunDown,
        HurtDown, DeadIdleRight, RunUp, HurtUp, DeadIdleLeft, AttackRight, AttackLeft, AttackDown, AttackUp, SwordRight, SwordLeft, 
        SwordDown, SwordUp
    }
    private AnimationType currentAnimation = AnimationType.IdleDown;
    /// <summary>
    /// Never reset; the frame index is the integer part of this value modulo the current
    /// animation's frame count.
    /// </summary>
    private float animationTime;
    private Dictionary<AnimationType, int> frameCountPerAnimation;
    public float speed;
    /// <summary>
    /// Holds the position from before the latest move step.
    /// </summary>
    public Vector2f storePreviousPosition;
    private System.Timers.Timer attackTimer;
    private System.Timers.Timer hurtTimer;
    /// <summary>
    /// Cleared on each attack press and set again when the attack timer fires; this class never
    /// reads it.
    /// </summary>
    public bool canAttack = true;
    /// <summary>
    /// Set by other code. Cleared by the hurt timer.
    /// </summary>
    public bool isHurt;
    /// <summary>
    /// Rebuilt in Draw, so it always matches the position as of the last drawn frame.
    /// </summary>
    public FloatRect playerBounds;
    public readonly List<RectangleShape> playerLives = new List<RectangleShape>();
    /// <summary>
    /// Used only as the number of hearts created in Initialize.
    /// </summary>
    public int numPlayerLives = 3;
    public bool isDead;
    public Color colorBossHelmet = ColorFromRGB(102,254,254);
    public Color colorCrown = ColorFromRGB(249,202,32);
/// <summary>
/// Initializes the player object, 
/// setting up timers and animation frame counts, 
/// and drawing player lives.
/// </summary>
public override void Initialize()
{
    // One-shot timers: the attack lasts 200 ms and the hurt lasts 100 ms after they start.
    SetupTimer(ref attackTimer, 200, OnAttackTimerElapsed);
    SetupTimer(ref hurtTimer, 100, OnHurtTimerElapsed);

    frameCountPerAnimation = new Dictionary<AnimationType, int>
    {
        { AnimationType.IdleRight, 2 },
        { AnimationType.IdleLeft, 2 },
        { AnimationType.IdleDown, 2 },
        { AnimationType.IdleUp, 1 },
        { AnimationType.RunRight, 3 },
        { AnimationType.HurtRight, 2 },
        { AnimationType.DeadRight, 4 },
        { AnimationType.RunLeft, 3 },
        { AnimationType.HurtLeft, 2 },
        { AnimationType.DeadLeft, 4 },
        { AnimationType.RunDown, 3 },
        { AnimationType.HurtDown, 2 },
        { AnimationType.DeadIdleLeft, 1 },
        { AnimationType.RunUp, 3 },
        { AnimationType.HurtUp, 2 },
        { AnimationType.DeadIdleRight, 1 },
        { AnimationType.AttackRight, 5 },
        { AnimationType.AttackLeft, 5 },
        { AnimationType.AttackDown, 5 },
        { AnimationType.AttackUp, 5 },
        { AnimationType.SwordRight, 5 },
        { AnimationType.SwordLeft, 5 },
        { AnimationType.SwordDown, 5 },
        { AnimationType.SwordUp, 5 },
    };

    AssetManager.Instance.LoadTexture("playerTexture", normalSpritePath);
    playerSprite = new Sprite(AssetManager.Instance.Textures["playerTexture"])
    {
        Position = new Vector2f(400, 350)
    };
    // Seeded so the value is valid before the first move.
    storePreviousPosition = playerSprite.Position;
    // Shows a single cell. Integer division truncates, so for a 503-pixel-wide sheet the cell is
    // 100 pixels wide.
    playerSprite.TextureRect = new IntRect(0, 0, (int)(AssetManager.Instance.Textures["playerTexture"].Size.X / PLAYER_TILING_X), 
    (int)(AssetManager.Instance.Textures["playerTexture"].Size.Y / PLAYER_TILING_Y));

    // Number of players hearts
    for(int i = 0; i < numPlayerLives; i++)
    {
        // Hearts start at x = 0, 20 and 40; Update moves them above the sprite every frame.
        RectangleShape roundHeart = DrawRect(new Vector2f(i * 20, 10), 15, 15, SFML.Graphics.Color.Red);
        playerLives.Add(roundHeart);
    }
}
/// <summary>
/// Updates the player's animation, manages player state, 
/// and handles various player actions.
/// </summary>
/// <param name="deltaTime">The time elapsed since the last update.</param>
public override void Update(float deltaTime)
{
    // Determine the animation speed at which the player will transition between different player states
    PlayerScale();

    // Eight frames per second while alive, one while dead, so the death animation plays slowly.
    var animationSpeed = isDead ? 1 : 8;
    // Animate dino sprites according to possibles states of the player
    animationTime += deltaTime * animationSpeed;
    // For example, RunRight has 3 frames: at speed 8 with deltaTime 0.016, animationTime grows by
    // 0.128 a frame, and a value of 2.6 gives frame 2.
    int frameX = (int)(animationTime % frameCountPerAnimation[this.currentAnimation]);
    int spriteX = frameX * playerSprite.TextureRect.Width;
    // For example, RunLeft has the value 7, so its frames are read from row 7.
    int spriteY = (int)this.currentAnimation * playerSprite.TextureRect.Height;
    playerSprite.TextureRect = new IntRect(spriteX, spriteY, playerSprite.TextureRect.Width, playerSprite.TextureRect.Height);
    
    // This first 'if' handles the player death animations
    if(isDead)
    {
        // Serves to check if it's the last sprite of the dinosaurs` death animation
        bool isDeadAnimationComplete = frameX == frameCountPerAnimation[this.currentAnimation] - 1;

        // The first dead Update turns an idle or run pose into DeadLeft or DeadRight. That
        // animation then plays until its last frame and settles on a one-frame DeadIdle pose. Hurt
        // and attack poses aren't listed, so death starts only after a timer has returned them to
        // idle.
        switch(this.currentAnimation)
        {
            case AnimationType.DeadLeft:
                // frameX was computed above from this state's frame count, so the check fires on
                // the last of the 4 frames.
                if (isDeadAnimationComplete)
                    this.currentAnimation = AnimationType.DeadIdleLeft;
                break;
            // Left- and down-facing poses fall to the left; up- and right-facing poses fall to the
            // right.
            case AnimationType.IdleLeft:
            case AnimationType.RunLeft:
            case AnimationType.IdleDown:
            case AnimationType.RunDown:
                this.currentAnimation = AnimationType.DeadLeft;
                break;

            case AnimationType.DeadRight:
                if (isDeadAnimationComplete)
                    this.currentAnimation = AnimationType.DeadIdleRight;
                break;
            case AnimationType.IdleUp:
            case AnimationType.IdleRight:
            case AnimationType.RunRight:
            case AnimationType.RunUp:
                this.currentAnimation = AnimationType.DeadRight;
                break;
        }
    }
    else // In any other state but death (when dinos are alive)
    {
        // Up key pressed
        if(InputManager.Instance.GetKeyPressed(up))
        {
            // Only one direction moves per frame, with priority up, left, down, then right, so
            // there is no diagonal motion. At speed 400 and deltaTime 0.016 a step is 6.4 pixels.
            this.storePreviousPosition = playerSprite.Position;
            this.playerSprite.Position += new Vector2f(0, -1 * speed * deltaTime);
            this.currentAnimation = AnimationType.RunUp;
        }
        // Left key pressed
        else if(InputManager.Instance.GetKeyPressed(left))
        {
            this.storePreviousPosition = playerSprite.Position;
            this.playerSprite.Position += new Vector2f(-1 * speed * deltaTime, 0);
            this.currentAnimation = AnimationType.RunLeft;
        }
        // Down key pressed
        else if(InputManager.Instance.GetKeyPressed(down))
        {
            this.storePreviousPosition = playerSprite.Position;
            this.playerSprite.Position += new Vector2f(0, 1 * speed * deltaTime);
            this.currentAnimation = AnimationType.RunDown;
        }
        // Right key pressed
        else if(InputManager.Instance.GetKeyPressed(right))
        {
            this.storePreviousPosition = playerSprite.Position;
            this.playerSprite.Position += new Vector2f(1 * speed * deltaTime, 0);
            this.currentAnimation = AnimationType.RunRight;
        }
        else
        {
            // Checks what the animation would be when keys are released
            switch(this.currentAnimation)
            {
                // With no direction key held, a run becomes the matching idle pose. Attack, hurt
                // and other states are left unchanged.
                case AnimationType.RunDown:
                    currentAnimation = AnimationType.IdleDown;
                    break;
                case AnimationType.RunLeft:
                    currentAnimation = AnimationType.IdleLeft;
                    break;
                case AnimationType.RunRight:
                    currentAnimation = AnimationType.IdleRight;
                    break;
                case AnimationType.RunUp:
                    currentAnimation = AnimationType.IdleUp;
                    break;
            }
        }

        // If attack key pressed 
        if(InputManager.Instance.GetKeyPressed(attackKey))
        {
            // If player gets the sword collition, attack animation changes to sword variant
            if(IsCollitionSwordPlayer)
            {
                // Only idle poses start an attack, so pressing attack while running leaves the run
                // animation. The attack timer still restarts below.
                switch(this.currentAnimation)
                {
                    case AnimationType.IdleDown:
                        this.currentAnimation = AnimationType.SwordDown;
                        break;

                    case AnimationType.IdleLeft:
                        this.currentAnimation = AnimationType.SwordLeft;
                        break;

                    case AnimationType.IdleRight:
                        this.currentAnimation = AnimationType.SwordRight;
                        break;

                    case AnimationType.IdleUp:
                        this.currentAnimation = AnimationType.SwordUp;
                        break;
                }
            } // Only normal attack sprites
            else
            {
                   switch(this.currentAnimation)
                {
                    case AnimationType.IdleDown:
                        this.currentAnimation = AnimationType.AttackDown;
                        break;

                    case AnimationType.IdleLeft:
                        this.currentAnimation = AnimationType.AttackLeft;
                        break;

                    case AnimationType.IdleRight:
                        this.currentAnimation = AnimationType.AttackRight;
                        break;

                    case AnimationType.IdleUp:
                        this.currentAnimation = AnimationType.AttackUp;
                        break;
                } 
            }
            // Prevent spam attacking by using an attack timer
            this.canAttack = false;
            // Stopping before Start restarts the full 200 ms on every press.
            this.attackTimer.Stop(); 
            this.attackTimer.Start(); 
        }

        // Handles the case when the dinosaur has been hit by an enemy
        if(isHurt)
        {
            // The hurt pose is only set from idle or run poses. The timer clears isHurt when it
            // fires.
            switch(this.currentAnimation)
            {
                case AnimationType.IdleDown:
                case AnimationType.RunDown:
                    this.currentAnimation = AnimationType.HurtDown;
                    break;
                case AnimationType.IdleLeft:
                case AnimationType.RunLeft:
                    this.currentAnimation = AnimationType.HurtLeft;
                    break;
                case AnimationType.IdleRight:
                case AnimationType.RunRight:
                    this.currentAnimation = AnimationType.HurtRight;
                    break;
                case AnimationType.IdleUp:
                case AnimationType.RunUp:
                    this.currentAnimation = AnimationType.HurtUp;
                    break;
            }
            this.hurtTimer.Start();
        }
    }
    // If player picks helmet, sprite changes into a helmeted variant
    if(IsCollitionHelmetPlayer)
    {
        // The path is overwritten in place, so the helmet or crown look stays after the flag
        // clears. Helmet wins when both flags are set.
        normalSpritePath = spritePathHelmet;
    }// Same goes when a crown is picked
    else if(IsCollitionCrownPlayer)
    {
        normalSpritePath = spritePathCrown;
    }

    // Runs every frame, so path changes made in the menu or here show up at once.
    AssetManager.Instance.LoadTexture("playerTexture", normalSpritePath);
    playerSprite.Texture = AssetManager.Instance.Textures["playerTexture"];

    // Manage player lives
    for (int i = 0; i < playerLives.Count; i++)
    {
        // Heart i sits i*20 pixels right of the sprite origin and 30 pixels above it.
        playerLives[i].Position = new Vector2f(this.playerSprite.Position.X + i * 20, this.playerSprite.Position.Y - 30);
    }
}
/// <summary>
/// Draws the player sprite and player lives onto the window.
/// </summary>
/// <param name="window">The render window.</param>
public override void Draw(RenderWindow window)
{
    window.Draw(playerSprite);
    // The collision box is recomputed here, after the frame's Update, from the current sprite.
    playerBounds = Utils.GetBounds(playerSprite,60, 30, 120, 50); // Collider
    
    foreach(var roundHeart in playerLives)
    {
        window.Draw(roundHeart);
    }
}
/// <summary>
/// Method public for killing the player
/// </summary>     
    public void Destroy()
    {
        // Update sees this flag on the next frame: it starts the fall animation and skips
        // movement, attack and hurt handling.
        isDead = true;
    }
/// <summary>
/// Method to set player back in a specific position
/// </summary>
    public void SetBack()
    {
        // Returns to the same spawn point as Initialize; storePreviousPosition isn't changed.
        playerSprite.Position = new Vector2f(400, 350);
    }

    /// <summary>
    /// ref lets this helper assign the timer field. With AutoReset false, each Start fires the
    /// handler only once.
    /// </summary>
    private void SetupTimer(ref System.Timers.Timer timer, int interval, ElapsedEventHandler elapsedHandler)
    {
        timer = new System.Timers.Timer(interval);
        timer.AutoReset = false;
        timer.Elapsed += elapsedHandler;
    }

    /// <summary>
    /// Returns an attack or sword pose to the idle pose facing the same way.
    /// </summary>
    private void OnAttackTimerElapsed(object? sender, ElapsedEventArgs e)
    {
        canAttack = true;

        switch(this.currentAnimation)
        {
            case AnimationType.AttackDown:
            case AnimationType.SwordDown:
                this.currentAnimation = AnimationType.IdleDown;
                break;

            case AnimationType.AttackLeft:
            case AnimationType.SwordLeft:
                this.currentAnimation = AnimationType.IdleLeft;
                break;

            case AnimationType.AttackRight:
            case AnimationType.SwordRight:
                this.currentAnimation = AnimationType.IdleRight;
                break;

            case AnimationType.AttackUp:
            case AnimationType.SwordUp:
                this.currentAnimation = AnimationType.IdleUp;
                break;
        }
    }

    /// <summary>
    /// Ends the hurt pose the same way and clears isHurt so the hurt branch stops running.
    /// </summary>
    private void OnHurtTimerElapsed(object? sender, ElapsedEventArgs e)
    {
        switch(this.currentAnimation)
        {
            case AnimationType.HurtDown:
                this.currentAnimation = AnimationType.IdleDown;
                break;
            case AnimationType.HurtLeft:
                this.currentAnimation = AnimationType.IdleLeft;
                break;
            case AnimationType.HurtRight:
                this.currentAnimation = AnimationType.IdleRight;
                break;
            case AnimationType.HurtUp:
                this.currentAnimation = AnimationType.IdleUp;
                break;
        }
        this.isHurt = false;
    }
    // Chages player's size normally or small when collitioning with the shrink item
    public void PlayerScale()
    {
        // Called at the start of every Update, so clearing the flag restores the full 3.5 scale on
        // the next frame.
        if(IsCollitionShrinkPlayer)
        {
            playerSprite.Scale = new Vector2f(1.2f, 1.2f); 
        }
        else
        {
            playerSprite.Scale = new Vector2f(3.5f, 3.5f); 
        }
    }
}
