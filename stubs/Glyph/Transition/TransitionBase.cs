// Stand-in for the Glyph engine: what the transitions share, a value going from Start to End over Duration ms, eased, played either way after Delay.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Glyph.Transition
{
    public abstract class TransitionBase<T>
    {
        readonly BezierFunction _function;
        bool _reverse;
        float _waited;

        protected TransitionBase(BezierFunction function)
        {
            _function = function;
        }

        public T Start { get; set; }
        public T End { get; set; }
        public float Duration { get; set; }
        // Wait before the value moves, each time it sets off in a direction.
        public float Delay { get; set; }
        // Time spent moving, from 0 (Start) to Duration (End).
        public float ElapsedTime { get; set; }

        // Reached End going forward, or Start going back.
        public bool IsEnd => _reverse ? ElapsedTime <= 0 : ElapsedTime >= Duration;

        // Exactly Start or End at the ends.
        public T Value
        {
            get
            {
                if (ElapsedTime >= Duration)
                    return End;
                if (ElapsedTime <= 0)
                    return Start;
                return Lerp(Start, End, Progress);
            }
        }

        // Share of the way covered per millisecond during the last update.
        protected float LastRate { get; private set; }

        float Progress
        {
            get
            {
                float t = Duration > 0 ? MathHelper.Clamp(ElapsedTime / Duration, 0, 1) : 1;
                return _function == null ? t : _function.Evaluate(t);
            }
        }

        protected abstract T Lerp(T start, T end, float amount);

        public void Init(T start, T end, float duration, bool reverse, bool atEnd)
        {
            Start = start;
            End = end;
            Duration = duration;
            _reverse = reverse;
            _waited = 0;
            ElapsedTime = atEnd ? duration : 0;
        }

        // toEnd: at End rather than Start; either way it then plays forward.
        public void Reset(bool toEnd)
        {
            _reverse = false;
            _waited = 0;
            ElapsedTime = toEnd ? Duration : 0;
        }

        public void ToggleReverse()
        {
            _reverse = !_reverse;
            _waited = 0;
        }

        public T Update(GameTime gameTime)
        {
            return Update(gameTime, _reverse);
        }

        public T Update(GameTime gameTime, bool reverse)
        {
            if (reverse != _reverse)
                ToggleReverse();

            var milliseconds = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            float move = milliseconds;
            if (_waited < Delay)
            {
                _waited += milliseconds;
                move = _waited - Delay;
            }

            float before = Progress;
            if (move > 0)
                ElapsedTime = MathHelper.Clamp(ElapsedTime + (_reverse ? -move : move), 0, Duration);
            LastRate = milliseconds > 0 ? Math.Abs(Progress - before) / milliseconds : 0;
            return Value;
        }

        // Starts again from the beginning when the start, end or duration differ from the current ones.
        public T Update(GameTime gameTime, T start, T end, float duration, bool reverse = false, bool atEnd = false)
        {
            if (!EqualityComparer<T>.Default.Equals(start, Start) || !EqualityComparer<T>.Default.Equals(end, End) || duration != Duration)
                Init(start, end, duration, reverse, atEnd);
            return Update(gameTime, reverse);
        }
    }
}
