/*
 * Input map for the game: twelve named actions, each an ActionButton tied to gamepad buttons,
 * stick directions, keyboard keys or mouse clicks, then added to this ActionsCollection. The
 * public constants are the names given to those actions. Movement and jump have both pad and
 * keyboard bindings, while the camera actions are bound to the right stick only.
 */
using Glyph;
using Glyph.Input;
using Microsoft.Xna.Framework.Input;

namespace Papyrus
{
    public class GameActions : ActionsCollection
    {
        /// <summary>
        /// Each constant is the name passed to the matching ActionButton below.
        /// </summary>
        public const string Right = "Right";
        public const string Left = "Left";
        public const string Jump = "Jump";
        public const string Interaction = "Interaction";
        public const string Special = "Special";
        public const string Inventory = "Inventory";
        public const string Pause = "Pause";
        public const string Reset = "Reset";
        public const string CameraUp = "CameraUp";
        public const string CameraDown = "CameraDown";
        public const string CameraLeft = "CameraLeft";
        public const string CameraRight = "CameraRight";

        public GameActions()
        {
            //Création des déclencheurs
            ActionButton right = new ActionButton(Right);
            ActionButton left = new ActionButton(Left);
            ActionButton jump = new ActionButton(Jump);
            ActionButton interaction = new ActionButton(Interaction);
            ActionButton special = new ActionButton(Special);
            ActionButton inventory = new ActionButton(Inventory);
            ActionButton pause = new ActionButton(Pause);
            ActionButton reset = new ActionButton(Reset);
            ActionButton cameraUp = new ActionButton(CameraUp);
            ActionButton cameraDown = new ActionButton(CameraDown);
            ActionButton cameraLeft = new ActionButton(CameraLeft);
            ActionButton cameraRight = new ActionButton(CameraRight);

            //Association des touches et des clics souris
            right.Buttons.Add(Buttons.DPadRight);
            // Horizontal movement also reads the left stick. SensitivityPad is set only on Right
            // and Left, so every other action keeps ActionButton's default.
            right.PadLeft = Orientation.RIGHT;
            right.SensitivityPad = 0.5f;
            left.Buttons.Add(Buttons.DPadLeft);
            left.PadLeft = Orientation.LEFT;
            left.SensitivityPad = 0.5f;
            jump.Buttons.Add(Buttons.A);
            special.Buttons.Add(Buttons.B);
            interaction.Buttons.Add(Buttons.X);
            inventory.Buttons.Add(Buttons.Y);
            pause.Buttons.Add(Buttons.Start);
            reset.Buttons.Add(Buttons.Back);
            // The camera actions get only right-stick directions, with no buttons or keys.
            cameraUp.PadRight = Orientation.UP;
            cameraDown.PadRight = Orientation.DOWN;
            cameraLeft.PadRight = Orientation.LEFT;
            cameraRight.PadRight = Orientation.RIGHT;

            right.Keys.Add(Keys.D);
            right.Keys.Add(Keys.Right);
            left.Keys.Add(Keys.A);
            left.Keys.Add(Keys.Left);
            jump.Keys.Add(Keys.W);
            jump.Keys.Add(Keys.Up);
            jump.Keys.Add(Keys.Space);
            // For the mouse and keyboard, Interaction and Special are bound to the left and right
            // mouse buttons rather than keys.
            interaction.ClicLeft = true;
            special.ClicRight = true;
            inventory.Keys.Add(Keys.LeftShift);
            pause.Keys.Add(Keys.Escape);
            reset.Keys.Add(Keys.LeftAlt);

            //Ajout aux actions
            Add(right);
            Add(left);
            Add(jump);
            Add(interaction);
            Add(special);
            Add(pause);
            Add(reset);
            Add(inventory);
            Add(cameraUp);
            Add(cameraDown);
            Add(cameraLeft);
            Add(cameraRight);
        }
    }
}
