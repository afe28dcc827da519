// Stand-in for SFML.Net's SFML.Audio: only the members the game calls, over libcsfml-audio.
using System.Runtime.InteropServices;

namespace SFML.Audio
{
    public enum SoundStatus
    {
        Stopped,
        Paused,
        Playing
    }

    public class SoundBuffer
    {
        internal readonly IntPtr Handle;

        public SoundBuffer(string filename)
        {
            Handle = Native.sfSoundBuffer_createFromFile(filename);
            if (Handle == IntPtr.Zero)
            {
                // A file that fails to load throws IOException in this stub, whereas SFML.Net
                // throws its LoadingFailedException.
                throw new IOException("Failed to load sound buffer from file " + filename);
            }
        }
    }

    /// <summary>
    /// Unlike SFML.Net's disposable Sound, this one never destroys its native sound.
    /// </summary>
    public class Sound
    {
        private readonly IntPtr handle = Native.sfSound_create();
        // Kept so the buffer outlives the sound that plays it.
        private readonly SoundBuffer buffer;

        public Sound(SoundBuffer buffer)
        {
            this.buffer = buffer;
            Native.sfSound_setBuffer(handle, buffer.Handle);
        }

        public SoundStatus Status => Native.sfSound_getStatus(handle);

        public void Play() => Native.sfSound_play(handle);

        public void Stop() => Native.sfSound_stop(handle);
    }

    internal static class Native
    {
        private const string Lib = "libcsfml-audio.so.2.5";

        [DllImport(Lib)] internal static extern IntPtr sfSoundBuffer_createFromFile(string filename);
        [DllImport(Lib)] internal static extern IntPtr sfSound_create();
        [DllImport(Lib)] internal static extern void sfSound_setBuffer(IntPtr sound, IntPtr buffer);
        [DllImport(Lib)] internal static extern SoundStatus sfSound_getStatus(IntPtr sound);
        [DllImport(Lib)] internal static extern void sfSound_play(IntPtr sound);
        [DllImport(Lib)] internal static extern void sfSound_stop(IntPtr sound);
    }
}
