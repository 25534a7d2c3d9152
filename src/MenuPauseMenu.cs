/*
 * A button menu that sets one shared opacity on every button after each base update. It plays a
 * hover sound on up or down input only when there is more than one button.
 */
using Glyph;
using Microsoft.Xna.Framework;

namespace Papyrus
{
	class MenuPauseMenu : ButtonsMenu
	{
		public float Opacity { get; set; }

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			foreach (var button in Buttons)
			{
				button.Opacity = Opacity;
			}
		}

		public override void HandleInput(InputManager input)
		{
			base.HandleInput(input);

			// With a single button, up and down play no sound.
			if (Buttons.Count > 1)
			{
				if (input.IsActionDownNow("menu-Up") || input.IsActionDownNow("menu-Down"))
				{
					AudioManager.PlaySound("menu_survol");
				}
			}
		}
	}
}
