/*
 * Shows each trigger's name and its Actif state in a read-only grid. InitializeValue keeps a
 * snapshot of rows in _tableau and fills the grid from it. UpdateValue builds a fresh snapshot on
 * each call. It clears and refills the grid only when some value at the same index differs from
 * the stored snapshot. It compares by index, so the dictionary must keep its order and must not
 * hold more entries than the stored snapshot.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Papyrus.Editeur
{
    public class SwitchViewer : Form
    {
        #region initialisation
        /// <summary>
        /// Constructeur par defaut d'un viewer de switch
        /// </summary>
        public SwitchViewer()
        {
            // The snapshot list exists before InitializeComponent and before any call to
            // InitializeValue.
            _tableau = new List<string[]>();
            InitializeComponent();
        }

        public void InitializeValue(Dictionary<string, Trigger> switchs)
        {
            var dgvr = dataGridView1.Rows;

            for (var i = 0; i < switchs.Count; i++)
            {
                // Each row is {key, Actif.ToString()}, so the value column reads "True" or
                // "False".
                _tableau.Add(new[] { switchs.ElementAt(i).Key, switchs.ElementAt(i).Value.Actif.ToString() });
            }

            foreach (var t in _tableau)
            {
                dgvr.Add(t);
            }
        }
        #endregion

        public void UpdateValue(Dictionary<string, Trigger> switchs)
        {
            // Petit hack bien ignoble mais qui fonctionne
            if (IsDisposed)
                return;

            var tempList = new List<string[]>();

            for (var i = 0; i < switchs.Count; i++)
            {
                tempList.Add(new[] { switchs.ElementAt(i).Key, switchs.ElementAt(i).Value.Actif.ToString() });
            }

            var hasChanged = false;

            for (var i = 0; i < switchs.Count; i++)
            {
                // Only the value column is compared. A renamed key whose state is unchanged does
                // not refresh the grid.
                if (tempList.ElementAt(i).ElementAt(1) != _tableau.ElementAt(i).ElementAt(1))
                {
                    hasChanged = true;
                }
            }

            if (!hasChanged)
                return;

            var dgvr = dataGridView1.Rows;
            dgvr.Clear();
            // The new snapshot becomes the reference for the next comparison.
            _tableau = tempList;

            foreach (var t in _tableau)
            {
                dgvr.Add(t);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchViewer));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Nom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Valeur = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Nom,
            this.Valeur});
            this.dataGridView1.Location = new System.Drawing.Point(12, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(244, 226);
            this.dataGridView1.TabIndex = 0;
            // 
            // Nom
            // 
            this.Nom.HeaderText = "Nom";
            this.Nom.Name = "Nom";
            this.Nom.ReadOnly = true;
            // 
            // Valeur
            // 
            this.Valeur.HeaderText = "Valeur";
            this.Valeur.Name = "Valeur";
            this.Valeur.ReadOnly = true;
            // 
            // SwitchViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 250);
            this.Controls.Add(this.dataGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SwitchViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Trigger Viewer";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        private IContainer components;
        private System.Windows.Forms.DataGridView dataGridView1;
        private List<string[]> _tableau;
        private DataGridViewTextBoxColumn Nom;
        private DataGridViewTextBoxColumn Valeur;
    }
}
