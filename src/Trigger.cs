using System;
using System.Collections.Generic;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{

    /// <summary>
    /// Classe de stockage de TRIGGERs actifs
    /// </summary>
    public class TriggerManager : Dictionary<string, Trigger>
    {
    }

    /// <summary>
    /// Classe gérant la manipulation et l'affichage des switchs
    /// </summary>
    public class Trigger
    {
        /// <summary>
        /// Plain switches start enabled unless built with an explicit value.
        /// </summary>
        public bool Actif { get; set; }

        public Trigger()
        {
            Actif = true;
        }

        public Trigger(bool actif)
        {
            Actif = actif;
        }

        public override string ToString()
        {
            // The tool window compares these states as text, so the wording doubles as the
            // displayed value.
            return (!Actif ? "Disable" : "Enable");
        }
    }

    /// <summary>
    /// Classe permettant de stocker les zones à playlist, zone d'activation par le jumelle
    /// </summary>
    public class TriggerZone : Trigger
    {
        /// <summary>
        /// Zone délimitée par un rectangle
        /// </summary>
        private readonly Surface _surface;

        #region Constructors
        /// <summary>
        /// Constructeur de la classe Trigger-Zone
        /// </summary>
        public TriggerZone(int x, int y, int w, int h, int layer)
        {
            _surface = new Surface(x, y, w, h, layer) { Color = Color.Blue };
        }
        #endregion

        #region Methods
        public void LoadContent(ContentLibrary ressources)
        {
            _surface.LoadContent(ressources);
        }

        /// <summary>
        /// Recomputed every call: the zone is on only while the player overlaps it on the same
        /// layer, and turns off again as soon as they leave.
        /// </summary>
        public void Update(PlatformCharacter joueur)
        {
            // Layers are floats, so they are compared within a tolerance of 1e-06 rather than with
            // ==.
            Actif = joueur.Hitbox.Intersects(_surface.Hitbox) && Math.Abs(joueur.Layer - _surface.Layer) < 1e-06;
        }

        /// <summary>
        /// Dessiner une TriggerZone
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            _surface.Draw(spriteBatch);
        }
        #endregion

        public override string ToString()
        {
            return base.ToString() + " " + _surface.Hitbox;
        }
    }
}
