/*
 * Property panel for one background, the entry _objet in the Fonds list of layer _couche. Each
 * edit is written to both the editor's EditLevel and the running Game's Level, so the two copies
 * stay in step, and then marks the editor unsaved. RefreshElements copies the model into the
 * controls, and _isRefresh keeps the ValueChanged events this raises from writing back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Xna.Framework;

namespace Papyrus.Editeur
{
    public class PropBackground : UserControl
    {
        /// <summary>
        /// Layer index into Couches; with _objet, fixed at construction for the life of the panel.
        /// </summary>
        private readonly int _couche;

        private readonly EditeurReel _editeur;

        private readonly int _objet;

        private IContainer components;
        private Label label1;
        private TextBox Asset;
        private Button buttonAsset;
        private Label label2;
        private NumericUpDown PositionX;
        private NumericUpDown PositionY;
        /// <summary>
        /// True while RefreshElements writes the controls, so ModifValeur ignores the ValueChanged
        /// events this causes.
        /// </summary>
        private bool _isRefresh;

        public PropBackground(EditeurReel editeur, int couche, int objet)
        {
            InitializeComponent();
            _editeur = editeur;
            _couche = couche;
            _objet = objet;
            _isRefresh = false;
            RefreshElements();
        }

        private void RefreshElements()
        {
            NiveauReel level = _editeur.EditLevel.AsNiveauReel;
            _isRefresh = true;
            Asset.Text = level.Couches[_couche].Fonds[_objet].Asset;
            PositionX.Value = (decimal) level.Couches[_couche].Fonds[_objet].Position.X;
            PositionY.Value = (decimal) level.Couches[_couche].Fonds[_objet].Position.Y;
            _isRefresh = false;
        }

        private void ModifValeur(object sender, EventArgs e)
        {
            if (_isRefresh)
                return;
            NiveauReel level = _editeur.EditLevel.AsNiveauReel;
            NiveauReel game = _editeur.Game.Level.AsNiveauReel;
            // Both axes are rebuilt from the two controls whichever one changed, and the same
            // vector goes to both level copies.
            level.Couches[_couche].Fonds[_objet].Position = new Vector2((float)PositionX.Value,(float)PositionY.Value);
            game.Couches[_couche].Fonds[_objet].Position = new Vector2((float)PositionX.Value,(float)PositionY.Value);
            _editeur.IsSaved = false;
        }

        private void buttonAsset_Click(object sender, EventArgs e)
        {
            using OpenFileDialog fd = new OpenFileDialog();
            fd.InitialDirectory = EditeurManager.ContentPath;
            if (fd.ShowDialog() != DialogResult.OK)
                return;
            NiveauReel level = _editeur.EditLevel.AsNiveauReel;
            NiveauReel game = _editeur.Game.Level.AsNiveauReel;
            if (fd.SafeFileName == null)
                return;
            // Everything after the first dot is dropped, e.g. "ciel.png" gives the asset name
            // "ciel".
            string asset = fd.SafeFileName.Split('.')[0];
            level.Couches[_couche].Fonds[_objet].Asset = asset;
            game.Couches[_couche].Fonds[_objet].Asset = asset;
            _editeur.IsSaved = false;
            // Both copies reload their content for the new asset before the panel rereads its
            // values.
            level.Couches[_couche].Fonds[_objet].LoadContent(_editeur.Ressources);
            game.Couches[_couche].Fonds[_objet].LoadContent(_editeur.Ressources);
            RefreshElements();
        }

        #region Liberation des ressources

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.Asset = new System.Windows.Forms.TextBox();
            this.buttonAsset = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.PositionX = new System.Windows.Forms.NumericUpDown();
            this.PositionY = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.PositionX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionY)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Asset";
            // 
            // Asset
            // 
            this.Asset.Location = new System.Drawing.Point(51, 7);
            this.Asset.Name = "Asset";
            this.Asset.ReadOnly = true;
            this.Asset.Size = new System.Drawing.Size(110, 20);
            this.Asset.TabIndex = 1;
            // 
            // buttonAsset
            // 
            this.buttonAsset.Location = new System.Drawing.Point(167, 7);
            this.buttonAsset.Name = "buttonAsset";
            this.buttonAsset.Size = new System.Drawing.Size(25, 23);
            this.buttonAsset.TabIndex = 2;
            this.buttonAsset.Text = "...";
            this.buttonAsset.UseVisualStyleBackColor = true;
            this.buttonAsset.Click += new System.EventHandler(this.buttonAsset_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Position";
            // 
            // PositionX
            // 
            this.PositionX.Location = new System.Drawing.Point(62, 32);
            this.PositionX.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.PositionX.Minimum = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.PositionX.Name = "PositionX";
            this.PositionX.Size = new System.Drawing.Size(62, 20);
            this.PositionX.TabIndex = 4;
            this.PositionX.ValueChanged += new System.EventHandler(this.ModifValeur);
            // 
            // PositionY
            // 
            this.PositionY.Location = new System.Drawing.Point(130, 32);
            this.PositionY.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.PositionY.Minimum = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.PositionY.Name = "PositionY";
            this.PositionY.Size = new System.Drawing.Size(62, 20);
            this.PositionY.TabIndex = 5;
            this.PositionY.ValueChanged += new System.EventHandler(this.ModifValeur);
            // 
            // PropBackground
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PositionY);
            this.Controls.Add(this.PositionX);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonAsset);
            this.Controls.Add(this.Asset);
            this.Controls.Add(this.label1);
            this.Name = "PropBackground";
            this.Size = new System.Drawing.Size(207, 63);
            ((System.ComponentModel.ISupportInitialize)(this.PositionX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionY)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
