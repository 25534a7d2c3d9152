/*
 * Turns the aiming reticle into a six-slot radial menu. Each frame the aim angle picks one 60°
 * sector, and the item in that sector is enlarged. Pressing Interaction while open records that
 * slot, or -1 if it is empty, and closes the menu. Items are laid out on a ring around the player
 * only while the menu is open.
 */
using System;
using System.Collections.Generic;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
	public class Inventaire : Viseur
	{
		public const int MaxItems = 6;
		/// <summary>
		/// Integer arithmetic: 500*7/10 gives 350 pixels.
		/// </summary>
		public const int RayonItems = Rayon*7/10;

		public List<Item> Items { get; set; }

		private int IdSelect { get; set; }

		/// <summary>
		/// An IdSelect of -1 means nothing was chosen, and callers then get a fresh, uninitialised
		/// Item rather than null.
		/// </summary>
		public Item ItemSelect => IdSelect == -1 ? new Item() : Items[IdSelect];

		/// <summary>
		/// The int cast truncates: an angle of 2.0 rad gives 2.0/1.047 = 1.91, so sector 1.
		/// </summary>
		private int IdCible => (int) (Angle/(Math.PI*2/6));

		public override float Rotation => (float) (IdCible*(Math.PI*2/6) + Math.PI/6);

		public Inventaire()
		{
			Items = new List<Item>();
		}

		public override void Initialize()
		{
			base.Initialize();

			for (var i = 0; i < 1; i++)
			{
				var item = new Item();
				item.Initialize("cle");
				AddItem(item);
			}

			IdSelect = -1;
		}

		public override void LoadContent(ContentLibrary ressources)
		{
			base.LoadContent(ressources);

			foreach (var item in Items)
				item.LoadContent(ressources);
		}

		public override void Update(GameTime gameTime, Jumelle perso)
		{
			base.Update(gameTime, perso);

			for (var i = 0; i < Items.Count; i++)
				Items[i].Select = i == IdCible;
			// This is set after base.Update has cleared it, so the next frame's base.Update keeps
			// the ring at full opacity.
			IsCible = true;
		}

		public void AddItem(Item item)
		{
			if (Items.Count < MaxItems)
				Items.Add(item);
		}

		public override void HandleInput(InputManager input)
		{
			base.HandleInput(input);

			if (Actif && input.IsActionDownNow("Interaction"))
			{
				if (IdCible >= 0 && IdCible < Items.Count)
				{
					IdSelect = IdCible;
					Actif = false;
				}
				else
				{
					IdSelect = -1;
					Actif = false;
				}
			}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			if (!Actif)
				return;

			base.Draw(spriteBatch);

			for (var i = 0; i < Items.Count; i++)
			{
				var angleItem = (float) (i*(Math.PI*2/6) - Math.PI*2/6);
				var direction = new Vector2((float) Math.Cos(angleItem), (float) Math.Sin(angleItem));
				Items[i].Center = Position + direction*RayonItems;
				Items[i].Draw(spriteBatch);
			}
		}
	}
}
