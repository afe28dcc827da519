// Stand-in for SFML.Net's SFML.System: only the members the game calls, over libcsfml-system.
using System.Runtime.InteropServices;

namespace SFML.System
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2f
    {
        public float X;
        public float Y;

        public Vector2f(float x, float y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Only addition and scaling by a float exist here; SFML.Net's Vector2f also has
        /// subtraction, negation, division and equality operators.
        /// </summary>
        public static Vector2f operator +(Vector2f a, Vector2f b) => new Vector2f(a.X + b.X, a.Y + b.Y);
        public static Vector2f operator *(Vector2f v, float factor) => new Vector2f(v.X * factor, v.Y * factor);
        public static explicit operator Vector2f(Vector2u v) => new Vector2f(v.X, v.Y);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2u
    {
        public uint X;
        public uint Y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Time
    {
        private long microseconds;

        public float AsSeconds() => sfTime_asSeconds(this);

        [DllImport("libcsfml-system.so.2.5")]
        private static extern float sfTime_asSeconds(Time time);
    }

    public class Clock
    {
        private readonly IntPtr handle = sfClock_create();

        /// <summary>Returns the time since the last restart and starts counting again.</summary>
        public Time Restart() => sfClock_restart(handle);

        ~Clock()
        {
            sfClock_destroy(handle);
        }

        [DllImport("libcsfml-system.so.2.5")]
        private static extern IntPtr sfClock_create();
        [DllImport("libcsfml-system.so.2.5")]
        private static extern Time sfClock_restart(IntPtr clock);
        [DllImport("libcsfml-system.so.2.5")]
        private static extern void sfClock_destroy(IntPtr clock);
    }
}
