/*
 * Runs level scripts inside a real game started with -debug, so the start level is already loaded
 * and one frame runs its init. Load writes a script beside a temp path and resets the level onto
 * it. Each test then steps frames and checks what the script's commands produced: floating texts,
 * AI behaviour, effects, guides, player moves and triggers. Floating-text counts show how far a
 * function has run, because most scripts end with a text line after the step under test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Xunit;

namespace Papyrus.Tests
{
    /// <summary>
    /// Level scripts, run by the game the way Papyrus.cs builds it (-debug starts the level at once).
    /// </summary>
    public class ScriptTests : IDisposable
    {
        private readonly global::Papyrus.Papyrus _game;
        /// <summary>
        /// GetTempFileName creates this file. The script itself is written under the same name plus
        /// the script extension, and Dispose deletes both.
        /// </summary>
        private readonly string _path = Path.GetTempFileName();

        private Jeu Jeu => _game.Jeu;

        public ScriptTests()
        {
            _game = new global::Papyrus.Papyrus(new[] { "-debug" });
            // One frame lets the start level's init run before any test looks at the game.
            _game.Step();
        }

        public void Dispose()
        {
            _game.Dispose();
            File.Delete(_path);
            File.Delete(_path + FileExtention.Script);
        }

        /// <summary>
        /// Reloads the level with this script, as change_level or a reset does.
        /// </summary>
        private void Load(string script)
        {
            File.WriteAllText(_path + FileExtention.Script, script);
            // ScriptPath takes the base path without the extension, the same base the file was
            // written under.
            Jeu.ScriptPath = _path;
            Jeu.ResetLevel();
        }

        [Fact]
        public void StartLevelInitReachesTheGameOnTheFirstFrame()
        {
            Assert.Equal(ComportementTypeIA.Suivre, Jeu.AI.Comportement);
            // The start level's init leaves exactly one floating text and an AI that follows the
            // player.
            Assert.Single(Jeu.TextesFlottants);
        }

        [Fact]
        public void InitRunsFromTheUpdateAfterTheLoad()
        {
            Load("triggerlist\nend\n\nfunction init\nai_behavior agressif\ntext Bonjour Jem,0,-300\nend\n");
            // ResetLevel only loads the script, so nothing from init has run until the next frame.
            Assert.Empty(Jeu.TextesFlottants);

            _game.Step();

            Assert.Equal(ComportementTypeIA.Agressif, Jeu.AI.Comportement);
            Assert.Equal("Bonjour Jem", Assert.Single(Jeu.TextesFlottants).Text);
        }

        [Fact]
        public void WaitHoldsItsFunctionUntilItsTimeHasPassed()
        {
            // 60 frames of 1/60 s each make one second.
            Load("function init\nwait 1000\ntext Fin,0,0\nend\n");
            // 55 frames is about 917 ms, short of the 1000 ms wait, and 65 frames in all is about
            // 1083 ms, past it.
            _game.Step(55);
            Assert.Empty(Jeu.TextesFlottants);

            _game.Step(10);
            Assert.Single(Jeu.TextesFlottants);
        }

        [Fact]
        public void ImageRunsItsCourseWhileAFadeHoldsTheScript()
        {
            // Both last 2 s: a 1 s fade in and out for the image, one 2 s fade from black.
            Load("function init\nimage square,500,500,0\neffect_fondu_noir true\ntext Fin,0,0\nend\n");
            // At 60 frames, or 1 s, both the image and the fade are half done, so the text after
            // the fade has not run yet.
            _game.Step(60);
            Assert.NotNull(Jeu.Effect);
            Assert.Empty(Jeu.TextesFlottants);
            Assert.False(Jeu.Level.AsNiveauPara.BackgroundImages[0].IsEnd);

            // At 125 frames, about 2.08 s, the fade has cleared Jeu.Effect, the script has moved
            // on to its text and the image has ended.
            _game.Step(65);
            Assert.Null(Jeu.Effect);
            Assert.Single(Jeu.TextesFlottants);
            Assert.True(Jeu.Level.AsNiveauPara.BackgroundImages[0].IsEnd);
        }

        [Fact]
        public void JumpHintShowsBesideThePlayerUntilThirdJump()
        {
            Load("function init\ntutorial_sauter\nend\n");
            _game.Step();
            Rectangle h = Jeu.Joueur.Hitbox;
            Assert.True(Guide.Jump.Display);
            // The hint sits within 200 px to the right of the hitbox and up to 40 px above its
            // top.
            Assert.InRange(Guide.Jump.Center.X, h.Right, h.Right + 200);
            Assert.InRange(Guide.Jump.Center.Y, h.Top - 40, h.Top);

            var form = (Form)Control.FromHandle(_game.Window.Handle);
            for (var i = 0; i < 3; i++)
            {
                Assert.True(Guide.Jump.Display);
                // Each jump is a one-frame press, and the hint must still be visible before the
                // third jump and gone after it.
                ScreenTests.Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Space));
                _game.Step();
                ScreenTests.Raise(form, "OnKeyUp", new KeyEventArgs(Keys.Space));
                _game.Step();
            }
            Assert.False(Guide.Jump.Display);
        }

        [Fact]
        public void PlayerMoveIsDoneOnceThePlayerStandsWhereItWasSent()
        {
            // 60 frames let the player land and settle, so that Center is a standing position.
            _game.Step(60);
            Vector2 standing = Jeu.Joueur.Center;
            Load("function init\ncontrol false\nplayer_move_set " + (standing.X + 100) + "," + standing.Y + "\ntext Fin,0,0\nend\n");
            // The text appears only once the move is done, so a single text means the player
            // reached the point 100 px to the right within 120 frames.
            _game.Step(120);

            Assert.Equal(standing + new Vector2(100, 0), Jeu.Joueur.Center);
            Assert.Single(Jeu.TextesFlottants);
        }

        [Fact]
        public void CondFunctionRunsOnceItsTriggersAreOn()
        {
            // The test expects cle, declared without a value, to count as already on, so only
            // porte holds ouvrir back.
            Load("triggerlist\nporte false\ncle\nend\nfunction init\nend\nfunction ouvrir\ncond porte,cle\ntext Ouvert,0,0\nend\n");
            _game.Step(3);
            Assert.Empty(Jeu.TextesFlottants);

            Jeu.ScriptManager.Triggers["porte"].Actif = true;
            // One frame after porte turns on, the cond passes and ouvrir runs its text.
            _game.Step();

            Assert.Single(Jeu.TextesFlottants);
        }

        [Fact]
        public void ZoneIsOnWhileThePlayerStandsInIt()
        {
            Rectangle h = Jeu.Joueur.Hitbox;
            // The zone is the player's own hitbox on the player's layer, so the player starts
            // inside it.
            Load("triggerlist\nici zone " + h.X + "," + h.Y + "," + h.Width + "," + h.Height + "," + Jeu.Joueur.Layer + "\nend\nfunction init\nend\n");
            Trigger ici = Jeu.ScriptManager.Triggers["ici"];

            // Update is called directly, which checks the zone against the player without running
            // a whole frame.
            Jeu.ScriptManager.Update(Jeu.Joueur);
            Assert.True(ici.Actif);

            // Moving 1000 px to the right takes the hitbox out of the zone, and Update then turns
            // the trigger off.
            Jeu.Joueur.Position += new Vector2(1000, 0);
            Jeu.ScriptManager.Update(Jeu.Joueur);
            Assert.False(ici.Actif);
        }

        [Fact]
        public void TriggerOnAnUndeclaredNameFails()
        {
            Load("triggerlist\nporte false\nend\nfunction init\ntrigger portail,true\nend\n");
            // portail is not in the triggerlist, so its lookup throws while init runs, and the
            // exception comes out of Step.
            Assert.Throws<KeyNotFoundException>(() => _game.Step());
        }
    }
}
