// Stand-in for the Glyph engine: a spawn point saved in level files (pixels and layer index).
namespace Glyph
{
    public class Checkpoint
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Layer { get; set; }

        public Checkpoint()
        {
        }

        public Checkpoint(int x, int y, int layer)
        {
            X = x;
            Y = y;
            Layer = layer;
        }
    }
}
