/*
 * Runs one play session. It loads a level and its script from base paths, then each frame updates
 * scripts, level, player, AI, texts, darkness, guide and camera in a fixed order. It draws in
 * three passes through two render targets at the virtual resolution. Holding the Reset action for
 * 3000 ms, setting ReloadLevel, or calling GameOver outside the editor reloads the level through
 * ResetLevel. In editor mode an EditeurManager supplies the file name and is updated each frame.
 * The constructor, Initialize, and then LoadContent with a graphics device must run before Update
 * or Draw.
 */
using System;
using System.Collections.Generic;

using Glyph;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Papyrus.Editeur;
using Papyrus.Tools;

namespace Papyrus
{
    public class Jeu : IDisposable
    {
        #region Const

        private const JoueurMode JoueurMode = global::Papyrus.JoueurMode.Jem;
        private const string InitLevel = "secteur1";

        #endregion

        #region Fields

        /// <summary>
        /// Pause menu. It is updated, given input and drawn even while Actif is false.
        /// </summary>
        private readonly MenuPause _menuPause;

        /// <summary>
        /// World scene drawn through the camera, before the darkness mask is applied.
        /// </summary>
        private RenderTarget2D _mainScene;
        /// <summary>
        /// Masked scene plus effects, texts and pause menu, later scaled to the window through
        /// Resolution.
        /// </summary>
        private RenderTarget2D _viewportScene;

        /// <summary>
        /// When this is true at the end of Update, the level is reloaded and the frame is updated
        /// again. It is cleared right after the reload.
        /// </summary>
        public bool ReloadLevel;

        /// <summary>
        /// Measures how long Reset has been held. It is re-initialized whenever Reset is released,
        /// so only an unbroken hold reaches its end.
        /// </summary>
        private readonly Period _periodReset;
        /// <summary>
        /// Mirrors whether the Reset action is held, as read in HandleInput.
        /// </summary>
        private bool _reset;

        /// <summary>
        /// Fade drawn over the screen while Reset is held. It is re-initialized on each press and
        /// on each release.
        /// </summary>
        private readonly EffectFondu _resetEffect = new EffectFondu(Color.White, 3000, false);
        #endregion

        #region Properties
        /// <summary>
        /// Gates updating and input for the play session only; the pause menu, editor and route
        /// display keep running.
        /// </summary>
        public bool Actif { get; set; }
        public ContentLibrary ContentLibrary { get; private set; }
        public Niveau Level { get; set; }
        public ScriptManager ScriptManager { get; private set; }
        public Joueur Joueur { get; private set; }
        public AI AI { get; private set; }
        /// <summary>
        /// Cleared on every level load.
        /// </summary>
        public List<TexteFlottant> TextesFlottants { get; set; }
        public Obscurite Obscurite { get; set; }
        /// <summary>
        /// Optional screen effect. It is set to null on each level load and is updated and drawn
        /// only when set.
        /// </summary>
        public IEffect Effect { get; set; }
        /// <summary>
        /// Created only in editor mode; otherwise it is null.
        /// </summary>
        public EditeurManager EditeurManager { get; set; }

        #endregion

        /// <summary>
        /// Base path without extension; FileExtention.Level or FileExtention.Script is appended
        /// when loading.
        /// </summary>
        public string LevelPath = "Data/Levels/secteur1";
        public string ScriptPath = "Data/Scripts/secteur1";
        /// <summary>
        /// Debug overlay of the AI route.
        /// </summary>
        private readonly Glyph.Tools.PathfindingDisplay<AI.MoveAI, AI.ActionAI> _pathfindingDisplay;

        public Jeu(Papyrus papyrus)
        {
            Joueur = global::Papyrus.Joueur.DefinirMode(global::Papyrus.JoueurMode.Jem); //Indique le joueur utilisé
            AI = new AI(); //Initialisation de l'IA
            ScriptManager = new ScriptManager(this); //Chargement des différents scripts et déclenchement d'événements lié

            Cmd.Jeu = this; //Sauvegarde de la référence du jeu dans Cmd

            TextesFlottants = new List<TexteFlottant>(); //Initialisation de tous les textes flottants

            _menuPause = new MenuPause(papyrus); //Initialisation du menu pause

            Obscurite = new Obscurite();

            // Visible only when LaunchArgs.Debug is true, which the editor argument also sets.
            _pathfindingDisplay = new Glyph.Tools.PathfindingDisplay<AI.MoveAI, AI.ActionAI>(100) { Visible = LaunchArgs.Debug };
            ReloadLevel = false;

            _reset = false;
            // 3000 ms is how long Reset must be held before the level reloads.
            _periodReset = new Period(3000);

            // Only the editor gets an EditeurManager, and every use in this class checks
            // LaunchArgs.Editor or null first.
            if (LaunchArgs.Editor)
                EditeurManager = new EditeurManager(this);
        }

        /// <summary>
        /// Called on each entry into the game session. It marks the session active, resolves the
        /// paths, loads the level, and then initializes the guide and pause menu.
        /// </summary>
        public void Initialize()
        {
            Actif = true;
            // In the editor, EditeurManager is initialized before InitializeLevel reads its
            // FileName.
            if (LaunchArgs.Editor)
                EditeurManager.Initialize();
            else
            {
                // Outside the editor every run starts from secteur1, whatever the fields held
                // before.
                LevelPath = "Data/Levels/secteur1";
                ScriptPath = "Data/Scripts/secteur1";
            }

            InitializeLevel();

            Guide.Initialize();

            _menuPause.Initialize();
        }

        /// <summary>
        /// Chargement de toutes les informations du niveau actuel
        /// </summary>
        private void InitializeLevel()
        {
            // Editor mode loads both files from one base name, so a name x opens x.lvl and
            // x.script, plus that level's editor text.
            if (LaunchArgs.Editor)
            {
                LevelPath = EditeurManager.FileName;
                ScriptPath = EditeurManager.FileName;
                Papyrus.LanguageFile.LoadLevelEditorText(EditeurManager.FileName);
            }

            // Darkness and any effect left from the previous level are reset before the new level
            // loads.
            Obscurite.Initialize(false);
            Effect = null;

            TextesFlottants.Clear();
            // Replaces Level with a new instance; its textures are loaded separately, in
            // LoadContentLevel.
            Level = Niveau.LoadData(LevelPath + FileExtention.Level);

            // The player starts at the first checkpoint, so the level file must define at least
            // one.
            Joueur.Initialize(Level.Checkpoints[0]);
            // The AI starts at a copy of that checkpoint with Y reduced by 100, on the same layer.
            AI.Initialize(new Checkpoint(Level.Checkpoints[0].X, Level.Checkpoints[0].Y - 100, Level.Checkpoints[0].Layer)); //Création d'un faux checkpoint pour l'ia

            // Scripts load only after Level and the player are set.
            ScriptManager.LoadScript(ScriptPath + FileExtention.Script); //Chargement des Scripts

            // Camera settings are reset for the new level.
            CameraJeu.Initialize();
        }

        #region Content
        /// <summary>
        /// Creates both render targets at the virtual resolution with a depth-stencil buffer, then
        /// loads everything else. Draw needs this overload because the other one does not create
        /// the targets.
        /// </summary>
        public void LoadContent(ContentLibrary content, GraphicsDevice graphicsDevice)
        {
            Obscurite.LoadContent(content, graphicsDevice);

            _mainScene = new RenderTarget2D(graphicsDevice, (int)Resolution.VirtualSize.X, (int)Resolution.VirtualSize.Y, false, SurfaceFormat.Color, DepthFormat.Depth24Stencil8);

            _viewportScene = new RenderTarget2D(graphicsDevice, (int)Resolution.VirtualSize.X, (int)Resolution.VirtualSize.Y, false, SurfaceFormat.Color, DepthFormat.Depth24Stencil8);

            LoadContent(content);
        }

        /// <summary>
        /// Keeps the library so that ResetLevel can reload level textures later.
        /// </summary>
        public void LoadContent(ContentLibrary content)
        {
            ContentLibrary = content;

            LoadContentLevel();

            _resetEffect.LoadContent(ContentLibrary);
            _menuPause.LoadContent(ContentLibrary);

            if (LaunchArgs.Editor)
                EditeurManager.LoadContent(ContentLibrary);

            _pathfindingDisplay.LoadContent(ContentLibrary);

            Guide.LoadContent(ContentLibrary);
        }

        /// <summary>
        /// Loads textures for the objects that InitializeLevel sets up again, so it must follow
        /// each InitializeLevel, as ResetLevel does.
        /// </summary>
        private void LoadContentLevel()
        {
            Joueur.LoadContent(ContentLibrary);

            AI.LoadContent(ContentLibrary);

            Level.LoadContent(ContentLibrary);
            ScriptManager.LoadContent(ContentLibrary);
        }
        #endregion

        #region Logic
        /// <summary>
        /// Advances one frame in order: scripts react first, then the level moves, the player
        /// collides against the updated level, and the AI reacts to the player. Last, the camera
        /// follows the player's new center.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (Actif)
            {
                // Stored statically so that code going through Cmd can read the current frame
                // time.
                Cmd.RefGameTime = gameTime;
                ScriptManager.Update(Joueur);

                //Le niveau est animé
                Level.Update(gameTime);

                //Le Joueur est mis à jour et respectera les collisions du Level
                Joueur.Update(gameTime, Level, AI, ScriptManager.Triggers, Obscurite.Active);

                //L'IA est mise à jour
                AI.Update(gameTime, Level, Joueur);

                //Collision avec l'ia dans le cas de Hina
                if (Joueur is Hina)
                    (Joueur as Hina).GestionCollisionAI(this, AI);

                //Les textes sont mis à jour
                foreach (TexteFlottant t in TextesFlottants)
                    t.Update(gameTime);

                // Darkness and guide advance after the player and AI have moved.
                Obscurite.Update(gameTime);

                Guide.Update(gameTime, Joueur);

                //La caméra est mis à jour
                CameraJeu.Update(gameTime, Joueur.Center, Level);

                //Les effets sont mis à jour
                if (Effect != null)
                    Effect.Update(gameTime);
                // The reset fade advances only while Reset is held.
                if (_reset)
                    _resetEffect.Update(gameTime);
            }

            // Runs even when Actif is false, so the pause menu can still react.
            _menuPause.Update(gameTime);
            if (LaunchArgs.Editor)
                EditeurManager.Update();

            // The route display follows the AI route every frame, whether the session is active or
            // not.
            _pathfindingDisplay.Update(AI.Itineraire);

            // Example: if Reset is held for 3000 ms, ReloadLevel is set; if it is released at 2500
            // ms, the period is re-initialized and the count starts over.
            if (_reset)
            {
                _periodReset.Update(gameTime);
                if(_periodReset.IsEnd)
                {
                    ReloadLevel = true;
                    _periodReset.Init();
                }
            }
            else
                _periodReset.Init();

            // ReloadLevel is cleared before the recursive Update, so that call does not reload
            // again unless something sets it again. The fresh level is updated in the same frame
            // with the same gameTime.
            if (ReloadLevel)
            {
                ResetLevel();
                ReloadLevel = false;
                Update(gameTime);
            }
        }

        /// <summary>
        /// The player, route display and guide read input only while the session is active; the
        /// pause menu always reads it.
        /// </summary>
        public void HandleInput(InputManager input)
        {
            //Seulement si le jeu est actif je vais gérer l'input du joueur
            if (Actif)
            {
                //Le joueur gère ses inputs propres
                Joueur.HandleInput(input);

                _pathfindingDisplay.HandleInput(input);

                //Le guide gère ses inputs propres
                Guide.HandleInput(input);

                // _reset follows the held state of Reset. The fade restarts on a press and on a
                // release, not on every held frame.
                if (input.IsActionPressed("Reset"))
                {
                    if (!_reset)
                        _resetEffect.Initialize();
                    _reset = true;
                }
                else
                {
                    if (_reset)
                        _resetEffect.Initialize();
                    _reset = false;
                }
            }

            _menuPause.HandleInput(input);
        }
        #endregion

        /// <summary>
        /// Rebuilds level state, then reloads its content if LoadContent has already stored a
        /// library. Before that, the later LoadContent call loads the content.
        /// </summary>
        public void ResetLevel()
        {
            //On recharge le niveau
            InitializeLevel();

            //S'iln y a des contents chargé je remet les textures
            if (ContentLibrary != null)
                LoadContentLevel();
        }

        /// <summary>
        /// Ignored in the editor, so the edited level stays loaded.
        /// </summary>
        public void GameOver()
        {
            if (!LaunchArgs.Editor)
                ResetLevel();
        }

        #region Draw
        /// <summary>
        /// Draws in three passes: the world into _mainScene, then the masked world plus
        /// screen-space UI into _viewportScene, then that image scaled onto the back buffer.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, GraphicsDeviceManager graphics)
        {
            // The darkness mask is built from the level's halos for the player before _mainScene
            // is bound.
            Obscurite.CreateMask(spriteBatch, graphics.GraphicsDevice, Level.GenerateListHalo(Joueur));

            graphics.GraphicsDevice.SetRenderTarget(_mainScene);
            // Clears colour and stencil only; any pixel that nothing draws over stays pink.
            graphics.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.Stencil, Color.Pink, 0, 0);

            // NiveauPara levels get an extra structure pass. A pre-structure batch draws with the
            // camera matrix, then DrawStructureProcess, which takes the device, runs outside any
            // open batch.
            if (Level is NiveauPara)
            {
                spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Camera.MatrixPosition * Camera.MatrixZoom);

                (Level as NiveauPara).DrawPreStructure(spriteBatch);

                spriteBatch.End();

                (Level as NiveauPara).DrawStructureProcess(spriteBatch, graphics.GraphicsDevice);
            }

            // World batch: camera position and zoom transform everything until End.
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Camera.MatrixPosition * Camera.MatrixZoom);

            // Drawing back layers, then the player and AI, then front layers, all relative to the
            // player's layer, gives the depth order. Other Niveau types draw no level here.
            if (Level is NiveauPara)
            {
                (Level as NiveauPara).DrawBack(spriteBatch, graphics.GraphicsDevice, Joueur.Layer);

                Joueur.Draw(spriteBatch);

                AI.Draw(spriteBatch);

                (Level as NiveauPara).DrawFront(spriteBatch, graphics.GraphicsDevice, Joueur.Layer);
            }
            else if (Level is NiveauReel)
            {
                (Level as NiveauReel).DrawBack(spriteBatch, graphics.GraphicsDevice, Joueur.Layer);

                Joueur.Draw(spriteBatch);

                AI.Draw(spriteBatch);

                (Level as NiveauReel).DrawFront(spriteBatch, graphics.GraphicsDevice, Joueur.Layer);
            }

            // Scripts, route display and guide scene are drawn in world space, above the level.
            ScriptManager.Draw(spriteBatch);

            _pathfindingDisplay.Draw(spriteBatch);

            Guide.DrawScene(spriteBatch);
            spriteBatch.End();

            // --- SECONDE PART : Scène + Effets + Interfaces ---
            graphics.GraphicsDevice.SetRenderTarget(_viewportScene);

            // Immediate mode sends each draw at once, so whatever state Obscurite.Apply sets is in
            // effect when the scene is drawn.
            spriteBatch.Begin(SpriteSortMode.Immediate, null);

            //Le masque est appliqué à la scène
            Obscurite.Apply();

            //La scène terminé est affiché
            spriteBatch.Draw(_mainScene, new Vector2(0, 0), Color.White);
            spriteBatch.End();

            // Screen-space batch with no camera matrix. Effects, the reset fade, texts and the
            // pause menu are drawn after the mask pass, on top of it.
            spriteBatch.Begin();
            //Les effets sont affiché
            if (Effect != null)
                Effect.Draw(spriteBatch);

            if (_reset)
                _resetEffect.Draw(spriteBatch);

            //Les textes sont affichés
            foreach (TexteFlottant t in TextesFlottants)
                t.Draw(spriteBatch);

            _menuPause.Draw(spriteBatch);

            spriteBatch.End();

            // --- TROISIEME PARTIE : Mise à l'échelle de la scène finale et affichage ---
            graphics.GraphicsDevice.SetRenderTarget(null);

            // Binding null targets the back buffer, and the Resolution matrix scales the
            // virtual-size image to the window.
            Resolution.BeginDraw();
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null, null, Resolution.GetTransformationMatrix());
            spriteBatch.Draw(_viewportScene, Vector2.Zero, Color.White);
            spriteBatch.End();
        }
        #endregion

        /// <summary>
        /// Releases the render targets and darkness resources; EditeurManager exists only in editor
        /// mode.
        /// </summary>
        public void Dispose()
        {
            _mainScene.Dispose();
            _viewportScene.Dispose();
            Obscurite.Dispose();
            if (EditeurManager != null)
                EditeurManager.Dispose();
        }

        #region Internal Classes
        /// <summary>
        /// Applies the game's settings to the shared Camera.
        /// </summary>
        public static class CameraJeu
        {
            /// <summary>
            /// Zoom set on every level load.
            /// </summary>
            private const float ZoomInit = 0.5f;

            public static void Initialize()
            {
                Camera.Initialize();
                Camera.Zoom = ZoomInit;
                Camera.Speed = 300;
                Camera.IsAdaptToEdges = true;
                Camera.Mode = CameraMode.RelativeSpeed;
                Camera.ZoomSpeed = 0.0005f;
                Camera.RelativeSpeed = 1.2f;
            }

            /// <summary>
            /// Passes the level so the camera can keep to its edges, as IsAdaptToEdges requests.
            /// </summary>
            public static void Update(GameTime gameTime, Vector2 center, Niveau lvl)
            {
                Camera.Update(gameTime, center, lvl);
            }
        }
        #endregion
    }
}
