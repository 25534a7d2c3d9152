/*
 * Edits a layered level through two copies kept in step: EditLevel, which is what gets saved to
 * disk, and Game.Level, which the running game draws. Each layer or element change is applied to
 * both at the same index, so the grid rows, the indices in _numeroCouche and _numeroObjet, and the
 * lists of the two levels must stay aligned. Saving writes the level file and its scripts under
 * Manager.FileName, and loading reads them back, resets the game and rebuilds the script and
 * trigger windows. RefreshTotal, RefreshElements and RefreshPropriete rebuild the layer grid, the
 * element tabs and the property panel from the current selection.
 */
using Glyph;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Papyrus.Editeur
{
    public partial class EditeurReel : Form
    {
        public readonly Jeu Game;
        /// <summary>
        /// Supplies the current file name used by every save and load, and the open, save and
        /// new-level dialogs.
        /// </summary>
        public readonly EditeurManager Manager;
        /// <summary>
        /// Index of the selected layer, equal to its row in gridCouche; -1 means no layer is
        /// selected.
        /// </summary>
        private int _numeroCouche;
        /// <summary>
        /// Index of the selected element within the list chosen by _typeObjet; -1 means nothing is
        /// selected, and deletion is then ignored.
        /// </summary>
        private int _numeroObjet;
        private UserControl _proprieteForm;
        private EditeurScripts _scriptEditeur;
        private SwitchViewer _triggerViewer;
        /// <summary>
        /// Holds the text of the selected tab ("Fonds", "Decors", "Objects" or "Surfaces"), which
        /// picks the list and property panel used. It starts as "Fonds" to match the first tab,
        /// which is selected by default.
        /// </summary>
        private string _typeObjet;

        public ContentLibrary Ressources
        {
            get { return Manager.Ressources; }
        }

        public Niveau EditLevel { get; set; }

        public bool IsSaved { get; set; }

        public EditeurReel(Jeu jeu, EditeurManager manager)
        {
            Game = jeu;
            Manager = manager;
            _scriptEditeur = new EditeurScripts();
            _triggerViewer = new SwitchViewer();
            _typeObjet = "Fonds";
            InitializeComponent();
        }

        public void UpdateValue()
        {
            // Pushes the script manager's current trigger values into the trigger window that is
            // already open.
            _triggerViewer.UpdateValue(Game.ScriptManager.Triggers);
        }

        #region MethodeEditeur

        public void NewLevel()
        {
            // The new level has one active layer and a single checkpoint at 0, 0 on layer 0, which
            // CheckpointButton_Click needs because it reads Checkpoints[0].
            EditLevel = new NiveauReel();
            (EditLevel as NiveauReel).Couches.Add(new Couche());
            (EditLevel as NiveauReel).CoucheActive.Add(true);
            EditLevel.Checkpoints.Add(new Checkpoint(0, 0, 0));
            // The script text is reset before saving, so the file written for the new level holds
            // the initial script.
            _scriptEditeur.InitializeText();
            // Saving and then loading replaces EditLevel with the copy read back from disk and
            // resets the game, so both levels start from the same file.
            SaveLevel();
            LoadLevel();
        }

        public void LoadLevel()
        {
            EditLevel = Niveau.LoadData(Manager.FileName + FileExtention.Level);
            // The game is reset after the file is read, and the trigger window below is filled
            // from the script manager's triggers once this reset is done.
            Game.ResetLevel();
            if (_scriptEditeur != null)
            {
                _scriptEditeur.Dispose();
            }
            if (_triggerViewer != null)
            {
                _triggerViewer.Dispose();
            }
            _scriptEditeur = new EditeurScripts();
            _scriptEditeur.LoadScript(Manager.FileName);
            _triggerViewer = new SwitchViewer();
            _triggerViewer.InitializeValue(Game.ScriptManager.Triggers);
            RefreshTotal();
            // This is set after RefreshTotal because the refresh can change ActifCheckBox, whose
            // handler marks the level unsaved.
            IsSaved = true;
        }

        public void SaveLevel()
        {
            EditLevel.SaveData(Manager.FileName + FileExtention.Level);
            _scriptEditeur.SaveScript(Manager.FileName);
            IsSaved = true;
        }

        /// <summary>
        /// Selects layer 0 when there is at least one layer, otherwise -1, and always clears the
        /// object selection and its property panel; element grids are filled only when a layer is
        /// selected.
        /// </summary>
        private void RefreshTotal()
        {
            var niveau = EditLevel as NiveauReel;
            if (niveau != null && niveau.Couches.Any())
            {
                _numeroCouche = 0;
            }
            else
            {
                _numeroCouche = -1;
            }
            _numeroObjet = -1;
            _proprieteForm?.Dispose();
            RefreshCouches();
            if (_numeroCouche != -1)
            {
                RefreshElements();
            }
        }

        private void RefreshCouches()
        {
            DataGridViewRowCollection rows = gridCouche.Rows;
            rows.Clear();
            // Rows are labelled from 0, so row i is layer i, which gridCouche_CellClick relies on.
            for (int i = 0; i < EditLevel.AsNiveauReel.Couches.Count; i++)
            {
                rows.Add("Couche " + i);
            }
        }

        private void RefreshElements()
        {
            NiveauReel niveau = EditLevel.AsNiveauReel;

            // Assigning Value throws if the layer depth lies outside the control's range of -20 to
            // 20.
            Profondeur.Value = (decimal)niveau.Couches[_numeroCouche].Profondeur;
            // Setting Checked raises ActifCheckBox_CheckedChanged when the value changes, which
            // writes the same flag back to both levels.
            ActifCheckBox.Checked = niveau.CoucheActive[_numeroCouche];

            DataGridViewRowCollection rows = gridFond.Rows;
            rows.Clear();
            for (int i = 0; i < niveau.Couches[_numeroCouche].Fonds.Count; i++)
            {
                // Each row starts with its list index, for example "0 " followed by the asset for
                // Fonds[0], and row i always matches element i.
                rows.Add("" + i + " " + niveau.Couches[_numeroCouche].Fonds[i].Asset);
            }

            rows = gridDecor.Rows;
            rows.Clear();
            for (int i = 0; i < niveau.Couches[_numeroCouche].Decor.Count; i++)
            {
                rows.Add("" + i + " " + niveau.Couches[_numeroCouche].Decor[i].Asset);
            }

            rows = gridObject.Rows;
            rows.Clear();
            for (int i = 0; i < niveau.Couches[_numeroCouche].Objects.Count; i++)
            {
                rows.Add("" + i + " " + niveau.Couches[_numeroCouche].Objects[i].Asset);
            }

            rows = gridSurface.Rows;
            rows.Clear();
            // Surfaces are listed by position and size rather than by asset, in list order, so row
            // i is still Surfaces[i].
            foreach (Surface item in niveau.Couches[_numeroCouche].Surfaces)
            {
                rows.Add("X : " + item.Position.X + ", Y : " + item.Position.Y + ", W : " + item.Size.X + ", H : " + item.Size.Y);
            }
        }

        private void RefreshPropriete()
        {
            // The old panel is removed from the group box and disposed before a new one is built
            // for the selected layer and element.
            boxProp.Controls.Clear();
            _proprieteForm?.Dispose();
            switch (_typeObjet)
            {
                case "Fonds":
                    _proprieteForm = new PropBackground(this, _numeroCouche, _numeroObjet);
                    break;

                case "Decors":
                    _proprieteForm = new PropObject(this, _numeroCouche, _numeroObjet);
                    break;

                case "Objects":
                    _proprieteForm = new PropInteractive(this, _numeroCouche, _numeroObjet);
                    break;

                case "Surfaces":
                    _proprieteForm = new PropSurface(this, _numeroCouche, _numeroObjet);
                    break;

                default:
                    //Rien
                    break;
            }
            // Places the panel just below the group box caption.
            _proprieteForm.Location = new System.Drawing.Point(1, 15);
            boxProp.Controls.Add(_proprieteForm);
        }

        #endregion MethodeEditeur

        #region Gestion Interface

        private void NewButton_Click(object sender, EventArgs e)
        {
            Manager.NewLevel();
        }

        private void ChargerButton_Click(object sender, EventArgs e)
        {
            if (Manager.OpenLevelDialog())
            {
                // The layer grid is not rebuilt here; the manager's LoadLevel receives the file
                // name picked in the dialog.
                Manager.LoadLevel(Manager.FileName);
            }
        }

        private void SauvegarderButton_Click(object sender, EventArgs e)
        {
            SaveLevel();
        }

        private void SaveAsButton_Click(object sender, EventArgs e)
        {
            if (Manager.SaveLevelDialog())
            {
                // The dialog is expected to update Manager.FileName, so SaveLevel then writes
                // under the new name; cancelling saves nothing.
                SaveLevel();
            }
        }

        private void ScriptButton_Click(object sender, EventArgs e)
        {
            // The script is reloaded from the current file each time, so the window shows what was
            // last saved.
            _scriptEditeur.LoadScript(Manager.FileName);
            _scriptEditeur.Show();
        }

        private void TriggerButton_Click(object sender, EventArgs e)
        {
            // A new trigger window is created on each click so that it reflects the current
            // trigger values.
            _triggerViewer?.Dispose();
            _triggerViewer = new SwitchViewer();
            _triggerViewer.InitializeValue(Game.ScriptManager.Triggers);
            _triggerViewer.Show();
        }

        private void CheckpointButton_Click(object sender, EventArgs e)
        {
            DialogNbTriple dialog = new DialogNbTriple("Checkpoint", "X", "Y", "Couche");
            // Fills the dialog with the first checkpoint. On OK, the checkpoint list is replaced
            // by a list holding just the entered X, Y and layer.
            dialog.InitializeValue(EditLevel.Checkpoints[0].X, EditLevel.Checkpoints[0].Y, EditLevel.Checkpoints[0].Layer);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                int[] value = dialog.Resultat;
                EditLevel.Checkpoints = new List<Checkpoint>();
                EditLevel.Checkpoints.Add(new Checkpoint(value[0], value[1], value[2]));
                RefreshTotal();
                IsSaved = false;
            }
        }

        private void SurfacesButton_Click(object sender, EventArgs e)
        {
            // The checked state toggles on each click, and that state is copied to every layer of
            // the running level.
            foreach (var item in Game.Level.AsNiveauReel.Couches)
            {
                item.DrawSurfaces = SurfacesButton.Checked;
            }
        }

        private void SwitchsButton_Click(object sender, EventArgs e)
        {
            Game.ScriptManager.DrawTriggerZone = SwitchsButton.Checked;
        }

        private void LancerButton_Click(object sender, EventArgs e)
        {
            string currentName = Manager.FileName;
            bool save = IsSaved;
            // Saves the editor state under a temporary name and reloads it, which resets the game
            // with the edited level. The real file name and the saved flag are then restored, so
            // the user's own file is left as it was.
            Manager.FileName = "tempEditLvl";
            SaveLevel();
            LoadLevel();
            Manager.FileName = currentName;
            IsSaved = save;
        }

        #endregion Gestion Interface

        #region Gestion Couche

        private void gridCouche_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The row index is the layer index, because of how RefreshCouches labels rows.
            _numeroCouche = (e.RowIndex);
            Profondeur.Value = (decimal)EditLevel.AsNiveauReel.Couches[_numeroCouche].Profondeur;
            RefreshElements();
        }

        private void AddCouche_Click(object sender, EventArgs e)
        {
            NiveauReel editeur = EditLevel.AsNiveauReel;
            NiveauReel niveau = Game.Level.AsNiveauReel;
            // A separate new layer is added to each level, so both lists grow by one and stay
            // aligned; the new layer is active.
            niveau.Couches.Add(new Couche());
            niveau.CoucheActive.Add(true);
            editeur.Couches.Add(new Couche());
            editeur.CoucheActive.Add(true);
            RefreshTotal();
            IsSaved = false;
        }

        private void SupprCouche_Click(object sender, EventArgs e)
        {
            // Nothing is removed when no layer is selected, as after the last one was deleted.
            if (_numeroCouche == -1)
                return;

            if (MessageBox.Show("Êtes-vous sûr de vouloir supprimer la couche " + _numeroCouche + " ?", "Message de confirmation", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                NiveauReel editeur = EditLevel.AsNiveauReel;
                NiveauReel jeu = Game.Level.AsNiveauReel;

                // The same index is removed from Couches and CoucheActive in both levels, keeping
                // all four lists the same length.
                jeu.Couches.RemoveAt(_numeroCouche);
                jeu.CoucheActive.RemoveAt(_numeroCouche);
                editeur.Couches.RemoveAt(_numeroCouche);
                editeur.CoucheActive.RemoveAt(_numeroCouche);

                if (editeur.Couches.Any())
                {
                    _numeroCouche = 0;
                }
                else
                {
                    _numeroCouche = -1;
                }
                RefreshTotal();
                IsSaved = false;
            }
        }

        private void ProfondeurButton_Click(object sender, EventArgs e)
        {
            // Only the layer value changes; elements already on the layer keep the Depth copied
            // when buttonAddElement_Click created them.
            Game.Level.AsNiveauReel.Couches[_numeroCouche].Profondeur = (float)Profondeur.Value;
            EditLevel.AsNiveauReel.Couches[_numeroCouche].Profondeur = (float)Profondeur.Value;
            IsSaved = false;
        }

        private void ActifCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Uses the selected layer index directly, so a layer must be selected when the box
            // changes.
            Game.Level.AsNiveauReel.CoucheActive[_numeroCouche] = ActifCheckBox.Checked;
            EditLevel.AsNiveauReel.CoucheActive[_numeroCouche] = ActifCheckBox.Checked;
            IsSaved = false;
        }

        #endregion Gestion Couche

        #region Gestion Elements

        /// <summary>
        /// Switching tabs changes the element type and clears the selected index, so delete waits for
        /// a row of the new tab to be clicked.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The tab text selects the list and panel type used by the add, delete and property
            // code.
            _typeObjet = tabControl.SelectedTab.Text;
            _numeroObjet = -1;
        }

        private void gridElements_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The row index is the element index, because RefreshElements lists each collection in
            // order.
            _numeroObjet = e.RowIndex;
            _typeObjet = tabControl.SelectedTab.Text;
            RefreshPropriete();
        }

        private void buttonAddElement_Click(object sender, EventArgs e)
        {
            NiveauReel editeur = EditLevel.AsNiveauReel;
            NiveauReel jeu = Game.Level.AsNiveauReel;
            // "Decors" creates a GameObject and "Objects" a DecorObject. Each new element takes
            // the layer's depth, and the object built here is added to the selected layer of both
            // levels. Any other tab text adds nothing but still refreshes the grids.
            switch (_typeObjet)
            {
                case "Fonds":
                    var background = new Background();
                    background.Initialize();
                    background.Depth = editeur.Couches[_numeroCouche].Profondeur;
                    editeur.Couches[_numeroCouche].Fonds.Add(background);
                    jeu.Couches[_numeroCouche].Fonds.Add(background);
                    break;

                case "Decors":
                    var decor = new GameObject();
                    decor.Initialize();
                    decor.Depth = editeur.Couches[_numeroCouche].Profondeur;
                    editeur.Couches[_numeroCouche].Decor.Add(decor);
                    jeu.Couches[_numeroCouche].Decor.Add(decor);
                    break;

                case "Objects":
                    var interactive = new DecorObject();
                    interactive.Initialize();
                    interactive.Depth = editeur.Couches[_numeroCouche].Profondeur;
                    editeur.Couches[_numeroCouche].Objects.Add(interactive);
                    jeu.Couches[_numeroCouche].Objects.Add(interactive);
                    break;

                case "Surfaces":
                    Surface surface = new Surface();
                    surface.Layer = editeur.Couches[_numeroCouche].Profondeur;
                    // A surface stores the depth in Layer and loads its content from the manager's
                    // resources before it is listed.
                    surface.LoadContent(Manager.Ressources);
                    editeur.Couches[_numeroCouche].Surfaces.Add(surface);
                    jeu.Couches[_numeroCouche].Surfaces.Add(surface);
                    break;
            }
            RefreshElements();
            IsSaved = false;
        }

        private void SupprElement_Click(object sender, EventArgs e)
        {
            if (_numeroObjet == -1)
                return;

            NiveauReel editeur = EditLevel.AsNiveauReel;
            NiveauReel jeu = Game.Level.AsNiveauReel;
            switch (_typeObjet)
            {
                case "Fonds":
                    // Removes the same index from the game and the editor, for example row 1 of
                    // Fonds removes Fonds[1] from both, so later rows shift down by one.
                    jeu.Couches[_numeroCouche].Fonds.RemoveAt(_numeroObjet);
                    editeur.Couches[_numeroCouche].Fonds.RemoveAt(_numeroObjet);
                    break;

                case "Decors":
                    jeu.Couches[_numeroCouche].Decor.RemoveAt(_numeroObjet);
                    editeur.Couches[_numeroCouche].Decor.RemoveAt(_numeroObjet);
                    break;

                case "Objects":
                    jeu.Couches[_numeroCouche].Objects.RemoveAt(_numeroObjet);
                    editeur.Couches[_numeroCouche].Objects.RemoveAt(_numeroObjet);
                    break;

                case "Surfaces":
                    jeu.Couches[_numeroCouche].Surfaces.RemoveAt(_numeroObjet);
                    editeur.Couches[_numeroCouche].Surfaces.RemoveAt(_numeroObjet);
                    break;
            }
            _numeroCouche = -1;
            // RefreshTotal selects layer 0 again when layers remain and clears the element
            // selection, so another delete needs a new row click.
            RefreshTotal();
            IsSaved = false;
        }

        #endregion Gestion Elements

        #region Gestion Fenetre

        private void Editeur_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close request is cancelled, so the form stays alive with its state and child
            // windows intact.
            e.Cancel = true;
        }

        #endregion Gestion Fenetre
    }
}
