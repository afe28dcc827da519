using SFML.Graphics;
using SFML.Window;

/// <summary>
/// Tracks which keys are held down, from the key events of the window it is bound to.
/// </summary>
public class InputManager
{
    public static InputManager Instance { get; } = new InputManager();

    private readonly HashSet<Keyboard.Key> heldKeys = new HashSet<Keyboard.Key>();
    private RenderWindow? window;

    /// <summary>
    /// Binds input to the window; binding again first lets go of the previous window.
    /// </summary>
    public void Initialize(RenderWindow window)
    {
        if (this.window != null)
        {
            this.window.KeyPressed -= OnKeyPressed;
            this.window.KeyReleased -= OnKeyReleased;
        }
        heldKeys.Clear();
        this.window = window;
        window.KeyPressed += OnKeyPressed;
        window.KeyReleased += OnKeyReleased;
    }

    /// <summary>
    /// True while the key is held down.
    /// </summary>
    public bool GetKeyPressed(Keyboard.Key key)
    {
        return heldKeys.Contains(key);
    }

    /// <summary>
    /// Key state follows the window's events, which the window dispatches every frame, so there is
    /// nothing to advance here.
    /// </summary>
    public void Update(float deltaTime)
    {
    }

    private void OnKeyPressed(object? sender, KeyEventArgs e)
    {
        heldKeys.Add(e.Code);
    }

    private void OnKeyReleased(object? sender, KeyEventArgs e)
    {
        heldKeys.Remove(e.Code);
    }
}
