/*
 * A glowing firefly that, besides its looping animation, sheds a sparkle after every 700 ms of
 * game time. Each sparkle drifts on its own and is dropped once its life passes
 * Paillettes.LifeMax. Draw layers the sparkles, a glow and a lens under the animated sprite, all
 * scaled by Opacity.
 */
using System;
using System.Collections.Generic;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    public class Luciole : GameObject
    {
        private const float EchellePailletes = .3f;
        private const double FrequencePaillette = 700;

        private readonly List<Paillettes>
            _paillettes;

        private Texture2D
            _glow;

        private double
            _lastPaillette;

        private Texture2D
            _lens;

        public LightSource Light { get; set; }

        public Luciole()
        {
            _paillettes = new List<Paillettes>();

            Animations.Add("boucle",
                new Animation(0, 7, 200, true));

            CurrentAnimation = "boucle";
        }

        public override void Initialize()
        {
            // LightSource is a struct, so this stores Center's value at Initialize time; the light
            // does not follow later moves.
            Light = new LightSource(
                Center,
                1500
                );

            base.Initialize();
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            LoadContent(ressources, "luciole", 3, 3);

            _glow = ressources.GetTexture("luciole_glow");
            _lens = ressources.GetTexture("luciole_lens");
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // The accumulator keeps the remainder, so timing doesn't drift, and at most one
            // sparkle appears per frame. With 16 ms frames, the 44th frame reaches 704, spawns a
            // sparkle and leaves 4.
            _lastPaillette += gameTime.ElapsedGameTime.TotalMilliseconds;

            if (_lastPaillette > FrequencePaillette)
            {
                // Offsets by 0.35 of the glow size, for example 35 px for a 100 px glow, so a copy
                // drawn at 0.3 scale is centred in the full glow's square.
                Vector2 position = Position + ((_glow.Size()/2) - (_glow.Size()*EchellePailletes/2));

                _paillettes.Add(new Paillettes(position));

                _lastPaillette -= FrequencePaillette;
            }

            // The index only advances when nothing was removed, so the element shifted into slot i
            // is not skipped.
            int i = 0;
            while (i < _paillettes.Count)
            {
                _paillettes[i].Update(gameTime);

                if (_paillettes[i].Life > Paillettes.LifeMax)
                {
                    _paillettes.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Sparkles are drawn first, so the glow, lens and sprite cover them.
            foreach (var paillette in _paillettes)
            {
                spriteBatch.Draw(_glow,
                    paillette.Position,
                    new Rectangle(0, 0, _glow.Width, _glow.Height),
                    Color*paillette.Opacity*Opacity,
                    Rotation,
                    Origin,
                    Scale*EchellePailletes,
                    SpriteEffect,
                    0);
            }

            spriteBatch.Draw(_glow,
                PositionScreen,
                null,
                Color*Opacity,
                Rotation,
                Origin,
                Scale,
                SpriteEffect,
                0);

            spriteBatch.Draw(_lens,
                PositionScreen,
                null,
                Color*Opacity,
                Rotation,
                Origin,
                Scale,
                SpriteEffect,
                0);

            base.Draw(spriteBatch);
        }
    }
}
