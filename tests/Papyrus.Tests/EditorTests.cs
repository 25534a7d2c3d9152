/*
 * Runs the grid-level editor, EditeurPara, against levels written to a fresh folder for each test.
 * It checks what the grid, the context menu and the toolbar leave in the file, in the form and in
 * the running game. The constructor creates the folder and a game in editor mode, and Dispose
 * releases the manager, then the game, then deletes the folder. Open steps the game once and loads
 * a level, and the helpers reach controls by walking the whole control tree and picking menu items
 * by their text. The dialog tests rebuild an object through EditeurPara's private
 * DialogToInitialize and compare XML serializations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Glyph;
using Papyrus.Editeur;
using Xunit;

namespace Papyrus.Tests
{
    /// <summary>
    /// The level editor (-editor), driven through its own forms, menus and toolbar. Forms need a
    /// display: run under Xvfb. No modal dialog is opened.
    /// </summary>
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps each test's files apart; xUnit builds one instance of the
        /// class per test.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "papyrus-editor-" + Guid.NewGuid().ToString("N"));
        private readonly global::Papyrus.Papyrus _papyrus;

        public EditorTests()
        {
            Directory.CreateDirectory(_dir);
            _papyrus = new global::Papyrus.Papyrus(new[] { "-editor" });
        }

        public void Dispose()
        {
            Manager.Dispose();
            _papyrus.Dispose();
            Directory.Delete(_dir, true);
        }

        private EditeurManager Manager => _papyrus.Jeu.EditeurManager;

        [Fact]
        public void GridLevelEditedInTheEditorSavesAndLoadsBack()
        {
            var path = GridLevel("grille");
            var form = Open(path);
            var grid = Find<DataGridView>(form);

            // grid[x, y] takes the column and then the row, while Cases takes the row and then the
            // column, so cell (3, 2) is Cases[2][3].
            Select(grid, 3, 2);
            Menu(grid, "Plein");
            Select(grid, 1, 3);
            // Cell (1, 3) becomes the checkpoint at 100 units per cell, giving (100, 300) on layer
            // 0. The Single below shows that the checkpoint from GridLevel was replaced.
            Menu(grid, "Checkpoint");
            Assert.False(Manager.IsSaved);
            Toolbar(form, "Save");
            Assert.True(Manager.IsSaved);

            // Reloading from disk shows that the save wrote the edits and did not only change the
            // form.
            Manager.LoadLevel(path);
            Assert.Equal(Case.Plein, form.EditStruct.Cases[2][3]);
            Assert.Equal("#", grid[3, 2].Value);
            // Column 2, row 1 holds the flower that GridLevel placed.
            Assert.Equal("£", grid[2, 1].Value);
            var checkpoint = form.EditLevel.Checkpoints.Single();
            Assert.Equal(new[] { 100, 300, 0 }, new[] { checkpoint.X, checkpoint.Y, checkpoint.Layer });
            Assert.Equal(Case.Plein, ((NiveauPara)_papyrus.Jeu.Level).Structure.Cases[2][3]);
        }

        [Fact]
        public void LoadLevelOpensTheFormOfTheLevelKind()
        {
            Open(GridLevel("grille"));
            var reel = new NiveauReel();
            reel.Couches.Add(new Couche());
            reel.CoucheActive.Add(true);
            reel.Checkpoints.Add(new Checkpoint(0, 0, 0));
            var path = Level("couches", reel);

            // Loading a layered level while the grid editor is open must close that form and open
            // EditeurReel.
            Manager.LoadLevel(path);

            Assert.Empty(Application.OpenForms.OfType<EditeurPara>());
            Assert.True(Application.OpenForms.OfType<EditeurReel>().Single().Visible);
            Assert.IsType<NiveauReel>(_papyrus.Jeu.Level);
            Assert.Equal(path, Manager.FileName);
        }

        [Fact]
        public void LancerPlaysTheEditsWithoutWritingTheLevel()
        {
            var path = GridLevel("grille");
            var form = Open(path);
            var grid = Find<DataGridView>(form);
            Select(grid, 3, 2);
            Menu(grid, "Plein");

            // Executer hands the edits to the game. The file on disk keeps its empty cell, and the
            // level stays unsaved.
            Toolbar(form, "Executer");

            Assert.Equal(Case.Plein, ((NiveauPara)_papyrus.Jeu.Level).Structure.Cases[2][3]);
            Assert.Equal(Case.Vide, ((NiveauPara)Niveau.LoadData(path + ".lvl")).Structure.Cases[2][3]);
            Assert.Equal(path, Manager.FileName);
            Assert.False(Manager.IsSaved);
        }

        /// <summary>
        /// Each dialog, opened on an object, answers the fields from which EditeurPara rebuilds that
        /// same object (OK creates or replaces with it).
        /// </summary>
        [Fact]
        public void ObjectDialogsGiveBackTheObjectTheyWereOpenedOn()
        {
            var fleur = new FleurEnergie();
            fleur.Initialize(2, 3, 3, true, 4, true);
            AssertRoundTrip(new DialogFleur(), fleur);

            var dalle = new Dalle();
            dalle.Initialize(2, 3, 5, Dalle.DalleType.AI, Dalle.DalleActivation.Unique, true, true);
            AssertRoundTrip(new DialogDalle(), dalle);

            var drainage = new Drainage();
            drainage.Initialize(2, 3, 4, Drainage.DrainageType.AI, true, false, 6, true);
            AssertRoundTrip(new DialogDrainage(), drainage);

            var pilier = new Pilier();
            pilier.Initialize(2, 3, 4, 2, Glyph.Orientation.Left, 700, true, Pilier.TypePilier.Fleur2, 7, true);
            AssertRoundTrip(new DialogPilier(), pilier);

            var mur = new MurLumiere();
            mur.Initialize(2, 3, 5, true, 8, true);
            AssertRoundTrip(new DialogMurLumiere(), mur);

            var diapason = new Diapason();
            diapason.Initialize(2, 3, true, 9, true);
            // The cast fixes T as Diapason for the generic call.
            AssertRoundTrip(new DialogDiapason() as IDialogLinkedObject<Diapason>, diapason);
        }

        [Fact]
        public void NewDrainageTakesTheFreeRunBelowItsCell()
        {
            var dialog = new DialogDrainage();
            // Given a run length instead of an object, the dialog starts active with that length.
            dialog.InitializeValue(4);

            Assert.Equal(4, dialog.Longueur);
            Assert.True(dialog.Active);
        }

        /// <summary>
        /// A number typed over the field's text is the one the dialog answers (Mono keeps Value at
        /// 0 for a single keystroke that replaces the selection).
        /// </summary>
        [Fact]
        public void ATypedChannelIsTheAnsweredOne()
        {
            var dialog = new DialogFleur();
            // The test takes the first NumericUpDown found depth-first as the channel field.
            Descendants(dialog).OfType<NumericUpDown>().First().Text = "2";

            Assert.Equal(2, dialog.Canal);
        }

        private static void AssertRoundTrip<T>(IDialogLinkedObject<T> dialog, T o) where T : LinkedObject, new()
        {
            dialog.InitializeValue(o);
            // DialogToInitialize is private, static and generic. It is found by reflection and
            // closed over T, then called with the dialog and the object's cell.
            var build = typeof(EditeurPara).GetMethod("DialogToInitialize", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(typeof(T));
            var copy = (T)build.Invoke(null, new object[] { dialog, o.Case.X, o.Case.Y });
            // Comparing the XML covers every serialized member at once, so any value the dialog
            // drops shows up as a difference.
            Assert.Equal(Xml(o), Xml(copy));
        }

        private static string Xml<T>(T o)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, o);
            return writer.ToString();
        }

        /// <summary>
        /// A 6×5 grid with a solid border, a flower at (2, 1) and the editor's template script.
        /// </summary>
        private string GridLevel(string name)
        {
            var level = new NiveauPara();
            // The outer index is the row y (5 rows) and the inner index is the column x (6
            // columns). Cells on the first or last row or column are solid.
            level.Structure.Cases = Enumerable.Range(0, 5).Select(y => Enumerable.Range(0, 6)
                .Select(x => x == 0 || y == 0 || x == 5 || y == 4 ? Case.Plein : Case.Vide).ToArray()).ToArray();
            var fleur = new FleurEnergie();
            fleur.Initialize(2, 1);
            level.Fleurs.Add(fleur);
            // The checkpoint is at cell (1, 1), at 100 units per cell.
            level.Checkpoints.Add(new Checkpoint(100, 100, 0));
            return Level(name, level);
        }

        private string Level(string name, Niveau level)
        {
            var path = Path.Combine(_dir, name);
            // The .lvl and .script files share the base path that is returned, which Open later
            // hands to the manager.
            level.SaveData(path + ".lvl");
            File.WriteAllText(path + ".script", "triggerlist\nend\n\nfunction init\nend\n");
            return path;
        }

        /// <summary>
        /// Starts the editor on an existing level, as Initialize leaves it, and returns its form.
        /// </summary>
        private EditeurPara Open(string path)
        {
            Manager.FileName = path;
            // One game step before LoadLevel brings the editor up. Single then requires exactly
            // one grid form to be open.
            _papyrus.Step(0);
            Manager.LoadLevel(path);
            return Application.OpenForms.OfType<EditeurPara>().Single();
        }

        private static void Select(DataGridView grid, int x, int y)
        {
            // Clears the selection first so the context menu acts on this one cell.
            grid.ClearSelection();
            grid[x, y].Selected = true;
        }

        private static void Menu(DataGridView grid, string text)
        {
            // Single throws when no item, or more than one, carries the text.
            grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
        }

        private static void Toolbar(Form form, string text)
        {
            Descendants(form).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == text).PerformClick();
        }

        private static T Find<T>(Control parent) where T : Control
        {
            return Descendants(parent).OfType<T>().First();
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            // Each control comes before its own children, so First returns the first match in
            // depth-first order.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
