// Stand-in for SFML.Net's SFML.Graphics: only the members the game calls, over libcsfml-graphics.
using System.Runtime.InteropServices;
using SFML.System;
using SFML.Window;

namespace SFML.Graphics
{
    /// <summary>
    /// Only the three-byte constructor and three colours exist here; SFML.Net's Color also takes an
    /// alpha byte and names more colours.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte red, byte green, byte blue)
        {
            R = red;
            G = green;
            B = blue;
            A = 255;
        }

        public static readonly Color Red = new Color(255, 0, 0);
        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color Transparent = new Color { A = 0 };
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IntRect
    {
        public int Left;
        public int Top;
        public int Width;
        public int Height;

        public IntRect(int left, int top, int width, int height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FloatRect
    {
        public float Left;
        public float Top;
        public float Width;
        public float Height;

        public FloatRect(float left, float top, float width, float height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        /// <summary>CSFML takes a negative width or height by its normalised extent.</summary>
        public bool Intersects(FloatRect other) => Native.sfFloatRect_intersects(ref this, ref other, IntPtr.Zero);
    }

    /// <summary>Base of the game's objects; they keep their own sprites, so it holds nothing.</summary>
    public class Transformable
    {
    }

    public class Texture
    {
        internal readonly IntPtr Handle;

        public Texture(string filename)
        {
            Handle = Native.sfTexture_createFromFile(filename, IntPtr.Zero);
            if (Handle == IntPtr.Zero)
            {
                // As with sound buffers, a failed load throws IOException here rather than
                // SFML.Net's LoadingFailedException.
                throw new IOException("Failed to load texture from file " + filename);
            }
        }

        public Vector2u Size => Native.sfTexture_getSize(Handle);
    }

    /// <summary>
    /// Unlike SFML.Net's Sprite, which derives from Transformable and Drawable, this one is
    /// neither: position, scale and rotation live only in the native sprite, and there is no Origin
    /// or Color.
    /// </summary>
    public class Sprite
    {
        internal readonly IntPtr Handle = Native.sfSprite_create();
        private Texture texture;

        public Sprite(Texture texture)
        {
            this.texture = texture;
            Native.sfSprite_setTexture(Handle, texture.Handle, true);
        }

        /// <summary>Setting a texture keeps the current TextureRect.</summary>
        public Texture Texture
        {
            get => texture;
            set
            {
                texture = value;
                Native.sfSprite_setTexture(Handle, value.Handle, false);
            }
        }

        public IntRect TextureRect
        {
            get => Native.sfSprite_getTextureRect(Handle);
            set => Native.sfSprite_setTextureRect(Handle, value);
        }

        public Vector2f Position
        {
            get => Native.sfSprite_getPosition(Handle);
            set => Native.sfSprite_setPosition(Handle, value);
        }

        public Vector2f Scale
        {
            get => Native.sfSprite_getScale(Handle);
            set => Native.sfSprite_setScale(Handle, value);
        }

        public float Rotation
        {
            get => Native.sfSprite_getRotation(Handle);
            set => Native.sfSprite_setRotation(Handle, value);
        }

        public FloatRect GetGlobalBounds() => Native.sfSprite_getGlobalBounds(Handle);

        ~Sprite()
        {
            Native.sfSprite_destroy(Handle);
        }
    }

    /// <summary>
    /// Unlike SFML.Net's RectangleShape, this one is not a Shape or Transformable, has no Size
    /// property after construction, and its outline colour and thickness can be set but not read.
    /// </summary>
    public class RectangleShape
    {
        internal readonly IntPtr Handle = Native.sfRectangleShape_create();

        /// <summary>A negative length draws the side the other way from the position.</summary>
        public RectangleShape(Vector2f size)
        {
            Native.sfRectangleShape_setSize(Handle, size);
        }

        public Vector2f Position
        {
            get => Native.sfRectangleShape_getPosition(Handle);
            set => Native.sfRectangleShape_setPosition(Handle, value);
        }

        public Color FillColor
        {
            get => Native.sfRectangleShape_getFillColor(Handle);
            set => Native.sfRectangleShape_setFillColor(Handle, value);
        }

        public Color OutlineColor
        {
            set => Native.sfRectangleShape_setOutlineColor(Handle, value);
        }

        public float OutlineThickness
        {
            set => Native.sfRectangleShape_setOutlineThickness(Handle, value);
        }

        public FloatRect GetGlobalBounds() => Native.sfRectangleShape_getGlobalBounds(Handle);

        ~RectangleShape()
        {
            Native.sfRectangleShape_destroy(Handle);
        }
    }

    public class View
    {
        internal readonly IntPtr Handle;

        public View(Vector2f center, Vector2f size)
        {
            Handle = Native.sfView_create();
            Native.sfView_setCenter(Handle, center);
            Native.sfView_setSize(Handle, size);
        }

        internal View(IntPtr handle)
        {
            Handle = handle;
        }

        public Vector2f Center
        {
            get => Native.sfView_getCenter(Handle);
            set => Native.sfView_setCenter(Handle, value);
        }

        /// <summary>
        /// Size is read-only here, whereas SFML.Net's View.Size also has a setter.
        /// </summary>
        public Vector2f Size => Native.sfView_getSize(Handle);

        ~View()
        {
            Native.sfView_destroy(Handle);
        }
    }

    public class RenderWindow
    {
        private const int EventClosed = 0;
        private const int EventResized = 1;
        private const int EventKeyPressed = 5;
        private const int EventKeyReleased = 6;
        private const uint DefaultStyle = 7;

        private readonly IntPtr handle;

        public event EventHandler Closed;
        public event EventHandler<SizeEventArgs> Resized;
        public event EventHandler<KeyEventArgs> KeyPressed;
        public event EventHandler<KeyEventArgs> KeyReleased;

        public RenderWindow(VideoMode mode, string title)
        {
            handle = Native.sfRenderWindow_create(mode, title, DefaultStyle, IntPtr.Zero);
        }

        public bool IsOpen => Native.sfRenderWindow_isOpen(handle);

        public Vector2u Size => Native.sfRenderWindow_getSize(handle);

        /// <summary>Raises the events of everything the window received since the last call.</summary>
        public void DispatchEvents()
        {
            // Only closed, resized and key events are raised; any other event CSFML reports is
            // read and dropped, whereas SFML.Net's DispatchEvents raises every type, such as
            // mouse, focus and text events.
            while (Native.sfRenderWindow_pollEvent(handle, out Native.Event e))
            {
                switch (e.Type)
                {
                    case EventClosed:
                        Closed?.Invoke(this, EventArgs.Empty);
                        break;
                    case EventResized:
                        Resized?.Invoke(this, new SizeEventArgs { Width = (uint)e.First, Height = (uint)e.Second });
                        break;
                    case EventKeyPressed:
                        KeyPressed?.Invoke(this, new KeyEventArgs { Code = (Keyboard.Key)e.First });
                        break;
                    case EventKeyReleased:
                        KeyReleased?.Invoke(this, new KeyEventArgs { Code = (Keyboard.Key)e.First });
                        break;
                }
            }
        }

        public void Clear(Color color) => Native.sfRenderWindow_clear(handle, color);

        public void Draw(Sprite sprite) => Native.sfRenderWindow_drawSprite(handle, sprite.Handle, IntPtr.Zero);

        public void Draw(RectangleShape shape) => Native.sfRenderWindow_drawRectangleShape(handle, shape.Handle, IntPtr.Zero);

        public void Display() => Native.sfRenderWindow_display(handle);

        public void Close() => Native.sfRenderWindow_close(handle);

        /// <summary>A copy of the current view; SetView applies changes made to it.</summary>
        public View GetView() => new View(Native.sfView_copy(Native.sfRenderWindow_getView(handle)));

        public void SetView(View view) => Native.sfRenderWindow_setView(handle, view.Handle);
    }

    internal static class Native
    {
        private const string Lib = "libcsfml-graphics.so.2.5";

        /// <summary>sfEvent: the type, then the first fields of the event's data.</summary>
        [StructLayout(LayoutKind.Sequential, Size = 32)]
        internal struct Event
        {
            public int Type;
            public int First;
            public int Second;
        }

        [DllImport(Lib)] internal static extern bool sfFloatRect_intersects(ref FloatRect rect1, ref FloatRect rect2, IntPtr intersection);

        [DllImport(Lib)] internal static extern IntPtr sfTexture_createFromFile(string filename, IntPtr area);
        [DllImport(Lib)] internal static extern Vector2u sfTexture_getSize(IntPtr texture);

        [DllImport(Lib)] internal static extern IntPtr sfSprite_create();
        [DllImport(Lib)] internal static extern void sfSprite_destroy(IntPtr sprite);
        [DllImport(Lib)] internal static extern void sfSprite_setTexture(IntPtr sprite, IntPtr texture, bool resetRect);
        [DllImport(Lib)] internal static extern IntRect sfSprite_getTextureRect(IntPtr sprite);
        [DllImport(Lib)] internal static extern void sfSprite_setTextureRect(IntPtr sprite, IntRect rectangle);
        [DllImport(Lib)] internal static extern Vector2f sfSprite_getPosition(IntPtr sprite);
        [DllImport(Lib)] internal static extern void sfSprite_setPosition(IntPtr sprite, Vector2f position);
        [DllImport(Lib)] internal static extern Vector2f sfSprite_getScale(IntPtr sprite);
        [DllImport(Lib)] internal static extern void sfSprite_setScale(IntPtr sprite, Vector2f scale);
        [DllImport(Lib)] internal static extern float sfSprite_getRotation(IntPtr sprite);
        [DllImport(Lib)] internal static extern void sfSprite_setRotation(IntPtr sprite, float angle);
        [DllImport(Lib)] internal static extern FloatRect sfSprite_getGlobalBounds(IntPtr sprite);

        [DllImport(Lib)] internal static extern IntPtr sfRectangleShape_create();
        [DllImport(Lib)] internal static extern void sfRectangleShape_destroy(IntPtr shape);
        [DllImport(Lib)] internal static extern void sfRectangleShape_setSize(IntPtr shape, Vector2f size);
        [DllImport(Lib)] internal static extern Vector2f sfRectangleShape_getPosition(IntPtr shape);
        [DllImport(Lib)] internal static extern void sfRectangleShape_setPosition(IntPtr shape, Vector2f position);
        [DllImport(Lib)] internal static extern Color sfRectangleShape_getFillColor(IntPtr shape);
        [DllImport(Lib)] internal static extern void sfRectangleShape_setFillColor(IntPtr shape, Color color);
        [DllImport(Lib)] internal static extern void sfRectangleShape_setOutlineColor(IntPtr shape, Color color);
        [DllImport(Lib)] internal static extern void sfRectangleShape_setOutlineThickness(IntPtr shape, float thickness);
        [DllImport(Lib)] internal static extern FloatRect sfRectangleShape_getGlobalBounds(IntPtr shape);

        [DllImport(Lib)] internal static extern IntPtr sfView_create();
        [DllImport(Lib)] internal static extern IntPtr sfView_copy(IntPtr view);
        [DllImport(Lib)] internal static extern void sfView_destroy(IntPtr view);
        [DllImport(Lib)] internal static extern Vector2f sfView_getCenter(IntPtr view);
        [DllImport(Lib)] internal static extern void sfView_setCenter(IntPtr view, Vector2f center);
        [DllImport(Lib)] internal static extern Vector2f sfView_getSize(IntPtr view);
        [DllImport(Lib)] internal static extern void sfView_setSize(IntPtr view, Vector2f size);

        [DllImport(Lib)] internal static extern IntPtr sfRenderWindow_create(VideoMode mode, string title, uint style, IntPtr settings);
        [DllImport(Lib)] internal static extern bool sfRenderWindow_isOpen(IntPtr window);
        [DllImport(Lib)] internal static extern Vector2u sfRenderWindow_getSize(IntPtr window);
        [DllImport(Lib)] internal static extern bool sfRenderWindow_pollEvent(IntPtr window, out Event e);
        [DllImport(Lib)] internal static extern void sfRenderWindow_clear(IntPtr window, Color color);
        [DllImport(Lib)] internal static extern void sfRenderWindow_drawSprite(IntPtr window, IntPtr sprite, IntPtr states);
        [DllImport(Lib)] internal static extern void sfRenderWindow_drawRectangleShape(IntPtr window, IntPtr shape, IntPtr states);
        [DllImport(Lib)] internal static extern void sfRenderWindow_display(IntPtr window);
        [DllImport(Lib)] internal static extern void sfRenderWindow_close(IntPtr window);
        [DllImport(Lib)] internal static extern IntPtr sfRenderWindow_getView(IntPtr window);
        [DllImport(Lib)] internal static extern void sfRenderWindow_setView(IntPtr window, IntPtr view);
    }
}
