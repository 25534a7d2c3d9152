/*
 * Shared behaviour for the playable twins: platform movement with running, walking, jumping and an
 * interaction action, together with an aimer, an inventory, a LucioleHud and a shield. Initialize
 * builds the energy stock and these parts, and LoadContent loads them. HandleInputPlayer turns
 * input into direction, jump speed, an action request and a camera offset. Update applies them: it
 * fades opacity by energy, runs base physics, lets the level check targeting and any pending
 * action, updates the open panel, then clears Direction so movement needs fresh input every frame.
 * An interaction locks input and movement until the ActionEnCours period ends.
 */
using Glyph;
using Glyph.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Papyrus
{
    public abstract class Jumelle : Joueur
    {
        /// <summary>
        /// True when the current level is a NiveauReel. It is refreshed each Update and enables
        /// camera look in HandleInputPlayer.
        /// </summary>
        public bool Mode { get; private set; }
        public Viseur Viseur { get; private set; }
        public Inventaire Inventaire { get; private set; }
        public LucioleHUD LucioleHud { get; set; }
        public Item ItemSelect { get; private set; }
        public bool ActionRequest { get; private set; }
        /// <summary>
        /// Lasts as long as the action animation. While it has not ended, input is ignored and
        /// Direction is forced to zero.
        /// </summary>
        protected Period ActionEnCours;
        public bool MarcheActive { get; set; }
        protected const float JumpStrength = 2199.4446f;
        protected const float OpaciteSpeed = 0.001f;

        private Bouclier _bouclier;

        public Point PosPara
        {
            get
            {
                // Grid cell under the character, from the hitbox's horizontal center and a point
                // 10 pixels above its bottom, divided by CaseSize. With a CaseSize of 64, a center
                // X of 200 and a bottom of 138 give (3, 2).
                return new Point(Hitbox.Center.X/PapyrusGame.CaseSize, (Hitbox.Bottom - 10)/PapyrusGame.CaseSize);
            }
        }

        public override bool IsFatigue
        {
            // Fatigued at 2 units or fewer out of 5. Fatigue forces walking speed and animation,
            // blocks jumping, and in Hina blocks clone creation.
            get { return StockEnergie.Count <= 2; }
        }

        protected override Rectangle CollisionMask
        {
            get { return new Rectangle(218, 20, 73, 451); }
        }

        public override float Speed
        {
            get
            {
                // The walking toggle or fatigue drops the speed from 0.9 to 0.4.
                if (MarcheActive || IsFatigue)
                    return 0.4f;
                return 0.9f;
            }
        }

        protected float OpaciteGoal
        {
            get
            {
                // Opacity target by energy count: 0 gives 0, 1 gives 0.2, 2 gives 0.5, and 3 or
                // more give full opacity.
                switch (StockEnergie.Count)
                {
                    case 0:
                        return 0;
                    case 1:
                        return 0.2f;
                    case 2:
                        return 0.5f;
                    case 3:
                        return 1f;
                    default:
                        return 1f;
                }
            }
        }

        public const int EnergieMax = 5;

        protected Jumelle() : base(EnergieMax)
        {
            // ANIMATIONS 
            // attente
            Animations.Add("attente", new Animation(FrameSequence.Linear(48, 57)
                                                                 .ReverseToEnd(true, 0)
                                                                 .Shift(6),
                                                    65, true));
            // courir
            Animations.Add("courir", new Animation(FrameSequence.Linear(4, 15).Shift(2), 65, true));
            // arret
            Animations.Add("arret", new Animation(6));
            // marche
            Animations.Add("marche", new Animation(16, 31, 65, true));
            // saut(montant)
            Animations.Add("saut", new Animation(32, 33, 65, true));
            // chute
            Animations.Add("chute", new Animation(34, 35, 65, true));
            // sommet
            Animations.Add("sommet", new Animation(36, 37, 100, false));
            // reception
            Animations.Add("reception", new Animation(38, 100));
            // attente dos
            Animations.Add("dos", new Animation(39));
            // action
            Animations.Add("action", new Animation(40, 47, 70, false));
            CurrentAnimation = "attente";
        }

        public override void Initialize(int x, int y, int couche)
        {
            base.Initialize(x, y, couche);
            // A new stock is built and initialized with EnergieMax on every Initialize, replacing
            // any earlier one.
            StockEnergie = new StockEnergie(EnergieMax);
            StockEnergie.Init(EnergieMax);
            LucioleHud = new LucioleHUD();
            ItemSelect = new Item();
            Viseur = new Viseur();
            Viseur.Initialize();
            Inventaire = new Inventaire();
            Inventaire.Initialize();
            ActionRequest = false;
            ActionEnCours = new Period();
            // Starting the period already at its end lets input through right away.
            ActionEnCours.InitFromEnd();
            _bouclier = new Bouclier();
            _bouclier.Initialize();
            MarcheActive = false;
            LucioleHud.Initialize(Position);
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            Viseur.LoadContent(ressources);
            Inventaire.LoadContent(ressources);
            LucioleHud.LoadContent(ressources);
            _bouclier.LoadContent(ressources);

            // These collections are stepped in UpdateAnimation: pas_a while running and pas_b
            // while walking.
            AudioManager.AddSoundCollection("pas_a", 390);
            AudioManager.AddSoundCollection("pas_b", 520);
        }

        public override void Update(GameTime gameTime, Niveau lvl, AI ai, TriggerManager triggers, bool obscurite)
        {
            // Without control, the character moves toward Destination instead of following input.
            if (!IsControl)
                ToDestinationLinear(gameTime);
            // Placed before base.Update so the physics step sees no horizontal movement while an
            // action plays.
            if (!ActionEnCours.IsEnd)
                Direction = Vector2.Zero;

            // Changement d'opacité
            Opacity = Opacity.Transition(OpaciteGoal, OpaciteSpeed, gameTime);

            // choix du mode suivant le type de niveau, réel ou virtuel
            Mode = lvl is NiveauReel;

            base.Update(gameTime, lvl, ai, triggers, obscurite);

            lvl.VerifCiblage(this, gameTime);

            // Update de la gestion de l'animation, empechant aussi tout mouvement
            ActionEnCours.Update(gameTime);

            // The request raised by the Interaction input is passed to the level once, then
            // cleared.
            if (ActionRequest)
            {
                lvl.VerifAction(this, gameTime, triggers);
                ActionRequest = false;
            }

            // Update inventaire/mode visée/lucioles
            if (Inventaire.Actif)
            {
                Inventaire.Update(gameTime, this);
            }
            else if (Viseur.Actif)
            {
                Viseur.Update(gameTime, this);
            }
            LucioleHud.Update(gameTime, this, ai, obscurite);

            // Position sur le réticule de l'item selectionné
            switch (Orientation)
            {
                case Orientation.Left:
                    ItemSelect.Position = Position.Add(375, -50);
                    break;
                case Orientation.Right:
                    ItemSelect.Position = Position.Add(000, -50);
                    break;
            }

            // Clearing Direction every frame means horizontal movement lasts only while Left or
            // Right is held, since HandleInputPlayer sets it again each time.
            Direction = Vector2.Zero;

            _bouclier.Update(gameTime, this);
        }

        protected override void UpdateAnimation(GameTime gameTime)
        {
            base.UpdateAnimation(gameTime);
            if (!OnGround)
            {
                // Negative vertical speed means rising, because a jump sets it to -JumpStrength.
                if (VerticalSpeed < 0)
                    ChangeAnimation("saut");
                else if (VerticalSpeed >= 0)
                    ChangeAnimation(CurrentAnimation == "saut" ? "sommet" : "chute");
            }
            else
            {
                // Landing from a fall plays the impact sound and the reception animation.
                if (CurrentAnimation == "chute")
                {
                    AudioManager.PlaySound("impact_chute");
                    ChangeAnimation("reception");
                }
                else if (Math.Abs(Direction.X) > float.Epsilon)
                {
                    if (MarcheActive || IsFatigue)
                    {
                        ChangeAnimation("marche");
                        AudioManager.UpdateSoundCollection("pas_b", gameTime);
                    }
                    else
                    {
                        ChangeAnimation("courir");
                        AudioManager.UpdateSoundCollection("pas_a", gameTime);
                    }
                }
                else if (CurrentAnimation == "courir")
                {
                    ChangeAnimation("arret");
                }
                else if (Orientation == Orientation.Top)
                {
                    ChangeAnimation("dos");
                }
                else
                {
                    ChangeAnimation("attente");
                }
            }
        }

        public override void HandleInputPlayer(InputManager input)
        {
            // During an action every input is ignored, including camera and panels.
            if (!ActionEnCours.IsEnd)
            {
                return;
            }

            // Marche 
            if (input.IsKeyDownNow(Keys.M))
                MarcheActive = !MarcheActive;

            // pulsion 
            if (input.IsActionDownNow("Jump"))
            {
                if (OnGround && !IsFatigue)
                {
                    ChangeAnimation("pulsion");
                    VerticalSpeed = -JumpStrength;
                    OnGround = false;
                    AudioManager.PlaySound("saut");
                }
            }
            else if (!input.IsActionPressed("Jump") && VerticalSpeed < 0)
            {
                ChangeAnimation("sommet");
                VerticalSpeed = 0;
            }
            // left/right
            if (input.IsActionPressed("Left"))
            {
                Direction = -Vector2.UnitX;
                Orientation = Orientation.Left;
            }
            // Right is checked after Left, so when both are held, Right wins.
            if (input.IsActionPressed("Right"))
            {
                Direction = Vector2.UnitX;
                Orientation = Orientation.Right;
            }
            // action
            if (input.IsActionDownNow("Interaction") && (OnGround && CurrentAnimation != "reception"))
            {
                ChangeAnimation("action");
                ActionRequest = true;
                ActionEnCours = new Period(Animations["action"].TotalTime);
                ActionEnCours.Init();
            }
            // inventaire
            if (input.IsActionDownNow("Inventory"))
            {
                // Toggling the inventory always closes the aimer.
                Inventaire.Actif = !Inventaire.Actif;
                Viseur.Actif = false;
            }
            // direction viseur mode réel
            if (Mode && OnGround)
            {
                var direction = Vector2.Zero;
                if (input.IsActionPressed("CameraUp"))
                {
                    direction.Y = -CameraRelativeYmax;
                }
                if (input.IsActionPressed("CameraDown"))
                {
                    direction.Y = CameraRelativeYmax;
                }
                if (input.IsActionPressed("CameraLeft"))
                {
                    direction.X = -CameraRelativeXmax;
                }
                if (input.IsActionPressed("CameraRight"))
                {
                    direction.X = CameraRelativeXmax;
                }
                Camera.RelativeGoal = direction;
            }
            // camera générale
            else
            {
                Camera.RelativeGoal = Vector2.Zero;
            }

            if (Inventaire.Actif)
            {
                Inventaire.HandleInput(input);
                // En sortant de l'inventaire, on récupère l'item actif
                if (!Inventaire.Actif)
                    ItemSelect = Inventaire.ItemSelect;
            }
            else if (Viseur.Actif)
            {
                Viseur.HandleInput(input);
            }
        }

        public const float CameraRelativeXmax = 600;
        public const float CameraRelativeYmax = 400;

        public override void Draw(SpriteBatch spriteBatch)
        {
            LucioleHud.Draw(spriteBatch);
            base.Draw(spriteBatch);
            _bouclier.Draw(spriteBatch);
            Inventaire.Draw(spriteBatch);
            Viseur.Draw(spriteBatch);
            ItemSelect.Draw(spriteBatch);
        }
    }
}
