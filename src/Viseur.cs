/*
 * Aiming reticle drawn around the player. HandleInput turns mouse or right-stick input into a
 * cursor offset and a moved flag, and Update turns these into an angle, keeps the mouse within 500
 * pixels of the player, and sets opacity. The reticle shows at 0.8 while moving or targeted; after
 * 200 ms of rest it fades, and once it reaches zero the mouse is warped back onto the player.
 */
using System;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Papyrus
{
	public class Viseur : GameObject
	{
		protected const float OpaciteSpeed = 0.002f;
		private const float SensitivityPad = 0.1f;
		public const int Rayon = 500;
		public const float AngleZone = MathHelper.TwoPi/6;
		protected Vector2 LastSouris;
		protected Vector2 PosCurseur;

		public bool Actif { get; set; }

		public bool ModePad { get; set; }

		public float Angle { get; private set; }

		public bool IsMvmt { get; set; }

		public bool IsCible { get; set; }

		public override Vector2 Origin =>
			Texture == null
				? Vector2.Zero
				: Texture.Size().Divide(2, 1);

		public override float Rotation => Angle;

		protected readonly Period TempsDisparition = new Period(200);

		protected float OpaciteGoal
		{
			get { return IsMvmt || IsCible ? 0.8f : 0; }
		}

		public override void Initialize()
		{
			base.Initialize();
			Actif = false;
			ModePad = false;
			Position = Vector2.Zero;
			Angle = 0.0f;
			PosCurseur = Vector2.Zero;
			Opacity = 0;
			IsMvmt = false;
			IsCible = false;
		}

		public override void LoadContent(ContentLibrary ressources)
		{
			LoadContent(ressources, "viseur");
		}

		public virtual void Update(GameTime gameTime, Jumelle perso)
		{
			Position = perso.Center;

			if (IsMvmt)
			{
				// Direction and Angle change only while the cursor is moving, so the last aim is
				// kept when input stops.
				Direction = Vector2.Normalize(PosCurseur);
				Angle = PosCurseur.ToRotation();
			}

			// Mouse only: a cursor beyond the radius is pulled back onto the circle along the last
			// Direction, and the hardware mouse is moved there to match.
			if (!ModePad && Vector2.Distance(PosCurseur, Vector2.Zero) > Rayon)
			{
				PosCurseur.X = (int) (Direction.X*Rayon);
				PosCurseur.Y = (int) (Direction.Y*Rayon);
				var posSourisEcran = Camera.PositionObjectOnScreen(Position + PosCurseur);
				Mouse.SetPosition((int) posSourisEcran.X, (int) posSourisEcran.Y);
			}

			if (IsMvmt || IsCible)
			{
				Opacity = OpaciteGoal;
				TempsDisparition.Init();
			}
			else
			{
				TempsDisparition.Update(gameTime);
				if (TempsDisparition.IsEnd)
					Opacity = Opacity.Transition(OpaciteGoal, OpaciteSpeed, gameTime);
				
				if (Math.Abs(Opacity) < float.Epsilon)
				{
					PosCurseur = Vector2.Zero;
					var posSourisEcran = Camera.PositionObjectOnScreen(Position);
					Mouse.SetPosition((int) posSourisEcran.X, (int) posSourisEcran.Y);
					// Recording the warped position stops HandleInput from counting the warp as
					// movement.
					LastSouris = new Vector2((int) posSourisEcran.X, (int) posSourisEcran.Y);
				}
			}

			// IsCible lasts one frame, so a caller must set it again after each Update to keep the
			// reticle shown.
			IsCible = false;
		}

		public override void HandleInput(InputManager input)
		{
			ModePad = input.IsGamePadUsed;

			if (ModePad)
			{
				// Stick Y is negated because it points up while screen Y grows downward; a length
				// under 0.1 counts as rest.
				var vecteur = new Vector2(input.GamePad.ThumbSticks.Right.X, -input.GamePad.ThumbSticks.Right.Y);
				var isMvmt = vecteur.Length() >= SensitivityPad;
				PosCurseur = isMvmt ? vecteur : Vector2.Zero;
				IsMvmt = isMvmt;
				return;
			}

			PosCurseur = input.MouseSpace - Position;
			IsMvmt = Math.Abs(input.Mouse.X - LastSouris.X) >= float.Epsilon ||
			         Math.Abs(input.Mouse.Y - LastSouris.Y) >= float.Epsilon;
			LastSouris = new Vector2(input.Mouse.X, input.Mouse.Y);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			if (Actif)
				base.Draw(spriteBatch);
		}
	}
}
