/*
 * A floor plate that characters switch by standing on it, either on its own grid cell or carried
 * at the tip of a pillar. VerifZonage runs once per character. It filters the character by kind
 * against Type, detects contact with a thin strip on the plate, applies the Activation rule to
 * Active, raises EventNow with a sound, and ORs Select across the characters checked. Update fades
 * the glow toward the Active state, and Draw layers the inactive texture, the base sprite, the
 * glow and a contour chosen by Type. The two Initialize overloads choose grid placement or pillar
 * placement (_modePilier).
 */
using System;
using System.Linq;

using Glyph;
using Glyph.Transition;
using Glyph.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    public class Dalle : SwitchObject
    {
        /// <summary>
        /// Step handed to the opacity Transition in Update; a larger value makes the glow fade in
        /// and out faster.
        /// </summary>
        private const float OpaciteSpeed = 0.005f;

        /// <summary>
        /// Pression follows contact, Onoff toggles on each new press, and Unique latches on for
        /// good; the switch in VerifZonage applies them.
        /// </summary>
        public enum DalleActivation
        {
            Pression,
            Onoff,
            Unique
        }
        /// <summary>
        /// Which characters may press the plate: Normal accepts any, Jumelle refuses AI, and AI
        /// refuses Jumelle and Clone. The value also picks the contour drawn in Draw.
        /// </summary>
        public enum DalleType
        {
            Normal,
            Jumelle,
            AI
        }
        /// <summary>
        /// How long a Jumelle must stand on the plate before it triggers. It advances while she
        /// touches the effect zone and resets when she leaves; one timer serves every Jumelle.
        /// </summary>
        private readonly Period _delaiActivation = new Period(500);
        /// <summary>
        /// Which twin last reached VerifZonage: true for Jem. It only picks the blue or pink
        /// contour of a Jumelle plate.
        /// </summary>
        private bool _jemOrHina;
        /// <summary>
        /// True when a pillar carries the plate: Position then returns the stored base position set
        /// from outside instead of one computed from the grid cell.
        /// </summary>
        private bool _modePilier;
        private Vector2 _positionDraw;
        private Texture2D _textureContourHina;
        private Texture2D _textureContourJem;
        private Texture2D _textureContourNeutre;
        private Texture2D _textureContourNoir;
        private Texture2D _textureGlow;

        private Texture2D _textureInactive;

        public DalleActivation Activation { get; set; }
        public DalleType Type { get; set; }
        /// <summary>
        /// In grid mode the sprite's horizontal middle sits on the cell's left edge and its top is
        /// 35 above the cell bottom. For example, with Case (2, 3), a CaseSize of 100 and a texture
        /// 250 wide, X = 200 - 125 = 75 and Y = 300 + 100 - 35 = 365.
        /// </summary>
        public override Vector2 Position
        {
            get
            {
                if (_modePilier)
                {
                    return base.Position;
                }

                return new Vector2(Case.X * PapyrusGame.CaseSize - Texture.Width / 2, Case.Y * PapyrusGame.CaseSize + PapyrusGame.CaseSize - 35);
            }
        }

        /// <summary>
        /// A 200 by 50 box centred on the sprite's horizontal middle, starting 35 below Position,
        /// which is the cell bottom in grid mode.
        /// </summary>
        public override Rectangle Hitbox
        {
            get
            {
                return new Rectangle
                {
                    X = (int)(Position.X + Texture.Width / 2f - 100),
                    Y = (int)(Position.Y + 35),
                    Width = 200,
                    Height = 50
                };
            }
        }

        /// <summary>
        /// The strip that counts as stepping on the plate: 100 wide, centred, 10 high, and ending
        /// exactly at the Hitbox top. With a texture 250 wide and Position.X at 0, it spans x 75 to
        /// 175, while the Hitbox spans 25 to 225.
        /// </summary>
        private Rectangle EffectZone
        {
            get
            {
                return new Rectangle
                {
                    X = (int)(Position.X + Texture.Width / 2f - 50),
                    Y = (int)(Position.Y + 35 - 10),
                    Width = 100,
                    Height = 10
                };
            }
        }

        /// <summary>
        /// Target of the glow fade in Update: 1 while Active, 0 otherwise.
        /// </summary>
        private float OpaciteGoal
        {
            get
            {
                if (!Active)
                {
                    return 0;
                }
                return 1;
            }
        }

        /// <summary>
        /// Grid placement: the base setup takes the cell (x, y) and the channel, then the plate's
        /// own options follow. Pressure activation is the default.
        /// </summary>
        public void Initialize(int x, int y, int canal, DalleType type = DalleType.Normal, DalleActivation activation = DalleActivation.Pression, bool active = false, bool invertedSignal = false)
        {
            Initialize(active, canal, invertedSignal, x, y);

            Type = type;
            Activation = activation;
            _modePilier = false;
        }

        /// <summary>
        /// Pillar placement uses channel 0, cell (0, 0) and the given pixel position, and fixes
        /// Onoff activation so each new press toggles the plate.
        /// </summary>
        public void Initialize(Vector2 pos, DalleType type, bool active, bool invertedSignal)
        {
            Initialize(active, 0, invertedSignal, 0, 0);

            Position = pos;
            Type = type;
            Activation = DalleActivation.Onoff;

            _modePilier = true;
        }

        /// <summary>
        /// The active texture goes through the base loader; Draw draws the other textures directly,
        /// beneath and above it.
        /// </summary>
        public override void LoadContent(ContentLibrary ressources)
        {
            LoadContent(ressources, "dalle-active", 1, 1);
            _textureInactive = ressources.GetTexture("dalle-inactive");
            _textureContourNeutre = ressources.GetTexture("dalle-contour-neutre");
            _textureContourNoir = ressources.GetTexture("dalle-contour-noir");
            _textureContourJem = ressources.GetTexture("dalle-contour-bleu");
            _textureContourHina = ressources.GetTexture("dalle-contour-rose");
            _textureGlow = ressources.GetTexture("dalle-glow");
        }

        public override void Update(GameTime gameTime)
        {
            Opacity = Opacity.Transition(OpaciteGoal, OpaciteSpeed, gameTime);

            base.Update(gameTime);
        }

        /// <summary>
        /// Returns true when the plate is pressed and no event was pending before this call.
        /// Because Select is ORed across calls, a later character's call also returns true when an
        /// earlier character pressed the plate this frame.
        /// </summary>
        public override bool VerifZonage(PlatformCharacter perso, GameTime gameTime)
        {
            var isJumelle = perso is Jumelle;
            var isAI = perso is AI;
            var isClone = perso is Clone;
            if (isJumelle)
            {
                // Recorded even if this twin is then refused or not touching, since it only sets
                // the contour colour.
                _jemOrHina = perso is Jem;
            }

            // Kind filter. A refused character returns here and leaves the timer, Active, EventNow
            // and Select untouched.
            if (isJumelle && Type == DalleType.AI) return false;
            if (isClone && Type == DalleType.AI) return false;
            if (isAI && Type == DalleType.Jumelle) return false;

            var Collide = Rectangle.Intersect(perso.Hitbox, EffectZone) != Rectangle.Empty;
            // Only twins wait out the delay; other kinds trigger on their first frame of contact.
            if (Collide && isJumelle)
            {
                _delaiActivation.Update(gameTime);
            }
            else if (isJumelle)
            {
                _delaiActivation.Init();
            }
            var isTrigger = Collide && (_delaiActivation.IsEnd || !isJumelle);

            // A twin who is still walking cannot start a press. The delay keeps counting above, so
            // she triggers as soon as she stops if she has stood long enough. Once the plate was
            // selected in the previous frame, movement no longer blocks.
            if (isJumelle && Math.Abs(perso.Direction.X) > float.Epsilon && !PreviousSelect)
            {
                return false;
            }

            // Captured so that the sound and the return value react only to an event raised during
            // this call.
            var eventBeforeUpdate = EventNow;

            switch (Activation)
            {
                case DalleActivation.Pression:
                    // Pressure plates follow contact: active while touched and inactive otherwise,
                    // updated only when the plate is not selected and no event is pending, and only
                    // when the state changes. It turns off only once no character pressed it in the
                    // previous frame either, so the order the characters are checked in doesn't matter.
                    if (!Select && !EventNow && Active != isTrigger && (isTrigger || !PreviousSelect))
                    {
                        Active = isTrigger;
                        EventNow = true;
                    }
                    break;

                // Toggles only on the first frame of a press, when the plate was not selected in
                // the previous frame, so standing still does not flip it every frame.
                case DalleActivation.Onoff:
                    if (isTrigger && !PreviousSelect && !EventNow)
                    {
                        Active = !Active;
                        EventNow = true;
                    }
                    break;

                case DalleActivation.Unique:
                    // Latches: once Active, the plate ignores further contact.
                    if (!Active)
                    {
                        if (isTrigger && !EventNow)
                        {
                            Active = true;
                            EventNow = true;
                        }
                    }
                    break;
            }

            // The sound plays once, on the call that raised the event.
            if (EventNow && !eventBeforeUpdate)
            {
                if (Active)
                    AudioManager.PlaySound("dalle1_on");
                else
                    AudioManager.PlaySound("dalle_off");
            }

            // ORed over all characters checked this frame; the Pression rule reads it so that a
            // later character cannot undo a press made by an earlier one.
            Select = Select || isTrigger;

            return Select && !eventBeforeUpdate;
        }

        /// <summary>
        /// Plates respond only to contact; the action input never switches them.
        /// </summary>
        public override bool VerifAction(Jumelle perso, GameTime gameTime, TriggerManager triggers)
        {
            return false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The inactive texture is always underneath; base.Draw then draws the active sprite
            // over it.
            spriteBatch.Draw(_textureInactive, PositionScreen, Color.White);

            base.Draw(spriteBatch);
            // The glow is drawn only while Active, faded by Opacity and offset up and to the left
            // of the sprite.
            if (Active)
            {
                _positionDraw = PositionScreen + new Vector2(-8, -65);
                spriteBatch.Draw(_textureGlow, _positionDraw, Color.White * Opacity);
            }

            switch (Type)
            {
                case DalleType.Normal:
                    _positionDraw = PositionScreen + new Vector2(24, 33);
                    spriteBatch.Draw(_textureContourNeutre, _positionDraw, Color.White);
                    break;

                case DalleType.Jumelle:
                    _positionDraw = PositionScreen + new Vector2(19, 33);
                    // Blue for Jem and pink for the other twin, following _jemOrHina.
                    spriteBatch.Draw(_jemOrHina ? _textureContourJem : _textureContourHina, _positionDraw, Color.White);
                    break;

                case DalleType.AI:
                    _positionDraw = PositionScreen + new Vector2(19, 33);
                    spriteBatch.Draw(_textureContourNoir, _positionDraw, Color.White);
                    break;
            }
        }

        /// <summary>
        /// Adds Type and Activation to the base keys; Initialize(XmlCollection) reads the same
        /// names back.
        /// </summary>
        public override XmlCollection GenerateXmlCollection()
        {
            var collection = base.GenerateXmlCollection();
            collection.Add("Type", Type);
            collection.Add("Activation", Activation);

            return collection;
        }

        /// <summary>
        /// Always rebuilds a grid-mode plate; Pilier creates its own plate from its Type.
        /// </summary>
        public override void Initialize(XmlCollection c)
        {
            Initialize(
                c.Get<int>("X"),
                c.Get<int>("Y"),
                c.Get<int>("Canal"),
                c.Get<DalleType>("Type"),
                c.Get<DalleActivation>("Activation"),
                c.Get<bool>("Active"),
                c.Get<bool>("InvertedSignal"));
        }
    }
}
