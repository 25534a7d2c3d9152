using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Orientation = Glyph.Orientation;
using Glyph;
using Microsoft.Xna.Framework;
using Xunit;

namespace Papyrus.Tests
{
    /// <summary>
    /// The player in a grid level run by the game (-debug), the level loaded from a file as a reset does.
    /// Row 9 of each 20x10 level is ground (its top is at y 900); the AI is switched off.
    /// </summary>
    public class PhysicsTests : IDisposable
    {
        private readonly global::Papyrus.Papyrus _game;
        private readonly string _path = Path.GetTempFileName();

        private Jeu Jeu => _game.Jeu;
        private Joueur Joueur => Jeu.Joueur;

        public PhysicsTests()
        {
            _game = new global::Papyrus.Papyrus(new[] { "-debug" });
            _game.Step();
        }

        public void Dispose()
        {
            _game.Dispose();
            File.Delete(_path);
            File.Delete(_path + FileExtention.Level);
            File.Delete(_path + FileExtention.Script);
        }

        /// <summary>
        /// Builds the level ('1' solid), puts the player at (x, y), lets it add its objects, then loads it.
        /// </summary>
        private NiveauPara Load(int x, int y, Action<NiveauPara> objects, params string[] rows)
        {
            var level = new NiveauPara();
            level.Structure.Cases = rows.Select(r => r.Select(c => c == '1' ? Case.Plein : Case.Vide).ToArray()).ToArray();
            level.Checkpoints.Add(new Checkpoint(x, y, 0));
            objects(level);
            level.SaveData(_path + FileExtention.Level);
            File.WriteAllText(_path + FileExtention.Script, "function init\nend\n");
            Jeu.LevelPath = _path;
            Jeu.ScriptPath = _path;
            Jeu.ResetLevel();
            Jeu.AI.Enabled = false;
            return (NiveauPara)Jeu.Level;
        }

        // Nine rows of 'column' over the ground row.
        private static string[] Rows(string ground, string column = "00000000000000000000")
        {
            return Enumerable.Repeat(column, 9).Concat(new[] { ground }).ToArray();
        }

        private NiveauPara Flat(int x, int y, Action<NiveauPara> objects)
        {
            return Load(x, y, objects, Rows(new string('1', 20)));
        }

        private void WalkTo(float x)
        {
            Joueur.IsControl = false;
            Joueur.Destination = new Vector2(x, Joueur.Center.Y);
        }

        /// <summary>
        /// Gives the player back to the keys and mouse, and clicks the left button (Interaction) for one frame.
        /// </summary>
        private void Interact()
        {
            Joueur.IsControl = true;
            var form = (Form)Control.FromHandle(_game.Window.Handle);
            ScreenTests.Raise(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            _game.Step();
            ScreenTests.Raise(form, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        [Fact]
        public void PlayerOnSolidGroundStaysOnIt()
        {
            Flat(100, 400, l => { });
            _game.Step(60);
            Assert.True(Joueur.OnGround);
            Assert.Equal(900, Joueur.Hitbox.Bottom);

            _game.Step(60);
            Assert.True(Joueur.OnGround);
            Assert.Equal(900, Joueur.Hitbox.Bottom);
        }

        [Fact]
        public void PlayerFallsWhereThereIsNoGround()
        {
            // Columns 2 to 4 have no ground; the player's box spans x 318 to 391.
            Load(100, 400, l => { }, Rows("11000111111111111111"));
            _game.Step(60);
            // Only the bottom of the level holds it.
            Assert.Equal(1000, Joueur.Hitbox.Bottom);
            Assert.True(Joueur.OnGround);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WalkingPlayerIsStoppedByAWall(bool lightWall)
        {
            // A solid column 10, or an active light wall hanging over the same cells.
            string column = lightWall ? new string('0', 20) : "00000000001000000000";
            Load(100, 400, l =>
            {
                if (!lightWall)
                    return;
                var mur = new MurLumiere();
                mur.Initialize(10, 0, 9, true);
                l.MurLumieres.Add(mur);
            }, Rows(new string('1', 20), column));
            _game.Step(30);
            WalkTo(1800);
            _game.Step(120);
            Assert.Equal(1000, Joueur.Hitbox.Right);
        }

        [Fact]
        public void RisingPillarCarriesThePlayerStandingOnIt()
        {
            // Pillar base on cells 9 to 11 of row 8 (top at y 800), rising 3 cells when switched on.
            NiveauPara level = Flat(800, 300, l =>
            {
                var pilier = new Pilier();
                pilier.Initialize(10, 8, 3);
                l.Piliers.Add(pilier);
            });
            _game.Step(60);
            Assert.Equal(800, Joueur.Hitbox.Bottom);

            level.Piliers[0].Input = true;
            _game.Step(150);
            Assert.Equal(500, level.Piliers[0].Hitbox.Top);
            Assert.Equal(500, Joueur.Hitbox.Bottom);
            Assert.True(Joueur.OnGround);
        }

        [Fact]
        public void RetractingLeftPillarCarriesThePlayerBackWithItsTip()
        {
            // An extended pillar in cell 15 of row 8, reaching left over cells 14 down to 10; the player stands on it.
            NiveauPara level = Flat(900, 100, l =>
            {
                var pilier = new Pilier();
                pilier.Initialize(15, 8, 5, 0, Orientation.Left, 500, true);
                l.Piliers.Add(pilier);
            });
            _game.Step(60);
            Assert.Equal(800, Joueur.Hitbox.Bottom);
            float x = Joueur.Position.X;

            level.Piliers[0].Input = false;
            _game.Step(60);
            Assert.True(Joueur.Position.X > x + 100);
        }

        [Fact]
        public void FlowerOnAPillarRaisesItWhenGivenAnEnergy()
        {
            // A one-cell pillar in cell 10 carrying an empty flower; the player walks up against it.
            NiveauPara level = Flat(100, 400, l =>
            {
                var pilier = new Pilier();
                pilier.Initialize(10, 8, 2, 0, Orientation.Up, 500, false, Pilier.TypePilier.Fleur);
                l.Piliers.Add(pilier);
            });
            _game.Step(30);
            WalkTo(1000);
            _game.Step(90);
            Interact();
            _game.Step(150);

            Assert.True(level.Piliers[0].Active);
            Assert.Equal(600, level.Piliers[0].Hitbox.Top);
            Assert.Equal(Jumelle.EnergieMax - 1, Joueur.StockEnergie.Count);
        }

        [Fact]
        public void PressurePlateSwitchesTheObjectsOnItsChannel()
        {
            // Plate at the left edge of cell 10 on channel 1, with a closed (inverted) light wall and a pillar.
            NiveauPara level = Flat(100, 400, l =>
            {
                var dalle = new Dalle();
                dalle.Initialize(10, 8, 1);
                l.Dalles.Add(dalle);
                var mur = new MurLumiere();
                mur.Initialize(15, 0, 9, true, 1, true);
                l.MurLumieres.Add(mur);
                var pilier = new Pilier();
                pilier.Initialize(17, 8, 2, 1, Orientation.Up, 500, false, Pilier.TypePilier.Normal, 1);
                l.Piliers.Add(pilier);
            });
            // The AI waits at the start, away from the plate, and checks it every frame too.
            Jeu.AI.Enabled = true;
            _game.Step(30);
            // Nobody on it: no event is raised.
            Assert.False(level.Dalles[0].EventNow);
            WalkTo(1000);
            _game.Step(120);

            Assert.True(level.Dalles[0].Active);
            Assert.False(level.MurLumieres[0].Active);
            Assert.True(level.Piliers[0].Active);

            // The AI, sent to wait on it, keeps it pressed alone once the player has walked off and stopped.
            Jeu.AI.Center = new Vector2(1000, Jeu.AI.Center.Y);
            WalkTo(300);
            _game.Step(120);
            for (var i = 0; i < 3; i++)
            {
                _game.Step();
                Assert.True(level.Dalles[0].Active);
                Assert.False(level.MurLumieres[0].Active);
            }
        }

        [Fact]
        public void PlayerCrossingAnEmptyDrainLeavesOneEnergyInIt()
        {
            // Zone x 400 to 1300, y 500 to 900, over the walking player's centre.
            NiveauPara level = Flat(100, 400, l =>
            {
                var drainage = new Drainage();
                drainage.Initialize(8, 5, 4, Drainage.DrainageType.Jumelle);
                l.Drainages.Add(drainage);
            });
            _game.Step(30);
            // Entered and left on its left side, then on its right side: no crossing.
            WalkTo(600);
            _game.Step(60);
            WalkTo(200);
            _game.Step(60);
            Joueur.Center = new Vector2(1500, Joueur.Center.Y);
            WalkTo(1100);
            _game.Step(60);
            WalkTo(1500);
            _game.Step(60);
            Assert.Equal(Jumelle.EnergieMax, Joueur.StockEnergie.Count);
            Assert.False(level.Drainages[0].Energie);

            Joueur.Center = new Vector2(300, Joueur.Center.Y);
            WalkTo(1400);
            _game.Step(90);

            Assert.Equal(Jumelle.EnergieMax - 1, Joueur.StockEnergie.Count);
            Assert.True(level.Drainages[0].Energie);
        }

        [Fact]
        public void ActiveTuningForkDrawsTheAIUntilItStops()
        {
            // Fork on cell 12 of row 8.
            NiveauPara level = Flat(100, 400, l =>
            {
                var diapason = new Diapason();
                diapason.Initialize(12, 8);
                l.Diapasons.Add(diapason);
            });
            Jeu.AI.Enabled = true;
            _game.Step(30);
            float x = Jeu.AI.Center.X;

            level.Diapasons[0].Input = true;
            _game.Step(60);
            Assert.Equal(ComportementTypeIA.Diapason, Jeu.AI.Comportement);
            Assert.True(Jeu.AI.Center.X > x + 300);

            level.Diapasons[0].Input = false;
            _game.Step();
            Assert.Equal(ComportementTypeIA.Attendre, Jeu.AI.Comportement);
        }

        [Fact]
        public void UsedFlowerPushesItsChannelOnlyOnThatFrame()
        {
            // An empty flower in cell 5 and a pillar on its channel 1; the player gives the flower an energy.
            NiveauPara level = Flat(100, 400, l =>
            {
                var fleur = new FleurEnergie();
                fleur.Initialize(5, 8, 1, false, 1);
                l.Fleurs.Add(fleur);
                var pilier = new Pilier();
                pilier.Initialize(17, 8, 2, 1, Orientation.Up, 500, false, Pilier.TypePilier.Normal, 1);
                l.Piliers.Add(pilier);
            });
            _game.Step(30);
            WalkTo(450);
            _game.Step(60);
            Interact();
            _game.Step(2);
            Assert.True(level.Fleurs[0].Active);
            Assert.True(level.Piliers[0].Active);

            // Another switch of the channel (as a plate would) now has the pillar.
            level.Piliers[0].Input = false;
            _game.Step();
            Assert.False(level.Piliers[0].Active);
        }
    }
}
