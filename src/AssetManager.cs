using SFML.Audio;
using SFML.Graphics;

/// <summary>
/// Loads textures and sound buffers under names. Each file is read from disk once, so a name can
/// be pointed at another file every frame without reloading it.
/// </summary>
public class AssetManager
{
    public static AssetManager Instance { get; } = new AssetManager();

    public readonly Dictionary<string, Texture> Textures = new Dictionary<string, Texture>();
    public readonly Dictionary<string, SoundBuffer> SoundBuffer = new Dictionary<string, SoundBuffer>();
    private readonly Dictionary<string, Texture> texturesByPath = new Dictionary<string, Texture>();
    private readonly Dictionary<string, SoundBuffer> soundBuffersByPath = new Dictionary<string, SoundBuffer>();

    public void LoadTexture(string name, string path)
    {
        if (!texturesByPath.TryGetValue(path, out Texture? texture))
        {
            texture = new Texture(path);
            texturesByPath[path] = texture;
        }
        Textures[name] = texture;
    }

    public void LoadSoundBuffer(string name, string path)
    {
        if (!soundBuffersByPath.TryGetValue(path, out SoundBuffer? buffer))
        {
            buffer = new SoundBuffer(path);
            soundBuffersByPath[path] = buffer;
        }
        SoundBuffer[name] = buffer;
    }
}
