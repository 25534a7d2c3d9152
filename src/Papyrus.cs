/*
 * Hosts the game on the Glyph framework and routes each framework callback to the one session
 * named by SessionManager.State. All sessions are built once in the constructor. The starting
 * session is set up by Initialize and LoadContent, and every later switch is detected in Update,
 * which initializes and loads the new session before updating it. Launch arguments choose a
 * windowed debug setup or full-screen play. In editor mode, input is ignored without focus, and
 * closing can be cancelled for unsaved work.
 */
using System.Globalization;
using System.Windows.Forms;
using Glyph;
using Glyph.Localization;
using Glyph.Tools;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Papyrus.Localization;
using Papyrus.Menu;
using Papyrus.Tools;

namespace Papyrus
{
    public class Papyrus : Game
    {
        #region Propriétés Sessions
        /// <summary>
        /// Entry session when not in debug mode.
        /// </summary>
        public LogoScreen Logo { get; set; }

        /// <summary>
        /// Session de l'écran d'accueil
        /// </summary>
        public HomeScreen HomeScreen { get; set; }

        /// <summary>
        /// Session de l'aventure
        /// </summary>
        public Jeu Jeu { get; set; }

        /// <summary>
        /// Session de l'intro au niveau de l'aventure
        /// </summary>
        public GameIntro Intro { get; set; }

        public GameEnd End { get; set; }

        public PadScreen PadScreen { get; set; }
        #endregion

        /// <summary>
        /// Static so that sessions such as Jeu can read texts; loaded for the current culture.
        /// </summary>
        public static LanguageFile LanguageFile { get; set; }

        /// <summary>
        /// Représente si la fenêtre est active
        /// </summary>
        public override bool IsFocus => base.IsFocus && Form.ActiveForm == Control.FromHandle(Window.Handle) as Form;

        /// <summary>
        /// Initialisation des éléments du jeu
        /// </summary>
        public Papyrus(string[] args)
        {
            //Chargement des options de lancement.
            LaunchArgs.Initialize(args);

            Window.Title = "Birth of Papyrus - Demo \"Posterity\"";

            // Enregistrement des évènements fermeture de la fenêtre de jeu
            var form = Control.FromHandle(Window.Handle) as Form;
            // When the window is not a WinForms form, the form is null and closing is never
            // intercepted.
            if (form != null)
                form.FormClosing += BeforeClosing;

            //Taille de la fenêtre
            DefautWindowWidth = 800;
            // 800x450 keeps the 16:9 ratio of the 1920x1080 virtual resolution and is used only
            // for the debug window.
            DefautWindowHeight = 450;

            //Utilisation d'une résolution Virtuelle pour gérer tout type d'écran
            Resolution.SetVirtualResolution(1920, 1080);

            //Chargement de la résolution idéale
            if (LaunchArgs.Debug)
                Resolution.SetWindow(DefautWindowWidth, DefautWindowHeight, false);
            else
            {
                // Outside debug mode, the window goes full screen at the size of the current
                // display mode.
                var res = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode;
                Resolution.SetWindow(res.Width, res.Height, true);
            }

            //Initialisation de la session de départ
            SessionManager.Initialize(LaunchArgs.Debug ? SessionState.Game : SessionState.Logo);

            // Initialisations des canaux de débuggage
            StatusDisplay.Channels.Add(new MouseStatusDisplayChannel());
            // Both debug channels are always registered; StatusDisplay.Active and Visible decide
            // whether they show.
            StatusDisplay.Channels.Add(new AIStatusDisplayChannel());

            // The status display starts active only when the game session is the starting one;
            // Update switches it per session afterwards.
            StatusDisplay.Active = SessionManager.State == SessionState.Game;

            // Without debug mode, the status display and editor cursor stay hidden for the whole
            // run.
            if (!LaunchArgs.Debug)
            {
                StatusDisplay.Visible = false;
                Glyph.Tools.EditorCursor.Active = false;
            }

            //Chargement de la Langue du document en fonction du pays actuel
            var cultureInfo = CultureInfo.CurrentCulture;
            // UI strings and level text follow the current culture.
            UIStrings.Culture = cultureInfo;
            LanguageFile = LanguageFile.LoadContent(cultureInfo);

            //Initialisation du contrôleur d'entrée
            InputManager.Controls = new PapyrusControls();

            //Session Accueil
            HomeScreen = new HomeScreen(this);

            //Session Jeu
            Jeu = new Jeu(this);

            //Session Intro
            Intro = new GameIntro();

            //Session Fin
            End = new GameEnd();

            //Session Pad
            PadScreen = new PadScreen();

            Logo = new LogoScreen();

            //Initialisation Audio
            AudioManager.IsRepeating = true;
            // Music repeats at 40% volume.
            AudioManager.Volume = 0.4f;

            //Inialisation curseur
            Glyph.Cursor.Initialize(false);
            // Cursor drawing origin is offset by (4, 4).
            Glyph.Cursor.OriginCursor = new Vector2(4f, 4f);
        }

        #region Content

        /// <summary>
        /// Initialisation d'éléments du jeu, ainsi qu'un chargement basique.
        /// </summary>
        protected override void Initialize()
        {
            // SessionManager.Initialize sets State without raising the change flag, so the first
            // Update does not set up the starting session. This switch and the one in LoadContent
            // do that instead.
            switch (SessionManager.State)
            {
                case SessionState.Home:
                    HomeScreen.Initialize();
                    break;

                case SessionState.Game:
                    Jeu.Initialize();
                    break;

                case SessionState.Intro:
                    Intro.Initialize();
                    break;

                case SessionState.End:
                    End.Initialize();
                    break;

                case SessionState.Pad:
                    PadScreen.Initialize();
                    break;

                case SessionState.Logo:
                    Logo.Initialize();
                    break;
            }

            // Base initialization runs after the starting session is initialized.
            base.Initialize();
        }


        /// <summary>
        /// Charge le contenu du jeu
        /// </summary>
        protected override void LoadContent()
        {
            // Base loading runs first, before ContentLibrary is handed to the session.
            base.LoadContent();
            switch (SessionManager.State)
            {
                case SessionState.Home:
                    HomeScreen.LoadContent(ContentLibrary);
                    break;

                case SessionState.Game:
                    // The game session also receives the device, which it needs to create its
                    // render targets.
                    Jeu.LoadContent(ContentLibrary, GraphicsDevice);
                    break;

                case SessionState.Intro:
                    Intro.LoadContent(ContentLibrary);
                    break;

                case SessionState.End:
                    End.LoadContent(ContentLibrary);
                    break;

                case SessionState.Pad:
                    PadScreen.LoadContent(ContentLibrary);
                    break;

                case SessionState.Logo:
                    Logo.LoadContent(ContentLibrary);
                    break;
            }

            // The cursor texture loads whatever the session is.
            Glyph.Cursor.LoadContent(ContentLibrary, "cursor");
        }

        #endregion

        #region Logic

        /// <summary>
        /// Each pass through the loop consumes the change flag through HasChange. If a session's
        /// Update changes State, the loop runs again in the same frame, so the new session is
        /// initialized, loaded and updated before drawing. Example: Logo sets State to Home,
        /// HasChange returns true, and Home is set up and updated. The loop ends once an Update
        /// leaves State unchanged.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // True when State was set to a new value since the last check.
            var change = SessionManager.HasChange();

            do
            {
                switch (SessionManager.State)
                {
                    case SessionState.Home:
                        if (change)
                        {
                            HomeScreen.Initialize();
                            HomeScreen.LoadContent(ContentLibrary);
                            StatusDisplay.Active = false;
                        }

                        HomeScreen.Update(gameTime);
                        break;

                    case SessionState.Game:
                        if (change)
                        {
                            // Each entry into the game session calls Jeu.Initialize and the device
                            // overload of LoadContent again.
                            Jeu.Initialize();
                            Jeu.LoadContent(ContentLibrary, GraphicsDevice);
                            // The status display is active only in the game session.
                            StatusDisplay.Active = true;
                        }


                        Jeu.Update(gameTime);
                        break;

                    case SessionState.Intro:
                        if (change)
                        {
                            Intro.Initialize();
                            Intro.LoadContent(ContentLibrary);
                            StatusDisplay.Active = false;
                        }

                        Intro.Update(gameTime);
                        break;

                    case SessionState.End:
                        if (change)
                        {
                            End.Initialize();
                            End.LoadContent(ContentLibrary);
                            StatusDisplay.Active = false;
                        }

                        End.Update(gameTime);
                        break;

                    case SessionState.Pad:
                        if (change)
                        {
                            PadScreen.Initialize();
                            PadScreen.LoadContent(ContentLibrary);
                            StatusDisplay.Active = false;
                        }

                        PadScreen.Update(gameTime);
                        break;

                    case SessionState.Logo:
                        if (change)
                        {
                            Logo.Initialize();
                            Logo.LoadContent(ContentLibrary);
                            StatusDisplay.Active = false;
                        }

                        Logo.Update(gameTime);
                        break;
                }

                change = SessionManager.HasChange();
            } while (change);
        }

        /// <summary>
        /// In editor mode, input is skipped while another form, such as an editor dialog, has
        /// focus, as IsFocus reports.
        /// </summary>
        protected override void HandleInput()
        {
            base.HandleInput();

            if (LaunchArgs.Editor && !IsFocus)
                return;

            // There is no Logo case, so the logo session receives no input from here.
            switch (SessionManager.State)
            {
                case SessionState.Home:
                    HomeScreen.HandleInput(InputManager);
                    break;

                case SessionState.Game:
                    Jeu.HandleInput(InputManager);
                    break;

                case SessionState.Intro:
                    Intro.HandleInput(InputManager);
                    break;

                case SessionState.End:
                    End.HandleInput(InputManager);
                    break;

                case SessionState.Pad:
                    PadScreen.HandleInput(InputManager);
                    break;
            }

            // Cursor input is handled in every session, after the session's own input.
            Glyph.Cursor.HandleInput(InputManager);
        }

        #endregion

        #region Render

        /// <summary>
        /// Fonction appelé pour afficher le contenu du jeu
        /// </summary>
        protected override void Draw()
        {
            // Sessions draw in turn; Jeu leaves the back buffer bound, and the cursor is drawn
            // last in its own batch, on top of everything.
            base.Draw();

            switch (SessionManager.State)
            {
                case SessionState.Home:
                    // Home and game receive the graphics manager; the other sessions receive only
                    // the sprite batch.
                    HomeScreen.Draw(SpriteBatch, Graphics);
                    break;
                case SessionState.Game:
                    Jeu.Draw(SpriteBatch, Graphics);
                    break;

                case SessionState.Intro:
                    Intro.Draw(SpriteBatch);
                    break;

                case SessionState.End:
                    End.Draw(SpriteBatch);
                    break;

                case SessionState.Pad:
                    PadScreen.Draw(SpriteBatch);
                    break;

                case SessionState.Logo:
                    Logo.Draw(SpriteBatch);
                    break;
            }

            SpriteBatch.Begin();
            Glyph.Cursor.Draw(SpriteBatch);
            SpriteBatch.End();
        }
        #endregion
        
        /// <summary>
        /// Applies only in editor mode. When the level is unsaved, OnExiting is asked, and a false
        /// answer cancels closing; for a saved level OnExiting is never called.
        /// </summary>
        protected void BeforeClosing(object sender, FormClosingEventArgs e)
        {
            if (LaunchArgs.Editor)
                if (Jeu.EditeurManager.IsSaved == false && Jeu.EditeurManager.OnExiting() == false)
                    e.Cancel = true;
        }
    }
}
