/*
 * Abstract base for the player characters that carry energy. It adds a control flag that gates
 * input and, when control is turned off, pins Destination to the current center. It also provides
 * a factory that builds the character for a JoueurMode, and checked casts to each concrete
 * character. HandleInput is sealed, so subclasses receive input only through HandleInputPlayer,
 * which runs only while the character is controlled.
 */
using Glyph;
using Microsoft.Xna.Framework;
using System;

namespace Papyrus
{
    public abstract class Joueur : EnergiePerso
    {        
        private bool _isControl;

        public bool IsControl
        {
            get { return _isControl; }
            set
            {
                _isControl = value;
                // Resetting Destination here means the movement used without control
                // (ToDestinationLinear in Jumelle.Update) starts from where the character stands.
                if (!_isControl)
                    Destination = Center;
            }
        }

        /// <summary>
        /// Throws NullReferenceException instead of returning null when this is not a Jem. AsHina
        /// and AsVelo work the same way.
        /// </summary>
        public Jem AsJem
        {
            get
            {
                Jem jem = this as Jem;
                if (jem == null)
                    throw new NullReferenceException();
                return jem;
            }
        }

        public Hina AsHina
        {
            get
            {
                Hina hina = this as Hina;
                if (hina == null)
                    throw new NullReferenceException();
                return hina;
            }
        }

        public Velo AsVelo
        {
            get
            {
                Velo velo = this as Velo;
                if (velo == null)
                    throw new NullReferenceException();
                return velo;
            }
        }

        protected Joueur(int energieMax) : base(energieMax)
        {
        }

        public static Joueur DefinirMode(JoueurMode mode)
        {
            switch (mode)
            {
                case JoueurMode.Jem:
                    return new Jem();
                case JoueurMode.Hina:
                    return new Hina();
                case JoueurMode.Velo:
                    return new Velo();
                // Any unlisted mode falls back to Jem.
                default:
                    return new Jem();
            }
        }

        public override void Initialize(int x, int y, int couche)
        {
            base.Initialize(x, y, couche);
            // Sets the field directly, bypassing the setter's Destination reset.
            _isControl = true;
        }

        public virtual void Update(GameTime gameTime, Niveau lvl, AI ai, TriggerManager triggers, bool obscurite)
        {
            // The extra arguments are unused at this level; they exist for overrides such as
            // Jumelle's.
            base.Update(gameTime, lvl);
        }

        public sealed override void HandleInput(InputManager input)
        {
            if (!IsControl)
                return;
            HandleInputPlayer(input);
        }

        public abstract void HandleInputPlayer(InputManager input);
    }
}
