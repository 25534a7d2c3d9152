/*
 * A switchable wall of light that is Longueur cells tall. Its hitbox covers those cells while
 * Active and has zero height otherwise. Update fades opacity toward 1 or 0 with Active and
 * advances two wrapping texture offsets. Draw paints a scrolling vertical window of the wall
 * texture in one or two pieces, then the base, gauge and glow sprites to its left, and an animated
 * flow sprite aligned with its bottom. The wall never reacts to aiming or actions. It saves
 * Longueur alongside the base switch fields and restores them all through the typed Initialize.
 */
using System.Xml.Serialization;
using Glyph;
using Glyph.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    public class MurLumiere : SwitchObject
    {
        private const float OpaciteSpeed = 0.004f;
        private const float SrcPlusPosYSpeed = 0.5f;
        private const float SrcPosYSpeed = 0.3f;

        private readonly MurLumiereFlow _flow;
        private Vector2 _drawPosition;
        private Rectangle _drawSource;
        private float _srcPlusPosY;
        private float _srcPosY;
        private Texture2D _textureBase;
        private Texture2D _textureJauge;
        private Texture2D _textureJaugeGlow;

        public int Longueur { get; set; }

        public override Vector2 Position
        {
            // Position is derived from the grid cell Case times CaseSize and cannot be set here.
            get { return Case.ToVector2() * PapyrusGame.CaseSize; }
        }

        /// <summary>
        /// Computed from Position, Active and Longueur, so it is kept out of XML.
        /// </summary>
        [XmlIgnore]
        public override Rectangle Hitbox
        {
            get
            {
                return new Rectangle
                             {
                                 X = (int) Position.X,
                                 Y = (int) Position.Y,
                                 Width = PapyrusGame.CaseSize,
                                 Height = Active ? Longueur * PapyrusGame.CaseSize : 0
                             };
            }
        }

        private float OpaciteGoal
        {
            get
            {
                if (!Active)
                    return 0;
                return 1;
            }
        }

        public MurLumiere()
        {
            _flow = new MurLumiereFlow();
            _flow.Initialize();
        }

        public void Initialize(int x, int y, int longueur, bool active = false, int canal = 0, bool invertedSignal = false)
        {
            Initialize(active, canal, invertedSignal, x, y);
            Longueur = longueur;
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            LoadContent(ressources, "lightwall", 1, 1);
            _textureBase = ressources.GetTexture("lightwall-base");
            _textureJauge = ressources.GetTexture("lightwall-jauge");
            _textureJaugeGlow = ressources.GetTexture("lightwall-jauge-glow");
            _flow.LoadContent(ressources);
        }

        public override void Update(GameTime gameTime)
        {
            Opacity = Opacity.Transition(OpaciteGoal, OpaciteSpeed, gameTime);
            // _srcPosY rises toward Texture.Height. Once it passes Texture.Height minus the wall
            // height, it is pulled back by that span, so it cycles. With a texture height of 512
            // and a wall of 192, the limit is 320, and a value of 330 becomes 10.
            _srcPosY = _srcPosY.Transition(Texture.Height, SrcPosYSpeed, gameTime);
            if (_srcPosY > Texture.Height - Longueur*PapyrusGame.CaseSize)
                _srcPosY -= Texture.Height - Longueur*PapyrusGame.CaseSize;
            // The second offset uses the same wrap at a faster speed.
            _srcPlusPosY = _srcPlusPosY.Transition(Texture.Height, SrcPlusPosYSpeed, gameTime);
            if (_srcPlusPosY > Texture.Height - Longueur*PapyrusGame.CaseSize)
                _srcPlusPosY -= Texture.Height - Longueur*PapyrusGame.CaseSize;
            base.Update(gameTime);
            _flow.Update(gameTime);
        }

        /// <summary>
        /// The wall is never actionable, and VerifZonage below never selects it.
        /// </summary>
        public override bool VerifAction(Jumelle perso, GameTime gameTime, TriggerManager triggers)
        {
            return false;
        }

        public override bool VerifZonage(PlatformCharacter perso, GameTime gameTime)
        {
            return false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // When the offset is smaller than the wall height, the window starting at
            // Texture.Height - _srcPosY reaches the texture's bottom before the wall is filled.
            bool isDecal = _srcPosY < Longueur*PapyrusGame.CaseSize;

            _drawPosition.X = Position.X;
            _drawPosition.Y = Position.Y;
            _drawSource.X = 0;
            // The window ends at the bottom of the texture, so a growing offset scrolls the image
            // downward on screen.
            _drawSource.Y = (int) (Texture.Height - _srcPosY);
            _drawSource.Width = Texture.Width;
            _drawSource.Height = isDecal ? (int) _srcPosY : Longueur*PapyrusGame.CaseSize;
            spriteBatch.Draw(Texture, _drawPosition, _drawSource, Color.White*Opacity);

            // Fills the rest of the wall from the top of the texture. With a wall of 192 and an
            // offset of 50, the first draw shows the texture's last 50 rows, and this one shows
            // rows 0 to 141 placed 50 pixels lower.
            if (isDecal)
            {
                _drawPosition.X = Position.X;
                _drawPosition.Y = Position.Y + _srcPosY;
                _drawSource.X = 0;
                _drawSource.Y = 0;
                _drawSource.Width = Texture.Width;
                _drawSource.Height = (int) (Longueur*PapyrusGame.CaseSize - _srcPosY);
                spriteBatch.Draw(Texture, _drawPosition, _drawSource, Color.White*Opacity);
            }

            // The base, gauge and glow are drawn 80 pixels left of the wall, and only the glow
            // fades with Opacity.
            _drawPosition.X = Position.X - 80;
            _drawPosition.Y = Position.Y;
            spriteBatch.Draw(_textureBase, _drawPosition, Color.White);
            spriteBatch.Draw(_textureJauge, _drawPosition, Color.White);
            spriteBatch.Draw(_textureJaugeGlow, _drawPosition, Color.White*Opacity);
            // The flow sprite's bottom lines up with the wall's bottom, 99 pixels to the left, and
            // it takes the wall's opacity.
            _flow.Position = new Vector2(Position.X - 99, Position.Y + Longueur*PapyrusGame.CaseSize - _flow.RectangleSource.Height);
            _flow.Opacity = Opacity;
            _flow.Draw(spriteBatch);
        }

        public override XmlCollection GenerateXmlCollection()
        {
            XmlCollection c = base.GenerateXmlCollection();
            c.Add("Longueur", Longueur);
            return c;
        }

        public override void Initialize(XmlCollection c)
        {
            // Reads the keys written by GenerateXmlCollection and its base, and routes them
            // through the typed Initialize so Longueur is set after the switch fields.
            Initialize(c.Get<int>("X"), c.Get<int>("Y"), c.Get<int>("Longueur"), c.Get<bool>("Active"),
                       c.Get<int>("Canal"), c.Get<bool>("InvertedSignal"));
        }

        /// <summary>
        /// Animated sprite for the flow beside the wall, looping frames 0 through 47.
        /// </summary>
        private class MurLumiereFlow : AnimSprite
        {
            public MurLumiereFlow()
            {
                Animations.Add("activity", new Animation(0, 47, 65, true));
                CurrentAnimation = "activity";
            }

            public override void LoadContent(ContentLibrary ressources)
            {
                LoadContent(ressources, "lightwall-flow", 12, 4);
            }
        }
    }
}
