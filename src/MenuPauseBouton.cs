/*
 * Drives a pause-menu button that slides, brightens and lightens its backdrop while Enable is
 * true, and reverses while it is false. Update steers three transitions from Enable, and they
 * share one duration. Hitbox stretches from the resting X to the moved edge, and Draw fills that
 * area with the backdrop colour before drawing the button over it.
 */
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
	public class MenuPauseBouton : Button
	{
		/// <summary>
		/// One duration for all three transitions keeps the slide, the text colour and the backdrop
		/// in step.
		/// </summary>
		private const float Duration = 400f;

		private Texture2D m_square;

		/// <summary>
		/// While enabled, the button sits 70 pixels to the right of its resting place.
		/// </summary>
		private readonly Vector2 m_moveEnable = new Vector2(70, 0);

		/// <summary>
		/// The backdrop goes from a translucent black with alpha 80 to an opaque grey.
		/// </summary>
		private readonly TransitionColor m_transitionBackground = new TransitionColor(BezierFunction.Ease)
			                                                          {
				                                                          Start = new Color(0, 0, 0, 80),
				                                                          End = new Color(120, 120, 120),
				                                                          Duration = Duration
			                                                          };

		private readonly TransitionColor m_transitionColor = new TransitionColor(BezierFunction.Ease)
			                                                     {
				                                                     Start = new Color(150, 150, 150),
				                                                     End = Color.White,
				                                                     Duration = Duration
			                                                     };

		private readonly TransitionVector2 m_transitionPosition = new TransitionVector2(BezierFunction.Ease);

		public Vector2 PositionDisable { get; private set; }
		public Vector2 PositionEnable { get; private set; }

		public override Rectangle Hitbox
		{
			get
			{
				var baseHitbox = base.Hitbox;
				// The box starts at the resting X. Its width grows by however far the slide has
				// moved, so the gap the button leaves behind stays inside it. With a resting X of
				// 50 and a fully slid X of 120, a base width W becomes W + 70 before padding.
				var hitbox = new Rectangle((int)PositionDisable.X, baseHitbox.Y, baseHitbox.Width + (int)m_transitionPosition.Value.X - (int)PositionDisable.X, baseHitbox.Height);
				return hitbox.Padding(10, 40, 10, 60);
			}
		}

		public void Initialize(string txt, int y)
		{
			base.Initialize(txt, 50, y);

			// This comes after base.Initialize, which sets Position from the x of 50 and the given
			// y. Both end points derive from that resting place.
			PositionDisable = Position;
			PositionEnable = Position + m_moveEnable;
		}

		public override void Reset()
		{
			base.Reset();

			// Puts all three transitions back to their start, so a reset button shows the resting,
			// grey look.
			m_transitionPosition.Reset(false);
			m_transitionColor.Reset(false);
			m_transitionBackground.Reset(false);
		}

		public override void LoadContent(ContentLibrary ressources)
		{
			base.LoadContent(ressources, "menuPause");
			m_square = ressources.GetTexture("square");
		}

		public override void Update(GameTime gameTime)
		{
			// Position follows the slide between the resting and enabled points, and Enable
			// chooses the direction of travel.
			Position = m_transitionPosition.Update(gameTime, PositionDisable, PositionEnable, Duration, !Enable, false);
			Color = m_transitionColor.Update(gameTime, !Enable);
			m_transitionBackground.Update(gameTime, !Enable);
		}

		public override void HandleInput(InputManager input)
		{
			// The hover sound plays only for a button that is not yet enabled, when the mouse is
			// over its padded hitbox.
			if (input.IsMouseUsed && !Enable)
				if (Hitbox.Contains(input.MouseScreen.ToPoint())) AudioManager.PlaySound("menu_survol");

			base.HandleInput(input);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			// The backdrop is drawn first, so the button's own drawing lands on top of it. It is
			// scaled by Opacity so it fades with the button.
			spriteBatch.Draw(m_square, Hitbox, m_transitionBackground.Value * Opacity);

			base.Draw(spriteBatch);
		}
	}
}
