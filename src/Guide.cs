/*
 * Shows tutorial prompts beside the player. A static set of five TutorialButtons is initialized,
 * loaded, updated, fed input and drawn together, each following the player's hitbox. A prompt is
 * displayed only while enabled, and only until its action has been pressed enough times unless it
 * was created as always available. Update also re-initializes the interaction prompt whenever the
 * player turns, clearing its Enable flag and press counter.
 */
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    public static class Guide
    {
        public static readonly TutorialButton MoveLeft = new TutorialButton("Left", orientationFixed: Orientation.East);
        public static readonly TutorialButton MoveRight = new TutorialButton("Right", orientationFixed: Orientation.West);
        public static readonly TutorialButton Interaction = new TutorialButton("Interaction", always:true);
        /// <summary>
        /// Jump must be pressed three times before its prompt counts as done.
        /// </summary>
        public static readonly TutorialButton Jump = new TutorialButton("Jump", 3);
        public static readonly TutorialButton Power = new TutorialButton("Special");

        /// <summary>
        /// Player orientation seen on the previous Update, compared to detect a turn.
        /// </summary>
        private static Orientation _lastOrientation;
        
        public static void Initialize()
        {
            MoveLeft.Initialize();
            MoveRight.Initialize();
            Interaction.Initialize();
            Jump.Initialize();
            Power.Initialize();
        }

        public static void LoadContent(ContentLibrary content)
        {
            MoveLeft.LoadContent(content, "key-simple", "");
            MoveRight.LoadContent(content, "key-simple", "");
            Interaction.LoadContent(content, "mouse-left", "button-x");
            Jump.LoadContent(content, "key-simple", "button-a");
            Power.LoadContent(content, "mouse-right", "button-b");
        }

        public static void Update(GameTime gameTime, Joueur joueur)
        {
            MoveLeft.Update(gameTime, joueur);
            MoveRight.Update(gameTime, joueur);
            Interaction.Update(gameTime, joueur);
            Jump.Update(gameTime, joueur);
            Power.Update(gameTime, joueur);
            if(_lastOrientation != joueur.Orientation){ Interaction.Initialize();}
            _lastOrientation = joueur.Orientation;
        }

        public static void HandleInput(InputManager input)
        {
            MoveLeft.HandleInput(input);
            MoveRight.HandleInput(input);
            Interaction.HandleInput(input);
            Jump.HandleInput(input);
            Power.HandleInput(input);
        }

        public static void DrawScene(SpriteBatch spriteBatch)
        {
            MoveLeft.Draw(spriteBatch);
            MoveRight.Draw(spriteBatch);
            Interaction.Draw(spriteBatch);
            Jump.Draw(spriteBatch);
            Power.Draw(spriteBatch);
        }
    }
    public class TutorialButton : GuideButton
    {
        private const float PosRelativeX = 110;
        private const float PosRelativeY = -20;
        private readonly int _actionCount;
        private readonly Orientation _orientationFixed;
        private int _counter;

        /// <summary>
        /// North means not fixed, so the button follows the player's facing; East or West pins it
        /// to one side.
        /// </summary>
        public TutorialButton(string actionButtonName, int actionCount = 1, bool always = false, Orientation orientationFixed = Orientation.North) : base(actionButtonName, false)
        {
            _actionCount = actionCount;
            _orientationFixed = orientationFixed;
            AlwaysActivable = always;
        }

        /// <summary>
        /// Visible when enabled and either always available or not yet pressed actionCount times.
        /// </summary>
        public override bool Display { get { return Enable && (AlwaysActivable || !AlreadyActivate); } }

        public bool Enable { get; set; }

        private bool AlwaysActivable { get; set; }

        /// <summary>
        /// Always true for always-available buttons, so their presses are never counted.
        /// </summary>
        private bool AlreadyActivate{get {return AlwaysActivable || (_counter >= _actionCount);}}

        public override void Initialize()
        {
            base.Initialize();
            Enable = false;
            _counter = 0;
        }

        public void Update(GameTime gameTime, GameObject joueur)
        {
            // Y follows the hitbox even with no texture loaded; the centred placement below is
            // applied only once a texture exists.
            Position = Position.SetY(joueur.Hitbox.Y);
            if (Texture != null)
            {
                if (_orientationFixed == Orientation.North)
                {
                    // Placed 110 units beyond the side the player faces and 20 above the hitbox
                    // top. For example, Left 300, Right 340, Y 500 facing West gives a centre of
                    // (190, 480).
                    Center = new Vector2(
                        joueur.Orientation == Orientation.West
                            ? joueur.Hitbox.Left - PosRelativeX
                            : joueur.Hitbox.Right + PosRelativeX,
                        joueur.Hitbox.Y + PosRelativeY);
                }
                else
                {
                    // East pins the button to the player's left; any other fixed value pins it to
                    // the right.
                    Center = new Vector2(
                        _orientationFixed == Orientation.East ? joueur.Hitbox.Left - PosRelativeX : joueur.Hitbox.Right + PosRelativeX,
                        joueur.Hitbox.Y + PosRelativeY);
                }
            }
            base.Update(gameTime);
            // Always-available buttons are disabled after every update, so Display stays true only
            // if Enable is set again after each Update.
            if (AlwaysActivable) { Enable = false; }
        }

        public override void HandleInput(InputManager input)
        {
            // Counts a fresh press only while the prompt is enabled and unfinished.
            if (Enable && !AlreadyActivate && !AlwaysActivable && input.IsActionDownNow(ActionButtonName)) { _counter++; }
            base.HandleInput(input);
        }

        public void Stop()
        {
            Enable = false;
            // Setting the counter to the target marks the prompt done and hides it until
            // Initialize resets the counter.
            _counter = _actionCount;
        }
    }
}
