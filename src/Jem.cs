/*
 * Gives the Jumelle character a timed power that launches a musical bubble from the HUD towards
 * the cell she stood on. HandleInputPlayer starts the power, and Update keeps the bubble alive
 * until the duration period ends. ResetBulle then bursts the bubble and starts a short opacity
 * fade. The delay period decides when a new press may restart a power that is still running.
 */
using System;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Papyrus.ParticuleEngine;

namespace Papyrus
{
	public class Jem : Jumelle
	{
		public bool PouvoirActif { get; private set; }

		/// <summary>
		/// True only during the input pass that started the power, because each HandleInputPlayer
		/// call first clears it.
		/// </summary>
		public bool PouvoirNow { get; private set; }
		public Point PouvoirCase { get; private set; }

		private readonly BulleMusicale m_bulle;

		private readonly Period m_pouvoirDelai;
		private readonly Period m_pouvoirDuration;
		private readonly TransitionFloat m_transitionPouvoirOpacity;

		public Jem()
		{
			m_pouvoirDelai = new Period(500);
			m_pouvoirDuration = new Period(8000);
			// Fades the bubble from opaque to invisible over 100 once the power stops, and
			// ResetBulle restarts it.
			m_transitionPouvoirOpacity = new TransitionFloat { Start = 1f, End = 0f, Duration = 100f };

			m_bulle = new BulleMusicale();
		}

		public override void Initialize(int x, int y, int couche)
		{
			base.Initialize(x, y, couche);

			PouvoirActif = false;

			// Starts the delay already finished, so the delay does not block the first press after
			// Initialize.
			m_pouvoirDelai.InitFromEnd();
		}

		public override void LoadContent(ContentLibrary ressources)
		{
			base.LoadContent(ressources, "jem", 4, 8);
			base.LoadContent(ressources);

			m_bulle.LoadContent(ressources);

			AudioManager.AddSoundCollection("pouvoir_note", 0);
		}

		public override void Update(GameTime gameTime, Niveau lvl, AI ai, TriggerManager triggers, bool obscurite)
		{
			base.Update(gameTime, lvl, ai, triggers, obscurite);

			m_pouvoirDelai.Update(gameTime);
			m_pouvoirDuration.Update(gameTime);

			// Keeps animating the bubble while the fade is still running, so the burst stays
			// visible after the power ends.
			if (PouvoirActif || !m_transitionPouvoirOpacity.IsEnd) m_bulle.Update(gameTime);

			if (PouvoirActif)
			{
				m_bulle.Opacity = 1f;

				// ResetBulle clears PouvoirActif, so the fade steps below start in this same
				// frame.
				if (m_pouvoirDuration.IsEnd) ResetBulle();
			}

			if (PouvoirActif) return;

			m_transitionPouvoirOpacity.Update(gameTime);
			m_bulle.Opacity = m_transitionPouvoirOpacity;
		}

		public void ResetBulle()
		{
			PouvoirActif = false;

			m_transitionPouvoirOpacity.Reset(false);

			m_pouvoirDelai.Init();
			m_pouvoirDuration.Init();

			m_bulle.ChangeAnimation("eclate");
		}

		public override void HandleInputPlayer(InputManager input)
		{
			PouvoirNow = false;

			base.HandleInputPlayer(input);

			// No power can start while another action is still running.
			if (!ActionEnCours.IsEnd) return;

			// The power needs a press with no vertical speed, which means standing rather than
			// jumping or falling. A second press while active is accepted only once the 500 delay
			// has passed, and it restarts both periods.
			if (input.IsActionDownNow("Special") && Math.Abs(VerticalSpeed) < float.Epsilon)
				if (!PouvoirActif || m_pouvoirDelai.IsEnd)
				{
					PouvoirCase = PosPara;

					m_pouvoirDelai.Init();
					m_pouvoirDuration.Init();
					PouvoirActif = true;
					PouvoirNow = true;

					m_bulle.Initialize();
					m_bulle.Center = LucioleHud.Center;
					// Aims at a point half a cell to the right of the recorded cell and one and a
					// half cells up, in pixels. For cell (3, 5) this gives (3.5, 3.5) × CaseSize.
					m_bulle.Destination = PouvoirCase.ToVector2().Add(0.5f, -1.5f) * PapyrusGame.CaseSize;

					AudioManager.PlaySoundCollection("pouvoir_note");
				}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);

			m_bulle.Draw(spriteBatch);
		}
	}
}
