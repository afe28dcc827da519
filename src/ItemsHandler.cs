using SFML.Graphics;
using SFML.System;
using SFML.Window;
using System.Collections.Generic;

/// <summary>
/// Four item sprites sharing one 2x1 idle animation, parked at (-600,-600) until dropped.
/// </summary>
public class ItemsHandler : GameObject
{
	// store sprite objects for item 
	public Sprite swordSprite;
	public Sprite crownSprite;
	public Sprite shrinkSprite;
	public Sprite speedSprite;

	private float animationTime = 0f; // how many seconds has played in for animation update 
	private readonly float animationSpeed = 2f; //how fast animation run will effect, defines animation time 
	private const int SPRITE_TILING_X = 2; // Number sprite per row in sprite sheet
	private const int SPRITE_TILING_Y = 1; // Number of sprite per column in sprite sheet
	/// <summary>
	/// readonly fixes only the array reference, so its element can still be written.
	/// </summary>
	private readonly int[] frameCountPerAnimation =  new int[]
	{
		2 // Idle animation obly has 1 row per sprite
	};
	private readonly AnimationType currentAnimation = AnimationType.SpriteUPDown;

	public List<Sprite> itemSprites = new List<Sprite>(); // create a list of item sprite
	private readonly Dictionary<Sprite, IntRect> spriteRectMap = new Dictionary<Sprite, IntRect>(); // store all the item sprites and its associate rectangle inside a dictionary
	enum AnimationType
	{
		SpriteUPDown
	}

	public FloatRect crownBounds;
	public FloatRect swordBounds;
	public FloatRect speedBounds;
	public FloatRect sleepBounds;

	public override void Initialize()
	{   
		LoadTextures();

		// Must follow LoadTextures, which creates the sprites. This order is the draw order, so
		// shrink draws on top.
		InitializeSprite(crownSprite, 2f);
		InitializeSprite(swordSprite, 1f);
		InitializeSprite(speedSprite, 4f);
		InitializeSprite(shrinkSprite, 4f);
		frameCountPerAnimation[0] = 2;
	}

	public override void Update(float deltaTime)
	{   
	   // At speed 2 the two frames swap every half second.
	   animationTime += deltaTime * animationSpeed; //determine which frame to be display by diving animation time by total count of such frame
	   int currentFrame = (int)(animationTime % frameCountPerAnimation[(int)currentAnimation]);
	   // All items share one frame counter, so they animate in step.
	   foreach (var kvp in spriteRectMap)
	   {  
		  // Get the key and value from the current key-value pairs
		  Sprite key = kvp.Key;
		  IntRect value = kvp.Value;
		  
		  // determine the x and y position of the current frame
		  int xRect = currentFrame * value.Width;
		  int yRect = (int)currentAnimation * value.Height;

		  // The stored cell size is used, not the current TextureRect, so every step is one whole
		  // cell.
		  key.TextureRect = new IntRect(xRect, yRect, value.Width, value.Height);
	   }
	}

	public override void Draw(RenderWindow window)
	{   
	   foreach(Sprite itemSprite in itemSprites)
	   {
		   window.Draw(itemSprite);
	   }
	   
	   // hitboxes
	   crownBounds = Utils.GetBounds(crownSprite, 20, 30, 50, 50);
	   swordBounds = Utils.GetBounds(swordSprite, 5, 10, 15, 20);
	   speedBounds = Utils.GetBounds(speedSprite, 80, 50, 160, 100);
	   // The bounds for shrinkSprite are stored in sleepBounds.
	   sleepBounds = Utils.GetBounds(shrinkSprite, 80, 50, 160, 100);
	}

	private void LoadTextures(){
		AssetManager.Instance.LoadTexture("crownTexture", "./Assets/idle_crown.png");
		crownSprite = new Sprite(AssetManager.Instance.Textures["crownTexture"]);

		AssetManager.Instance.LoadTexture("swordTexture", "./Assets/idle_sword.png");
		swordSprite = new Sprite(AssetManager.Instance.Textures["swordTexture"]);

		// Texture keys must be unique, and these two hold the speed and shrink potions.
		AssetManager.Instance.LoadTexture("nopeTexture", "./Assets/speed_potion.png");
		speedSprite = new Sprite(AssetManager.Instance.Textures["nopeTexture"]);

		AssetManager.Instance.LoadTexture("nope2Texture", "./Assets/shrink_potion.png");
		shrinkSprite = new Sprite(AssetManager.Instance.Textures["nope2Texture"]);
	}

	private void InitializeSprite(Sprite sprite, float scale)
	{
		sprite.Scale = new Vector2f(scale, scale);
		sprite.Position = new Vector2f(-600, -600);

		itemSprites.Add(sprite);
		// For example, a 64x32 texture gives a 32x32 cell. Adding the same sprite twice throws,
		// because it is the dictionary key.
		spriteRectMap.Add(sprite, new IntRect(0, 0, (int)(sprite.Texture.Size.X / SPRITE_TILING_X), (int)(sprite.Texture.Size.Y / SPRITE_TILING_Y)));
	}
}
