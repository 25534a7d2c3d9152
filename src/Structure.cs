/*
 * Holds a rectangular grid of cells and turns it into drawn solid terrain and barriers. The grid
 * is exchanged with XML as W and H attributes plus one digit per cell. TraitementObjects stamps
 * pillars and light walls into the grid. Update then rebuilds the per-cell tile numbers and the
 * inner-corner list, so these reflect Cases only as of the last Update. DrawStructure needs
 * LoadContent and Update to have run first: it masks the stencil with the solid tiles, fills that
 * mask with a repeated texture and front clouds, then draws borders and barriers over it.
 */
using System;
using System.Collections.Generic;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Globalization;

namespace Papyrus
{
	public sealed class Structure : IXmlSerializable
	{
		/// <summary>
		/// Edge length of one cell, both in world pixels and in the tileset; the draw code uses
		/// half of it as 50.
		/// </summary>
		[XmlIgnore]
		public const int SizeCase = 100;
		
		private readonly CloudPara _cloudBack;
		private readonly CloudPara _cloudFront;
		private Texture2D _barriere;
		private Texture2D _bordure;
		private bool[][] _coinsInterieurs;
		private int[][] _id;
		private Dictionary<Point, CoinInterieur> _listeCoinInterieur;
		/// <summary>
		/// The tileset has 4 columns. Tile numbers 0 to 15 fill four rows, and the fifth row holds
		/// the inner-corner pieces.
		/// </summary>
		private Point _nbFrame = new Point(4, 5);
		/// <summary>
		/// Scratch rectangles shared by DrawTileset, DrawBordure and DrawDemiCase; each caller
		/// resets the fields it relies on.
		/// </summary>
		private Rectangle _positionDraw;
		private Rectangle _rectangleSource;
		private Vector2 _taille;
		private Texture2D _texture;
		private Texture2D _tileset;
		public Case[][] Cases { get; set; }
		
		/// <summary>
		/// Builds a new 1 by 1 grid holding a single empty cell on every read.
		/// </summary>
		[XmlIgnore]
		public static Case[][] GridVide { get { return new[]{ new[]{Case.Vide} };} }
		
		public Structure()
		{
			_cloudBack = new CloudPara();
			_cloudBack.Initialize(-0.3f);
			_cloudFront = new CloudPara();
			_cloudFront.Initialize(0);
		}
		
		public XmlSchema GetSchema()
		{
			return null;
		}
		
		public void ReadXml(XmlReader reader)
		{
			// Both size attributes are required; a missing one throws XmlException.
			string w = reader["W"];
			string h = reader["H"];
			if (w == null || h == null)
			{
				throw new XmlException();
			}
			int width = int.Parse(w);
			int height = int.Parse(h);
			Cases = new Case[height][];
			
			for (int i = 0; i < height; i++)
			{
				Cases[i] = new Case[width];
			}
			
			reader.MoveToContent();
			string charachters = reader.ReadString();
			// Newlines are stripped so the text reads row-major, with cell [i][j] at index
			// i*width+j. With W=3 and H=2, the text "010\n112" becomes "010112", and cell [1][2]
			// reads '2', a Barriere. Unknown characters become Vide.
			charachters = charachters.Replace("\n","");
			for (int i = 0; i < Cases.Length; i++)
			{
				for (int j = 0; j < Cases[i].Length; j++)
				{
					Case type = Case.Vide;
					switch(charachters[i*Cases[i].Length+j])
					{
						case '0':
						type = Case.Vide;	
						break;
						case '1':
						type = Case.Plein;
						break;
						case '2':
						type = Case.Barriere;
						break;
					}
					Cases[i][j] = type;
				}
			}
			// ReadString leaves the reader on the end tag; this steps past it so the enclosing
			// deserializer continues at the next node.
			reader.Read();
		}
		
		public void WriteXml(XmlWriter writer)
		{
			// Width comes from the first row, so at least one row is needed, and every row is
			// taken to have that length.
			writer.WriteAttributeString("W", Cases[0].Length.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("H", Cases.Length.ToString(CultureInfo.InvariantCulture));
			writer.WriteString("\n");
			foreach (Case[] ligne in Cases)
			{
				foreach (Case type in ligne)
				{
					switch (type)
					{
						case Case.Vide:
						// Object and PathException are written as 0, so after a round trip they
						// read back as Vide.
						case Case.Object:
						case Case.PathException:
							writer.WriteString("0");
							break;
						case Case.Plein:
							writer.WriteString("1");
							break;
						case Case.Barriere:
							writer.WriteString("2");
							break;
					}
				}
				writer.WriteString("\n");
			}
		}

		public void LoadContent(ContentLibrary ressources)
		{
			_tileset = ressources.GetTexture("struct");
			_texture = ressources.GetTexture("struct-texture");
			_bordure = ressources.GetTexture("struct-bord");
			_barriere = ressources.GetTexture("struct-barriere");
			_cloudBack.LoadContent(ressources, "pink-cloud", 1,1);
			_cloudFront.LoadContent(ressources, "cloud", 1,1);
		}

		public void Update(Vector2 size)
		{
			_taille = size;
			_id = new int[Cases.Length][];
			for (int i = 0; i < _id.Length; i++)
			{
				_id[i] = new int[Cases[i].Length];
			}

			// A fresh dictionary is needed on each call because VerifCoinInterieur uses Add, which
			// throws on a key left over from an earlier build.
			_listeCoinInterieur = new Dictionary<Point,CoinInterieur>();
			UpdateIdTileset();

			_cloudBack.Update(size);
			_cloudFront.Update(size);
		}
		
		private void UpdateIdTileset()
		{
			// Reallocated before the loop because VerifCoinInterieur flags cells ahead of the
			// current one, in the next row and column.
			_coinsInterieurs = new bool[Cases.Length][];
			for (int i = 0; i < Cases.Length; i++)
			{
				_coinsInterieurs[i] = new bool[Cases[0].Length];
			}

			for (int i = 0; i < Cases.Length; i++)
			{
				for (int j = 0; j < Cases[i].Length; j++)
				{
					// Runs for every cell whatever its type, since the 2x2 block starting here may
					// qualify even when this cell is not solid.
					VerifCoinInterieur(i, j);
					switch(Cases[i][j])
					{
						case Case.Barriere:
						_id[i][j] = RecupNumeroBarriere(i,j);
						break;
						case Case.Plein:
						_id[i][j] = RecupNumeroStruct(i,j);
						break;
						default:
						// Empty, Object and PathException cells all get tile number 0.
						_id[i][j] = 0;
						break;
					}
				}
			}
		}

		public void TraitementObjects(IEnumerable<Pilier> piliers, IEnumerable<MurLumiere> murs)
		{
			foreach (Pilier pilier in piliers)
			{
				// The pillar's base fills 2*Taille+1 cells of its own row, centred on Case.X.
				for (int i = -pilier.Taille; i <= pilier.Taille; i++)
				{
					Cases[pilier.Case.Y][pilier.Case.X+i] = Case.Object;
				}
				// The extension takes its type from the pillar's state: moving pillars give
				// PathException, active ones Object, and inactive ones Vide.
				Case type;
				if (pilier.IsMove)
				{
					type = Case.PathException;
				}
				else if (pilier.Active)
				{
					type = Case.Object;
				}
				else
				{
					type = Case.Vide;
				}
				// North fills Longueur full-width rows above the base; West and East extend a
				// single row past the base's ends; any other orientation leaves only the base. For
				// example, Case (10,5), Taille 1, Longueur 2, North and active sets row 5 columns
				// 9-11, then rows 4 and 3 columns 9-11, all to Object. Every touched index must
				// lie in the grid.
				switch(pilier.Orientation)
				{
					case Orientation.North:
					for (int i = 1; i <= pilier.Longueur; i++)
					{
						for (int j = -pilier.Taille; j <= pilier.Taille; j++)
						{
							Cases[pilier.Case.Y-i][pilier.Case.X+j] = type;
						}
					}
					break;
						
					case Orientation.West:
					for (int i = 1; i <= pilier.Longueur; i++)
					{
						Cases[pilier.Case.Y][pilier.Case.X-pilier.Taille-i] = type;
					}
					break;
						
					case Orientation.East:
					for (int i = 1; i <= pilier.Longueur; i++)
					{
						Cases[pilier.Case.Y][pilier.Case.X+pilier.Taille+i] = type;
					}
					break;
				}
			}

			foreach (MurLumiere mur in murs)
			{
				// Walls run downward from Case for Longueur rows in a single column, and are solid
				// only while active.
				Case type = (mur.Active ? Case.Plein : Case.Vide);
				for (int i = 0; i < mur.Longueur; i++)
				{
					Cases[mur.Case.Y+i][mur.Case.X] = type;
				}
			}

		}

		/// <summary>
		/// Builds a four-bit mask of the sides where the neighbour differs: top 1, right 2, bottom
		/// 4, left 8. Grid edges add nothing, and for a non-solid type a Barriere neighbour is
		/// ignored. Example: a Plein cell with Vide above and to the left and Plein to the right
		/// and below gives 1+8 = 9. That tile is drawn from tileset column 9%4 = 1 and row 9/4 = 2,
		/// at source (106,210).
		/// </summary>
		private int RecupNumeroStruct(int i, int j)
		{
			int numero = 0;
			Case type = Cases[i][j];
			if (type == Case.Barriere)
			{
				type = Case.Vide;
			}
			if (i-1 >= 0 && type != Cases[i-1][j])
			{
				if (type == Case.Plein || Cases[i-1][j] != Case.Barriere)
				{
					numero++;
				}
			}
			if (j+1 < Cases[i].Length && type != Cases[i][j+1])
			{
				if (type == Case.Plein || Cases[i][j+1] != Case.Barriere)
				{
					numero += 2;
				}
			}
			if (i+1 < Cases.Length && type != Cases[i+1][j])
			{
				if (type == Case.Plein || Cases[i+1][j] != Case.Barriere)
				{
					numero += 4;
				}
			}
			if (j-1 >= 0 && type != Cases[i][j-1])
			{
				if (type == Case.Plein || Cases[i][j-1] != Case.Barriere)
				{
					numero += 8;
				}
			}
			return numero;
		}

		/// <summary>
		/// Uses the same side bits as RecupNumeroStruct, set wherever the neighbour is not a
		/// Barriere. An isolated barrier therefore gets 15, and one surrounded by barriers gets 0.
		/// </summary>
		private int RecupNumeroBarriere(int i, int j)
		{
			int numero = 0;
			if (i-1 >= 0 && Cases[i-1][j] != Case.Barriere)
			{
				numero++;
			}
			if (j+1 < Cases[i].Length && Cases[i][j+1] != Case.Barriere)
			{
				numero += 2;
			}
			if (i+1 < Cases.Length && Cases[i+1][j] != Case.Barriere)
			{
				numero += 4;
			}
			if (j-1 >= 0 && Cases[i][j-1] != Case.Barriere)
			{
				numero += 8;
			}
			return numero;
		}
		
		/// <summary>
		/// Examines the 2x2 block whose top-left is (i,j), skipping blocks that would pass the
		/// bottom or right edge. found toggles on each non-Plein cell, and a second one returns at
		/// once, so only blocks with exactly one open cell qualify. type records where that cell
		/// sits: HG top-left, HD top-right, BG bottom-left, BD bottom-right.
		/// </summary>
		private void VerifCoinInterieur(int i, int j)
		{
			if (i+1 >= Cases.Length || j+1 >= Cases[0].Length)
			{
				return;
			}
			
			CoinInterieur type = CoinInterieur.None;
			bool found = false;
			Point point = Point.Zero;
			for (int loopi = i; loopi <= i+1; loopi++)
			{
				for (int loopj = j; loopj <= j+1; loopj++)
				{
					if (Cases[loopi][loopj] != Case.Plein)
					{
						found = !found;
						if (!found)
						{
							return;
						}
						type = (loopj==j ? (loopi==i ? CoinInterieur.HG : CoinInterieur.BG) : (loopi==i ? CoinInterieur.HD : CoinInterieur.BD));
						point = new Point(loopj, loopi);
					}
				}
			}
			if (!found)
			{
				return;
			}

			for (int loopi = i; loopi <= i+1; loopi++)
			{
				for (int loopj = j; loopj <= j+1; loopj++)
				{
					// Flags the open cell and its two block neighbours in the same row and column,
					// but not the diagonal one; DrawBordure skips flagged cells. Example: rows 3-4
					// and columns 7-8 with only (4,8) open gives BD and flags (4,8), (3,8) and
					// (4,7).
					if (loopi == point.Y || loopj == point.X)
					{
						_coinsInterieurs[loopi][loopj] = true;
					}
				}
			}
			// Keyed by the column and row of the block's top-left cell.
			_listeCoinInterieur.Add(new Point(j, i), type);
		}

		public void DrawBackground(SpriteBatch spriteBatch)
		{
			_cloudBack.Draw(spriteBatch);
		}
		
		public void DrawStructure(SpriteBatch spriteBatch, GraphicsDevice graphicsDevice)
		{
			// Projection over the virtual resolution, with a view that repeats the camera
			// transform also passed to Begin.
			Matrix projection = Matrix.CreateOrthographicOffCenter(0, Resolution.VirtualSize.X , Resolution.VirtualSize.Y, 0f, 0f, 1f);
			AlphaTestEffect effect = new AlphaTestEffect(graphicsDevice)
			{
				Projection = projection,
				View = Camera.MatrixPosition * Camera.MatrixZoom
			};
			
			// The first pass writes 1 to the stencil wherever a solid tile pixel is drawn; pixels
			// the alpha test discards leave the stencil untouched.
			DepthStencilState stencilState = new DepthStencilState()
			{
				StencilEnable = true,
				StencilFunction = CompareFunction.Always,
				StencilPass = StencilOperation.Replace,
				ReferenceStencil = 1,
				DepthBufferEnable = false
			};
			spriteBatch.Begin(SpriteSortMode.Deferred, null, null, stencilState, null, effect, Camera.MatrixPosition * Camera.MatrixZoom);
			DrawTileset(spriteBatch, _tileset);
			spriteBatch.End();

			// LessEqual with reference 1 passes only where the stencil already holds 1, so the
			// repeated texture and front clouds appear only inside the solid tiles.
			DepthStencilState stencilState2 = new DepthStencilState()
			{
				StencilEnable = true,
				StencilFunction = CompareFunction.LessEqual,
				StencilPass = StencilOperation.Keep,
				ReferenceStencil = 1,
				DepthBufferEnable = false
			};
			spriteBatch.Begin(SpriteSortMode.Deferred, null, null, stencilState2, null, effect, Camera.MatrixPosition * Camera.MatrixZoom);
			spriteBatch.DrawRepeat(_texture, new Rectangle(0, 0 , (int)_taille.X, (int)_taille.Y), Color.White);
			_cloudFront.Draw(spriteBatch);
			spriteBatch.End();
			
			// Borders and then barriers are drawn last, without stencil, over the filled area.
			spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Camera.MatrixPosition * Camera.MatrixZoom);
			DrawBordure(spriteBatch, Case.Plein);
			DrawBordure(spriteBatch, Case.Barriere);
			spriteBatch.End();

			effect.Dispose();
			stencilState.Dispose();
			stencilState2.Dispose();
		}
		
		private void DrawTileset(SpriteBatch spriteBatch, Texture2D textureToDraw)
		{
			// Computes the visible cell range, widened by one cell on each side and clamped to the
			// grid; the max bounds are exclusive. A display from X 250 to 1050 gives columns 1 to
			// 10 when the grid has at least 11 columns.
			Rectangle display = Camera.DisplayRectangle;
			int minJ = (display.X / SizeCase)-1;
			if (minJ < 0)
			{
				minJ = 0;
			}
			if (minJ > Cases[0].Length)
			{
				minJ = Cases[0].Length;
			}
			int minI = (display.Y / SizeCase)-1;
			if (minI < 0)
			{
				minI = 0;
			}
			if (minI > Cases.Length)
			{
				minI = Cases.Length;
			}

			
			int maxJ = (display.Right / SizeCase)+1;
			if (maxJ < 0)
			{
				maxJ = 0;
			}
			if (maxJ > Cases[0].Length)
			{
				maxJ = Cases[0].Length;
			}
			int maxI = (display.Bottom / SizeCase)+1;
			if (maxI < 0)
			{
				maxI = 0;
			}
			if (maxI > Cases.Length)
			{
				maxI = Cases.Length;
			}
			
			_rectangleSource.X = 0;
			_rectangleSource.Y = 0;
			_rectangleSource.Width = SizeCase;
			_rectangleSource.Height = SizeCase;
			// Drawing starts at the top-left visible cell and steps one cell per column for every
			// cell, drawn or not.
			_positionDraw.X = minJ*SizeCase;
			_positionDraw.Y = minI*SizeCase;
			_positionDraw.Width = SizeCase;
			_positionDraw.Height = SizeCase;

			for (int i = minI; i < maxI; i++)
			{
				for (int j = minJ; j < maxJ; j++)
				{
					switch(Cases[i][j])
					{
						case Case.Plein:
						// Tile 0, a solid cell with no differing side, is read from (4,4) instead
						// of from the grid formula. Other numbers map to column id%4 and row id/4,
						// in 104-pixel steps from (2,2).
						if (_id[i][j] == 0)
						{
							_rectangleSource.X = 4;
							_rectangleSource.Y = 4;
						}
						else
						{
							_rectangleSource.X = 2+(_id[i][j]%_nbFrame.X)*(SizeCase+4);
							_rectangleSource.Y = 2+(_id[i][j]/_nbFrame.X)*(SizeCase+4);
						}
						spriteBatch.Draw(textureToDraw, _positionDraw, _rectangleSource, Color.White);
						break;
						
						case Case.Vide:
						break;
						
						case Case.Barriere:
						break;

						case Case.Object:
						break;

						case Case.PathException:
						break;
					}
					_positionDraw.X += _rectangleSource.Width;
				}
				_positionDraw.X = minJ*SizeCase;
				_positionDraw.Y += _rectangleSource.Height;
			}
			
			// Inner-corner pieces come from the fifth tileset row, with columns 0 to 3 at X 2,
			// 106, 210 and 314. Each piece is shifted half a cell right and down so it centres on
			// the middle of its 2x2 block. This range test is inclusive, unlike the cell loops.
			_rectangleSource.Y = 2+4*(SizeCase+4);
			foreach (KeyValuePair<Point, CoinInterieur> kvp in _listeCoinInterieur)
			{
				if (kvp.Key.X >= minJ && kvp.Key.X <= maxJ && kvp.Key.Y >= minI && kvp.Key.Y <= maxI)
				{
					_positionDraw.X = (kvp.Key.X*SizeCase+50);
					_positionDraw.Y = (kvp.Key.Y*SizeCase+50);
					switch(kvp.Value)
					{
						case CoinInterieur.HG:
						_rectangleSource.X = 2;
						break;
						case CoinInterieur.HD:
						_rectangleSource.X = 106;
						break;
						case CoinInterieur.BD:
						_rectangleSource.X = 210;
						break;
						case CoinInterieur.BG:
						_rectangleSource.X = 314;
						break;
					}
					spriteBatch.Draw(textureToDraw, _positionDraw, _rectangleSource, Color.White);
				}
			}
		}
		
		private void DrawBordure(SpriteBatch spriteBatch, Case type)
		{
			Texture2D textureToDraw = (type == Case.Plein ? _bordure : _barriere);
			Rectangle display = Camera.DisplayRectangle;
			int minJ = (display.X / SizeCase)-1;
			if (minJ < 0)
			{
				minJ = 0;
			}
			if (minJ > Cases[0].Length)
			{
				minJ = Cases[0].Length;
			}
			int minI = (display.Y / SizeCase)-1;
			if (minI < 0)
			{
				minI = 0;
			}
			if (minI > Cases.Length)
			{
				minI = Cases.Length;
			}

			
			int maxJ = (display.Right / SizeCase)+1;
			if (maxJ < 0)
			{
				maxJ = 0;
			}
			if (maxJ > Cases[0].Length)
			{
				maxJ = Cases[0].Length;
			}
			int maxI = (display.Bottom / SizeCase)+1;
			if (maxI < 0)
			{
				maxI = 0;
			}
			if (maxI > Cases.Length)
			{
				maxI = Cases.Length;
			}
			
			_rectangleSource.X = 0;
			_rectangleSource.Y = 0;
			_rectangleSource.Width = SizeCase;
			_rectangleSource.Height = SizeCase;
			_positionDraw.X = minJ*SizeCase;
			_positionDraw.Y = minI*SizeCase;
			_positionDraw.Width = SizeCase;
			_positionDraw.Height = SizeCase;
			for (int i = minI; i < maxI; i++)
			{
				for (int j = minJ; j < maxJ; j++)
				{
					// Solid cells flagged as part of an inner corner are skipped here, and the
					// corner pieces and half cells below stand in for them. Barriers are drawn
					// regardless of flags.
					if (type == Case.Barriere || !_coinsInterieurs[i][j])
					{
						if (Cases[i][j] == type)
						{
							if (_id[i][j] == 0)
							{
								_rectangleSource.X = 4;
								_rectangleSource.Y = 4;
							}
							else
							{
								_rectangleSource.X = 2+(_id[i][j]%_nbFrame.X)*(SizeCase+4);
								_rectangleSource.Y = 2+(_id[i][j]/_nbFrame.X)*(SizeCase+4);
							}
							spriteBatch.Draw(textureToDraw, _positionDraw, _rectangleSource, Color.White);
						}
					}
					_positionDraw.X += _rectangleSource.Width;
				}
				_positionDraw.X = minJ*SizeCase;
				_positionDraw.Y += _rectangleSource.Height;
			}
			
			// Only solid cells have inner corners.
			if (type == Case.Barriere)
			{
				return;
			}
			
			foreach (KeyValuePair<Point, CoinInterieur> kvp in _listeCoinInterieur)
			{
				if (kvp.Key.X >= minJ && kvp.Key.X <= maxJ && kvp.Key.Y >= minI && kvp.Key.Y <= maxI)
				{
					// Sizes are reset for each corner because DrawDemiCase changes them to half
					// cells.
					_rectangleSource.Y = 2+4*(SizeCase+4);
					_rectangleSource.Width = SizeCase;
					_rectangleSource.Height = SizeCase;
					_positionDraw.X = (kvp.Key.X*SizeCase+50);
					_positionDraw.Y = (kvp.Key.Y*SizeCase+50);
					_positionDraw.Width = SizeCase;
					_positionDraw.Height = SizeCase;
					switch(kvp.Value)
					{
						case CoinInterieur.HG:
						_rectangleSource.X = 2;
						break;
						case CoinInterieur.HD:
						_rectangleSource.X = 106;
						break;
						case CoinInterieur.BD:
						_rectangleSource.X = 210;
						break;
						case CoinInterieur.BG:
						_rectangleSource.X = 314;
						break;
					}
					spriteBatch.Draw(textureToDraw, _positionDraw, _rectangleSource, Color.White);
					// Then draws half of each of the two flagged solid neighbours, using their own
					// tile numbers. For HG at key (5,3), this is the top half of the cell at row
					// 3, column 6, and the left half of the cell at row 4, column 5.
					switch(kvp.Value)
					{
						case CoinInterieur.HG:
						DrawDemiCase(spriteBatch, textureToDraw, kvp.Key.Y, kvp.Key.X+1, Axis.Y);
						DrawDemiCase(spriteBatch, textureToDraw, kvp.Key.Y+1, kvp.Key.X, Axis.X);
						break;
						case CoinInterieur.HD:
						DrawDemiCase(spriteBatch, textureToDraw, kvp.Key.Y, kvp.Key.X, Axis.Y);
						DrawDemiCase(spriteBatch, textureToDraw, kvp.Key.Y+1, kvp.Key.X+1, Axis.X, true);
						break;
						case CoinInterieur.BG:
						DrawDemiCase(spriteBatch, textureToDraw, kvp.Key.Y, kvp.Key.X, Axis.X);
						DrawDemiCase(spriteBatch, textureToDraw, kvp.Key.Y+1, kvp.Key.X+1, Axis.Y, true);
						break;
						case CoinInterieur.BD:
						DrawDemiCase(spriteBatch, textureToDraw, kvp.Key.Y, kvp.Key.X+1, Axis.X, true);
						DrawDemiCase(spriteBatch, textureToDraw, kvp.Key.Y+1, kvp.Key.X, Axis.Y, true);
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Axis.Y draws a full-width strip 50 pixels high, and Axis.X a full-height strip 50 pixels
		/// wide. autreDemi moves both destination and source to the lower or right half. The source
		/// follows the cell's tile number as in DrawTileset.
		/// </summary>
		private void DrawDemiCase(SpriteBatch spriteBatch, Texture2D textureToDraw, int i, int j, Axis axe, bool autreDemi = false)
		{
			_positionDraw.X = j*SizeCase+(autreDemi && axe == Axis.X ? 50 : 0);
			_positionDraw.Y = i*SizeCase+(autreDemi && axe == Axis.Y ? 50 : 0);
			_positionDraw.Width = (axe == Axis.Y ? SizeCase : 50); //Inversion
			_positionDraw.Height = (axe == Axis.Y ? 50 : SizeCase);
			_rectangleSource.X = 2+(_id[i][j]%_nbFrame.X)*(SizeCase+4)+(autreDemi && axe == Axis.X ? 50 : 0);
			_rectangleSource.Y = 2+(_id[i][j]/_nbFrame.X)*(SizeCase+4)+(autreDemi && axe == Axis.Y ? 50 : 0);
			_rectangleSource.Width = (axe == Axis.Y ? SizeCase : 50); //Inversion
			_rectangleSource.Height = (axe == Axis.Y ? 50 : SizeCase);
			spriteBatch.Draw(textureToDraw, _positionDraw, _rectangleSource, Color.White);
		}
		
		/// <summary>
		/// None is only the starting value in VerifCoinInterieur; every stored corner has one of
		/// the other four values.
		/// </summary>
		private enum CoinInterieur
		{
			None,
			HD,
			BD,
			BG,
			HG
		}
	}
}
