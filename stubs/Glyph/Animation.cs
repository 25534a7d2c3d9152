// Stand-in for the Glyph engine: a list of frames, each shown for its interval in ms, looping or not.
using System;
using System.Linq;

namespace Glyph
{
    public class Animation
    {
        readonly int[] _frames;
        readonly int[] _intervals;
        readonly bool _loop;
        float _elapsed;

        public Animation(int frame) : this(new[] { frame }, new[] { 0 }, false)
        {
        }

        public Animation(int frame, int duration) : this(new[] { frame }, new[] { duration }, false)
        {
        }

        // first may be greater than last: the frames then run backward.
        public Animation(int first, int last, int interval, bool loop = true)
            : this(Range(first, last), Enumerable.Repeat(interval, Math.Abs(last - first) + 1).ToArray(), loop)
        {
        }

        public Animation(int first, int last, int[] intervals, bool loop) : this(Range(first, last), intervals, loop)
        {
        }

        public Animation(FrameSequence sequence, int interval, bool loop)
            : this(sequence.Frames.ToArray(), Enumerable.Repeat(interval, sequence.Frames.Count).ToArray(), loop)
        {
        }

        public Animation(int[] frames, int[] intervals, bool loop)
        {
            _frames = frames;
            _intervals = intervals;
            _loop = loop;
        }

        public int TotalTime => _intervals.Sum();

        // A non-looping animation has shown its last frame for its whole interval.
        public bool IsEnd => !_loop && _elapsed >= TotalTime;

        public bool IsPause { get; set; }

        internal int Frame
        {
            get
            {
                float time = _elapsed;
                for (var i = 0; i < _frames.Length; i++)
                {
                    time -= _intervals[i];
                    if (time < 0)
                        return _frames[i];
                }
                return _frames[_frames.Length - 1];
            }
        }

        public void SetAllIntervals(int interval)
        {
            for (var i = 0; i < _intervals.Length; i++)
                _intervals[i] = interval;
        }

        internal void Reset()
        {
            _elapsed = 0;
        }

        internal void Update(float milliseconds)
        {
            if (IsPause)
                return;
            _elapsed += milliseconds;
            if (_loop && TotalTime > 0)
                _elapsed %= TotalTime;
        }

        internal static int[] Range(int first, int last)
        {
            int step = last < first ? -1 : 1;
            return Enumerable.Range(0, Math.Abs(last - first) + 1).Select(i => first + i * step).ToArray();
        }
    }
}
