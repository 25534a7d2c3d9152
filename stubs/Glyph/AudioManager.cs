// Stand-in for the Glyph engine: music and sound state. It keeps what it is told and plays nothing.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Glyph
{
    public static class AudioManager
    {
        static readonly Dictionary<string, float[]> SoundCollections = new Dictionary<string, float[]>();

        public static bool IsRepeating { get; set; }
        public static float Volume { get; set; } = 1f;
        static bool _paused;

        /// <summary>Songs asked for so far, in order.</summary>
        public static List<string> Musics { get; } = new List<string>();
        public static string ActualSong { get; private set; } = "";
        public static string NextSong { get; private set; } = "";
        public static int IdNextSong => Musics.IndexOf(NextSong);

        /// <summary>
        /// Queues the song; it becomes the actual song on the next update.
        /// </summary>
        public static void Play(string song)
        {
            if (!Musics.Contains(song))
                Musics.Add(song);
            NextSong = song;
            _paused = false;
        }

        public static void Stop()
        {
            ActualSong = "";
            NextSong = "";
        }

        public static void Pause()
        {
            _paused = true;
        }

        public static void Resume()
        {
            _paused = false;
        }

        internal static void Update(GameTime gameTime)
        {
            if (NextSong != "")
                ActualSong = NextSong;
        }

        public static void PlaySound(string sound)
        {
        }

        /// <summary>
        /// Registers a group of variants played one per interval (ms); registering it again resets it.
        /// </summary>
        public static void AddSoundCollection(string name, int interval)
        {
            SoundCollections[name] = new float[] { interval, interval };
        }

        public static void UpdateSoundCollection(string name, GameTime gameTime)
        {
            var collection = SoundCollections[name];
            collection[1] += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (collection[1] >= collection[0])
            {
                collection[1] = 0;
                PlaySoundCollection(name);
            }
        }

        public static void PlaySoundCollection(string name)
        {
            PlaySound(name);
        }
    }
}
