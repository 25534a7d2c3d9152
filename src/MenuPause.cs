/*
 * Overlays the game with a pause menu of three screens (main, how-to-play and quit confirmation),
 * and _state chooses which of them receives input. HandleInput opens it on the Pause action by
 * toggling the game's Actif flag and calling Initialize, which derives the menu's own Actif from
 * that flag and resets every transition. The selection handlers then switch screens, resume the
 * game or return home. Update advances the fade and slide transitions, and Draw renders all
 * screens every frame so that the opacities hide the screens not in use. LoadContent must run
 * before Draw because the gamepad endpoints depend on its texture.
 */
#region Using Directives

using Glyph;
using Glyph.Transition;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Papyrus.Localization;
using Papyrus.Tools;

#endregion

namespace Papyrus
{
	public class MenuPause
	{
		#region Membres

		private const float TransitionDuration = 250f;

		private readonly Glyph.TransitionFloat _backgroundOpacity;
		private readonly TransitionVector2 _deesseRelative;
		private readonly TransitionVector2 _gamepadPosition;
		private readonly MenuPauseMenu _howToPlayMenu;
		private readonly TransitionFloat _howToPlayOpacity;
		private readonly MenuPauseMenu _mainMenu;
		private readonly TransitionFloat _mainOpacity;
		private readonly TextSprite _menuText;
		private readonly Papyrus _papyrus;
		private readonly MenuPauseMenu _quitMenu;
		private readonly TransitionFloat _quitOpacity;
		private readonly TextSprite _quitText;
		private Texture2D _deesse;
		private Texture2D _gamepad;
		private MenuPauseState _state;
		private Texture2D _textureFond;

		#endregion

		#region Accesseurs

		public bool Actif { get; set; }

		#endregion

		#region Constructeurs

		public MenuPause( Papyrus papyrus )
		{
			// The background fades to 70% black over a duration of 300, and the goddess image
			// slides by up to 800 pixels over a duration of 1000.
			_backgroundOpacity = new TransitionFloat( BezierFunction.Ease ) { Start = 0, End = .7f, Duration = 300f };
			_deesseRelative = new TransitionVector2( BezierFunction.Ease )
			                  {
				                  Start = Vector2.Zero,
				                  End = new Vector2( 800, 0 ),
				                  Duration = 1000f
			                  };
			_gamepadPosition = new TransitionVector2();
			_howToPlayOpacity = new TransitionFloat { Start = 0, End = 1, Duration = TransitionDuration };
			_mainOpacity = new TransitionFloat { Start = 0, End = 1, Duration = TransitionDuration };
			_quitOpacity = new TransitionFloat { Start = 0, End = 1, Duration = TransitionDuration };
			Actif = false;

			_papyrus = papyrus;

			_state = MenuPauseState.Menu;

			_menuText = new TextSprite();
			_menuText.Initialize();
			_menuText.Text = UIStrings.MenuPause_Pause;
			_menuText.Position = new Vector2( 50, 50 );
			_menuText.Color = Color.White;

			_quitText = new TextSprite();
			_quitText.Initialize();
			_quitText.Text = UIStrings.MenuPause_AreYouSure;
			_quitText.Position = new Vector2( 50, 250 );
			_quitText.Color = Color.White;

			#region Menu principal

			var buttons = new MenuPauseBouton[3];
			for ( int i = 0; i < buttons.Length; i++ )
				buttons[i] = new MenuPauseBouton();
			buttons[0].Initialize( UIStrings.MenuPause_Resume, 250 );
			buttons[1].Initialize( UIStrings.MenuPause_HowToPlay, 370 );
			buttons[2].Initialize( UIStrings.MenuPause_BackHome, 490 );

			_mainMenu = new MenuPauseMenu();
			_mainMenu.AddCollection( buttons );
			_mainMenu.Selected += MainMenuOnSelected;

			#endregion

			#region Menu Comment jouer

			var howToButton = new MenuPauseBouton();
			howToButton.Initialize( UIStrings.MenuPause_Back, (int)Resolution.VirtualSize.Y - 140 );

			_howToPlayMenu = new MenuPauseMenu();
			_howToPlayMenu.Add( howToButton );
			_howToPlayMenu.Selected += HowToPlayMenuOnSelected;

			#endregion

			#region Menu Quitter

			buttons = new MenuPauseBouton[2];
			for ( int i = 0; i < buttons.Length; i++ )
				buttons[i] = new MenuPauseBouton();
			buttons[0].Initialize( UIStrings.MenuPause_Yes, 370 );
			buttons[1].Initialize( UIStrings.MenuPause_No, 490 );

			// Preselects the second button, No, so confirming without moving does not leave the
			// session.
			_quitMenu = new MenuPauseMenu { DefaultSelection = 1 };
			_quitMenu.AddCollection( buttons );
			_quitMenu.Selected += QuitMenuOnSelected;

			#endregion
		}

		#endregion

		#region Méthodes

		public void Initialize()
		{
			// Must follow the change to _papyrus.Jeu.Actif: the menu is active exactly when the
			// game is not.
			Actif = !_papyrus.Jeu.Actif;
			ChangeState( MenuPauseState.Menu );

			_backgroundOpacity.Reset( false );
			_mainMenu.Reset();
			_mainOpacity.Reset( false );
			_howToPlayMenu.Reset();
			_howToPlayOpacity.Reset( false );
			_quitMenu.Reset();
			_quitOpacity.Reset( false );
			_deesseRelative.Reset( false );
			_gamepadPosition.Reset( false );
		}

		public void LoadContent( ContentLibrary res )
		{
			_textureFond = res.GetTexture( "square" );
			_deesse = res.GetTexture( "menupause-deesse" );

			_menuText.LoadContent( res, "menuPause2" );
			_mainMenu.LoadContent( res );
			_howToPlayMenu.LoadContent( res );
			_quitText.LoadContent( res, "menuPause" );
			_quitMenu.LoadContent( res );

			_gamepad = res.GetTexture( "menupause-gamepad" );

			// The target centres the gamepad horizontally at 20% of the screen height, and the
			// other point has the same x at the top edge. With a 1280x720 virtual size and a
			// 400-wide texture these are (440, 144) and (440, 0).
			var target = new Vector2( Resolution.VirtualSize.X / 2 - _gamepad.Width / 2, .2f * Resolution.VirtualSize.Y );
			_gamepadPosition.Init( target, target - .2f * Resolution.VirtualSize.Y * Vector2.UnitY, TransitionDuration,
			                       false, false );
		}

		public void Update( GameTime gameTime )
		{
			// The background transition is advanced before the Actif check, so it keeps animating
			// after the menu closes while everything else stays frozen.
			_backgroundOpacity.Update( gameTime, !Actif );
			if ( !Actif ) return;

			// Each transition gets false only while its screen is the current one, so the current
			// screen and the other screens drive their transitions in opposite directions.
			_mainOpacity.Update( gameTime, _state != MenuPauseState.Menu );
			_howToPlayOpacity.Update( gameTime, _state != MenuPauseState.HowToPlay );
			_quitOpacity.Update( gameTime, _state != MenuPauseState.Quit );
			_deesseRelative.Update( gameTime, _state != MenuPauseState.Menu );
			_gamepadPosition.Update( gameTime, _state != MenuPauseState.HowToPlay );

			// Opacities are copied into the menus and the quit text each frame; Draw relies on
			// them because it draws every screen.
			_mainMenu.Opacity = _mainOpacity;
			_mainMenu.Update( gameTime );

			_howToPlayMenu.Opacity = _howToPlayOpacity;
			_howToPlayMenu.Update( gameTime );

			_quitText.Opacity = _quitOpacity;
			_quitMenu.Opacity = _quitOpacity;
			_quitMenu.Update( gameTime );
		}

		public void HandleInput( InputManager input )
		{
			// In editor mode the pause menu ignores all input.
			if ( LaunchArgs.Editor ) return;

			// Menu pause Démarrer ou Select
			if ( !Actif )
			{
				if ( input.IsActionDownNow( "Pause" ) )
				{
					// The Pause action is read only while the menu is closed; once the menu is
					// open, leaving it goes through the Resume button, which toggles the game back
					// the same way.
					_papyrus.Jeu.Actif = !_papyrus.Jeu.Actif;
					Initialize();
					AudioManager.Pause();
					AudioManager.PlaySound( "menu_clic" );
					Cursor.Enable = true;
				}
				return;
			}

			// Only the current screen's menu sees input, so a selection can raise at most one of
			// the three handlers.
			switch ( _state )
			{
				case MenuPauseState.Menu:
					_mainMenu.HandleInput( input );
					break;

				case MenuPauseState.HowToPlay:
					_howToPlayMenu.HandleInput( input );
					break;

				case MenuPauseState.Quit:
					_quitMenu.HandleInput( input );
					break;
			}
		}

		private void MainMenuOnSelected( object sender, MenuEventArgs eventArgs )
		{
			// Selection indices follow the button order built in the constructor: 0 resumes, 1
			// opens how to play, and 2 opens the quit confirmation rather than leaving.
			switch ( eventArgs.Selection )
			{
				case 0:
					_papyrus.Jeu.Actif = !_papyrus.Jeu.Actif;
						//le jeu reprend, on désactive à nouveau les menus dans le jeu
					Initialize();
					AudioManager.Resume();
					Cursor.Enable = false;
					break;

				case 1:
					ChangeState( MenuPauseState.HowToPlay );
					break;

				case 2:
					ChangeState( MenuPauseState.Quit );
					break;
			}

			AudioManager.PlaySound( "menu_clic" );
		}

		private void HowToPlayMenuOnSelected( object sender, MenuEventArgs eventArgs )
		{
			ChangeState( MenuPauseState.Menu );

			AudioManager.PlaySound( "menu_clic" );
		}

		private void QuitMenuOnSelected( object sender, MenuEventArgs eventArgs )
		{
			switch ( eventArgs.Selection )
			{
				case 0:
					// Index 0 is Yes; the click sound below still plays after the session switches
					// to Home.
					SessionManager.State = SessionState.Home;
					Cursor.Enable = false;
					break;

				case 1:
					ChangeState( MenuPauseState.Menu );
					break;
			}

			AudioManager.PlaySound( "menu_clic" );
		}

		private void ChangeState( MenuPauseState state )
		{
			_state = state;

			// Entering how-to-play or quit resets that menu; the main menu is reset only by
			// Initialize.
			switch ( _state )
			{
				case MenuPauseState.HowToPlay:
					_howToPlayMenu.Reset();
					break;

				case MenuPauseState.Quit:
					_quitMenu.Reset();
					break;
			}
		}

		public void Draw( SpriteBatch spriteBatch )
		{
			// Le fond
			spriteBatch.Draw( _textureFond,
			                  new Rectangle( 0, 0, (int)Resolution.VirtualSize.X, (int)Resolution.VirtualSize.Y ),
			                  Color.Black * _backgroundOpacity );

			// The background above is drawn before this check so its fade-out stays visible after
			// the menu closes.
			if ( !Actif ) return;

			_menuText.Draw( spriteBatch );
			_mainMenu.Draw( spriteBatch );

			// On dessine la déesse
			spriteBatch.Draw( _deesse, Resolution.VirtualSize.VectorX() - _deesseRelative, Color.White * _mainOpacity );

			_howToPlayMenu.Draw( spriteBatch );
			// The gamepad fades with the how-to-play opacity while the goddess uses the main
			// menu's opacity, so each image follows its own screen.
			spriteBatch.Draw( _gamepad, _gamepadPosition, Color.White * _howToPlayOpacity );

			_quitText.Draw( spriteBatch );
			_quitMenu.Draw( spriteBatch );
		}

		#endregion

		#region Sous-types

		private enum MenuPauseState
		{
			Menu,
			HowToPlay,
			Quit
		}

		#endregion
	}
}
