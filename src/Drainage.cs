/*
 * A vertical drain that either holds one unit of energy or is empty, and swaps that unit with a
 * matching character who walks through it from one side to the other. VerifZonage runs for each
 * character. For a matching character, VerifZonagePerso notes which half of the hitbox it entered
 * by and which half it was on last. When the character leaves from the far half, the drain either
 * gives its unit to the character's stock or takes one from it. A nested firefly follows the
 * crossing character, and Draw bends the link sprite through it; a Hina clone that crosses the
 * middle is removed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Glyph;
using Glyph.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Papyrus
{
    /// <summary>
    ///     Canal
    /// </summary>
    public class Drainage : LinkedObject
    {
        /// <summary>
        /// Chooses which character may trade with the drain (Jumelle drains serve a Jumelle, AI
        /// drains an AI) and sets the default unit colour and the drawn colour.
        /// </summary>
        public enum DrainageType
        {
            Jumelle,
            AI,
        }

        private const float OpaciteSpeed = .001f;

        /// <summary>
        /// Firefly showing the stored or carried unit; it is built and initialized in the
        /// constructor, so PostInitialize can place it before LoadContent runs.
        /// </summary>
        private readonly DrainageLuciole
            _luciole;

        /// <summary>
        /// Side the matching character was on when first seen inside the hitbox; Centre means no
        /// crossing is under way, and it returns to Centre whenever the character leaves.
        /// </summary>
        private Orientation _entrySens;
        private bool _lucioleVisible;
        /// <summary>
        /// Scratch values overwritten by each sprite drawn in Draw; they carry nothing from one
        /// frame to the next.
        /// </summary>
        private Vector2 _positionDraw;
        /// <summary>
        /// Set by PostInitialize; Update runs PostInitialize itself when Initialize was never
        /// called.
        /// </summary>
        private bool _postInit;
        /// <summary>
        /// Side the character held on the previous VerifZonagePerso call, Centre if outside;
        /// compared with _entrySens to tell when a crossing has reached the far half.
        /// </summary>
        private Orientation _previousSens;
        /// <summary>
        /// Separate side tracking for the Hina clone, so the clone check and the character check
        /// don't overwrite each other's state.
        /// </summary>
        private Orientation _previousSensClone;
        private Rectangle _sourceDraw;

        private Texture2D _textureBase;

        public int Longueur { get; set; }
        public DrainageType Type { get; set; }
        /// <summary>
        /// True while the drain holds a unit; it drives OpaciteGoal and firefly visibility, and
        /// decides which way VerifZonagePerso transfers energy.
        /// </summary>
        public bool Energie { get; set; }

        /// <summary>
        /// Stored unit; PostInitialize sets its type from Type, and VerifZonagePerso replaces it
        /// when a unit is taken from a character.
        /// </summary>
        public Energie UnitEnergie { get; set; }

        public LightSource Light { get; set; }

        public override Vector2 Position
        {
            // Top of the drain in pixels: the grid cell Case scaled by PapyrusGame.CaseSize.
            get { return Case.ToVector2() * PapyrusGame.CaseSize; }
        }

        public override Vector2 Origin
        {
            get
            {
                // Top centre of the link sprite, so the rotations in Draw pivot on the anchor
                // point.
                return new Vector2(
                    RectangleSource.Width/2f,
                    0
                    );
            }
        }

        [XmlIgnore]
        public override Rectangle Hitbox
        {
            get
            {
                // Nine cells wide (four left of the drain's column, the column itself, four right)
                // and Longueur cells tall from the top. With Case (10, 5) and Longueur 6 it covers
                // cells 6 to 14 across and 5 to 10 down, so its centre X falls in the middle of
                // column 10.
                return new Rectangle(
                    (int) Position.X - 4*PapyrusGame.CaseSize,
                    (int) Position.Y,
                    9*PapyrusGame.CaseSize,
                    Longueur*PapyrusGame.CaseSize
                    );
            }
        }

        public override Color Color
        {
            get { return Type == DrainageType.AI ? Color.Black : Color.White; }
        }

        private float OpaciteGoal
        {
            // Full opacity when charged, half when empty.
            get { return Energie ? 1 : .5f; }
        }

        public Drainage()
        {
            _luciole = new DrainageLuciole();
            _luciole.Initialize();

            Animations.Add("activity",
                new Animation(0, 72, 65, true));

            CurrentAnimation = "activity";
        }

        public void Initialize(
            int x, int y,
            int longueur,
            DrainageType type,
            bool energie = false,
            bool active = true,
            int canal = 0, bool invertedSignal = false
            )
        {
            base.Initialize(active, canal, invertedSignal, x, y);

            Longueur = longueur;
            Type = type;
            Energie = energie;

            PostInitialize();
        }

        private void PostInitialize()
        {
            // Default charge follows Type: an AI drain gets a black unit and firefly, any other
            // drain a white one.
            if (Type == DrainageType.AI)
            {
                UnitEnergie = new Energie(TypeEnergie.Noir);
                _luciole.Color = Color.Black;
            }
            else
            {
                UnitEnergie = new Energie(TypeEnergie.Blanche);
                _luciole.Color = Color.White;
            }

            _lucioleVisible = Energie;

            // Parks the firefly at the hitbox centre and sets Opacity straight to its goal, so no
            // fade plays at the start.
            _luciole.Center = Hitbox.Center.ToVector2();
            Opacity = OpaciteGoal;

            _postInit = true;
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            base.LoadContent(ressources);
            LoadContent(ressources, "drain-lien", 26, 3);

            _luciole.LoadContent(ressources);
            _textureBase = ressources.GetTexture("drain-base");

            // The light is built once from the current Hitbox, so position and Longueur must be
            // set before LoadContent. A radius of 1500 makes Obscurite draw the light mask 1500
            // units wide.
            Light = new LightSource(
                Hitbox.Center.ToVector2(),
                1500
                );
        }

        public override void Update(GameTime gameTime)
        {
            // Covers instances whose properties were set without going through Initialize.
            if (!_postInit)
            {
                PostInitialize();
            }

            // After each charge change, fades toward 1 or 0.5 instead of jumping.
            Opacity = Opacity.Transition(OpaciteGoal, OpaciteSpeed, gameTime);

            base.Update(gameTime);

            _luciole.Update(gameTime);
            UnitEnergie.Update(gameTime);
        }

        public override bool VerifZonage(PlatformCharacter perso, GameTime gameTime)
        {
            var select = false;

            // Only the character matching Type can select the drain or trade energy; for any other
            // character, Select stays false.
            if ((Type == DrainageType.Jumelle && perso is Jumelle)
                || (Type == DrainageType.AI && perso is AI)
                )
            {
                select = VerifZonagePerso(perso as EnergiePerso);
            }

            // An active Hina clone is checked on every call, whatever Type is; it never affects
            // Select.
            if (perso is Hina && (perso as Hina).CloneActif)
            {
                VerifZonageClone(perso as Hina);
            }

            Select = select;
            return Select;
        }

        public override bool VerifAction(Jumelle perso, GameTime gameTime, TriggerManager triggers)
        {
            return false;
        }

        /// <summary>
        /// Returns true while the character is inside the hitbox. A crossing means first seen on
        /// one half, later seen on the other, then gone from the hitbox. Walking in and out on the
        /// same half transfers nothing.
        /// </summary>
        private bool VerifZonagePerso(EnergiePerso perso)
        {
            var sens = Orientation.Centre;

            if (Hitbox.Contains(perso.Center.ToPoint()))
            {
                // Inside the hitbox, the firefly heads for the drain's centre line at the
                // character's height.
                _luciole.Destination = new Vector2(
                    Hitbox.Center.X,
                    perso.Center.Y
                    );

                // The halves split at the hitbox centre X; a character exactly on it counts as
                // right.
                sens = perso.Center.X < Hitbox.Center.X ? Orientation.Gauche : Orientation.Droite;
            }
            else
            {
                _luciole.Destination = Hitbox.Center.ToVector2();
            }

            // Only the first side seen after a reset becomes the entry side.
            if (_entrySens == Orientation.Centre)
            {
                _entrySens = sens;
            }

            // False on the frame the character enters, because _previousSens is still Centre then.
            if (_entrySens != Orientation.Centre && _previousSens != Orientation.Centre)
            {
                // A _previousSens different from _entrySens means the character already reached
                // the far half, so the firefly shows even for an empty drain.
                _lucioleVisible = Energie || _previousSens != _entrySens;

                // On the far half last call and outside now, so the crossing is complete. Example:
                // the character enters at left (entry Gauche), moves right (previous Droite), then
                // steps out (sens Centre).
                if (_previousSens != _entrySens && sens == Orientation.Centre)
                {
                    // A charged drain gives away its unit: a Jumelle receives the drain's own
                    // unit, an AI a white one. The drain only empties if the stock accepts it.
                    if (Energie)
                    {
                        Energie libere = default(Energie);

                        if (perso is Jumelle)
                            libere = UnitEnergie;

                        if (perso is AI)
                            libere = new Energie(TypeEnergie.Blanche);

                        if (perso.StockEnergie.Add(libere, 1))
                        {
                            Energie = false;
                        }
                    }
                    else if (!Energie)
                    {
                        // An empty drain takes one unit from the stock. Only if Remove succeeds
                        // does it store white for a Jumelle or black for an AI, and recolour the
                        // firefly to match.
                        if (perso.StockEnergie.Remove(1))
                        {
                            if (perso is Jumelle)
                                UnitEnergie = new Energie(TypeEnergie.Blanche);

                            if (perso is AI)
                                UnitEnergie = new Energie(TypeEnergie.Noir);

                            _luciole.Color = UnitEnergie.Type == TypeEnergie.Blanche ? Color.White : Color.Black;

                            Energie = true;
                        }
                    }

                    // Whether or not a transfer happened, the crossing is over and the next one
                    // needs a new entry.
                    _entrySens = Orientation.Centre;
                    _lucioleVisible = Energie;
                }
                // Leaving on the entry side is no crossing, and the next visit starts from scratch too.
                else if (sens == Orientation.Centre)
                {
                    _entrySens = Orientation.Centre;
                }
            }
            else
            {
                _lucioleVisible = Energie;
            }

            // On the far half, the firefly jumps onto the character and so tracks it on every
            // call.
            if (_entrySens != Orientation.Centre && sens != Orientation.Centre && _entrySens != sens)
            {
                _luciole.Center = perso.Center;
                _luciole.Destination = perso.Center;
            }

            _previousSens = sens;
            return sens != Orientation.Centre;
        }

        /// <summary>
        /// Removes the clone when two consecutive calls see it on opposite halves, that is, when it
        /// crosses the centre line inside the hitbox. Leaving and re-entering on the other side
        /// passes through Centre, so it doesn't count.
        /// </summary>
        private void VerifZonageClone(Hina hina)
        {
            var sens = Orientation.Centre;

            var perso = hina.Clone;

            if (Hitbox.Contains(perso.Center.ToPoint()))
            {
                sens = perso.Center.X < Hitbox.Center.X ? Orientation.Gauche : Orientation.Droite;
            }

            if (_previousSensClone != Orientation.Centre && sens != Orientation.Centre && _previousSensClone != sens)
            {
                hina.SupprimerClone();
            }

            _previousSensClone = sens;
        }

        /// <summary>
        /// Draws the link first, then the two base caps, then the firefly on top.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (_lucioleVisible)
            {
                // With the firefly shown, the link becomes two segments: top anchor to firefly,
                // and firefly to bottom anchor. Each segment is cut from RectangleSource with its
                // height set to the segment length, and rotated by the angle of its direction.
                _positionDraw = PositionScreen
                    .Add(PapyrusGame.CaseWidthHalf, 0);
                Vector2 direction = _positionDraw - _luciole.Center;
                _sourceDraw = RectangleSource;
                _sourceDraw.Height = (int) direction.Length();

                float angle = direction.ToRotation();

                spriteBatch.Draw(
                    Texture,
                    _positionDraw,
                    _sourceDraw,
                    Color*Opacity,
                    angle,
                    Origin,
                    Scale,
                    SpriteEffect,
                    0f);

                // The second segment starts at the firefly and is measured against the bottom
                // anchor on Hitbox.Bottom.
                _positionDraw = _luciole.Center;
                direction = _luciole.Center - new Vector2(
                    PositionScreen.X + PapyrusGame.CaseWidthHalf, Hitbox.Bottom);
                _sourceDraw = RectangleSource;
                _sourceDraw.Height = (int) direction.Length();

                angle = direction.ToRotation();

                spriteBatch.Draw(
                    Texture,
                    _positionDraw,
                    _sourceDraw,
                    Color*Opacity,
                    angle,
                    Origin,
                    Scale,
                    SpriteEffect,
                    0f);
            }
            else
            {
                // Without the firefly, the link is one straight strip Longueur cells high.
                _positionDraw = PositionScreen
                    .Add(PapyrusGame.CaseWidthHalf, 0);
                _sourceDraw = RectangleSource;
                _sourceDraw.Height = Longueur*PapyrusGame.CaseSize;

                spriteBatch.Draw(
                    Texture,
                    _positionDraw,
                    _sourceDraw,
                    Color*Opacity,
                    Rotation,
                    Origin,
                    Scale,
                    SpriteEffect,
                    0f);
            }

            // Top cap, flipped vertically and centred on the drain column.
            _positionDraw = PositionScreen.Add(
                -_textureBase.Width/2f +
                PapyrusGame.CaseWidthHalf,
                0);
            spriteBatch.Draw(_textureBase, _positionDraw, null, Color.White, Rotation,
                Vector2.Zero, Scale, SpriteEffects.FlipVertically, 0);

            // Bottom cap, with its lower edge on Hitbox.Bottom.
            _positionDraw = new Vector2(
                PositionScreen.X - _textureBase.Width/2f + PapyrusGame.CaseWidthHalf,
                Hitbox.Bottom - _textureBase.Height
                );
            spriteBatch.Draw(_textureBase, _positionDraw, null, Color.White, Rotation,
                Vector2.Zero, Scale, SpriteEffect, 0);

            if (_lucioleVisible)
            {
                _luciole.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Adds the three properties this class owns to the base collection;
        /// Initialize(XmlCollection) reads them back under the same keys.
        /// </summary>
        public override XmlCollection GenerateXmlCollection()
        {
            var collection = base.GenerateXmlCollection();

            collection.Add("Longueur", Longueur);
            collection.Add("Type", Type);
            collection.Add("Energie", Energie);

            return collection;
        }

        /// <summary>
        /// Keys must match those written by GenerateXmlCollection and its base call; going through
        /// Initialize also runs PostInitialize.
        /// </summary>
        public override void Initialize(XmlCollection c)
        {
            Initialize(c.Get<int>("X"),
                c.Get<int>("Y"),
                c.Get<int>("Longueur"),
                c.Get<DrainageType>("Type"),
                c.Get<bool>("Energie"),
                c.Get<bool>("Active"),
                c.Get<int>("Canal"),
                c.Get<bool>("InvertedSignal")
                );
        }

        /// <summary>
        /// Firefly that glides toward Destination and is drawn over a halo.
        /// </summary>
        private class DrainageLuciole : GameObject
        {
            private Texture2D _halo;
            private Vector2 _positionDraw;

            public override void Initialize()
            {
                base.Initialize();
                // Set after base.Initialize, so this speed is the one that holds.
                Speed = 1;
            }

            public override void LoadContent(ContentLibrary ressources)
            {
                LoadContent(ressources, "drain-luciole", 1, 1);
                _halo = ressources.GetTexture("drain-luciole-halo");
            }

            public override void Update(GameTime gameTime)
            {
                // Moves Center toward Destination every frame; VerifZonagePerso sets Destination
                // and sometimes snaps Center directly.
                Center = Center.Transition(Destination, Speed, gameTime);

                base.Update(gameTime);
            }

            public override void Draw(SpriteBatch spriteBatch)
            {
                // The halo is centred on Center and drawn before the sprite, so it sits behind it.
                _positionDraw = Center - _halo.Size()/2;
                spriteBatch.Draw(_halo, _positionDraw, Color * Opacity);

                base.Draw(spriteBatch);
            }
        }
    }
}
