// Stand-in for SFML.Net's SFML.Window: only the members the game calls, valued as libcsfml-window.
using System.Runtime.InteropServices;

namespace SFML.Window
{
    [StructLayout(LayoutKind.Sequential)]
    public struct VideoMode
    {
        public uint Width;
        public uint Height;
        public uint BitsPerPixel;

        public VideoMode(uint width, uint height)
        {
            Width = width;
            Height = height;
            BitsPerPixel = 32;
        }
    }

    public static class Keyboard
    {
        /// <summary>The keys the game names, with CSFML's sfKeyCode values.</summary>
        public enum Key
        {
            A = 0,
            D = 3,
            M = 12,
            S = 18,
            W = 22,
            Num0 = 26,
            Num1 = 27,
            Num2 = 28,
            Num3 = 29,
            Num8 = 34,
            Num9 = 35,
            Space = 57,
            Enter = 58,
            Numpad4 = 79,
            Numpad5 = 80,
            Numpad6 = 81,
            Numpad8 = 83
        }
    }

    public class KeyEventArgs : EventArgs
    {
        /// <summary>
        /// Only Code is carried here; SFML.Net's KeyEventArgs also has Alt, Control, Shift and
        /// System.
        /// </summary>
        public Keyboard.Key Code;
    }

    public class SizeEventArgs : EventArgs
    {
        public uint Width;
        public uint Height;
    }
}
