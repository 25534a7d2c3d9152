/*
 * Title screen driven by a small state machine. Intro starts the menu song, slides the logo into
 * place and fades the texts and buttons in. Wait accepts launch, website and feedback input.
 * Windowed shows a message after leaving fullscreen to open a link, until a click returns to Wait.
 * Launch stops the music and hands over to the session intro once its period ends. Call the
 * constructor, then Initialize, then LoadContent, and only then Update, HandleInput and Draw,
 * because Update and Draw read textures and positions set in LoadContent.
 */
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Papyrus.Localization;
using System;
using System.Diagnostics;

namespace Papyrus.Menu
{
	public class HomeScreen
	{
		enum HomeScreenState
		{
			Intro,
			Wait,
			Windowed,
			Launch
		}

		/// <summary>
		/// Height of the scrolling ground strip, in camera units.
		/// </summary>
		const int TailleSol = 200;
		const float SolSpeed = 0.5f;

		readonly Papyrus _papyrus;

		readonly GuideButton _button = new GuideButton("menu-Launch", true);
		readonly Sprite _background;
		readonly Sprite _logo;
		readonly TextSprite _instruction1;
		readonly TextSprite _instruction2;
		readonly Velo _velo;
		readonly Button _websiteButton;
		readonly Button _feedbackButton;
		readonly TextSprite _windowedMessage;
		readonly TextSprite _sousTitre;
		readonly TextSprite _pressMessage;

		Vector2 _startPosition;
		Vector2 _endPosition;
		/// <summary>
		/// Sized as duration plus delay so the state leaves Intro only after the
		/// fade-in has had time to finish.
		/// </summary>
		readonly Period _introPeriod = new Period(IntroDuration + IntroDelay);
		/// <summary>
		/// Matches LaunchDuration plus LaunchDelay, so the session switches once the
		/// fade is complete.
		/// </summary>
		readonly Period _launchPeriod = new Period(LaunchDuration + LaunchDelay);
		Texture2D _texturePara;
		Texture2D _bordure;
		static readonly Rectangle SourceBordure = new Rectangle(106, 2, 100, 100);

		Rectangle _sol;
		float _solMove;
		Texture2D _fondu;

		HomeScreenState _state;

		TransitionVector2 _transitionIntroPositionLogo;
		TransitionFloat _transitionIntroOpacity;
		TransitionFloat _transitionFonduOpacity;

		/// <summary>
		/// Times in milliseconds; the periods declared above are sized from these.
		/// </summary>
		const int IntroDelay = 2000;
		const int IntroDuration = 4000;
		const int LaunchDelay = 200;
		const int LaunchDuration = 2000;

		const string WebsiteLink = "http://www.syderel.example/";
		const string FeedbackEmail = "mailto:feedback@syderel.example";

		const string MenuThemeSong = "Lonely Tandem";

		public HomeScreen(Papyrus papyrus)
		{
			_papyrus = papyrus;

			_background = new Sprite();
			_logo = new Sprite();
			_sousTitre = new TextSprite();
			_instruction1 = new TextSprite();
			_instruction2 = new TextSprite();
			_websiteButton = new Button();
			_feedbackButton = new Button();
			_windowedMessage = new TextSprite();
			_velo = new Velo();
			_pressMessage = new TextSprite();

			_button.Activated += ButtonOnActivated;
			_button.IconChanged += ButtonOnIconChanged;
		}

		public void Initialize()
		{
			_state = HomeScreenState.Intro;

			Camera.Initialize();
			Camera.Zoom = 0.6f;
			// The centre is divided by the zoom so the camera frames the whole virtual area; for
			// example, a 1920×1080 virtual size at zoom 0.6 gives a centre of (1600, 900).
			Camera.Center = Resolution.VirtualSize / 2f / Camera.Zoom;

			_background.Initialize();
			_background.Position = new Vector2(-50, -50);

			_logo.Initialize();

			_sousTitre.Initialize();
			_sousTitre.Text = "Demo : \"Posterity\"";
			_sousTitre.Color = Color.Black;
			_sousTitre.Contour = 4;
			_sousTitre.ContourColor = Color.White;

			_instruction1.Initialize();
			_instruction1.Text = UIStrings.HomeScreen_Launch1;
			_instruction1.Color = Color.Black;
			_instruction1.Contour = 4;
			_instruction1.ContourColor = Color.White;
			_instruction2.Initialize();
			_instruction2.Text = UIStrings.HomeScreen_Launch2;
			_instruction2.Color = Color.Black;
			_instruction2.Contour = 4;
			_instruction2.ContourColor = Color.White;
			_button.Initialize();

			_websiteButton.Initialize();
			_websiteButton.Text = "SydeRel Studio";
			_websiteButton.Color = Color.Black * 0.5f;
			_websiteButton.Activated += WebsiteButtonOnActivated;
			_websiteButton.Hover += (sender, args) => _websiteButton.Color = Color.Black;
			_websiteButton.Leave += (sender, args) => _websiteButton.Color = Color.Black * 0.5f;

			_feedbackButton.Initialize();
			_feedbackButton.Text = UIStrings.HomeScreen_Feedback;
			_feedbackButton.Color = Color.Black * 0.5f;
			_feedbackButton.Activated += FeedbackButtonOnActivated;
			_feedbackButton.Hover += (sender, args) => _feedbackButton.Color = Color.Black;
			_feedbackButton.Leave += (sender, args) => _feedbackButton.Color = Color.Black * 0.5f;

			_windowedMessage.Initialize();
			_windowedMessage.Text = UIStrings.HomeScreen_Windowed;
			_windowedMessage.Color = Color.White;


			_velo.Initialize();

			// The logo's start, end and duration are passed on each Update call, so only the delay
			// is set here.
			_transitionIntroPositionLogo = new TransitionVector2(BezierFunction.Ease) { Delay = IntroDelay };
			_transitionIntroOpacity = new TransitionFloat(BezierFunction.Ease) { Start = 0, End = 1, Duration = IntroDuration, Delay = IntroDelay };
			_transitionFonduOpacity = new TransitionFloat() { Start = 1, End = 0, Delay = LaunchDelay, Duration = LaunchDuration };

			_introPeriod.Init();
			_launchPeriod.Init();

			_pressMessage.Initialize();
			_pressMessage.Text = "Version Gamescom 2014.\nDistribution prohibited.";
			_pressMessage.Color = Color.Black;

			Cursor.Enable = true;
		}

		public void LoadContent(ContentLibrary content)
		{
			_background.LoadContent(content, "homescreen-background");

			_logo.LoadContent(content, "homescreen-logo");

			_sousTitre.LoadContent(content, "menuPause");

			_instruction1.LoadContent(content, "menuPause");

			_instruction2.LoadContent(content, "menuPause");
			// Places the second instruction line near the bottom-right corner, offset by its own
			// measured size plus a margin.
			_instruction2.Position = Resolution.VirtualSize - _instruction2.MeasureString().Add(50, 150);

			_websiteButton.LoadContent(content, "menuPause3");
			_websiteButton.Position = new Vector2(20, 20);

			_feedbackButton.LoadContent(content, "menuPause3");
			// Top-right corner: x is the virtual width minus (hitbox width + 20), and y is 0 -
			// (-20), which gives 20.
			_feedbackButton.Position = Resolution.VirtualSize.VectorX() - new Vector2(_feedbackButton.Hitbox.Width + 20, -20);

			_button.LoadContent(content, "key-long", "button-a");

			_windowedMessage.LoadContent(content, "menuPause");
			_windowedMessage.Center = Resolution.VirtualSize / 2f;

			_velo.LoadContent(content);
			_texturePara = content.GetTexture("struct-texture");
			_bordure = content.GetTexture("struct-bord");
			_fondu = content.GetTexture("square");

			// The logo slides from the top edge, horizontally centred, to an end point from which
			// half its texture size has been subtracted, so the texture ends up centred on that
			// point.
			_startPosition = new Vector2(Resolution.VirtualSize.X / 2f - _logo.Texture.Width / 2f, 0);
			_endPosition = Resolution.VirtualSize.Divide(2, 3) - _logo.Texture.Size() / 2f;

			_pressMessage.LoadContent(content, "statusDisplayText");
			_pressMessage.Position = new Vector2(20, 20);
		}

		public void Update(GameTime gameTime)
		{
			switch (_state)
			{
				case HomeScreenState.Intro:
					// Update runs every frame in Intro, so the song starts only when it is neither
					// playing nor queued.
					if (AudioManager.ActualSong != MenuThemeSong && AudioManager.NextSong != MenuThemeSong)
					{
						AudioManager.Play(MenuThemeSong);
					}

					_introPeriod.Update(gameTime);
					// The overlay transition is updated with the flag false here and with it true
					// in Launch.
					_transitionFonduOpacity.Update(gameTime, false);
					_logo.Position = _transitionIntroPositionLogo.Update(gameTime, _startPosition, _endPosition, IntroDuration, false, false);
					// Recomputed every frame because the logo is still moving: 700 units right of
					// the logo's left edge, just below its hitbox.
					_sousTitre.Position = new Vector2(_logo.Position.X + 700, _logo.Hitbox.Bottom);
					_transitionIntroOpacity.Update(gameTime, false);
					// The transition object is assigned directly and converted to its current
					// value, so every faded element shares one opacity.
					_logo.Opacity = _transitionIntroOpacity;
					_instruction1.Opacity = _transitionIntroOpacity;
					_instruction2.Opacity = _transitionIntroOpacity;
					_button.Opacity = _transitionIntroOpacity;
					_sousTitre.Opacity = _transitionIntroOpacity;
					_websiteButton.Opacity = _transitionIntroOpacity;
					_feedbackButton.Opacity = _transitionIntroOpacity;

					if (_introPeriod.IsEnd)
					{
						_state = HomeScreenState.Wait;
					}
					break;
				case HomeScreenState.Launch:
					// Called on every Launch frame, not just once.
					AudioManager.Stop();

					_launchPeriod.Update(gameTime);

					_transitionFonduOpacity.Update(gameTime, true);

					if (_launchPeriod.IsEnd)
					{
						// The screen stays in Launch; only the session state changes once the
						// period has run out.
						SessionManager.State = SessionState.Intro;
					}
					break;
			}

			// Everything from here on runs in every state, including Windowed and Launch, so the
			// bike and the ground keep moving behind any state.
			_button.Update(gameTime);

			Camera.Update(gameTime, Resolution.VirtualSize, null);

			_velo.Direction = Vector2.UnitX;
			_velo.Update(gameTime);
			// Position is set again after Update on every frame, so the bike stays at a fixed
			// offset from the camera's visible area.
			_velo.Position = Camera.DisplayRectangle.P2().ToVector2() + new Vector2(200, -_velo.Hitbox.Height - 200);

			// The ground offset moves towards minus one texture width. Once it gets there, adding
			// a width brings it back near zero, so the scroll loops; with a 256-wide texture, an
			// offset of -256 becomes 0.
			_solMove = _solMove.Transition(-_texturePara.Width, SolSpeed, gameTime);
			if (_solMove <= -_texturePara.Width)
			{
				_solMove += _texturePara.Width;
			}

			// The strip starts _solMove to the left, and its width grows by the same amount, so
			// the right edge stays on the display edge; an offset of -50 gives x = left - 50 and
			// width = W + 50.
			_sol = new Rectangle(Camera.DisplayRectangle.Left + (int)_solMove, Camera.DisplayRectangle.Bottom - TailleSol, Camera.DisplayRectangle.Width - (int)_solMove, TailleSol);
		}

		public void HandleInput(InputManager input)
		{
			switch (_state)
			{
				case HomeScreenState.Intro:
					// Until the button has a key name, Intro only tries to get one from input,
					// which fires IconChanged and lays out the instructions.
					if (_button.KeyName == "")
					{
						_button.GetKeyName(input);
					}
					break;
				case HomeScreenState.Wait:
					// The launch action and the button's own Activated event both reach
					// ButtonOnActivated; its Wait check means a second call in the same frame does
					// nothing.
					if (input.IsActionDownNow("menu-Launch"))
					{
						ButtonOnActivated(this, EventArgs.Empty);
					}

					_button.HandleInput(input);
					_websiteButton.HandleInput(input);
					_feedbackButton.HandleInput(input);
					break;
				case HomeScreenState.Windowed:
					// A click undoes the website and feedback handlers: it resumes the audio,
					// toggles fullscreen back and returns to Wait.
					if (input.IsActionDownNow("menu-Clic"))
					{
						AudioManager.Resume();
						Resolution.ToogleFullscreen();
						_state = HomeScreenState.Wait;
					}
					break;
				case HomeScreenState.Launch:
					break;
			}

			// Checked in every state, including Launch.
			if (input.IsActionDownNow("menu-Exit"))
			{
				_papyrus.Exit();
			}
		}

		void ButtonOnActivated(object sender, EventArgs eventArgs)
		{
			// Activation is ignored outside Wait, so input during the intro, the windowed message
			// or an ongoing launch cannot restart the launch.
			if (_state != HomeScreenState.Wait)
			{
				return;
			}

			_state = HomeScreenState.Launch;
			AudioManager.PlaySound("menu_chargement_niveau");
			Cursor.Enable = false;
		}

		void ButtonOnIconChanged(object sender, EventArgs eventArgs)
		{
			// Scales the icon so its height matches one text line; for example, text 40 high on an
			// 80-high texture gives a scale of 0.5. The icon is then centred 10 units left of the
			// second line, and the first line ends 25 units before the icon.
			_button.Scale = (_instruction2.MeasureString().Y / _button.Texture.Height);
			_button.Center = new Vector2(_instruction2.Position.X - _button.Texture.Size().X / 2f - 10, _instruction2.Center.Y);
			_instruction1.Position = new Vector2(_button.Position.X - _instruction1.MeasureString().X - 25, _instruction2.Position.Y);
		}

		void WebsiteButtonOnActivated(object sender, EventArgs eventArgs)
		{
			if (_state != HomeScreenState.Wait)
			{
				return;
			}

			// Pauses audio and leaves fullscreen before handing the link to the system shell, so
			// the opened page is not hidden behind the game; Windowed then waits for a click.
			AudioManager.Pause();
			Resolution.ToogleFullscreen();
			_state = HomeScreenState.Windowed;
			Process.Start(WebsiteLink);
		}

		void FeedbackButtonOnActivated(object sender, EventArgs eventArgs)
		{
			if (_state != HomeScreenState.Wait)
			{
				return;
			}

			// Same sequence as the website button, with the mail address handed to the system
			// shell.
			AudioManager.Pause();
			Resolution.ToogleFullscreen();
			_state = HomeScreenState.Windowed;
			Process.Start(FeedbackEmail);
		}

		public void Draw(SpriteBatch spriteBatch, GraphicsDeviceManager graphics)
		{
			graphics.GraphicsDevice.Clear(Color.Black);
			// In Windowed only the message is drawn, on a black clear.
			if (_state == HomeScreenState.Windowed)
			{
				spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Resolution.GetTransformationMatrix());
				_windowedMessage.Draw(spriteBatch);
				spriteBatch.End();
			}
			else
			{
				// UI pass in virtual-resolution space, not affected by the camera.
				spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Resolution.GetTransformationMatrix());
				_background.Draw(spriteBatch);
				_logo.Draw(spriteBatch);
				_sousTitre.Draw(spriteBatch);
				_instruction1.Draw(spriteBatch);
				_instruction2.Draw(spriteBatch);
				_button.Draw(spriteBatch);
				_websiteButton.Draw(spriteBatch);
				_feedbackButton.Draw(spriteBatch);
				spriteBatch.End();

				// World pass: the camera's position and zoom are applied before the resolution
				// transform, so the bike and ground move with the camera.
				spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Camera.MatrixPosition * Camera.MatrixZoom * Resolution.GetTransformationMatrix());
				_velo.Draw(spriteBatch);
				spriteBatch.DrawRepeat(_texturePara, _sol, Color.White);
				// Shrinking the rectangle draws the border over the top 100 units of the 200-high
				// ground; Update rebuilds _sol every frame, so the height is restored.
				_sol.Height = 100;
				spriteBatch.DrawRepeat(_bordure, _sol, SourceBordure, Color.White);
				spriteBatch.End();

				spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Resolution.GetTransformationMatrix());
				// The overlay extends 50 units past every edge, like the background placed at
				// (-50, -50), and its opacity comes from the overlay transition.
				spriteBatch.Draw(_fondu, new Rectangle(-50, -50, (int)Resolution.VirtualSize.X + 100, (int)Resolution.VirtualSize.Y + 100), Color.White * _transitionFonduOpacity);
				spriteBatch.End();

				spriteBatch.Begin();
				spriteBatch.End();
			}
		}
	}
}
