// Stand-in for the Glyph engine: debug overlay that marks the cells of a route.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph.Tools
{
    public class PathfindingDisplay<TMove, TAction> where TMove : Move<TAction>
    {
        private readonly int _cellSize;
        private Texture2D _texture;
        private List<TMove> _route = new List<TMove>();

        public bool Visible { get; set; }

        public PathfindingDisplay(int cellSize)
        {
            _cellSize = cellSize;
        }

        public void LoadContent(ContentLibrary ressources)
        {
            _texture = ressources.GetTexture("square");
        }

        public void Update(List<TMove> route)
        {
            _route = route;
        }

        public void HandleInput(InputManager input)
        {
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (!Visible)
                return;
            foreach (var move in _route)
                spriteBatch.Draw(_texture, new Rectangle(move.Destination.X * _cellSize, move.Destination.Y * _cellSize, _cellSize, _cellSize), Color.Red * 0.4f);
        }
    }
}
