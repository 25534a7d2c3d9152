/*
 * Drives the whole game through its real window, one frame per Step, and checks where each screen
 * flow ends up. Keys and mouse buttons reach the game by invoking the form's own protected
 * handlers, so the game's input code sees them as it would see real ones. Start jumps straight to
 * a screen by setting the shared static SessionManager.State and running one frame. Press gives
 * the game a down frame and an up frame, and Hold keeps the key down for a set count of frames.
 * The frame counts in the tests are then read against timings in seconds, at 60 frames a second.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Glyph;
using Xunit;

namespace Papyrus.Tests
{
    /// <summary>
    /// The screen flows, run frame by frame (60 per second) by the game as Papyrus.cs builds it, with keys
    /// pressed on its window.
    /// </summary>
    public class ScreenTests : IDisposable
    {
        private readonly global::Papyrus.Papyrus _game;
        private readonly Form _form;

        public ScreenTests()
        {
            // No arguments, so the game begins on its logo screen, which the first test relies on.
            _game = new global::Papyrus.Papyrus(new string[0]);
            // Control.FromHandle finds the WinForms Form behind the game's window, and every
            // raised event goes to that form.
            _form = (Form)Control.FromHandle(_game.Window.Handle);
        }

        public void Dispose()
        {
            _game.Dispose();
        }

        private void Start(SessionState state)
        {
            // The state is static and shared, so each test that needs a given screen sets it here
            // instead of relying on earlier runs.
            SessionManager.State = state;
            // One frame lets the new screen take effect before any input arrives.
            _game.Step();
        }

        /// <summary>
        /// Presses the key on the game window for one frame, then releases it.
        /// </summary>
        private void Press(Keys key)
        {
            Raise("OnKeyDown", key);
            // The Step between down and up lets the game see the key held on one frame and
            // released on the next, which is what a single press looks like to it.
            _game.Step();
            Raise("OnKeyUp", key);
            _game.Step();
        }

        private void Raise(string handler, Keys key)
        {
            Raise(_form, handler, new KeyEventArgs(key));
        }

        /// <summary>
        /// Holds the key down on the game window for the frames, then releases it.
        /// </summary>
        private void Hold(Keys key, int frames)
        {
            // Hold counts from zero on each call, because the key is released at the end of every
            // call.
            Raise("OnKeyDown", key);
            _game.Step(frames);
            Raise("OnKeyUp", key);
            _game.Step();
        }

        /// <summary>
        /// Raises a key or mouse event on the window, the path a real one takes.
        /// </summary>
        internal static void Raise(Control control, string handler, EventArgs args)
        {
            // Looks the handler up by name among non-public instance methods and invokes it on the
            // control with the one argument.
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { args });
        }

        [Fact]
        public void LogoMovesToThePadScreenOnceItsFadesHaveRun()
        {
            // 200 frames is about 3.3 s, which is still within the logo's fades.
            _game.Step(200);
            Assert.Equal(SessionState.Logo, SessionManager.State);

            // After 400 frames in all, about 6.7 s, the logo has handed over to the pad screen.
            _game.Step(200);
            Assert.Equal(SessionState.Pad, SessionManager.State);
        }

        [Fact]
        public void PadScreenGoesHomeOnAKeyAfterItsFadeIn()
        {
            Start(SessionState.Pad);
            // This press lands during the fade-in and has no effect, as the unchanged state 200
            // frames later shows.
            Press(Keys.Enter);
            _game.Step(200);
            Assert.Equal(SessionState.Pad, SessionManager.State);

            // Here the press comes about 3.4 s in, after the fade-in, and 130 frames give the
            // transition time to reach Home.
            Press(Keys.Enter);
            _game.Step(130);
            Assert.Equal(SessionState.Home, SessionManager.State);
        }

        [Fact]
        public void HomeStartsItsThemeThenLaunchesTheIntro()
        {
            Start(SessionState.Home);
            // 330 frames is about 5.5 s, so the press that follows still falls inside the fade-in.
            _game.Step(330);
            Assert.Equal("Lonely Tandem", AudioManager.ActualSong);

            // The launch key counts only once the 6 s fade-in has ended.
            Press(Keys.Enter);
            _game.Step(140);
            Assert.Equal(SessionState.Home, SessionManager.State);

            // By now about 614 frames, or roughly 10 s, have passed, so this press launches the
            // intro.
            Press(Keys.Enter);
            _game.Step(140);
            Assert.Equal(SessionState.Intro, SessionManager.State);
            // Leaving Home stops its theme, which leaves ActualSong empty.
            Assert.Equal("", AudioManager.ActualSong);
        }

        [Fact]
        public void HomeExitClosesTheWindow()
        {
            Start(SessionState.Home);
            Press(Keys.Escape);
            Assert.True(_form.IsDisposed);
        }

        [Fact]
        public void IntroReachesTheGameAfterItsThreeLines()
        {
            Start(SessionState.Intro);
            for (var i = 0; i < 3; i++)
            {
                // 130 frames let each intro line appear before Enter moves on, and the last 130
                // frames let the fade into the game run.
                _game.Step(130);
                Press(Keys.Enter);
            }
            _game.Step(130);
            Assert.Equal(SessionState.Game, SessionManager.State);
        }

        [Fact]
        public void PauseMenuBackHomeConfirmationReturnsHome()
        {
            Start(SessionState.Game);
            Press(Keys.Escape);
            // Escape pauses the game, so Jeu.Actif turns false while the menu is open.
            Assert.False(_game.Jeu.Actif);

            // Two steps down and Enter pick the back-home entry, then Up and Enter accept its
            // confirmation.
            Press(Keys.Down);
            Press(Keys.Down);
            Press(Keys.Enter);
            Press(Keys.Up);
            Press(Keys.Enter);
            Assert.Equal(SessionState.Home, SessionManager.State);
        }

        [Fact]
        public void PlayerWalksRightOnTheStartLevel()
        {
            Start(SessionState.Game);
            _game.Step(60);
            float x = _game.Jeu.Joueur.Position.X;

            // 30 frames is 0.5 s of holding D, and the player must cover more than 100 px in that
            // time.
            Hold(Keys.D, 30);
            Assert.True(_game.Jeu.Joueur.Position.X > x + 100);
            Assert.True(_game.Jeu.Joueur.OnGround);
        }

        [Fact]
        public void MTogglesWalkingAndAJumpLandsBack()
        {
            Start(SessionState.Game);
            _game.Step(60);
            Joueur joueur = _game.Jeu.Joueur;
            float x = joueur.Position.X;
            int ground = joueur.Hitbox.Bottom;

            // Walking covers 0.4 px per ms, running 0.9.
            Press(Keys.M);
            // 30 frames come to about 500 ms, which gives 200 px at walking speed against 450 px
            // at running speed, so the range only holds once M has switched to walking.
            Hold(Keys.D, 30);
            Assert.InRange(joueur.Position.X - x, 150, 250);

            Raise("OnKeyDown", Keys.Space);
            // Holding Space for 20 frames must lift the hitbox's bottom more than 300 px above the
            // ground line.
            _game.Step(20);
            Assert.True(joueur.Hitbox.Bottom < ground - 300);
            Raise("OnKeyUp", Keys.Space);
            _game.Step(70);
            Assert.True(joueur.OnGround);
            // 70 frames after release the player stands again at exactly the same bottom edge as
            // before the jump.
            Assert.Equal(ground, joueur.Hitbox.Bottom);
        }

        [Fact]
        public void JemsPowerCallsTheAIToTheMarkedCell()
        {
            Start(SessionState.Game);
            _game.Step(60);
            Hold(Keys.D, 30);
            var jem = (Jem)_game.Jeu.Joueur;

            // A right click at (0,0) in the form marks a cell and switches the AI to the Jem power
            // behaviour.
            Raise(_form, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            _game.Step();
            Raise(_form, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            Assert.Equal(ComportementTypeIA.PouvoirJem, _game.Jeu.AI.Comportement);

            // Once there, the AI bursts the bubble and follows the player again.
            _game.Step(40);
            // After 40 frames the AI stands on the marked cell, the power has ended and the AI has
            // gone back to following.
            Assert.Equal(jem.PouvoirCase, _game.Jeu.AI.PosPara);
            Assert.False(jem.PouvoirActif);
            Assert.Equal(ComportementTypeIA.Suivre, _game.Jeu.AI.Comportement);
        }

        [Fact]
        public void HoldingResetForThreeSecondsRestartsTheLevel()
        {
            Start(SessionState.Game);
            _game.Step(60);
            float start = _game.Jeu.Joueur.Position.X;
            Hold(Keys.D, 60);
            float moved = _game.Jeu.Joueur.Position.X;

            // 120 frames is 2 s, which is short of the reset, so the player stays where the walk
            // left it.
            Hold(Keys.Menu, 120);
            Assert.Equal(moved, _game.Jeu.Joueur.Position.X);

            // The key is held afresh for 190 frames, about 3.2 s, which passes the three-second
            // mark and puts the player back at the level's start.
            Hold(Keys.Menu, 190);
            Assert.Equal(start, _game.Jeu.Joueur.Position.X);
        }

        [Fact]
        public void InventoryOpensOnItsAction()
        {
            Start(SessionState.Game);
            _game.Step(60);

            Press(Keys.ShiftKey);
            // ShiftKey is the inventory action, and one press opens the inventory held by the
            // player.
            Assert.True(((Jumelle)_game.Jeu.Joueur).Inventaire.Actif);
        }

        [Fact]
        public void DemoEndLeadsThroughTheEndingBackHome()
        {
            Start(SessionState.Game);
            string path = System.IO.Path.GetTempFileName();
            // The script is written under the temp path plus the script extension, and ScriptPath
            // is given the bare path. Its init calls only demo_end.
            System.IO.File.WriteAllText(path + FileExtention.Script, "function init\ndemo_end\nend\n");
            _game.Jeu.ScriptPath = path;
            _game.Jeu.ResetLevel();
            // The init runs on the frame after the reset, which switches the game to the ending
            // screen.
            _game.Step();
            Assert.Equal(SessionState.End, SessionManager.State);

            for (var i = 0; i < 5; i++)
            {
                // Each of the five rounds gives the ending 200 frames to show a page before Enter
                // turns it, and the last 200 frames let the ending hand back to Home.
                _game.Step(200);
                Press(Keys.Enter);
            }
            _game.Step(200);
            Assert.Equal(SessionState.Home, SessionManager.State);
        }
    }
}
