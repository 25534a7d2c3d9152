/*
 * A pillar that grows from its grid cell up, left or right by Longueur cells while Active and
 * shrinks back when not. An eased TransitionFloat holds the current extension in pixels. Hitbox,
 * the tip row at PosBase, the attachment's position and the DynamicX and DynamicY rider speeds all
 * derive from it. By Type the pillar carries a Dalle, which toggles it in VerifZonage, or a
 * FleurEnergie, which VerifZonage selects and VerifAction toggles. Initialize sets the base state
 * first, because the transition and PostInitialize read Active and Position.
 */
using System;
using System.Xml.Serialization;

using Glyph;
using Glyph.Angle;
using Glyph.Transition;
using Glyph.Xml;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    public class Pilier : SwitchObject, IDynamicFloor
    {
        /// <summary>
        /// Sizes of the attached plate and flower, used to centre them on the column and to lift
        /// them above the pillar's cell.
        /// </summary>
        static Vector2 _masqueDalle = new Vector2(250, 35);
        static Vector2 _masqueFleur = new Vector2(236, 410);
        /// <summary>
        /// Normal carries nothing. Dalle, DalleJum and DalleAI carry a plate of type Normal,
        /// Jumelle or AI. Fleur, Fleur2 and Fleur3 carry a flower initialised with 1, 2 or 3.
        /// </summary>
        public enum TypePilier
        {
            Normal,
            Dalle,
            DalleJum,
            DalleAI,
            Fleur,
            Fleur2,
            Fleur3
        }

        /// <summary>
        /// Split sheets, indexed in Draw. The base sheet gives the one-cell tip piece [0], then the
        /// left cap, middle and right cap [1] to [3]. The motif sheet gives strip [0] for
        /// horizontal and one-cell pillars, and left and right edge strips [1] and [2].
        /// </summary>
        private readonly Texture2DSplit _textureBase;
        private readonly Texture2DSplit _textureMotif;
        /// <summary>
        /// Current extension in pixels, from 0 to LongueurPilierMax; it converts to float and is
        /// added straight into positions and sizes.
        /// </summary>
        private readonly TransitionFloat _transitionLongueur;

        private Vector2 _drawPosition;
        private Rectangle _drawRectangle;
        /// <summary>
        /// Set once PostInitialize has placed the attachment; Update checks it.
        /// </summary>
        private bool _postInit;

        /// <summary>
        /// Travel distance in cells.
        /// </summary>
        public int Longueur { get; set; }
        /// <summary>
        /// Half-width in cells: the pillar is 2 * Taille + 1 cells wide, so Taille 0 gives a single
        /// cell.
        /// </summary>
        public int Taille { get; set; }
        public TypePilier Type { get; set; }
        public override Orientation Orientation { get; set; }

        public override float Speed { get; set; }

        private Dalle Dalle { get; set; }
        private FleurEnergie Fleur { get; set; }

        [XmlIgnore]
        public bool IsMove { get { return !_transitionLongueur.IsEnd; } }

        /// <summary>
        /// Top-left of the row of tip pieces, which rides on the moving end. For Right,
        /// Hitbox.Right is Position.X + (Taille + 1) * CaseSize + extension, so the result is
        /// Position.X - Taille * CaseSize + extension. Left and Up take the Hitbox corner, which
        /// already includes the extension. Any other orientation gives (0, 0).
        /// </summary>
        private Vector2 PosBase
        {
            get
            {
                var retour = new Vector2();

                switch (Orientation)
                {
                    case Orientation.Right:
                        retour.X = Hitbox.Right - (Taille * 2 + 1) * PapyrusGame.CaseSize;
                        retour.Y = Hitbox.Y;
                        break;

                    case Orientation.Left:
                        retour.X = Hitbox.X;
                        retour.Y = Hitbox.Y;
                        break;

                    case Orientation.Up:
                        retour.X = Hitbox.X;
                        retour.Y = Hitbox.Y;
                        break;
                }

                return retour;
            }
        }

        /// <summary>
        /// Plate position: centred on the cell's horizontal middle and 35 above the pillar's cell
        /// top, then shifted by the extension along the travel direction, with +X for Right, -X for
        /// Left and -Y for Up.
        /// </summary>
        private Vector2 PosDalle
        {
            get
            {
                var retour = new Vector2();
                switch (Orientation)
                {
                    case Orientation.Right:
                        retour.X = (int)(Position.X + PapyrusGame.CaseWidthHalf - _masqueDalle.X / 2 + _transitionLongueur);
                        retour.Y = (int)Position.Y - _masqueDalle.Y;
                        break;

                    case Orientation.Left:
                        retour.X = (int)(Position.X + PapyrusGame.CaseWidthHalf - _masqueDalle.X / 2 - _transitionLongueur);
                        retour.Y = (int)Position.Y - _masqueDalle.Y;
                        break;

                    case Orientation.Up:
                        retour.X = (int)Position.X + PapyrusGame.CaseWidthHalf - _masqueDalle.X / 2;
                        retour.Y = (int)(Position.Y - _transitionLongueur) - _masqueDalle.Y;
                        break;
                }
                return retour;
            }
        }

        /// <summary>
        /// Same placement as PosDalle but with the flower's 236 by 410 size, so the flower stands
        /// 410 above the cell top.
        /// </summary>
        private Vector2 PosFleur
        {
            get
            {
                var retour = new Vector2();
                switch (Orientation)
                {
                    case Orientation.Right:
                        retour.X = (int)(Position.X + PapyrusGame.CaseWidthHalf - _masqueFleur.X / 2 + _transitionLongueur);
                        retour.Y = (int)Position.Y - _masqueFleur.Y;
                        break;

                    case Orientation.Left:
                        retour.X = (int)(Position.X + PapyrusGame.CaseWidthHalf - _masqueFleur.X / 2 - _transitionLongueur);
                        retour.Y = (int)Position.Y - _masqueFleur.Y;
                        break;

                    case Orientation.Up:
                        retour.X = (int)(Position.X + PapyrusGame.CaseWidthHalf - _masqueFleur.X / 2);
                        retour.Y = (int)(Position.Y - _transitionLongueur) - _masqueFleur.Y;
                        break;
                }
                return retour;
            }
        }

        /// <summary>
        /// Full extension in pixels: Longueur cells of CaseSize each.
        /// </summary>
        private float LongueurPilierMax
        {
            get
            {
                return Longueur * PapyrusGame.CaseSize;
            }
        }

        public override Vector2 Position
        {
            get
            {
                // Top-left of the pillar's own cell; the moving parts add the extension on top of
                // it.
                return Case.ToVector2() * PapyrusGame.CaseSize;
            }
        }

        public override float Rotation
        {
            get
            {
                if (Orientation == Orientation.Right)
                {
                    return (float)Math.PI * 3 / 2;
                }
                else if (Orientation == Orientation.Left)
                {
                    return (float)Math.PI / 2;
                }
                return 0;
            }
        }

        public override Vector2 Origin
        {
            get
            {
                if (Orientation != Orientation.Right)
                {
                    return new Vector2(0, 0);
                }

                return new Vector2(PapyrusGame.CaseSize, 0);
            }
        }

        [XmlIgnore]
        public override Rectangle Hitbox
        {
            get
            {
                var retour = new Rectangle();

                switch (Orientation)
                {
                    case Orientation.Right:
                        retour.X = (int)Position.X - Taille * PapyrusGame.CaseSize;
                        retour.Y = (int)Position.Y;
                        retour.Width = (2 * Taille + 1) * PapyrusGame.CaseSize + (int)_transitionLongueur;
                        retour.Height = PapyrusGame.CaseSize;
                        break;

                    case Orientation.Left:
                        retour.X = (int)(Position.X - _transitionLongueur) - Taille * PapyrusGame.CaseSize;
                        retour.Y = (int)Position.Y;
                        retour.Width = (2 * Taille + 1) * PapyrusGame.CaseSize + (int)_transitionLongueur;
                        retour.Height = PapyrusGame.CaseSize;
                        break;

                    case Orientation.Up:
                        retour.X = (int)Position.X - Taille * PapyrusGame.CaseSize;
                        retour.Y = (int)(Position.Y - _transitionLongueur);
                        retour.Width = (2 * Taille + 1) * PapyrusGame.CaseSize;
                        retour.Height = PapyrusGame.CaseSize + (int)_transitionLongueur + 1;
                        break;
                }
                return retour;
            }
        }

        [XmlIgnore]
        public override bool Input
        {
            set
            {
                base.Input = value;
            }
        }

        public Pilier()
        {
            _textureBase = new Texture2DSplit();
            _textureMotif = new Texture2DSplit();
            // Cubic Bezier easing with a Delay of 500.
            _transitionLongueur = new TransitionFloat(new BezierFunction(0.4f, 0f, 0.7f, 1f))
            {
                Delay = 500
            };
            // Both attachments always exist; Type decides which one is loaded, updated, checked
            // and drawn.
            Dalle = new Dalle();
            Fleur = new FleurEnergie();
        }

        [XmlIgnore]
        public float DynamicX
        {
            get
            {
                if (IsMove)
                {
                    if (Orientation == Orientation.Left)
                    {
                        // Horizontal speed passed to IDynamicFloor so that characters standing on
                        // it move with it. The sign follows the tip's motion, so it flips with Active
                        // like DynamicY: the transition runs backward while the pillar retracts.
                        return Active ? -_transitionLongueur.LastSpeed : _transitionLongueur.LastSpeed;
                    }
                    else if (Orientation == Orientation.Right)
                    {
                        return Active ? _transitionLongueur.LastSpeed : -_transitionLongueur.LastSpeed;
                    }
                }

                return 0;
            }
        }

        [XmlIgnore]
        public float DynamicY
        {
            get
            {
                if (IsMove && Orientation == Orientation.Up)
                {
                    if (!Active)
                    {
                        return -_transitionLongueur.LastSpeed * 1000;
                    }
                    return _transitionLongueur.LastSpeed * 1000;
                }

                return 0;
            }
        }

        public void Initialize(int x, int y, int longueur, int taille = 1, Orientation sens = Orientation.Up, float speed = 500, bool active = false, TypePilier type = TypePilier.Normal, int canal = 0, bool invertedSignal = false)
        {
            // Runs first so that Active, Case and the channel are set before the transition and
            // PostInitialize read them.
            Initialize(active, canal, invertedSignal, x, y);

            Longueur = longueur;
            Taille = taille;
            Orientation = sens;
            Type = type;
            Speed = speed;
            // The range runs from 0 to the full extension at Speed, with Active passed in for the
            // transition's starting state.
            _transitionLongueur.InitBySpeed(0, LongueurPilierMax, Speed, true, Active);
            PostInitialize();
        }

        /// <summary>
        /// Places the attachment at the tip and shares the pillar's Active and InvertedSignal with
        /// it. A plate here is in pillar mode and therefore Onoff. Normal places nothing but still
        /// sets _postInit.
        /// </summary>
        private void PostInitialize()
        {
            switch (Type)
            {
                case TypePilier.Dalle:
                    {
                        Dalle.Initialize(PosDalle, Dalle.DalleType.Normal, Active, InvertedSignal);
                    }
                    break;

                case TypePilier.DalleJum:
                    {
                        Dalle.Initialize(PosDalle, Dalle.DalleType.Jumelle, Active, InvertedSignal);
                    }
                    break;

                case TypePilier.DalleAI:
                    {
                        Dalle.Initialize(PosDalle, Dalle.DalleType.AI, Active, InvertedSignal);
                    }
                    break;

                case TypePilier.Fleur:
                    {
                        Fleur.Initialize(PosFleur, 1, Active, InvertedSignal);
                    }
                    break;

                case TypePilier.Fleur2:
                    {
                        Fleur.Initialize(PosFleur, 2, Active, InvertedSignal);
                    }
                    break;

                case TypePilier.Fleur3:
                    {
                        Fleur.Initialize(PosFleur, 3, Active, InvertedSignal);
                    }
                    break;
            }

            _postInit = true;
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            LoadContent(ressources, "pilier", 1, 1);
            _textureMotif.LoadContent(ressources, "pilier-motif");
            _textureBase.LoadContent(ressources, "pilier-base");

            if (Type == TypePilier.Dalle || Type == TypePilier.DalleJum || Type == TypePilier.DalleAI)
            {
                Dalle.LoadContent(ressources);
            }
            if (Type == TypePilier.Fleur || Type == TypePilier.Fleur2 || Type == TypePilier.Fleur3)
            {
                Fleur.LoadContent(ressources);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Covers a pillar that reaches Update without Initialize having run PostInitialize.
            if (!_postInit)
            {
                PostInitialize();
            }

            // Runs the transition backward while inactive, so the pillar retracts.
            _transitionLongueur.Update(gameTime, !Active);

            base.Update(gameTime);

            if (Type == TypePilier.Dalle || Type == TypePilier.DalleJum || Type == TypePilier.DalleAI)
            {
                Dalle.Update(gameTime);
                // The plate follows the tip every frame.
                Dalle.Position = PosDalle;
                // The plate's Active mirrors the pillar's motion rather than its own toggling, so
                // it glows while the pillar travels.
                Dalle.Active = IsMove;
            }
            if (Type == TypePilier.Fleur || Type == TypePilier.Fleur2 || Type == TypePilier.Fleur3)
            {
                Fleur.Update(gameTime);
                Fleur.Position = PosFleur;
            }
        }

        /// <summary>
        /// Only twins, AI and clones interact. A plate toggles the pillar right here, while a
        /// flower is only selected here and toggles it later in VerifAction. Returns true only when
        /// the plate toggled the pillar.
        /// </summary>
        public override bool VerifZonage(PlatformCharacter perso, GameTime gameTime)
        {
            if (perso is Jumelle || perso is AI || perso is Clone)
            {
                if (Type == TypePilier.Dalle || Type == TypePilier.DalleJum || Type == TypePilier.DalleAI)
                {
                    // During travel the plate is only flagged as selected and never evaluated, so
                    // nothing can toggle the pillar mid-move.
                    if (IsMove)
                    {
                        Dalle.Select = true;
                    }
                    else if (!IsMove && Dalle.VerifZonage(perso, gameTime) && Dalle.EventNow)
                    {
                        Select = true;
                        Active = !Active;
                        EventNow = true;
                        AudioManager.PlaySound("pilier_go1");
                        return true;
                    }
                }
                if (Type == TypePilier.Fleur || Type == TypePilier.Fleur2 || Type == TypePilier.Fleur3)
                {
                    // A still flower the character reaches only marks the pillar selected; the
                    // toggle waits for the action input.
                    if (!IsMove && Fleur.VerifZonage(perso, gameTime))
                    {
                        Select = true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Flower pillars toggle when selected and when the flower accepts the twin's action,
        /// raising the same event and sound as the plate path.
        /// </summary>
        public override bool VerifAction(Jumelle perso, GameTime gameTime, TriggerManager triggers)
        {
            if (Type == TypePilier.Fleur || Type == TypePilier.Fleur2 || Type == TypePilier.Fleur3)
            {
                if (Select && Fleur.VerifAction(perso, gameTime, triggers))
                {
                    Active = !Active;
                    EventNow = true;
                    AudioManager.PlaySound("pilier_go1");
                    return true;
                }
            }
            return false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The shaft is the Hitbox minus the tip region. Horizontal pillars drop 2 * Taille
            // cells plus half a cell from the moving end, and Up pillars drop the top 50 pixels.
            Rectangle sizePilier = Hitbox;
            int i;
            switch (Orientation)
            {
                case Orientation.Right:
                    sizePilier.Width -= Taille * 2 * PapyrusGame.CaseSize + PapyrusGame.CaseWidthHalf;
                    break;

                case Orientation.Left:
                    sizePilier.X += Taille * 2 * PapyrusGame.CaseSize + PapyrusGame.CaseWidthHalf;
                    sizePilier.Width -= Taille * 2 * PapyrusGame.CaseSize + PapyrusGame.CaseWidthHalf;
                    break;

                case Orientation.Up:
                    sizePilier.Y += 50;
                    sizePilier.Height -= 50;
                    break;
            }

            // The body texture is stretched over the shaft, then the motif is tiled over it,
            // turned a quarter turn for horizontal pillars.
            spriteBatch.Draw(Texture, sizePilier, Color.White);

            switch (Orientation)
            {
                case Orientation.Right:
                    _drawRectangle = new Rectangle(sizePilier.X, sizePilier.Y, sizePilier.Width, sizePilier.Height);
                    spriteBatch.DrawRepeat(_textureMotif[0], _drawRectangle, null, Glyph.Angle.Rotation.RotateLeft, Color.White);
                    break;

                case Orientation.Left:
                    _drawRectangle = new Rectangle(sizePilier.X, sizePilier.Y, sizePilier.Width, sizePilier.Height);
                    spriteBatch.DrawRepeat(_textureMotif[0], _drawRectangle, null, Glyph.Angle.Rotation.RotateRight, Color.White);
                    break;

                case Orientation.Up:
                    // A one-cell pillar gets the single strip; wider pillars get an edge strip on
                    // each side.
                    if (Taille == 0)
                    {
                        _drawRectangle = new Rectangle(sizePilier.X, sizePilier.Y, _textureMotif[0].Width, sizePilier.Height);
                        spriteBatch.DrawRepeat(_textureMotif[0], _drawRectangle, Color.White);
                    }
                    else
                    {
                        _drawRectangle = new Rectangle(sizePilier.X, sizePilier.Y, _textureMotif[1].Width, sizePilier.Height);
                        spriteBatch.DrawRepeat(_textureMotif[1], _drawRectangle, Color.White);

                        _drawRectangle = new Rectangle(sizePilier.Right - _textureMotif[2].Width, sizePilier.Y, _textureMotif[1].Width, sizePilier.Height);
                        spriteBatch.DrawRepeat(_textureMotif[2], _drawRectangle, Color.White);
                    }
                    break;
            }

            // Tip row: one piece for Taille 0, otherwise a left cap, 2 * Taille - 1 middles and a
            // right cap. For Taille 1 the caps sit at 0 and 2 cells and one middle at 1 cell,
            // three cells in all.
            if (Taille == 0)
            {
                _drawPosition = PosBase;
                spriteBatch.Draw(_textureBase[0], _drawPosition, Color.White);
            }
            else
            {
                _drawPosition = PosBase;
                spriteBatch.Draw(_textureBase[1], _drawPosition, Color.White);

                for (i = 1; i < Taille * 2; i++)
                {
                    _drawPosition = PosBase + new Vector2(i * PapyrusGame.CaseSize, 0);
                    spriteBatch.Draw(_textureBase[2], _drawPosition, Color.White);
                }

                _drawPosition = PosBase + new Vector2(Taille * 2 * PapyrusGame.CaseSize, 0);
                spriteBatch.Draw(_textureBase[3], _drawPosition, Color.White);
            }
            
            // The attachment is drawn last so that it sits over the tip.
            if (Type == TypePilier.Dalle || Type == TypePilier.DalleJum || Type == TypePilier.DalleAI)
            {
                Dalle.Draw(spriteBatch);
            }
            if (Type == TypePilier.Fleur || Type == TypePilier.Fleur2 || Type == TypePilier.Fleur3)
            {
                Fleur.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Adds the pillar's shape and motion keys to the base keys; Initialize(XmlCollection)
        /// reads the same names.
        /// </summary>
        public override XmlCollection GenerateXmlCollection()
        {
            var collection = base.GenerateXmlCollection();
            collection.Add("Longueur", Longueur);
            collection.Add("Taille", Taille);
            collection.Add("Type", Type);
            collection.Add("Orientation", Orientation);
            collection.Add("Speed", Speed);

            return collection;
        }

        /// <summary>
        /// Rebuilds through the full Initialize, so the transition and the attachment are set up
        /// again from the saved values.
        /// </summary>
        public override void Initialize(XmlCollection c)
        {
            Initialize(
                c.Get<int>("X"),
                c.Get<int>("Y"),
                c.Get<int>("Longueur"),
                c.Get<int>("Taille"),
                c.Get<Orientation>("Orientation"),
                c.Get<float>("Speed"),
                c.Get<bool>("Active"),
                c.Get<TypePilier>("Type"),
                c.Get<int>("Canal"),
                c.Get<bool>("InvertedSignal"));
        }
    }
}
