/*
 * Sprite for one inventory item: its name picks the asset "item-<name>", and the Select flag set
 * by the inventory draws it 1.4 times larger.
 */
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
	public class Item : Sprite
	{
		public string Name { get; set; }

		public bool Select { get; set; }

		public override float Scale => Select ? 1.4f : 1;

		public override void Initialize()
		{
			base.Initialize();
			Name = "";
			Select = false;
		}

		public void Initialize(string name)
		{
			base.Initialize();
			Name = name;
			Asset = "item-" + name;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
