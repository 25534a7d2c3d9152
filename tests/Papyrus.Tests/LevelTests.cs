/*
 * Saves each kind of level to a temporary file with SaveData and reads it back with
 * Niveau.LoadData. It checks that the loaded type, the grid or the layers, the checkpoints and
 * every object survive. Objects are compared through their own GenerateXmlCollection output, so
 * any value the save drops or alters shows up as a difference in text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Glyph;
using Glyph.Xml;
using Microsoft.Xna.Framework;
using Xunit;

namespace Papyrus.Tests
{
    /// <summary>
    /// Levels saved by the game's own SaveData and read back by Niveau.LoadData, as the game and the editor do.
    /// </summary>
    public class LevelTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file; SaveData writes over it, and Dispose deletes it.
        /// </summary>
        private readonly string _path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_path);
        }

        private static string Saved(IEnumerable<IXmlCollectable> objects)
        {
            // Each object becomes key=value pairs joined by commas, and objects are joined by '|'.
            // The order of both the objects and their pairs therefore matters.
            return string.Join("|", objects.Select(o => string.Join(",", o.GenerateXmlCollection().Select(p => p.Key + "=" + p.Value))));
        }

        [Fact]
        public void GridLevelKeepsItsGridCheckpointAndObjects()
        {
            var level = new NiveauPara();
            // Three rows of six cells, with one Barriere so a third kind of cell goes through the
            // file.
            level.Structure.Cases = new[]
            {
                new[] { Case.Plein, Case.Vide, Case.Vide, Case.Vide, Case.Vide, Case.Plein },
                new[] { Case.Plein, Case.Vide, Case.Vide, Case.Vide, Case.Barriere, Case.Plein },
                new[] { Case.Plein, Case.Plein, Case.Vide, Case.Plein, Case.Plein, Case.Plein }
            };
            level.Checkpoints.Add(new Checkpoint(100, 50, 0));
            var fleur = new FleurEnergie();
            fleur.Initialize(1, 1, 2, true, 2);
            level.Fleurs.Add(fleur);
            var drainage = new Drainage();
            drainage.Initialize(2, 0, 2, Drainage.DrainageType.AI, true, true, 3, true);
            level.Drainages.Add(drainage);
            var pilier = new Pilier();
            pilier.Initialize(2, 1, 1, 0, Orientation.Left, 250.5f, false, Pilier.TypePilier.Dalle, 2);
            level.Piliers.Add(pilier);
            var dalle = new Dalle();
            dalle.Initialize(3, 1, 1, Dalle.DalleType.Jumelle, Dalle.DalleActivation.Onoff);
            level.Dalles.Add(dalle);
            var diapason = new Diapason();
            diapason.Initialize(4, 0, true, 4);
            level.Diapasons.Add(diapason);
            var mur = new MurLumiere();
            mur.Initialize(1, 0, 2, true, 1, true);
            level.MurLumieres.Add(mur);
            // The light has its own position, different from the firefly's, so both are checked on
            // their own.
            var luciole = new Luciole { Position = new Vector2(250, 80), Light = new LightSource(new Vector2(300, 130), 1500) };
            level.Lucioles.Add(luciole);

            level.SaveData(_path);
            // LoadData must return the grid kind of level.
            var loaded = Assert.IsType<NiveauPara>(Niveau.LoadData(_path));

            // Assert.Equal compares the jagged arrays element by element.
            Assert.Equal(level.Structure.Cases, loaded.Structure.Cases);
            Assert.Equal(new[] { 100, 50, 0 }, new[] { loaded.Checkpoints[0].X, loaded.Checkpoints[0].Y, loaded.Checkpoints[0].Layer });
            Assert.Equal(Saved(level.Fleurs), Saved(loaded.Fleurs));
            Assert.Equal(Saved(level.Drainages), Saved(loaded.Drainages));
            Assert.Equal(Saved(level.Piliers), Saved(loaded.Piliers));
            Assert.Equal(Saved(level.Dalles), Saved(loaded.Dalles));
            Assert.Equal(Saved(level.Diapasons), Saved(loaded.Diapasons));
            Assert.Equal(Saved(level.MurLumieres), Saved(loaded.MurLumieres));
            Assert.Equal(luciole.Position, loaded.Lucioles.Single().Position);
            Assert.Equal(luciole.Light, loaded.Lucioles.Single().Light);
            // The channels are rebuilt from the loaded objects.
            Assert.Equal(new LinkedObject[] { loaded.Fleurs[0], loaded.Piliers[0] }, loaded.Canaux[2]);
        }

        [Fact]
        public void LayeredLevelKeepsItsLayersSurfacesAndObjects()
        {
            var couche = new Couche();
            couche.Surfaces.Add(new Surface(0, 700, 2000, 100, 0));
            couche.Decor.Add(new GameObject { Asset = "arbre", Position = new Vector2(600, 400) });
            couche.Objects.Add(new DecorObject { ActionName = "Ouvrir", TriggerName = "porte", Position = new Vector2(1500, 500) });
            // The first layer is initialized with its content before saving, while the second
            // layer stays empty.
            couche.Initialize(0);
            var level = new NiveauReel();
            level.Couches.Add(couche);
            level.Couches.Add(new Couche());
            // One active flag per layer, in layer order.
            level.CoucheActive.AddRange(new[] { true, false });
            // The checkpoint sits on layer 1, so the layer index must survive as well.
            level.Checkpoints.Add(new Checkpoint(200, 300, 1));

            level.SaveData(_path);
            var loaded = Assert.IsType<NiveauReel>(Niveau.LoadData(_path));

            Assert.Equal(2, loaded.Couches.Count);
            Assert.Equal(new[] { true, false }, loaded.CoucheActive);
            Assert.Equal(1, loaded.Checkpoints[0].Layer);
            Couche c = loaded.Couches[0];
            // The first four values given to the Surface constructor come back as its hitbox.
            Assert.Equal(new Rectangle(0, 700, 2000, 100), c.Surfaces.Single().Hitbox);
            Assert.Equal("arbre", c.Decor.Single().Asset);
            Assert.Equal(new Vector2(600, 400), c.Decor.Single().Position);
            Assert.Equal("porte", c.Objects.Single().TriggerName);
            Assert.Equal(new Vector2(1500, 500), c.Objects.Single().Position);
        }
    }
}
