// Stand-in for the Glyph engine: the ordered pieces of one asset (sheet pieces or slices of a wide image).
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public class Texture2DSplit
    {
        readonly List<Texture2D> _pieces = new List<Texture2D>();

        public Texture2D this[int index] => _pieces[index];
        public int Count => _pieces.Count;
        public bool IsEmpty => _pieces.Count == 0;

        public void LoadContent(ContentLibrary ressources, string asset)
        {
            _pieces.Clear();
            _pieces.AddRange(ressources.GetTextureSplit(asset));
        }
    }
}
