/*
 * Drives the layered-level editor, EditeurReel, through its own controls. Tabs and grid rows are
 * changed or clicked by raising the control's handlers through ScreenTests.Raise, and panel fields
 * are set directly. Each test first writes a level and its script under the temp folder with Open.
 * It then checks the result both in the editor's EditLevel and in the running game's Level. The
 * confirmation box of the layer delete is answered from a timer, because the click does not return
 * until that box is closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Glyph;
using Papyrus.Editeur;
using Xunit;

namespace Papyrus.Tests
{
    public class EditorPanelTests
    {
        [Fact]
        public void SurfacePanelMovesTheSurfaceInBothLevelsAndLeavesItUnsaved()
        {
            using (var papyrus = new Papyrus(new[] { "-editor" }))
            {
                var niveau = OneLayer();
                niveau.Couches[0].Surfaces.Add(new Surface(0, 0, 100, 100, 0));
                EditeurReel editeur = Open(papyrus, "propsurface", niveau);

                // The surface's row clicked in the Surfaces tab opens its panel.
                ((TabControl)editeur.Controls.Find("tabControl", true)[0]).SelectedIndex = 3;
                // Clicks row 0 of the surfaces grid, which holds the single surface added above.
                ScreenTests.Raise(editeur.Controls.Find("gridSurface", true)[0], "OnCellClick", new DataGridViewCellEventArgs(0, 0));
                // The panel opened by the click is taken as the first child of boxProp.
                var panel = (PropSurface)editeur.Controls.Find("boxProp", true)[0].Controls[0];
                ((NumericUpDown)panel.Controls["SizeW"]).Value = 300;
                ((NumericUpDown)panel.Controls["PositionY"]).Value = 50;

                // Changing the two fields is enough to mark the level as unsaved.
                Assert.False(editeur.IsSaved);

                foreach (Niveau level in new[] { editeur.EditLevel, papyrus.Jeu.Level })
                {
                    Surface surface = level.AsNiveauReel.Couches[0].Surfaces[0];
                    // Only Y and the width were changed. X stays 0 and the height stays 100, as
                    // given to the Surface constructor.
                    Assert.Equal(new Microsoft.Xna.Framework.Vector2(0, 50), surface.Position);
                    Assert.Equal(new Microsoft.Xna.Framework.Vector2(300, 100), surface.Size);
                }
            }
        }

        /// <summary>
        /// Delete removes the row clicked in the tab shown, and its panel: after a change of tab it
        /// waits for a row of the new tab.
        /// </summary>
        [Fact]
        public void DeleteRemovesOnlyTheRowClickedInTheTabShown()
        {
            using (var papyrus = new Papyrus(new[] { "-editor" }))
            {
                var niveau = OneLayer();
                for (int i = 0; i < 2; i++)
                {
                    // Each pass adds one background and one surface, with the second surface at Y
                    // 100, so the Y left after a removal shows which row went.
                    var fond = new Background();
                    fond.Initialize();
                    niveau.Couches[0].Fonds.Add(fond);
                    niveau.Couches[0].Surfaces.Add(new Surface(0, 100 * i, 100, 100, 0));
                }
                EditeurReel editeur = Open(papyrus, "supprelement", niveau);

                // Row 1 of the backgrounds grid is chosen, and then the tab is switched to the
                // surfaces before Delete is clicked.
                ScreenTests.Raise(editeur.Controls.Find("gridFond", true)[0], "OnCellClick", new DataGridViewCellEventArgs(0, 1));
                var tabs = (TabControl)editeur.Controls.Find("tabControl", true)[0];
                tabs.SelectedIndex = 3;
                // The tab-change handler is raised explicitly, so its reaction to the new tab
                // happens before Delete.
                ScreenTests.Raise(tabs, "OnSelectedIndexChanged", EventArgs.Empty);
                Control suppr = editeur.Controls.Find("SupprElement", true)[0];
                ScreenTests.Raise(suppr, "OnClick", EventArgs.Empty);

                // Delete with no row chosen in the tab shown must remove nothing from either
                // level.
                foreach (Niveau level in new[] { editeur.EditLevel, papyrus.Jeu.Level })
                {
                    Assert.Equal(2, level.AsNiveauReel.Couches[0].Fonds.Count);
                    Assert.Equal(2, level.AsNiveauReel.Couches[0].Surfaces.Count);
                }

                // Row 0 is the surface at Y 0. The one left must therefore be at Y 100, and its
                // property panel must be cleared.
                ScreenTests.Raise(editeur.Controls.Find("gridSurface", true)[0], "OnCellClick", new DataGridViewCellEventArgs(0, 0));
                ScreenTests.Raise(suppr, "OnClick", EventArgs.Empty);

                Assert.Equal(100, editeur.EditLevel.AsNiveauReel.Couches[0].Surfaces.Single().Position.Y);
                Assert.Empty(editeur.Controls.Find("boxProp", true)[0].Controls);
            }
        }

        /// <summary>
        /// The layer delete, confirmed with Yes, removes the selected layer from both levels; once
        /// the last one is gone there is no layer left to delete.
        /// </summary>
        [Fact]
        public void DeleteAfterTheLastLayerLeavesTheLevelWithoutLayers()
        {
            using (var papyrus = new Papyrus(new[] { "-editor" }))
            using (var timer = new Timer { Interval = 50 })
            {
                EditeurReel editeur = Open(papyrus, "supprcouche", OneLayer());
                Control suppr = editeur.Controls.Find("SupprCouche", true)[0];
                // The tick runs while the confirmation box is waiting, and setting DialogResult
                // closes it with Yes. ToList copies the matching forms first, since closing a form
                // changes Application.OpenForms.
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Message de confirmation").ToList())
                        box.DialogResult = DialogResult.Yes;
                };
                timer.Start();

                // The first click deletes the only layer. The second finds no layer and must leave
                // both levels empty.
                ScreenTests.Raise(suppr, "OnClick", EventArgs.Empty);
                ScreenTests.Raise(suppr, "OnClick", EventArgs.Empty);

                Assert.Empty(editeur.EditLevel.AsNiveauReel.Couches);
                Assert.Empty(papyrus.Jeu.Level.AsNiveauReel.Couches);
            }
        }

        /// <summary>
        /// The text lines saved with a level are its own: none from a level edited before it, when
        /// it has no .text file or is new.
        /// </summary>
        [Fact]
        public void ALevelTakesNoTextLinesFromTheLevelEditedBefore()
        {
            using (var papyrus = new Papyrus(new[] { "-editor" }))
            {
                // sans gets a script but no .text file, and nouveau gets neither file.
                string sans = Path.Combine(Path.GetTempPath(), "sanstextes");
                string nouveau = Path.Combine(Path.GetTempPath(), "nouveautextes");
                File.WriteAllText(sans + FileExtention.Script, "triggerlist\nend\n\nfunction init\nend\n");
                File.Delete(sans + ".text");
                File.Delete(nouveau + ".text");
                // The level opened first has one text line, and that line must not carry over.
                EditeurReel editeur = Open(papyrus, "avectextes", OneLayer(), "Bonjour\n");

                // Loads the first level's script and then sans's, and saves sans: the first
                // level's line must not be written under sans.
                var scripts = new EditeurScripts();
                scripts.LoadScript(papyrus.Jeu.EditeurManager.FileName);
                scripts.LoadScript(sans);
                scripts.SaveScript(sans);
                // A new level created under the name nouveau must not write the line either.
                papyrus.Jeu.EditeurManager.FileName = nouveau;
                editeur.NewLevel();

                Assert.False(File.Exists(sans + ".text"));
                Assert.False(File.Exists(nouveau + ".text"));
            }
        }

        [Fact]
        public void ChosenCommandIsAScriptLineTheScriptRuns()
        {
            using (var papyrus = new Papyrus(new[] { "-editor" }))
            {
                // The list shown is every Cmd method returning bool except Equals, in GetMethods
                // order. The index found here is therefore the row that gets selected.
                var methods = typeof(Cmd).GetMethods().Where(m => m.ReturnType == typeof(bool) && m.Name != "Equals").ToList();
                var viewer = new CmdViewer();
                viewer.Initialize(methods);
                ((ListBox)viewer.Controls["listCmd"]).SelectedIndex = methods.FindIndex(m => m.Name == "cmd_change_level");
                // The selected method comes back as a script line: "cmd_change_level" becomes
                // "change_level name".
                Assert.Equal("change_level name", viewer.MethodSelect);

                string script = Path.Combine(Path.GetTempPath(), "cmdviewer.script");
                File.WriteAllText(script, "triggerlist\nend\n\nfunction init\n" + viewer.MethodSelect + "\nend\n");
                papyrus.Jeu.ScriptManager.LoadScript(script);
                // One Update runs init. The command's word "name" must end up in the level path,
                // and a reload must be requested.
                papyrus.Jeu.ScriptManager.Update(papyrus.Jeu.Joueur);

                Assert.Equal("Data/Levels/name", papyrus.Jeu.LevelPath);
                Assert.True(papyrus.Jeu.ReloadLevel);
            }
        }

        private static NiveauReel OneLayer()
        {
            // One layer with its active flag, and one checkpoint at (0, 0) on layer 0.
            var niveau = new NiveauReel();
            niveau.Couches.Add(new Couche());
            niveau.CoucheActive.Add(true);
            niveau.Checkpoints.Add(new Checkpoint(0, 0, 0));
            return niveau;
        }

        /// <summary>
        /// Loads the level, written under the temp folder with the editor's template script (and
        /// these text lines, if any), into a new EditeurReel.
        /// </summary>
        private static EditeurReel Open(Papyrus papyrus, string name, NiveauReel niveau, string texts = null)
        {
            EditeurManager manager = papyrus.Jeu.EditeurManager;
            // FileName is set first, since every file written below is named from it.
            manager.FileName = Path.Combine(Path.GetTempPath(), name);
            niveau.SaveData(manager.FileName + FileExtention.Level);
            File.WriteAllText(manager.FileName + FileExtention.Script, "triggerlist\nend\n\nfunction init\nend\n");
            // The .text file is written only when lines are given.
            if (texts != null)
                File.WriteAllText(manager.FileName + ".text", texts);
            // The editor is built on the game's manager and loads the files just written.
            var editeur = new EditeurReel(papyrus.Jeu, manager);
            editeur.LoadLevel();
            return editeur;
        }
    }
}
