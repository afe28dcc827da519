/*
 * Loads the menu music and item pickup sound as Sound objects that other code can play. It never
 * updates or draws anything.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Audio;
using SFML.Window;

public class GameSound : GameObject
{
    public Sound menuMusic;
    public Sound collectSound;

    /// <summary>
    /// Each buffer is loaded under its key before the Sound reads it back from AssetManager.
    /// </summary>
    public override void Initialize()
    {
        AssetManager.Instance.LoadSoundBuffer("menuMusic", "./Assets/menuMusic.wav");
        menuMusic = new Sound(AssetManager.Instance.SoundBuffer["menuMusic"]);

        AssetManager.Instance.LoadSoundBuffer("collectSound", "./Assets/item_pickup.ogg");
        collectSound = new Sound(AssetManager.Instance.SoundBuffer["collectSound"]);
    }

    public override void Update(float deltaTime)
    {
        
    }

    public override void Draw(RenderWindow window)
    {

    }
}
