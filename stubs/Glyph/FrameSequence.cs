// Stand-in for the Glyph engine: builds a list of frame numbers for an Animation.
using System.Collections.Generic;
using System.Linq;

namespace Glyph
{
    public class FrameSequence
    {
        FrameSequence(IEnumerable<int> frames)
        {
            Frames = frames.ToList();
        }

        internal List<int> Frames { get; }

        public static FrameSequence Linear(int first, int last)
        {
            return new FrameSequence(Animation.Range(first, last));
        }

        // Appends the frames backward (ping-pong). skipPivot leaves out the repeated turning frame;
        // trimEnd drops that many frames from the end of the backward run.
        public FrameSequence ReverseToEnd(bool skipPivot, int trimEnd)
        {
            var back = Enumerable.Reverse(Frames).Skip(skipPivot ? 1 : 0).ToList();
            back = back.Take(back.Count - trimEnd).ToList();
            return new FrameSequence(Frames.Concat(back));
        }

        // Starts the sequence n frames later, the first n going to the end.
        public FrameSequence Shift(int n)
        {
            return new FrameSequence(Frames.Skip(n).Concat(Frames.Take(n)));
        }
    }
}
