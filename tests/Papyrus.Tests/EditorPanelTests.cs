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
                EditeurManager manager = papyrus.Jeu.EditeurManager;
                manager.FileName = Path.Combine(Path.GetTempPath(), "propsurface");
                var niveau = new NiveauReel();
                niveau.Couches.Add(new Couche());
                niveau.CoucheActive.Add(true);
                niveau.Couches[0].Surfaces.Add(new Surface(0, 0, 100, 100, 0));
                niveau.Checkpoints.Add(new Checkpoint(0, 0, 0));
                niveau.SaveData(manager.FileName + FileExtention.Level);
                File.WriteAllText(manager.FileName + FileExtention.Script, "triggerlist\nend\n\nfunction init\nend\n");
                var editeur = new EditeurReel(papyrus.Jeu, manager);
                editeur.LoadLevel();

                // The surface's row clicked in the Surfaces tab opens its panel.
                ((TabControl)editeur.Controls.Find("tabControl", true)[0]).SelectedIndex = 3;
                ScreenTests.Raise(editeur.Controls.Find("gridSurface", true)[0], "OnCellClick", new DataGridViewCellEventArgs(0, 0));
                var panel = (PropSurface)editeur.Controls.Find("boxProp", true)[0].Controls[0];
                ((NumericUpDown)panel.Controls["SizeW"]).Value = 300;
                ((NumericUpDown)panel.Controls["PositionY"]).Value = 50;

                Assert.False(editeur.IsSaved);

                foreach (Niveau level in new[] { editeur.EditLevel, papyrus.Jeu.Level })
                {
                    Surface surface = level.AsNiveauReel.Couches[0].Surfaces[0];
                    Assert.Equal(new Microsoft.Xna.Framework.Vector2(0, 50), surface.Position);
                    Assert.Equal(new Microsoft.Xna.Framework.Vector2(300, 100), surface.Size);
                }
            }
        }

        [Fact]
        public void ChosenCommandIsAScriptLineTheScriptRuns()
        {
            using (var papyrus = new Papyrus(new[] { "-editor" }))
            {
                var methods = typeof(Cmd).GetMethods().Where(m => m.ReturnType == typeof(bool) && m.Name != "Equals").ToList();
                var viewer = new CmdViewer();
                viewer.Initialize(methods);
                ((ListBox)viewer.Controls["listCmd"]).SelectedIndex = methods.FindIndex(m => m.Name == "cmd_change_level");
                Assert.Equal("change_level name", viewer.MethodSelect);

                string script = Path.Combine(Path.GetTempPath(), "cmdviewer.script");
                File.WriteAllText(script, "triggerlist\nend\n\nfunction init\n" + viewer.MethodSelect + "\nend\n");
                papyrus.Jeu.ScriptManager.LoadScript(script);
                papyrus.Jeu.ScriptManager.Update(papyrus.Jeu.Joueur);

                Assert.Equal("Data/Levels/name", papyrus.Jeu.LevelPath);
                Assert.True(papyrus.Jeu.ReloadLevel);
            }
        }
    }
}
