/*
 * Panel that edits one interactive decor object, chosen by a layer index and an object index.
 * RefreshElements copies the object's values from the edited level into the controls. Every edit
 * in a control then runs ModifValeur, which writes the values into both the edited level and the
 * running game level. The asset is changed only through a file dialog, which also reloads the
 * object's content in both levels. The _isRefresh flag keeps these two paths apart.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Xna.Framework;

namespace Papyrus.Editeur
{
    /// <summary>
    /// Property panel for one interactive decor object (Couches[couche].Objects[objet]): asset, position,
    /// the text shown when it is aimed at and the trigger it sets.
    /// </summary>
    public class PropInteractive : UserControl
    {
        /// <summary>
        /// A layer index, not a reference, so each access reads the current lists of both levels;
        /// both must hold the same object at this layer and slot.
        /// </summary>
        private readonly int _couche;

        private readonly EditeurReel _editeur;

        /// <summary>
        /// The object's index within that layer's Objects list.
        /// </summary>
        private readonly int _objet;

        private IContainer components;
        private Label label1;
        private TextBox Asset;
        private Button buttonAsset;
        private Label label2;
        private NumericUpDown PositionX;
        private NumericUpDown PositionY;
        private Label label3;
        private TextBox ActionName;
        private Label label4;
        private TextBox TriggerName;
        private bool _isRefresh;

        public PropInteractive(EditeurReel editeur, int couche, int objet)
        {
            InitializeComponent();
            _editeur = editeur;
            _couche = couche;
            _objet = objet;
            _isRefresh = false;
            // This runs last, once the editor and the indices are set, because RefreshElements
            // reads through them.
            RefreshElements();
        }

        private void RefreshElements()
        {
            // Values are read only from the edited level, so the game level is assumed to hold the
            // same ones.
            NiveauReel level = _editeur.EditLevel.AsNiveauReel;
            // The flag keeps ModifValeur from writing half-refreshed values back.
            _isRefresh = true;
            Asset.Text = level.Couches[_couche].Objects[_objet].Asset;
            // The float becomes a decimal that must fall within ±999999999, the controls' range,
            // or the assignment throws.
            PositionX.Value = (decimal) level.Couches[_couche].Objects[_objet].Position.X;
            PositionY.Value = (decimal) level.Couches[_couche].Objects[_objet].Position.Y;
            ActionName.Text = level.Couches[_couche].Objects[_objet].ActionName;
            TriggerName.Text = level.Couches[_couche].Objects[_objet].TriggerName;
            _isRefresh = false;
        }

        /// <summary>
        /// Every keystroke or spin fires this method, and it writes all three values, not only the
        /// one that changed. The asset is not written here because its box is read-only.
        /// </summary>
        private void ModifValeur(object sender, EventArgs e)
        {
            if (_isRefresh)
                return;
            NiveauReel level = _editeur.EditLevel.AsNiveauReel;
            NiveauReel game = _editeur.Game.Level.AsNiveauReel;
            // Both the edited level and the running one get the change, so it shows at once. The
            // trigger name must be declared in the script's triggerlist.
            foreach (DecorObject objet in new[] { level.Couches[_couche].Objects[_objet], game.Couches[_couche].Objects[_objet] })
            {
                objet.Position = new Vector2((float)PositionX.Value, (float)PositionY.Value);
                objet.ActionName = ActionName.Text;
                objet.TriggerName = TriggerName.Text;
            }
            // Any change, even one that restores the old value, marks the level as unsaved.
            _editeur.IsSaved = false;
        }

        private void buttonAsset_Click(object sender, EventArgs e)
        {
            using OpenFileDialog fd = new OpenFileDialog();
            fd.InitialDirectory = EditeurManager.ContentPath;
            // A cancelled dialog leaves the object and the saved state untouched.
            if (fd.ShowDialog() != DialogResult.OK)
                return;
            NiveauReel level = _editeur.EditLevel.AsNiveauReel;
            NiveauReel game = _editeur.Game.Level.AsNiveauReel;
            // The asset name is the file name up to its first dot.
            string asset = fd.SafeFileName.Split('.')[0];
            level.Couches[_couche].Objects[_objet].Asset = asset;
            game.Couches[_couche].Objects[_objet].Asset = asset;
            _editeur.IsSaved = false;
            // Content is reloaded after the name is set, so each object loads its new asset.
            level.Couches[_couche].Objects[_objet].LoadContent(_editeur.Ressources);
            game.Couches[_couche].Objects[_objet].LoadContent(_editeur.Ressources);
            // This refresh shows the new asset name and resets the other boxes to the edited
            // level's values.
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

        /// <summary>
        /// Designer layout: PositionX and PositionY accept -999999999 to 999999999 and raise
        /// ModifValeur on ValueChanged. ActionName and TriggerName raise it on TextChanged, and
        /// Asset is read-only beside its "..." button.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.Asset = new System.Windows.Forms.TextBox();
            this.buttonAsset = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.PositionX = new System.Windows.Forms.NumericUpDown();
            this.PositionY = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.ActionName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TriggerName = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.PositionX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionY)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Text = "Asset";
            // 
            // Asset
            // 
            this.Asset.Location = new System.Drawing.Point(62, 7);
            this.Asset.Name = "Asset";
            this.Asset.ReadOnly = true;
            this.Asset.Size = new System.Drawing.Size(99, 20);
            this.Asset.TabIndex = 0;
            // 
            // buttonAsset
            // 
            this.buttonAsset.Location = new System.Drawing.Point(167, 5);
            this.buttonAsset.Name = "buttonAsset";
            this.buttonAsset.Size = new System.Drawing.Size(25, 23);
            this.buttonAsset.TabIndex = 1;
            this.buttonAsset.Text = "...";
            this.buttonAsset.UseVisualStyleBackColor = true;
            this.buttonAsset.Click += new System.EventHandler(this.buttonAsset_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 34);
            this.label2.Name = "label2";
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
            this.PositionX.TabIndex = 2;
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
            this.PositionY.TabIndex = 3;
            this.PositionY.ValueChanged += new System.EventHandler(this.ModifValeur);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 60);
            this.label3.Name = "label3";
            this.label3.Text = "Action";
            // 
            // ActionName
            // 
            this.ActionName.Location = new System.Drawing.Point(62, 57);
            this.ActionName.Name = "ActionName";
            this.ActionName.Size = new System.Drawing.Size(130, 20);
            this.ActionName.TabIndex = 4;
            this.ActionName.TextChanged += new System.EventHandler(this.ModifValeur);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 85);
            this.label4.Name = "label4";
            this.label4.Text = "Trigger";
            // 
            // TriggerName
            // 
            this.TriggerName.Location = new System.Drawing.Point(62, 82);
            this.TriggerName.Name = "TriggerName";
            this.TriggerName.Size = new System.Drawing.Size(130, 20);
            this.TriggerName.TabIndex = 5;
            this.TriggerName.TextChanged += new System.EventHandler(this.ModifValeur);
            // 
            // PropInteractive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TriggerName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ActionName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.PositionY);
            this.Controls.Add(this.PositionX);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonAsset);
            this.Controls.Add(this.Asset);
            this.Controls.Add(this.label1);
            this.Name = "PropInteractive";
            this.Size = new System.Drawing.Size(207, 110);
            ((System.ComponentModel.ISupportInitialize)(this.PositionX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionY)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
