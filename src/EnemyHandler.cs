/*
 * Runs four fixed enemies that shoot fireballs. Initialize loads the shared sprite sheet and
 * builds each enemy's sprite, hitbox and three red life squares. Each Update steps a two-frame
 * idle animation, pins the life squares beside their enemy, fires a volley when emitTimer reaches
 * emitInterval, and moves fireballs, dropping each one after ten seconds. Enemy N is tied by name
 * to hitboxN, enemyNLives, numEnemyNLives, storeAllProjectilesN and shouldDrawProjectilesN. That
 * flag gates both the enemy's shooting and its hitbox drawing.
 */
using SFML.Graphics;
using SFML.System;

using System.Collections.Generic;

public class EnemyHandler : GameObject
{
    public RectangleShape hitbox1;
    public RectangleShape hitbox2;
    public RectangleShape hitbox3;
    public RectangleShape hitbox4;
    /// <summary>
    /// One red square per remaining life. RemoveLives deletes from the end, so each list's length
    /// must equal its numEnemyNLives count, which starts at 3 to match defaultLives.
    /// </summary>
    public List<RectangleShape> enemy1Lives = new List<RectangleShape>();
    public List<RectangleShape> enemy2Lives = new List<RectangleShape>();
    public List<RectangleShape> enemy3Lives = new List<RectangleShape>();
    public List<RectangleShape> enemy4Lives = new List<RectangleShape>();
    public int numEnemy1Lives = 3;
    public int numEnemy2Lives = 3;
    public int numEnemy3Lives = 3;
    public int numEnemy4Lives = 3;

    private Sprite enemy1;
    private Sprite enemy2;
    private Sprite enemy3;  
    private Sprite enemy4;
    
    private bool isDestroyed = false;
    private Color colorEnemy = Utils.ColorFromRGB(68, 241, 254);

    /// <summary>
    /// Grows by deltaTime times animationSpeed. With speed 2 and two frames, the idle frame flips
    /// every half second.
    /// </summary>
    private float animationTime = 0f;
    private float animationSpeed = 2f;

    private const int SPRITE_TILING_X = 2; // Number sprite per row in sprite sheet
    private const int SPRITE_TILING_Y = 1; // Number of sprite per column in sprite sheet

    /// <summary>
    /// Initialize fills this array. Update reads index 0 to wrap the frame number, so calling
    /// Update before Initialize fails on the null array.
    /// </summary>
    private int[] frameCountPerAnimation;

    private List<Sprite> enemySprites;

    private int defaultLives = 3; // Number of lives at the start
    private float xOffsetLives = 20f; // Horizontal distance between each lives   
    private float yOffsetLives = 40f; // vertical distance between each lives
    /// <summary>
    /// Holds every live fireball from all four enemies. Update and Draw walk this list, while the
    /// storeAllProjectiles lists only group the fireballs per enemy.
    /// </summary>
    public List<Fire> projectiles = new List<Fire>();
    // store projectiles for each enemy
    private List<Fire> storeAllProjectiles1 = new List<Fire>();
    private List<Fire> storeAllProjectiles2 = new List<Fire>();
    private List<Fire> storeAllProjectiles3 = new List<Fire>();
    private List<Fire> storeAllProjectiles4 = new List<Fire>();
    
    /// <summary>
    /// emitInterval starts at 0, and CreateProjectile sets it to 4. So the first Update fires at
    /// once, and later volleys come about every 4 seconds.
    /// </summary>
    private float emitTimer;
    private float emitInterval;
    // whether to draw the projectiles
    public bool shouldDrawProjectiles1 = true;
    public bool shouldDrawProjectiles2 = true;
    public bool shouldDrawProjectiles3 = true;
    public bool shouldDrawProjectiles4 = true;

    /// <summary>
    /// The texture must be loaded and enemySprites created before CreateEnemySprite runs, because
    /// it reads that texture and appends to that list.
    /// </summary>
    public override void Initialize()
    {
        
        AssetManager.Instance.LoadTexture("enemyTexture", "./Assets/enemy_fire.png");

        enemySprites = new List<Sprite>();

        // Each call gets the sprite's top-left position and a separate hitbox position. This order
        // fixes enemy1 to enemy4, matching MoveAway's indices 0 to 3.
        CreateEnemySprite(new Vector2f(1330, 1000), new Vector2f(1410, 1120), out hitbox1, out enemy1);
        CreateEnemySprite(new Vector2f(1145, 715), new Vector2f(1220, 830), out hitbox2, out enemy2);
        CreateEnemySprite(new Vector2f(1145, 165), new Vector2f(1220, 280), out hitbox3, out enemy3);
        CreateEnemySprite(new Vector2f(1780, 905), new Vector2f(1860, 1020), out hitbox4, out enemy4);

        frameCountPerAnimation = new int[]
        {
            2 // Idle animation obly has 1 row per sprite sheet
        };


        foreach (Sprite sprite in enemySprites)
        {
            // Crops to the first cell of a 2-by-1 sheet: a 64x32 texture gives a 32x32 frame at
            // (0,0). Update keeps this width and height.
            sprite.TextureRect = new IntRect(0, 0, (int)(AssetManager.Instance.Textures["enemyTexture"].Size.X / SPRITE_TILING_X), (int)(AssetManager.Instance.Textures["enemyTexture"].Size.Y / SPRITE_TILING_Y));
            sprite.Scale = new Vector2f(4f, 4f);
        }
        
        
        CreateEnemyLives(enemy1Lives);
        CreateEnemyLives(enemy2Lives);
        CreateEnemyLives(enemy3Lives);
        CreateEnemyLives(enemy4Lives);

    }


    public override void Update(float deltaTime)
    {   
        animationTime += deltaTime * animationSpeed;
        // Example: animationTime 1.5 gives 1.5 % 2 = 1.5, which casts to frame 1; at 2.2 it gives
        // frame 0.
        int currentFrame = (int)(animationTime % frameCountPerAnimation[0]);

        foreach (Sprite sprite in enemySprites)
        {   
            int xRect = currentFrame * sprite.TextureRect.Width;
            int yRect = 0 * sprite.TextureRect.Height; // Can replace 0 with y axis 
            
            sprite.TextureRect = new IntRect(xRect, yRect, sprite.TextureRect.Width, sprite.TextureRect.Height);
        }
        
      
        // Squares are spaced xOffsetLives apart from the given start. For example, enemy1's three
        // squares sit at x 1422, 1442 and 1462, all at y 1240, replacing the placeholder positions
        // from CreateEnemyLives.
        UpdateEnemyLives(enemy1Lives, 1422, 1240);
        UpdateEnemyLives(enemy2Lives, 1235, 950);
        UpdateEnemyLives(enemy3Lives, 1235, 395);
        UpdateEnemyLives(enemy4Lives, 1870, 1125);

      
        emitTimer += deltaTime; // Update the emit timer to curr time in the game 
        // emitTimer is set to zero rather than reduced by the interval, so any overshoot is
        // dropped: a frame at 4.01 s restarts the count from 0.
        if(emitTimer >= emitInterval)
        {
            EmitProjectiles();
            emitTimer = 0; // Reset usage to prevent infinite loop
        }
        // Loop thru the projectiles that are currently active, removing them as needed 
        for(int i = projectiles.Count - 1; i >= 0; i--)
        {
            // The loop walks from the end, so RemoveAt can drop the current item without shifting
            // any item not yet visited.
            Fire projectile = projectiles[i];
            projectile.Update(deltaTime);
            projectile.ClearDelayTimer += deltaTime;
            // ClearDelayTimer counts the fireball's age in seconds, so a fireball is removed ten
            // seconds after it is created, whether or not it has left the screen.
            if(projectile.ClearDelayTimer >= 10) // Clear usage
            {
                projectiles.RemoveAt(i);
                // The enemy's store list lets go of it too, so neither list grows without bound.
                storeAllProjectiles1.Remove(projectile);
                storeAllProjectiles2.Remove(projectile);
                storeAllProjectiles3.Remove(projectile);
                storeAllProjectiles4.Remove(projectile);
                projectile.ClearDelayTimer = 0f; // Reset usage to prevent infinite loop
            }
        }
      
    }

    /// <summary>
    /// Draw order sets layering: enemy sprites first, then life squares, then fireballs and
    /// hitboxes on top.
    /// </summary>
    public override void Draw(RenderWindow window)
    {
        foreach (Sprite sprite in enemySprites)
        {
            window.Draw(sprite);
        }
        
        
      
        List<List<RectangleShape>> enemyLivesList = new List<List<RectangleShape>>();
        enemyLivesList.Add(enemy1Lives);
        enemyLivesList.Add(enemy2Lives);
        enemyLivesList.Add(enemy3Lives);
        enemyLivesList.Add(enemy4Lives);
        
        
        foreach (var enemyLives in enemyLivesList)
        {   
            foreach (var lifeSprite in enemyLives)
            {
               window.Draw(lifeSprite); 
            }
            
        }
        
        // Hitboxes are drawn only inside this loop, so they show only while a fireball exists.
        // Each fireball is drawn once, as every one in flight can still hit.
        foreach(Fire projectile in projectiles)
        {
            projectile.Draw(window);
            if(shouldDrawProjectiles1)
            {
                window.Draw(hitbox1);
            }
            if(shouldDrawProjectiles2)
            {
                window.Draw(hitbox2);
            }
            if(shouldDrawProjectiles3)
            {
                window.Draw(hitbox3);
            }
            if(shouldDrawProjectiles4)
            {
                window.Draw(hitbox4);
            }
        }

    }
    /// <summary>
    /// Takes a 0-based index: 0 is enemy1 and 3 is enemy4, and other values do nothing. The sprite
    /// and hitbox are parked far off-screen rather than removed, so they are still drawn and
    /// animated, and this enemy's life squares and shooting are left unchanged.
    /// </summary>
    public void MoveAway(int enemyIndex)
    {   
        switch(enemyIndex)
        {
            case 0:
                enemy1.Position = new Vector2f(-60000, -60000);
                hitbox1.Position = new Vector2f(-60000, -60000);
                break;
            case 1:
                enemy2.Position = new Vector2f(-60000, -60000);
                hitbox2.Position = new Vector2f(-60000, -60000);
                break;
            case 2:
                enemy3.Position = new Vector2f(-60000, -60000);
                hitbox3.Position = new Vector2f(-60000, -60000);
                break;
            case 3:
                enemy4.Position = new Vector2f(-60000, -60000);
                hitbox4.Position = new Vector2f(-60000, -60000);
                break;
            default:
                break;
        }
    }

    private void CreateEnemySprite(Vector2f position, Vector2f hitboxPosition, out RectangleShape hitbox, out Sprite enemy)
    {
        enemy = new Sprite(AssetManager.Instance.Textures["enemyTexture"]);
        enemy.Position = position;
        enemySprites.Add(enemy);
        // The hitbox is a separate shape at hitboxPosition, so moving the sprite leaves it in
        // place; MoveAway therefore moves both.
        hitbox = Utils.DrawRectOutline(hitboxPosition, 60, 100, Color.Transparent);
    }

    private void CreateEnemyLives(List<RectangleShape> enemyLives)
    {
        for(int i = 0; i < defaultLives; i++)
        {
            var lifeSprite = Utils.DrawRect(new Vector2f(i * xOffsetLives, yOffsetLives), 15, 15, Color.Red);
            enemyLives.Add(lifeSprite);
        }
    }

    private void UpdateEnemyLives(List<RectangleShape> enemyLives, int livesXPosition, int livesYPosition)
    {   
        for(int i = 0; i < enemyLives.Count; i++)
        {
            enemyLives[i].Position = new Vector2f(livesXPosition + i * xOffsetLives, livesYPosition);
        }
    }

    /// <summary>
    /// Called with a matching pair, for example ref numEnemy1Lives and enemy1Lives. At zero it does
    /// nothing; otherwise it drops the last square, so a count of 3 removes index 2 and leaves 2.
    /// </summary>
    public void RemoveLives(ref int numEnemyLives, List<RectangleShape> enemyLives)
    {
        if (numEnemyLives > 0)
        {
            enemyLives.RemoveAt(numEnemyLives - 1);
            numEnemyLives--;
        }
    }
    
    /// <summary>
    /// Only enemies whose flag is still set fire. enemy4 fires two balls, up and right, from one
    /// point, so a volley holds up to five.
    /// </summary>
    private void EmitProjectiles()
    {   
        if(shouldDrawProjectiles1)
        {
            storeAllProjectiles1.Add(CreateProjectile(new Vector2f(1, 0), Fire.Direction.Left, 4f, new Vector2f(1400f, 1090f)));
        }
        if(shouldDrawProjectiles2)
        {
            storeAllProjectiles2.Add(CreateProjectile(new Vector2f(1, 0), Fire.Direction.Up, 4f, new Vector2f(1250f, 780f)));  
        }
        if(shouldDrawProjectiles3)
        {
            storeAllProjectiles3.Add(CreateProjectile(new Vector2f(1, 0), Fire.Direction.Down, 4f, new Vector2f(1250f, 180f)));  
        }
        if(shouldDrawProjectiles4)
        {
            storeAllProjectiles4.Add(CreateProjectile(new Vector2f(1, 0), Fire.Direction.Up, 4f, new Vector2f(1870, 920f)));
            storeAllProjectiles4.Add(CreateProjectile(new Vector2f(1, 0), Fire.Direction.Right, 4f, new Vector2f(1870, 920f)));
        }
    }

    /// <summary>
    /// Adds the new fireball to projectiles so that Update and Draw handle it, and returns it for
    /// the caller's per-enemy list. SetDirection has to follow Initialize, which creates the sprite
    /// it rotates.
    /// </summary>
    private Fire CreateProjectile(Vector2f direction, Fire.Direction dir, float emitInterval, Vector2f originPosition)
    {
        Fire newProjectile = new Fire();
        newProjectile.Initialize();
        newProjectile.SetDirection(dir);
        // Writes the shared field, so every projectile created resets the volley interval for all
        // enemies to this value.
        this.emitInterval = emitInterval;
        newProjectile.fireSprite.Position = originPosition; 
        projectiles.Add(newProjectile); 
        return newProjectile;
    }
}
