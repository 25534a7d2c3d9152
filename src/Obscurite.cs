/*
 * Darkens a level except around light sources. CreateMask renders, into an off-screen target, a
 * uniform ambient level plus one light-mask sprite per LightSource. Apply then hands that target
 * to the lighting effect, so CreateMask must run before Apply each frame. A TransitionFloat fades
 * the darkness in or out as Active changes, and both steps return early while it is at 0.
 */
using System;
using System.Collections.Generic;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    public struct LightSource
    {
        public Vector2 Origine;
        public float Rayon;

        public LightSource(Vector2 origine, float rayon)
        {
            Origine = origine;
            Rayon = rayon;
        }
    }

    /// <summary>
    ///     Class responsable de gérer l'obscurité dans un niveau
    /// </summary>
    public class Obscurite : IDisposable
    {
        private readonly TransitionFloat _opacity;

        private Effect _effect;
        private Texture2D _lightMask;
        public bool Active { get; set; }
        private RenderTarget2D _render;
        private Texture2D _square;

        public Obscurite()
        {
            _opacity = new TransitionFloat
            {
                Start = 0,
                End = 1,
                Duration = 2000
            };
        }

        /// <summary>
        /// Only the render target is released, and LoadContent must have run first.
        /// </summary>
        public void Dispose()
        {
            _render.Dispose();
        }

        public void Initialize(bool active)
        {
            Active = active;
            _opacity.Reset(Active);
        }

        public void LoadContent(ContentLibrary ressources, GraphicsDevice graphicsDevice)
        {
            // Sized to the virtual resolution, the same area the ambient square covers.
            _render = new RenderTarget2D(
                graphicsDevice,
                (int) Resolution.VirtualSize.X,
                (int) Resolution.VirtualSize.Y);

            _square = ressources.GetTexture("square");
            _lightMask = ressources.GetTexture("lightmask");
            _effect = ressources.GetEffect("lighting");
        }

        public void Update(GameTime gameTime)
        {
            _opacity.Update(gameTime, !Active);
        }

        public void CreateMask(
            SpriteBatch spriteBatch,
            GraphicsDevice graphicsDevice,
            IEnumerable<LightSource> halos)
        {
            if (_opacity == 0)
            {
                return;
            }

            graphicsDevice.SetRenderTarget(_render);

            graphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteSortMode.Texture, BlendState.Additive);
            // Ambient light: the whole target gets white times (1 - opacity). At opacity 0.25
            // every pixel starts at 75% brightness; at 1 everything stays dark until a halo adds
            // light.
            spriteBatch.Draw(
                _square,
                new Rectangle(0, 0, (int)Resolution.VirtualSize.X, (int)Resolution.VirtualSize.Y),
                Color.White * (1 - _opacity)
                );
            spriteBatch.End();

            // Halos are drawn in world space through the camera matrices, and they add up where
            // they overlap.
            spriteBatch.Begin(SpriteSortMode.Texture, BlendState.Additive, null, null, null, null,
                Camera.MatrixPosition*Camera.MatrixZoom);
            foreach (LightSource halo in halos)
            {
                // Scales the mask so its width equals Rayon and centres it on Origine. A radius of
                // 1500 with a 500 px mask gives ratio 3 and a 750 px offset to the left.
                float ratio = halo.Rayon/_lightMask.Width;

                var position = halo.Origine
                               - _lightMask.Size()/2*ratio;

                spriteBatch.Draw(_lightMask, position, null, Color.White, 0f, Vector2.Zero, ratio,
                    SpriteEffects.None, 0);
            }
            spriteBatch.End();

            // Restores the back buffer before anything else draws.
            graphicsDevice.SetRenderTarget(null);
        }

        public void Apply()
        {
            if (_opacity == 0)
            {
                return;
            }
            _effect.Parameters["lightMask"].SetValue(_render);
            _effect.CurrentTechnique.Passes[0].Apply();
        }
    }
}
