// Stand-in for the Glyph engine: a repeating timer in milliseconds whose IsEnd stays set once its interval has passed.
using Microsoft.Xna.Framework;

namespace Glyph
{
    public class Period
    {
        public float Interval { get; set; }
        public float ElapsedTime { get; private set; }
        public float TimeLeft => Interval - ElapsedTime;
        public bool IsEnd { get; private set; }

        public Period()
        {
        }

        public Period(float interval)
        {
            Interval = interval;
        }

        public void Init()
        {
            ElapsedTime = 0;
            IsEnd = false;
        }

        // Ended already: the next Update fires at once.
        public void InitFromEnd()
        {
            ElapsedTime = Interval;
            IsEnd = true;
        }

        public bool Update(GameTime gameTime)
        {
            return Update((float)gameTime.ElapsedGameTime.TotalMilliseconds, out _);
        }

        // count: how many intervals ended during this update.
        public bool Update(GameTime gameTime, out int count)
        {
            return Update((float)gameTime.ElapsedGameTime.TotalMilliseconds, out count);
        }

        public bool Update(float milliseconds)
        {
            return Update(milliseconds, out _);
        }

        // Fires when the interval has passed, then starts again with the time left over.
        bool Update(float milliseconds, out int count)
        {
            ElapsedTime += milliseconds;
            count = 0;
            if (ElapsedTime < Interval)
                return false;

            count = Interval > 0 ? (int)(ElapsedTime / Interval) : 1;
            ElapsedTime = Interval > 0 ? ElapsedTime - count * Interval : 0;
            IsEnd = true;
            return true;
        }
    }
}
