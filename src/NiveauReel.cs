/*
 * Represents a level as a list of layers, each paired by index with an on/off flag in
 * CoucheActive. The level's extent comes from the background pieces of zero-depth layers.
 * Collision, targeting and action checks look only at the character's own layer. Drawing splits
 * the layers at the player's layer, with lower ones behind and higher ones in front. The whole
 * object is saved and loaded through XmlSerializer.
 */
using Glyph;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Papyrus.Tools;

namespace Papyrus
{
	public class NiveauReel : Niveau
	{
		public List<Couche> Couches { get; set; }
		public List<bool> CoucheActive { get; set; }
		/// <summary>
		/// Recomputed on every read, from layers whose depth is within 0.000001 of zero. Width
		/// counts 4096 for each piece before the last, plus the last piece's width: X 100 with
		/// three pieces, the last 500 wide, gives 100+500+8192 = 8792. Height uses the first piece.
		/// With nothing to measure, the result stays zero.
		/// </summary>
		public override Vector2 Size {
			get {
				Vector2 size = Vector2.Zero;
				foreach (Couche couche in Couches)
				{
					if (System.Math.Abs(couche.Profondeur) < 0.000001)
					{
						foreach (Background background in couche.Fonds)
						{
							if (!background.TextureSplit.IsEmpty)
							{
								int last = background.TextureSplit.Count-1;
								float pos = background.Position.X + background.TextureSplit[last].Width + 4096*last;
								if (size.X < pos)
								{
									size.X = pos;
								}
								pos = background.Position.Y + background.TextureSplit[0].Height;
								if (size.Y < pos)
								{
									size.Y = pos;
								}
							}
						}
					}
				}
				return size;
			}
		}
		public override float Gravity {
			get {return 6278.4004f;}
		}
		
		public NiveauReel()
		{
			Couches = new List<Couche>();
			CoucheActive = new List<bool>();
		}
		
		public override void Initialize()
		{
		}
		
		public override void LoadContent(ContentLibrary ressources)
		{
			base.LoadContent(ressources);
			
			foreach (Couche couche in Couches)
			{
				couche.LoadContent(ressources);
			}
		}
		
		public override void VerifCiblage(PlatformCharacter perso, GameTime gameTime)
		{
			// Couches is indexed by the character's layer, so perso.Layer must be a valid index.
			foreach (DecorObject decorObject in Couches[perso.Layer].Objects)
			{
				decorObject.VerifZonage(perso, gameTime);
			}
		}
		
		public override void VerifAction(Jumelle perso, GameTime gameTime, TriggerManager triggers)
		{
			// Stops at the first object that reports it handled the action, so later objects on
			// the layer are not checked.
			foreach (DecorObject decorObject in Couches[perso.Layer].Objects)
			{
				if (decorObject.VerifAction(perso, gameTime, triggers))
				{
					return;
				}
			}
		}
		
		public override void ManageCollision(PlatformCharacter perso)
		{
			foreach (Surface surface in Couches[perso.Layer].Surfaces)
			{
				perso.CollisionRectangle(surface.Hitbox);
			}
			
			Vector2 size = Size;
			perso.CollisionBorders(new Rectangle(0, 0, (int)size.X, (int)size.Y));
		}
		
		public override void DrawBack(SpriteBatch spriteBatch, GraphicsDevice graphicsDevice, int coucheJoueur)
		{
			// The bound is inclusive, so the player's own layer is drawn behind. DrawFront starts
			// one layer above, so each active layer is drawn once. CoucheActive needs an entry for
			// every index reached.
			for (int i=0; i<=coucheJoueur; i++)
			{
				if (CoucheActive[i])
				{
					Couches[i].Draw(spriteBatch);
				}
			}
			base.DrawBack(spriteBatch, graphicsDevice, coucheJoueur);
		}
		
		public override void DrawFront(SpriteBatch spriteBatch, GraphicsDevice graphicsDevice, int coucheJoueur)
		{
			for (int i=coucheJoueur+1; i<Couches.Count; i++)
			{
				if (CoucheActive[i])
				{
					Couches[i].Draw(spriteBatch);
				}
			}
			base.DrawFront(spriteBatch, graphicsDevice, coucheJoueur);
		}
		
		public override void SaveData(string path)
		{
			TextWriter textwritter = new StreamWriter(path);
			XmlSerializer XMLSerializer = new XmlSerializer(typeof(NiveauReel));
			using (textwritter)
				XMLSerializer.Serialize(textwritter, this);
			textwritter.Close();
		}
		
		public static NiveauReel LoadDataReel(string path)
		{
			TextReader textReader;
			// The editor opens the path on the file system; otherwise the path is opened through
			// TitleContainer.
			if(LaunchArgs.Editor)
			{
				textReader = new StreamReader(path);
			}
			else
			{
				textReader = new StreamReader(Microsoft.Xna.Framework.TitleContainer.OpenStream(path));
			}
			XmlSerializer XMLSerializer = new XmlSerializer(typeof(NiveauReel));
			NiveauReel level;
			// Closed even when a grid level is refused here, so the editor can save over the file.
			using (textReader)
				level = (NiveauReel)XMLSerializer.Deserialize(((StreamReader)textReader).BaseStream);
			textReader.Close();
			
			return level;
		}

		public override IEnumerable<LightSource> GenerateListHalo(Joueur joueur)
		{
			List<LightSource> list = new List<LightSource>();
			// Only a Jumelle contributes a light; any other player yields an empty list.
			if (joueur is Jumelle)
			{
				list.Add((joueur as Jumelle).LucioleHud.Light);
			}
			return list;
		}
	}
}
