/*
 * Edits a grid level as a Windows Forms window, with each grid cell showing one symbol string from
 * Typo. Every edit goes to two places: EditStruct, which belongs to EditLevel and is what gets
 * saved, and VisualStruct, which belongs to the running Game.Level, so the game shows the change
 * at once. Placed objects are kept in typed lists in both levels at the same indexes, and
 * ModifObject updates the two lists together. RefreshTotal redraws the grid from EditStruct and
 * then draws the objects over it, so the grid is the source for the occupancy checks. SaveLevel
 * and LoadLevel go through Manager.FileName, so a name must be set before either one runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Windows.Forms;
using System.Drawing;

namespace Papyrus.Editeur
{
	/// <summary>
	/// Stays open for reuse, because its closing handler cancels every close request.
	/// </summary>
	public class EditeurPara : Form
	{
		/// <summary>
		/// The running game; its level receives each edit in parallel with EditLevel.
		/// </summary>
		public readonly Jeu Game;
		public readonly EditeurManager Manager;
		public Glyph.ContentLibrary Ressources { get { return Manager.Ressources; } }
		
		public Niveau EditLevel { get; set; }

		public bool IsSaved { get; set; }

		/// <summary>
		/// Cast to NiveauPara, so EditLevel must hold that type; this grid is the one written to
		/// disk.
		/// </summary>
		public Structure EditStruct { get { return (EditLevel as NiveauPara).Structure; } }
		/// <summary>
		/// Grid of the level the game is playing; edits go here so the game shows them without
		/// reloading.
		/// </summary>
		public Structure VisualStruct { get { return (Game.Level as NiveauPara).Structure; } }

		/// <summary>
		/// Last copied block, indexed [row][column] from the top-left corner of the selection's
		/// bounding box.
		/// </summary>
		Case[][] _pressePapier;
		EditeurScripts _scriptEditeur;
		SwitchViewer _triggerViewer;

		/// <summary>
		/// The script editor and the trigger viewer are created before the controls are built;
		/// LoadLevel later replaces both.
		/// </summary>
		public EditeurPara(Jeu jeu, EditeurManager manager)
		{
			Game = jeu;
			Manager = manager;
			_scriptEditeur = new EditeurScripts();
			_triggerViewer = new SwitchViewer();
			_triggerViewer.InitializeValue(jeu.ScriptManager.Triggers);

			InitializeComponent();
		}
		/// <summary>
		/// Pushes the game's current trigger values into the trigger viewer.
		/// </summary>
		public void UpdateValue()
		{
			_triggerViewer.UpdateValue(Game.ScriptManager.Triggers);
		}
		/// <summary>
		/// Asks for width then height, builds a grid walled in with Plein on all four edges, writes
		/// it to disk and reloads it. For the default 10 by 10, rows 0 and 9 and columns 0 and 9
		/// become Plein and the 8 by 8 inside keeps the array's default value.
		/// </summary>
		public void NewLevel()
		{
			var dialog = new DialogNbDouble("Taille", "Longueur", "Hauteur");
			dialog.InitializeValue(10, 10);

			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			int[] result = dialog.Resultat;
			// result[1] is the height (row count) and result[0] is the width (length of each row).
			Case[][] cases = new Case[result[1]][];
			for (int i = 0; i < cases.Length; i++)
			{
				cases[i] = new Case[result[0]];
			}
			foreach (var item in cases)
				item[0] = Case.Plein;
			foreach (var item in cases)
				item[cases[0].Length - 1] = Case.Plein;
			for (int i = 0; i < cases[0].Length; i++)
				cases[cases.Length - 1][i] = Case.Plein;
			for (int i = 0; i < cases[0].Length; i++)
				cases[0][i] = Case.Plein;

			EditLevel = new NiveauPara();
			(EditLevel as NiveauPara).Structure.Cases = cases;
			// A new level starts with a single checkpoint at the origin.
			EditLevel.Checkpoints.Add(new Glyph.Checkpoint(0, 0, 0));

			_scriptEditeur.InitializeText();

			// Saves before loading because LoadLevel reads from the file, not from EditLevel.
			SaveLevel();
			LoadLevel();
		}
		public void LoadLevel()
		{
			// Replaces EditLevel with the saved file's contents, so unsaved edits in memory are
			// lost.
			EditLevel = Niveau.LoadData(Manager.FileName + FileExtention.Level);

			Game.ResetLevel();

            // The old script editor and trigger viewer are disposed and rebuilt so they match the
            // level's script and the game's triggers after the reset.
            if (_scriptEditeur != null)
                _scriptEditeur.Dispose();
			if (_triggerViewer != null)
				_triggerViewer.Dispose();

			_scriptEditeur = new EditeurScripts();
			_scriptEditeur.LoadScript(Manager.FileName);
			_triggerViewer = new SwitchViewer();
			_triggerViewer.InitializeValue(Game.ScriptManager.Triggers);

			RefreshTotal();

			// The level now matches the file on disk.
			IsSaved = true;
		}
		/// <summary>
		/// Writes the level data and the script under the same base name; the level file adds
		/// FileExtention.Level.
		/// </summary>
		public void SaveLevel()
		{
			EditLevel.SaveData(Manager.FileName + FileExtention.Level);
			_scriptEditeur.SaveScript(Manager.FileName);

			IsSaved = true;
		}

		#region Menu
		private void NewButton_Click(object sender, EventArgs e)
		{
			Manager.NewLevel();
		}
		/// <summary>
		/// Manager performs the actual load once the dialog reports that a file was chosen.
		/// </summary>
		private void ChargerButton_Click(object sender, EventArgs e)
		{
			if (Manager.OpenLevelDialog())
			{
				Manager.LoadLevel(Manager.FileName);
			}
		}
		private void SauvegarderButton_Click(object sender, EventArgs e)
		{
			SaveLevel();
		}
		/// <summary>
		/// Saves only if the dialog succeeds, and uses whatever FileName the dialog leaves on
		/// Manager.
		/// </summary>
		private void SaveAsButton_Click(object sender, EventArgs e)
		{
			if (Manager.SaveLevelDialog())
			{
				SaveLevel();
			}
		}
		/// <summary>
		/// Reloads the script from the file on every click before showing the editor.
		/// </summary>
		private void ScriptButton_Click(object sender, EventArgs e)
		{
			_scriptEditeur.LoadScript(Manager.FileName);
			_scriptEditeur.Show();
		}
		private void TriggerButton_Click(object sender, EventArgs e)
		{
			// A new viewer is made on each click and the previous one is disposed.
			_triggerViewer?.Dispose();
			_triggerViewer = new SwitchViewer();
			_triggerViewer.InitializeValue(Game.ScriptManager.Triggers);
			_triggerViewer.Show();
		}
		private void SwitchsButton_Click(object sender, EventArgs e)
		{
			// CheckOnClick is set, so Checked already holds the state after this click.
			Game.ScriptManager.DrawTriggerZone = SwitchsButton.Checked;
		}
		/// <summary>
		/// Runs the current edits in the game without touching the user's file. It saves to and
		/// reloads from a temporary name, then restores the real name and the previous saved flag.
		/// </summary>
		private void LancerButton_Click(object sender, EventArgs e)
		{
			string actualName = Manager.FileName;
			bool actualValue = this.IsSaved;

			Manager.FileName = "tempEditLvl";
			SaveLevel();
			LoadLevel();
			Manager.FileName = actualName;

			IsSaved = actualValue;
		}
		#endregion
		#region Table_Events
		/// <summary>
		/// Handles clicks inside the grid. If the clicked cell is already selected, the selection
		/// is left as it is so the context menu acts on all of it. Otherwise that cell becomes the
		/// current cell and its coordinates go to the status bar. Header clicks (negative index)
		/// are ignored here.
		/// </summary>
		private void gridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			var isOverObject = e.ColumnIndex < 0 || e.RowIndex < 0;
			if(!isOverObject)
			{
				isOverObject = gridView.SelectedCells.Contains(gridView.Rows[e.RowIndex].Cells[e.ColumnIndex]);
				if (!isOverObject)
				{
					statusCaseSelect.Text = String.Format("X:Y = {0}:{1}", e.ColumnIndex, e.RowIndex);
					gridView.CurrentCell = gridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
				}
			}
		}
		/// <summary>
		/// A double-click switches Vide to Plein, switches Plein or Barriere to Vide, and opens the
		/// object's dialog when the cell shows an object symbol. The saved flag is cleared even
		/// when nothing changed.
		/// </summary>
		private void gridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex < 0 || e.RowIndex < 0)
				return;

			statusCaseSelect.Text = String.Format("X:Y = {0}:{1}", e.ColumnIndex, e.RowIndex);

			switch ((string)gridView[e.ColumnIndex, e.RowIndex].Value)
			{
				case Typo.Vide:
					this.pleinToolStripMenuItem_Click(sender, e);
					break;
				case Typo.Plein:
				case Typo.Barriere:
					this.videToolStripMenuItem_Click(sender, e);
					break;
				case Typo.Fleur:
					this.fleurToolStripMenuItem_Click(sender, e);
					break;
				case Typo.Dalle:
					this.dalleToolStripMenuItem_Click(sender, e);
					break;
				case Typo.Drainage:
					this.drainageToolStripMenuItem_Click(sender, e);
					break;
				case Typo.Pilier:
					this.pilierToolStripMenuItem_Click(sender, e);
					break;
				case Typo.MurLumiere:
					this.murLumiereToolStripMenuItem_Click(sender, e);
					break;
				case Typo.Diapason:
					this.diapasonToolStripMenuItem_Click(sender, e);
					break;
			}
			IsSaved = false;
		}
		/// <summary>
		/// Adds every cell of the clicked column to the current selection; the row handler below
		/// does the same for a row.
		/// </summary>
		private void gridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.ColumnIndex < 0)
				return;

			for (int i = 0; i < gridView.RowCount; i++)
			{
				gridView[e.ColumnIndex, i].Selected = true;
			}
		}
		private void gridView_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex < 0)
				return;

			for (int i = 0; i < gridView.ColumnCount; i++)
			{
				gridView[i, e.RowIndex].Selected = true;
			}
		}
		private void Editeur_Structure_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is always cancelled, so the form and its state stay alive between uses.
			e.Cancel = true;
		}
		#endregion
		#region ToolStrip Context Menu Events
		private void videToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ModifStructure(Case.Vide);
		}
		private void pleinToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ModifStructure(Case.Plein);
		}
		private void barrièreToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ModifStructure(Case.Barriere);
		}

		private void fleurToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ModifObject<FleurEnergie>();
		}
		private void dalleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ModifObject<Dalle>();
		}
		private void drainageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ModifObject<Drainage>();
		}
		private void pilierToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ModifObject<Pilier>();
		}
		private void murLumiereToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ModifObject<MurLumiere>();
		}
		private void diapasonToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ModifObject<Diapason>();
		}

		/// <summary>
		/// Replaces all checkpoints with one at the selection's top-left cell, in pixels. Column 3,
		/// row 4 becomes (3 × CaseSize, 4 × CaseSize).
		/// </summary>
		private void checkpointToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int[] p = this.PosOrigineSelection();
			EditLevel.Checkpoints = new List<Glyph.Checkpoint>() { new Glyph.Checkpoint(PapyrusGame.CaseSize * p[0], PapyrusGame.CaseSize * p[1], 0) };
			IsSaved = false;
		}
		/// <summary>
		/// Copies the structure cells of the selection into a rectangle that spans its bounding
		/// box. For cells at (2,1) and (4,3), the box is 3 by 3. Box cells that were not selected
		/// keep the array's default value, and objects are not copied.
		/// </summary>
		private void copierToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int minX = int.MaxValue;
			int maxX = int.MinValue;
			int minY = int.MaxValue;
			int maxY = int.MinValue;
			foreach (DataGridViewCell cell in gridView.SelectedCells)
			{
				if (cell.ColumnIndex < minX)
					minX = cell.ColumnIndex;
				if (cell.RowIndex < minY)
					minY = cell.RowIndex;
				if (cell.ColumnIndex > maxX)
					maxX = cell.ColumnIndex;
				if (cell.RowIndex > maxY)
					maxY = cell.RowIndex;
			}

			_pressePapier = new Case[maxY - minY + 1][];
			for (int i = 0; i < _pressePapier.Length; i++)
			{
				_pressePapier[i] = new Case[maxX - minX + 1];
			}
			foreach (DataGridViewCell cell in gridView.SelectedCells)
			{
				_pressePapier[cell.RowIndex - minY][cell.ColumnIndex - minX] = EditStruct.Cases[cell.RowIndex][cell.ColumnIndex];
			}
		}
		/// <summary>
		/// Pastes the copied block with its top-left corner at the selection origin. Cells that
		/// would fall outside the grid are skipped, and both structures and the grid display are
		/// updated.
		/// </summary>
		private void collerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_pressePapier == null || _pressePapier.Length <= 0)
				return;

			int[] p = this.PosOrigineSelection();
			int x = p[0];
			int y = p[1];

			for (int i = 0; i < _pressePapier.Length; i++)
			{
				for (int j = 0; j < _pressePapier[i].Length; j++)
				{
					if (y + i >= EditStruct.Cases.Length || x + j >= EditStruct.Cases[y + i].Length)
						continue;

					EditStruct.Cases[y + i][x + j] = _pressePapier[i][j];
					VisualStruct.Cases[y + i][x + j] = _pressePapier[i][j];
					gridView[x + j, y + i].Value = Typo.CaseToTypo(_pressePapier[i][j]);
				}
			}
			IsSaved = false;
		}
		/// <summary>
		/// Resizes to the entered width and height while keeping the overlapping top-left area.
		/// Going from 10 columns by 8 rows to 12 by 6 copies rows 0 to 5 and columns 0 to 9, and
		/// everything else gets the default value.
		/// </summary>
		private void tailleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var dialog = new DialogNbDouble("Taille", "Longueur", "Hauteur");
			dialog.InitializeValue(gridView.ColumnCount, gridView.RowCount);

			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			int[] result = dialog.Resultat;
			Case[][] cases = new Case[result[1]][];
			for (int i = 0; i < cases.Length; i++)
			{
				cases[i] = new Case[result[0]];
			}

			int rows = Math.Min(cases.Length, EditStruct.Cases.Length);
			int columns = Math.Min(cases[0].Length, EditStruct.Cases[0].Length);
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < columns; j++)
				{
					cases[i][j] = EditStruct.Cases[i][j];
				}
			}

			// Both levels now share this same array, so a write through either one changes both.
			EditStruct.Cases = cases;
			VisualStruct.Cases = cases;
			RefreshTotal();
			IsSaved = false;
		}
		/// <summary>
		/// Inserts count blank rows at the selection's top row, moving that row and the ones below
		/// it down. With 5 rows, origin 2 and count 3, the result has 8 rows: old rows 0 and 1 stay
		/// in place, old rows 2 to 4 move to 5 to 7, and 2 to 4 are new. Existing row arrays are
		/// moved, not copied.
		/// </summary>
		private void insererLignesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var dialog = new DialogNbSimple("Insérer lignes", "Lignes");
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			int count = dialog.Resultat;
			Case[][] cases = new Case[EditStruct.Cases.Length + count][];
			for (int i = 0; i < cases.Length; i++)
			{
				cases[i] = new Case[EditStruct.Cases[0].Length];
			}

			int origine = this.PosOrigineSelection()[1];
			for (int i = 0; i < origine; i++)
			{
				cases[i] = EditStruct.Cases[i];
			}
			for (int i = origine + count; i < cases.Length; i++)
			{
				cases[i] = EditStruct.Cases[i - count];
			}

			EditStruct.Cases = cases;
			VisualStruct.Cases = cases;
			RefreshTotal();
			IsSaved = false;
		}
		/// <summary>
		/// Same as inserting rows, per row: each row gets count blank cells at the selection's left
		/// column, and its later cells shift right by count.
		/// </summary>
		private void insererColonnesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var dialog = new DialogNbSimple("Insérer colonnes", "Colonnes");
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			int count = dialog.Resultat;
			Case[][] cases = new Case[EditStruct.Cases.Length][];
			for (int i = 0; i < cases.Length; i++)
			{
				cases[i] = new Case[EditStruct.Cases[0].Length + count];
			}

			int origine = this.PosOrigineSelection()[0];
			for (int i = 0; i < cases.Length; i++)
			{
				for (int j = 0; j < origine; j++)
				{
					cases[i][j] = EditStruct.Cases[i][j];
				}
				for (int j = origine + count; j < cases[i].Length; j++)
				{
					cases[i][j] = EditStruct.Cases[i][j - count];
				}
			}

			EditStruct.Cases = cases;
			VisualStruct.Cases = cases;
			RefreshTotal();
			IsSaved = false;
		}
		/// <summary>
		/// Removes every distinct row that holds a selected cell, after a confirmation. At least
		/// one row must remain. Deleting rows 1 and 3 out of 5 leaves old rows 0, 2 and 4.
		/// </summary>
		private void supprimerLignesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			List<int> rows = new List<int>();
			foreach (DataGridViewCell cell in gridView.SelectedCells)
			{
				if (!rows.Contains(cell.RowIndex))
					rows.Add(cell.RowIndex);
			}

			if (EditStruct.Cases.Length - rows.Count <= 0)
			{
				MessageBox.Show("Vous ne pouvez pas supprimer toutes les lignes.", "Opération impossible");
				return;
			}

			if (MessageBox.Show("Êtes-vous sûr de vouloir supprimer ces lignes ?", "Message de confirmation", MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;

			Case[][] cases = new Case[EditStruct.Cases.Length - rows.Count][];
			for (int i = 0; i < cases.Length; i++)
			{
				cases[i] = new Case[EditStruct.Cases[0].Length];
			}

			int removed = 0;
			// removed counts the deleted rows seen so far, which gives the compacted index i -
			// removed.
			for (int i = 0; i < EditStruct.Cases.Length; i++)
			{
				if (rows.Contains(i))
					removed++;
				else
					cases[i - removed] = EditStruct.Cases[i];
			}

			EditStruct.Cases = cases;
			VisualStruct.Cases = cases;
			RefreshTotal();
			IsSaved = false;
		}
		/// <summary>
		/// Removes every distinct column that holds a selected cell. The same rules apply as for
		/// rows, and the compaction restarts for each row.
		/// </summary>
		private void supprimerColonnesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			List<int> columns = new List<int>();
			foreach (DataGridViewCell cell in gridView.SelectedCells)
			{
				if (!columns.Contains(cell.ColumnIndex))
					columns.Add(cell.ColumnIndex);
			}

			if (EditStruct.Cases[0].Length - columns.Count <= 0)
			{
				MessageBox.Show("Vous ne pouvez pas supprimer toutes les colonnes.", "Opération impossible");
				return;
			}

			if (MessageBox.Show("Êtes-vous sûr de vouloir supprimer ces colonnes ?", "Message de confirmation", MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;

			Case[][] cases = new Case[EditStruct.Cases.Length][];
			for (int i = 0; i < cases.Length; i++)
			{
				cases[i] = new Case[EditStruct.Cases[0].Length - columns.Count];
			}

			for (int i = 0; i < EditStruct.Cases.Length; i++)
			{
				int removed = 0;
				for (int j = 0; j < EditStruct.Cases[0].Length; j++)
				{
					if (columns.Contains(j))
						removed++;
					else
						cases[i][j - removed] = EditStruct.Cases[i][j];
				}
			}

			EditStruct.Cases = cases;
			VisualStruct.Cases = cases;
			RefreshTotal();
			IsSaved = false;
		}
		#endregion

		/// <summary>
		/// Sets every selected cell to c in both structures and on the grid. The whole operation is
		/// refused if any selected cell shows an object.
		/// </summary>
		private void ModifStructure(Case c)
		{
			if (!this.VerifCasesSelectedForStruct())
				return;

			foreach (DataGridViewCell cell in gridView.SelectedCells)
			{
				EditStruct.Cases[cell.RowIndex][cell.ColumnIndex] = c;
				VisualStruct.Cases[cell.RowIndex][cell.ColumnIndex] = c;
				gridView[cell.ColumnIndex, cell.RowIndex].Value = Typo.CaseToTypo(c);
			}
			IsSaved = false;
		}
		/// <summary>
		/// Places, edits or removes one object of type T at the selection's top-left cell. The
		/// target cell must be empty or already show T's symbol. It finds T's list in the edited
		/// level and in the game level, looks for an existing entry at that cell, and opens T's
		/// dialog. Yes adds or replaces the entry in both lists; No removes an existing one.
		/// </summary>
		public void ModifObject<T>() where T : LinkedObject, new()
		{
			int[] p = this.PosOrigineSelection();
			int x = p[0];
			int y = p[1];

			if (!this.VerifCaseForObject(x, y, Typo.ObjectToTypo(new T())))
				return;

			// vérifie si un objet existe déjà
			bool inList = false;
			int number = -1;
			List<T> list = new List<T>();

			{// génère une liste depuis le type demander
				NiveauPara level = EditLevel as NiveauPara;
				// T is resolved when the method runs, so these type tests on the empty list pick
				// the level list that matches T.
				if (list is List<FleurEnergie>)
					list = level.Fleurs as List<T>;
				else if (list is List<Dalle>)
					list = level.Dalles as List<T>;
				else if (list is List<Drainage>)
					list = level.Drainages as List<T>;
				else if (list is List<Pilier>)
					list = level.Piliers as List<T>;
				else if (list is List<MurLumiere>)
					list = level.MurLumieres as List<T>;
				else if (list is List<Diapason>)
					list = level.Diapasons as List<T>;
			}
			List<T> gamelist = new List<T>();
			{// génère une liste depuis le type demander
				NiveauPara level = Game.Level as NiveauPara;
				if (gamelist is List<FleurEnergie>)
					gamelist = level.Fleurs as List<T>;
				else if (gamelist is List<Dalle>)
					gamelist = level.Dalles as List<T>;
				else if (gamelist is List<Drainage>)
					gamelist = level.Drainages as List<T>;
				else if (gamelist is List<Pilier>)
					gamelist = level.Piliers as List<T>;
				else if (gamelist is List<MurLumiere>)
					gamelist = level.MurLumieres as List<T>;
				else if (gamelist is List<Diapason>)
					gamelist = level.Diapasons as List<T>;
			}

			// Reached when T is not one of the six handled types or the level's list is not a
			// List<T>.
			if (list == null) throw new NullReferenceException();
			for(int i = 0; i < list.Count; i++)
			{
				if (list[i].Case.X == x && list[i].Case.Y == y)
				{
					number = i;
					inList = true;
					break;
				}
			}
			IDialogLinkedObject<T> dialog;
			if (list is List<FleurEnergie>)
				dialog = new DialogFleur() as IDialogLinkedObject<T>;
			else if (list is List<Dalle>)
				dialog = new DialogDalle() as IDialogLinkedObject<T>;
			else if (list is List<Drainage>)
				dialog = new DialogDrainage() as IDialogLinkedObject<T>;
			else if (list is List<Pilier>)
				dialog = new DialogPilier() as IDialogLinkedObject<T>;
			else if (list is List<MurLumiere>)
				dialog = new DialogMurLumiere() as IDialogLinkedObject<T>;
			else if (list is List<Diapason>)
				dialog = new DialogDiapason() as IDialogLinkedObject<T>;
			else
				dialog = new DialogFleur() as IDialogLinkedObject<T>;

			// initialisation des dialogues
			if (inList)
				dialog.InitializeValue(list[number]);
			else if (gamelist is List<Drainage>)
			{
				int length = 1;
				// The length is 1 plus the number of consecutive Vide cells below y in this
				// column, stopping at the first cell that is not Vide. With rows y+1 and y+2 empty
				// and y+3 Plein, the length is 3. Less than 3 means fewer than two empty cells
				// below, and placement is refused.
				while ((EditLevel as NiveauPara).Structure.Cases[y + length][x] == Case.Vide)
				{
					length++;
				}
				if (length < 3)
				{
					MessageBox.Show("Il n'y a pas assez d'espace pour placer cet objet.", "Opération impossible");
					return;
				}
				(dialog as DialogDrainage).InitializeValue(length);
			}
			else if (gamelist is List<MurLumiere>)
			{
				int length = 1;
				// Same vertical space measurement as for Drainage.
				while ((EditLevel as NiveauPara).Structure.Cases[y + length][x] == Case.Vide)
				{
					length++;
				}
				if (length < 3)
				{
					MessageBox.Show("Il n'y a pas assez d'espace pour placer cet objet.", "Opération impossible");
					return;
				}
				(dialog as DialogMurLumiere).InitializeValue(length);
			}
			else
				dialog.InitializeValue();

			// dialogues
			DialogResult result = dialog.ShowDialog();
			// Only Yes and No change anything; any other result leaves the lists as they are.
			switch (result)
			{
				case DialogResult.Yes:
					if (inList)
					{
						list[number] = DialogToInitialize<T>(dialog, x, y);
						// The game gets its own instance, built from the same dialog values and
						// with its content loaded; the edited level's copy stays without content.
						T gameObject = DialogToInitialize<T>(dialog, x, y);
						gameObject.LoadContent(Ressources);
						gamelist[number] = gameObject;
					}
					else
					{
						list.Add(DialogToInitialize<T>(dialog, x, y));
						T gameObject = DialogToInitialize<T>(dialog, x, y);
						gameObject.LoadContent(Ressources);
						gamelist.Add(gameObject);
						DrawObject<T>(gameObject);
					}
					break;
				case DialogResult.No:
					if (!inList)
						return;
					EraseObject<T>(list[number]);
					list.RemoveAt(number);
					// The same index is valid in the game list because both lists are changed in
					// step.
					gamelist.RemoveAt(number);
					break;
			}
			IsSaved = false;
		}
		/// <summary>
		/// Génère le contenu d'un Dialog
		/// </summary>
		/// <param name="x">x/Origine</param>
		/// <param name="y">y/Origine</param>
		private static T DialogToInitialize<T>(IDialogLinkedObject<T> dialog, int x, int y) where T : LinkedObject, new()
		{
			T o = new T();
			bool active = dialog.Active;
			bool inverted = dialog.InvertedSignal;
			int canal = dialog.Canal;

			switch (typeof(T).Name)
			{
				case "FleurEnergie":
					var fleur = o as FleurEnergie;
					var dialogFleur = dialog as DialogFleur;
					if (fleur != null && dialogFleur != null)
						fleur.Initialize(x, y, dialogFleur.Nombre, active, canal, inverted);
					break;

				case "Dalle":
					var dalle = o as Dalle;
					var dialogDalle = dialog as DialogDalle;
					if (dalle != null && dialogDalle != null)
						dalle.Initialize(x, y, canal, dialogDalle.Type, dialogDalle.Activation, active, inverted);
					break;

				case "Drainage":
					var drainage = o as Drainage;
					var dialogDrainage = dialog as DialogDrainage;
					if (drainage != null && dialogDrainage != null)
						drainage.Initialize(x, y, dialogDrainage.Longueur, dialogDrainage.Type, dialogDrainage.Energie, active, canal, inverted);
					break;

				case "Pilier":
					var pilier = o as Pilier;
					var dialogPilier = dialog as DialogPilier;
					if (pilier != null && dialogPilier != null)
						pilier.Initialize(x, y, dialogPilier.Longueur, dialogPilier.Taille, dialogPilier.Sens, dialogPilier.Speed, active, dialogPilier.Type, canal, inverted);
					break;

				case "MurLumiere":
					var murlum = o as MurLumiere;
					var dialogMurLumiere = dialog as DialogMurLumiere;
					if (murlum != null && dialogMurLumiere != null)
						murlum.Initialize(x, y, dialogMurLumiere.Longueur, active, canal, inverted);
					break;

				case "Diapason":
					var diapason = o as Diapason;
					if (diapason != null)
						diapason.Initialize(x, y, active, canal, inverted);
					break;
			}
			return o;
		}

		/// <summary>
		/// If the grid's size differs from EditStruct, it rebuilds the columns and rows, naming
		/// each by its index. Otherwise it rewrites only the values. It then draws every object of
		/// the edited level over the structure symbols, so a cell that holds an object shows the
		/// object's symbol.
		/// </summary>
		public void RefreshTotal()
		{
			if (gridView.Columns.Count != EditStruct.Cases[0].Length || gridView.Rows.Count != EditStruct.Cases.Length)
			{
				gridView.Columns.Clear();
				for (int i = 0; i < EditStruct.Cases[0].Length; i++)
				{
					gridView.Columns.Add(i + "", i + "");
					gridView.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
				}

				gridView.Rows.Clear();
				for (int i = 0; i < EditStruct.Cases.Length; i++)
				{
					object[] ligne = new object[EditStruct.Cases[i].Length];
					for (int j = 0; j < EditStruct.Cases[i].Length; j++)
					{
						ligne[j] = Typo.CaseToTypo(EditStruct.Cases[i][j]);
					}
					gridView.Rows.Add(ligne);
					gridView.Rows[gridView.Rows.Count - 1].HeaderCell.Value = i.ToString(System.Globalization.CultureInfo.InvariantCulture);
				}
			}
			else
			{
				for (int i = 0; i < EditStruct.Cases.Length; i++)
				{
					for (int j = 0; j < EditStruct.Cases[0].Length; j++)
					{
						gridView[j, i].Value = Typo.CaseToTypo(EditStruct.Cases[i][j]);
					}
				}
			}
			var level = EditLevel as NiveauPara;
			foreach (var fleur in level.Fleurs)
			{
				DrawObject<FleurEnergie>(fleur);
			}
			foreach (var dalle in level.Dalles)
			{
				DrawObject<Dalle>(dalle);
			}
			foreach (var drain in level.Drainages)
			{
				DrawObject<Drainage>(drain);
			}
			foreach (var pilier in level.Piliers)
			{
				DrawObject<Pilier>(pilier);
			}
			foreach (var mLum in level.MurLumieres)
			{
				DrawObject<MurLumiere>(mLum);
			}
			foreach (var diap in level.Diapasons)
			{
				DrawObject<Diapason>(diap);
			}

			gridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCellsExceptHeader;
		}
		/// <summary>
		/// Drainage and MurLumiere fill Longueur cells downward from their cell. Pilier fills a
		/// horizontal span from X - Taille to X + Taille, so Taille 2 at column 5 covers columns 3
		/// to 7. Any other type fills a single cell.
		/// </summary>
		private void DrawObject<T>(T o) where T : LinkedObject
		{
			if (o is Drainage)
			{
				for (int i = 0; i < (o as Drainage).Longueur; i++)
				{
					this.gridView.Rows[o.Case.Y + i].Cells[o.Case.X].Value = Typo.ObjectToTypo(o);
				}
				return;
			}
			if (o is Pilier)
			{
				for (int i = -(o as Pilier).Taille; i <= (o as Pilier).Taille; i++)
				{
					this.gridView.Rows[o.Case.Y].Cells[o.Case.X + i].Value = Typo.ObjectToTypo(o);
				}
				return;
			}
			if (o is MurLumiere)
			{
				for (int i = 0; i < (o as MurLumiere).Longueur; i++)
				{
					this.gridView.Rows[o.Case.Y + i].Cells[o.Case.X].Value = Typo.ObjectToTypo(o);
				}
				return;
			}
			this.gridView.Rows[o.Case.Y].Cells[o.Case.X].Value = Typo.ObjectToTypo(o);
		}
		/// <summary>
		/// Covers the same cells as DrawObject and puts back each cell's structure symbol from
		/// EditStruct.
		/// </summary>
		private void EraseObject<T>(T o) where T : LinkedObject
		{
			if (o is Drainage)
			{
				for (int i = 0; i < (o as Drainage).Longueur; i++)
				{
					this.gridView[o.Case.X, o.Case.Y + i].Value = Typo.CaseToTypo(EditStruct.Cases[o.Case.Y + i][o.Case.X]);
				}
				return;
			}
			if (o is Pilier)
			{
				for (int i = -(o as Pilier).Taille; i <= (o as Pilier).Taille; i++)
				{
					this.gridView[o.Case.X + i, o.Case.Y].Value = Typo.CaseToTypo(EditStruct.Cases[o.Case.Y][o.Case.X + i]);
				}
				return;
			}
			if (o is MurLumiere)
			{
				for (int i = 0; i < (o as MurLumiere).Longueur; i++)
				{
					this.gridView[o.Case.X, o.Case.Y + i].Value = Typo.CaseToTypo(EditStruct.Cases[o.Case.Y + i][o.Case.X]);
				}
				return;
			}
			this.gridView[o.Case.X, o.Case.Y].Value = Typo.CaseToTypo(EditStruct.Cases[o.Case.Y][o.Case.X]);
		}

		/// <summary>
		/// Accepts a cell that is empty or already shows the same object symbol, so an existing
		/// object can be edited in place.
		/// </summary>
		private bool VerifCaseForObject(int x, int y, string typo)
		{
			if ((string)gridView[x, y].Value != Typo.Vide && (string)gridView[x, y].Value != typo)
			{
				MessageBox.Show("Vous ne pouvez pas mettre un objet sur une case occupée.", "Opération impossible");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Structure edits are allowed only where every selected cell shows Vide, Plein or
		/// Barriere.
		/// </summary>
		private bool VerifCasesSelectedForStruct()
		{
			foreach (DataGridViewCell cell in gridView.SelectedCells)
			{
				if ((string)gridView[cell.ColumnIndex, cell.RowIndex].Value != Typo.Vide &&
					(string)gridView[cell.ColumnIndex, cell.RowIndex].Value != Typo.Plein &&
					(string)gridView[cell.ColumnIndex, cell.RowIndex].Value != Typo.Barriere)
				{
					MessageBox.Show("Un objet est présent dans la zone sélectionné.", "Opération impossible");
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Returns {minimum column, minimum row} over the selected cells, which is not necessarily
		/// one selected cell. With no selection, both values stay int.MaxValue.
		/// </summary>
		private int[] PosOrigineSelection()
		{
			int[] r = new int[2] { int.MaxValue, int.MaxValue };
			foreach (DataGridViewCell cell in gridView.SelectedCells)
			{
				if (cell.ColumnIndex < r[0])
					r[0] = cell.ColumnIndex;
				if (cell.RowIndex < r[1])
					r[1] = cell.RowIndex;
			}
			return r;
		}

		/// <summary>
		/// Maps structure values and object types to the single-symbol strings shown in the grid;
		/// occupancy checks compare against these strings.
		/// </summary>
		public static class Typo
		{
			public const string Vide = "";
			public const string Plein = "#";
			public const string Barriere = "¤";

			public const string Fleur = "£";
			public const string Dalle = "_";
			public const string Drainage = "*";
			public const string Pilier = "=";
			public const string MurLumiere = "I";
			public const string Diapason = "Y";

			/// <summary>
			/// Values other than Plein and Barriere fall through to Vide.
			/// </summary>
			public static string CaseToTypo(Case c)
			{
				switch (c)
				{
					default:
					case Case.Vide:
						return Vide;
					case Case.Plein:
						return Plein;
					case Case.Barriere:
						return Barriere;
				}
			}
			/// <summary>
			/// Checks the type against each object kind; any other LinkedObject is shown as Vide.
			/// </summary>
			public static string ObjectToTypo(LinkedObject o)
			{
				if (o is FleurEnergie)
					return Fleur;
				if (o is Dalle)
					return Dalle;
				if (o is Drainage)
					return Drainage;
				if (o is Pilier)
					return Pilier;
				if (o is MurLumiere)
					return MurLumiere;
				if (o is Diapason)
					return Diapason;
				return Vide;
			}
		}

		/// <summary>
		/// Disposes the designer components container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Control
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGridView gridView;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem copierToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem collerToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem tailleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem insererLignesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem insererColonnesToolStripMenuItem;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton NewButton;
		private System.Windows.Forms.ToolStripButton chargerButton;
		private System.Windows.Forms.ToolStripButton SauvegarderButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton LancerButton;
		private System.Windows.Forms.ToolStripButton ScriptButton;
		private System.Windows.Forms.ToolStripButton TriggerButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem supprimerLignesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem supprimerColonnesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem checkpointToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripButton SwitchsButton;
		private System.Windows.Forms.ToolStripButton SaveAsButton;
		private System.Windows.Forms.ToolStripMenuItem videToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fleurToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pleinToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem barrièreToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem drainageToolStripMenuItem;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel statusCaseSelect;
		private System.Windows.Forms.ToolStripMenuItem dalleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pilierToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem murLumiereToolStripMenuItem;
		private ToolStripMenuItem diapasonToolStripMenuItem;
		/// <summary>
		/// Builds the layout. The grid is read-only and uses cell selection, users cannot add or
		/// delete rows, and it uses the context menu for structure and object edits. The toolbar
		/// carries the file, script, trigger and run actions, and every handler above is wired
		/// here.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditeurPara));
            this.gridView = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.videToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pleinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.barrièreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.fleurToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dalleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drainageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pilierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.murLumiereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diapasonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkpointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.copierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tailleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insererLignesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insererColonnesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.supprimerLignesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supprimerColonnesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.NewButton = new System.Windows.Forms.ToolStripButton();
            this.chargerButton = new System.Windows.Forms.ToolStripButton();
            this.SauvegarderButton = new System.Windows.Forms.ToolStripButton();
            this.SaveAsButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ScriptButton = new System.Windows.Forms.ToolStripButton();
            this.TriggerButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.SwitchsButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.LancerButton = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusCaseSelect = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridView
            // 
            this.gridView.AllowUserToAddRows = false;
            this.gridView.AllowUserToDeleteRows = false;
            this.gridView.AllowUserToResizeColumns = false;
            this.gridView.AllowUserToResizeRows = false;
            this.gridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridView.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridView.Location = new System.Drawing.Point(13, 28);
            this.gridView.Name = "gridView";
            this.gridView.ReadOnly = true;
            this.gridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.gridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridView.Size = new System.Drawing.Size(599, 431);
            this.gridView.TabIndex = 0;
            this.gridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridView_CellDoubleClick);
            this.gridView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridView_CellMouseDown);
            this.gridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridView_ColumnHeaderMouseClick);
            this.gridView.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridView_RowHeaderMouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.videToolStripMenuItem,
            this.pleinToolStripMenuItem,
            this.barrièreToolStripMenuItem,
            this.toolStripSeparator1,
            this.fleurToolStripMenuItem,
            this.dalleToolStripMenuItem,
            this.drainageToolStripMenuItem,
            this.pilierToolStripMenuItem,
            this.murLumiereToolStripMenuItem,
            this.diapasonToolStripMenuItem,
            this.checkpointToolStripMenuItem,
            this.toolStripSeparator6,
            this.copierToolStripMenuItem,
            this.collerToolStripMenuItem,
            this.toolStripSeparator2,
            this.tailleToolStripMenuItem,
            this.insererLignesToolStripMenuItem,
            this.insererColonnesToolStripMenuItem,
            this.toolStripSeparator5,
            this.supprimerLignesToolStripMenuItem,
            this.supprimerColonnesToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(181, 402);
            // 
            // videToolStripMenuItem
            // 
            this.videToolStripMenuItem.Name = "videToolStripMenuItem";
            this.videToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.videToolStripMenuItem.Text = "Vide";
            this.videToolStripMenuItem.Click += new System.EventHandler(this.videToolStripMenuItem_Click);
            // 
            // pleinToolStripMenuItem
            // 
            this.pleinToolStripMenuItem.Name = "pleinToolStripMenuItem";
            this.pleinToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.pleinToolStripMenuItem.Text = "Plein";
            this.pleinToolStripMenuItem.Click += new System.EventHandler(this.pleinToolStripMenuItem_Click);
            // 
            // barrièreToolStripMenuItem
            // 
            this.barrièreToolStripMenuItem.Name = "barrièreToolStripMenuItem";
            this.barrièreToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.barrièreToolStripMenuItem.Text = "Barrière";
            this.barrièreToolStripMenuItem.Click += new System.EventHandler(this.barrièreToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // fleurToolStripMenuItem
            // 
            this.fleurToolStripMenuItem.Name = "fleurToolStripMenuItem";
            this.fleurToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.fleurToolStripMenuItem.Text = "Fleur";
            this.fleurToolStripMenuItem.Click += new System.EventHandler(this.fleurToolStripMenuItem_Click);
            // 
            // dalleToolStripMenuItem
            // 
            this.dalleToolStripMenuItem.Name = "dalleToolStripMenuItem";
            this.dalleToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.dalleToolStripMenuItem.Text = "Dalle";
            this.dalleToolStripMenuItem.Click += new System.EventHandler(this.dalleToolStripMenuItem_Click);
            // 
            // drainageToolStripMenuItem
            // 
            this.drainageToolStripMenuItem.Name = "drainageToolStripMenuItem";
            this.drainageToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.drainageToolStripMenuItem.Text = "Drainage";
            this.drainageToolStripMenuItem.Click += new System.EventHandler(this.drainageToolStripMenuItem_Click);
            // 
            // pilierToolStripMenuItem
            // 
            this.pilierToolStripMenuItem.Name = "pilierToolStripMenuItem";
            this.pilierToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.pilierToolStripMenuItem.Text = "Pilier";
            this.pilierToolStripMenuItem.Click += new System.EventHandler(this.pilierToolStripMenuItem_Click);
            // 
            // murLumiereToolStripMenuItem
            // 
            this.murLumiereToolStripMenuItem.Name = "murLumiereToolStripMenuItem";
            this.murLumiereToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.murLumiereToolStripMenuItem.Text = "MurLumiere";
            this.murLumiereToolStripMenuItem.Click += new System.EventHandler(this.murLumiereToolStripMenuItem_Click);
            // 
            // diapasonToolStripMenuItem
            // 
            this.diapasonToolStripMenuItem.Name = "diapasonToolStripMenuItem";
            this.diapasonToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.diapasonToolStripMenuItem.Text = "Diapason";
            this.diapasonToolStripMenuItem.Click += new System.EventHandler(this.diapasonToolStripMenuItem_Click);
            // 
            // checkpointToolStripMenuItem
            // 
            this.checkpointToolStripMenuItem.Name = "checkpointToolStripMenuItem";
            this.checkpointToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.checkpointToolStripMenuItem.Text = "Checkpoint";
            this.checkpointToolStripMenuItem.Click += new System.EventHandler(this.checkpointToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(177, 6);
            // 
            // copierToolStripMenuItem
            // 
            this.copierToolStripMenuItem.Name = "copierToolStripMenuItem";
            this.copierToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.copierToolStripMenuItem.Text = "Copier";
            this.copierToolStripMenuItem.Click += new System.EventHandler(this.copierToolStripMenuItem_Click);
            // 
            // collerToolStripMenuItem
            // 
            this.collerToolStripMenuItem.Name = "collerToolStripMenuItem";
            this.collerToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.collerToolStripMenuItem.Text = "Coller";
            this.collerToolStripMenuItem.Click += new System.EventHandler(this.collerToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // tailleToolStripMenuItem
            // 
            this.tailleToolStripMenuItem.Name = "tailleToolStripMenuItem";
            this.tailleToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.tailleToolStripMenuItem.Text = "Taille...";
            this.tailleToolStripMenuItem.Click += new System.EventHandler(this.tailleToolStripMenuItem_Click);
            // 
            // insererLignesToolStripMenuItem
            // 
            this.insererLignesToolStripMenuItem.Name = "insererLignesToolStripMenuItem";
            this.insererLignesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.insererLignesToolStripMenuItem.Text = "Insérer lignes...";
            this.insererLignesToolStripMenuItem.Click += new System.EventHandler(this.insererLignesToolStripMenuItem_Click);
            // 
            // insererColonnesToolStripMenuItem
            // 
            this.insererColonnesToolStripMenuItem.Name = "insererColonnesToolStripMenuItem";
            this.insererColonnesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.insererColonnesToolStripMenuItem.Text = "Insérer colonnes...";
            this.insererColonnesToolStripMenuItem.Click += new System.EventHandler(this.insererColonnesToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(177, 6);
            // 
            // supprimerLignesToolStripMenuItem
            // 
            this.supprimerLignesToolStripMenuItem.Name = "supprimerLignesToolStripMenuItem";
            this.supprimerLignesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.supprimerLignesToolStripMenuItem.Text = "Supprimer lignes";
            this.supprimerLignesToolStripMenuItem.Click += new System.EventHandler(this.supprimerLignesToolStripMenuItem_Click);
            // 
            // supprimerColonnesToolStripMenuItem
            // 
            this.supprimerColonnesToolStripMenuItem.Name = "supprimerColonnesToolStripMenuItem";
            this.supprimerColonnesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.supprimerColonnesToolStripMenuItem.Text = "Supprimer colonnes";
            this.supprimerColonnesToolStripMenuItem.Click += new System.EventHandler(this.supprimerColonnesToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewButton,
            this.chargerButton,
            this.SauvegarderButton,
            this.SaveAsButton,
            this.toolStripSeparator4,
            this.ScriptButton,
            this.TriggerButton,
            this.toolStripSeparator7,
            this.SwitchsButton,
            this.toolStripSeparator3,
            this.LancerButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(624, 25);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // NewButton
            // 
            this.NewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.NewButton.Image = ((System.Drawing.Image)(resources.GetObject("NewButton.Image")));
            this.NewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewButton.Name = "NewButton";
            this.NewButton.Size = new System.Drawing.Size(23, 22);
            this.NewButton.Text = "New";
            this.NewButton.Click += new System.EventHandler(this.NewButton_Click);
            // 
            // chargerButton
            // 
            this.chargerButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.chargerButton.Image = ((System.Drawing.Image)(resources.GetObject("chargerButton.Image")));
            this.chargerButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.chargerButton.Name = "chargerButton";
            this.chargerButton.Size = new System.Drawing.Size(23, 22);
            this.chargerButton.Text = "Load";
            this.chargerButton.Click += new System.EventHandler(this.ChargerButton_Click);
            // 
            // SauvegarderButton
            // 
            this.SauvegarderButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SauvegarderButton.Image = ((System.Drawing.Image)(resources.GetObject("SauvegarderButton.Image")));
            this.SauvegarderButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SauvegarderButton.Name = "SauvegarderButton";
            this.SauvegarderButton.Size = new System.Drawing.Size(23, 22);
            this.SauvegarderButton.Text = "Save";
            this.SauvegarderButton.Click += new System.EventHandler(this.SauvegarderButton_Click);
            // 
            // SaveAsButton
            // 
            this.SaveAsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveAsButton.Image = ((System.Drawing.Image)(resources.GetObject("SaveAsButton.Image")));
            this.SaveAsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveAsButton.Name = "SaveAsButton";
            this.SaveAsButton.Size = new System.Drawing.Size(23, 22);
            this.SaveAsButton.Text = "Save as...";
            this.SaveAsButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // ScriptButton
            // 
            this.ScriptButton.Image = ((System.Drawing.Image)(resources.GetObject("ScriptButton.Image")));
            this.ScriptButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ScriptButton.Name = "ScriptButton";
            this.ScriptButton.Size = new System.Drawing.Size(62, 22);
            this.ScriptButton.Text = "Scripts";
            this.ScriptButton.Click += new System.EventHandler(this.ScriptButton_Click);
            // 
            // TriggerButton
            // 
            this.TriggerButton.Image = ((System.Drawing.Image)(resources.GetObject("TriggerButton.Image")));
            this.TriggerButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TriggerButton.Name = "TriggerButton";
            this.TriggerButton.Size = new System.Drawing.Size(70, 22);
            this.TriggerButton.Text = "Triggers";
            this.TriggerButton.Click += new System.EventHandler(this.TriggerButton_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // SwitchsButton
            // 
            this.SwitchsButton.CheckOnClick = true;
            this.SwitchsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SwitchsButton.Image = ((System.Drawing.Image)(resources.GetObject("SwitchsButton.Image")));
            this.SwitchsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SwitchsButton.Name = "SwitchsButton";
            this.SwitchsButton.Size = new System.Drawing.Size(23, 22);
            this.SwitchsButton.Text = "Switchs";
            this.SwitchsButton.Click += new System.EventHandler(this.SwitchsButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // LancerButton
            // 
            this.LancerButton.Image = ((System.Drawing.Image)(resources.GetObject("LancerButton.Image")));
            this.LancerButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LancerButton.Name = "LancerButton";
            this.LancerButton.Size = new System.Drawing.Size(71, 22);
            this.LancerButton.Text = "Executer";
            this.LancerButton.Click += new System.EventHandler(this.LancerButton_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusCaseSelect});
            this.statusStrip1.Location = new System.Drawing.Point(0, 473);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(624, 22);
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusCaseSelect
            // 
            this.statusCaseSelect.Name = "statusCaseSelect";
            this.statusCaseSelect.Size = new System.Drawing.Size(53, 17);
            this.statusCaseSelect.Text = "X:Y = 0:0";
            // 
            // EditeurPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 495);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.gridView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditeurPara";
            this.Text = "Editeur Parallèle";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Editeur_Structure_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion
	}
}
