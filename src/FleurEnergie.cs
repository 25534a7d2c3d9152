/*
 * A switchable flower holds Nombre white energy units, drawn as one to three fireflies, which a
 * Jumelle character can take into its energy stock or give back. VerifZonage decides whether the
 * character is close enough and facing the flower; VerifAction then moves the energy and toggles
 * Active. InsereEnergy or RetireEnergy starts one transfer object and particle trail per unit, and
 * Update moves each until it arrives. Initialize must run before LoadContent, since LoadContent
 * loads content into the particle generators that Initialize creates. State round-trips through
 * XmlCollection with Nombre added.
 */
#region Using Directives

using Glyph;
using Glyph.Tools;
using Glyph.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace Papyrus
{
	public class FleurEnergie : SwitchObject
	{
		#region Membres

		/// <summary>
		/// Offsets from Position of the three firefly halos; transfer animations start or end at
		/// these plus a further 60 or 50 pixels.
		/// </summary>
		private static readonly Vector2 PosLuciole1 = new Vector2( 34, 0 );
		private static readonly Vector2 PosLuciole2 = new Vector2( 136, 105 );
		private static readonly Vector2 PosLuciole3 = new Vector2( 0, 184 );

		private readonly ParticleGenerator[] _particleGenerator = new ParticleGenerator[3];
		private readonly GameObject[] _transfertLuciole = new GameObject[3];
		/// <summary>
		/// True for flowers built from a free position; the Position getter then returns the base
		/// value instead of the grid-derived one.
		/// </summary>
		private bool _modeAscenseur;
		private Vector2 _positionDraw;
		private Texture2D _textureCercleA;
		private Texture2D _textureCercleB;
		private Texture2D _textureLucioleA;
		private Texture2D _textureLucioleB;
		private Texture2D _textureLucioleHaloA;
		private Texture2D _textureLucioleHaloB;

		#endregion

		#region Accesseurs

		public int Nombre { get; set; }

		public LightSource Light { get; set; }

		/// <summary>
		/// Position du centre de l'objet sur la grille
		/// </summary>
		public override Vector2 Position
		{
			get
			{
				// In grid mode the texture is centred on the cell horizontally and its bottom
				// rests on the cell's lower edge; for column 2 and a texture 100 wide, x is 2 *
				// CaseSize + CaseWidthHalf - 50. This form reads Texture, so it needs LoadContent
				// first.
				if ( _modeAscenseur )
					return base.Position;
				else
					return new Vector2( Case.X * PapyrusGame.CaseSize + PapyrusGame.CaseWidthHalf - Texture.Width / 2,
					                   ( ( Case.Y + 1 ) * PapyrusGame.CaseSize ) - Texture.Height );
			}
		}

		/// <summary>
		/// Zone de collision de l'objet.
		/// </summary>
		public override Rectangle Hitbox
		{
			get
			{
				var hitbox = base.Hitbox;
				// Widens the base hitbox by 150 on each side: base X 200 and width 100 give X 50
				// and width 400.
				return new Rectangle( hitbox.X - 150, hitbox.Y, hitbox.Width + 300,
				                      hitbox.Height );
			}
		}

		#endregion

		#region Constructeurs

		public void Initialize( int x, int y, int nombre = 1, bool active = false, int canal = 0, bool invertedSignal = false )
		{
			base.Initialize( active, canal, invertedSignal, x, y );
			Nombre = nombre;
			_modeAscenseur = false;
			// Each call replaces the transfer objects and generators, so any running transfer
			// animation is dropped and LoadContent has to run again for the new generators.
			for ( int j = 0; j < _transfertLuciole.Length; j++ )
			{
				_transfertLuciole[j] = new GameObject();
				_transfertLuciole[j].Initialize();
				_transfertLuciole[j].Speed = 1f;
			}
			for ( int j = 0; j < _particleGenerator.Length; j++ )
			{
				_particleGenerator[j] = new ParticleGenerator();
				_particleGenerator[j].Initialize();
				_particleGenerator[j].Actif = false;
			}
		}

		public void Initialize( Vector2 pos, int nombre, bool active, bool invertedSignal )
		{
			// The grid overload also builds the transfer lights and their particle generators.
			Initialize( 0, 0, nombre, active, 0, invertedSignal );
			Position = pos;
			Nombre = nombre;
			_modeAscenseur = true;
		}

		#endregion

		#region Methodes

		public override void LoadContent( ContentLibrary ressources )
		{
			base.LoadContent( ressources, "fleur-tige", 1, 1 );
			base.LoadContent( ressources );

			_textureCercleA = ressources.GetTexture( "fleur-cercleA" );
			_textureCercleB = ressources.GetTexture( "fleur-cercleB" );
			_textureLucioleA = ressources.GetTexture( "fleur-lucioleA" );
			_textureLucioleB = ressources.GetTexture( "fleur-lucioleB" );
			_textureLucioleHaloA = ressources.GetTexture( "fleur-lucioleA-halo" );
			_textureLucioleHaloB = ressources.GetTexture( "fleur-lucioleB-halo" );
			// The light is placed at Center once, after the textures load; this class never moves
			// it afterwards.
			Light = new LightSource( Center, 1500f );
			foreach ( var p in _particleGenerator )
				p.LoadContent( ressources );
		}

		public override bool VerifZonage( PlatformCharacter perso, GameTime gameTime )
		{
			if ( !( perso is Jumelle ) )
				return false;

			// Besides overlapping the widened hitbox, the character must face the flower. Facing
			// right with the flower centre at 500, a character centred at 580 passes (600 >= 580)
			// but one at 620 does not; facing left mirrors this with -100.
			Select = Rectangle.Intersect( perso.Hitbox, Hitbox ) != Rectangle.Empty &&
			       ( ( perso.Orientation == Orientation.Right &&
			           Hitbox.Center.X + 100 >= perso.Hitbox.Center.X ) ||
			         ( perso.Orientation == Orientation.Left && Hitbox.Center.X - 100 <= perso.Hitbox.Center.X ) );

			if ( Select )
				Guide.Interaction.Enable = true;

			return Select;
		}

		public override bool VerifAction( Jumelle perso, GameTime gameTime, TriggerManager triggers )
		{
			if ( !Select )
				return false;

			// Add is tried only when the flower is active and Remove only when it is inactive, so
			// at most one branch runs; if the stock refuses, nothing changes and false is
			// returned.
			if ( Active && perso.StockEnergie.Add( Energie.Blanche, Nombre ) )
			{
				Active = false;
				EventNow = true;
				AudioManager.PlaySound( "fleur_insere" );
				InsereEnergy( perso );
				return true;
			}

			if ( !Active && perso.StockEnergie.Remove( Nombre ) )
			{
				Active = true;
				EventNow = true;
				AudioManager.PlaySound( "fleur_retire" );
				RetireEnergy( perso );
				return true;
			}
			return false;
		}

		public void InsereEnergy( Jumelle perso )
		{
			// Each firefly starts at its slot on the flower and heads for the character's HUD
			// firefly plus its current float offset; every slot past the second uses the third
			// offset.
			for ( int i = 0; i < Nombre; i++ )
			{
				switch ( i )
				{
					case 0:
						_transfertLuciole[i].Center = Position + PosLuciole1 + new Vector2( 60, 60 );
						break;
					case 1:
						_transfertLuciole[i].Center = Position + PosLuciole2 + new Vector2( 50, 50 );
						break;
					default:
						_transfertLuciole[i].Center = Position + PosLuciole3 + new Vector2( 50, 50 );
						break;
				}
				_transfertLuciole[i].Destination = perso.LucioleHud.Center + perso.LucioleHud.Flottement;
				_particleGenerator[i].Initialize();
				_particleGenerator[i].Actif = true;
			}
		}

		public void RetireEnergy( Jumelle perso )
		{
			// Reverses InsereEnergy: the trails start at the HUD firefly and end on the flower
			// slots.
			for ( int i = 0; i < Nombre; i++ )
			{
				switch ( i )
				{
					case 0:
						_transfertLuciole[i].Destination = Position + PosLuciole1 + new Vector2( 60, 60 );
						break;
					case 1:
						_transfertLuciole[i].Destination = Position + PosLuciole2 + new Vector2( 50, 50 );
						break;
					default:
						_transfertLuciole[i].Destination = Position + PosLuciole3 + new Vector2( 50, 50 );
						break;
				}
				_transfertLuciole[i].Center = perso.LucioleHud.Center + perso.LucioleHud.Flottement;
				_particleGenerator[i].Initialize();
				_particleGenerator[i].Actif = true;
			}
		}

		public override void Update( GameTime gameTime )
		{
			for ( int i = 0; i < _particleGenerator.Length; i++ )
			{
				if ( _particleGenerator[i].Actif )
				{
					_transfertLuciole[i].ToDestinationLinear( gameTime );
                    // Appel du glyph.Update qui gère la position.
                    _transfertLuciole[i].Update( gameTime );
					// Si la luciole en cours de transfert est arrivée au HUD, on dissipe le générateur de particules.
					if ( _transfertLuciole[i].Direction == Vector2.Zero )
						_particleGenerator[i].Actif = false;

					// Runs even on the frame the generator is switched off, so it still receives
					// the final position once.
					_particleGenerator[i].Update( gameTime, _transfertLuciole[i].Position );
				}
			}
			base.Update( gameTime );
		}

		public override void Draw( SpriteBatch spriteBatch )
		{
			if ( Active )
			{
				// On dessine toujours les dégradés de blanc derrière les lucioles
				spriteBatch.Draw( _textureLucioleHaloA, Position + PosLuciole1,
				                  Color.White );
				if ( Nombre >= 2 )
					spriteBatch.Draw( _textureLucioleHaloB, Position + PosLuciole2,
					                  Color.White );
				if ( Nombre == 3 )
					spriteBatch.Draw( _textureLucioleHaloB, Position + PosLuciole3,
					                  Color.White );
			}

			// Dessine de la plante
			base.Draw( spriteBatch );

			// Dessine les cercles autours des lucioles par dessus la plante
			if ( Nombre >= 2 )
			{
				// The circles for the second and third slots are drawn whether or not the flower
				// is active; only the halos and fireflies depend on Active.
				_positionDraw = PositionScreen.Add( 138, 131 );
				spriteBatch.Draw( _textureCercleA, _positionDraw, Color.White );
			}
			if ( Nombre == 3 )
			{
				_positionDraw = PositionScreen.Add( 25, 210 );
				spriteBatch.Draw( _textureCercleB, _positionDraw, Color.White );
			}

			// Dessine les lucioles si la fleur est active
			if ( Active )
			{
				// Luciole de droite
				_positionDraw = PositionScreen.Add( 81, 47 );
				spriteBatch.Draw( _textureLucioleA, _positionDraw, Color.White );

				// Luciole du haut
				if ( Nombre >= 2 )
				{
					_positionDraw = PositionScreen.Add( 165, 135 );
					spriteBatch.Draw( _textureLucioleB, _positionDraw, Color.White );
				}
				// Luciole de gauche
				if ( Nombre == 3 )
				{
					_positionDraw = PositionScreen.Add( 29, 213 );
					spriteBatch.Draw( _textureLucioleB, _positionDraw, Color.White );
				}
			}
			// Dessine les luciole en transition
			foreach ( var p in _particleGenerator )
				p.Draw( spriteBatch );
		}

		public override XmlCollection GenerateXmlCollection()
		{
			var c = base.GenerateXmlCollection();
			// Initialize(XmlCollection) below reads Nombre back together with X, Y, Active, Canal
			// and InvertedSignal.
			c.Add( "Nombre", Nombre );
			return c;
		}

		public override void Initialize( XmlCollection c )
		{
			Initialize( c.Get<int>( "X" ), c.Get<int>( "Y" ), c.Get<int>( "Nombre" ), c.Get<bool>( "Active" ), c.Get<int>( "Canal" ),
			            c.Get<bool>( "InvertedSignal" ) );
		}
		#endregion
	}
}
