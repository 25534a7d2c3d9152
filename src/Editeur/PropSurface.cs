/*
 * Panel that edits one collision surface, chosen by a layer index and a surface index.
 * RefreshElements copies position and size from the edited level into four number boxes. Any
 * change in a box runs ModifValeur, which writes all four values into both the edited level and
 * the running game level. The _isRefresh flag stops that write while the boxes are being filled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Glyph;
using Microsoft.Xna.Framework;

namespace Papyrus.Editeur
{
    /// <summary>
    /// Property panel for one collision surface (Couches[couche].Surfaces[objet]): position and size.
    /// </summary>
    public class PropSurface : UserControl
    {
        /// <summary>
        /// A layer index read again on every access, so both levels must keep the same surface at
        /// this layer and slot.
        /// </summary>
        private readonly int _couche;

        private readonly EditeurReel _editeur;

        /// <summary>
        /// The surface's index within that layer's Surfaces list.
        /// </summary>
        private readonly int _objet;

        private IContainer components;
        private Label label1;
        private NumericUpDown PositionX;
        private NumericUpDown PositionY;
        private Label label2;
        private NumericUpDown SizeW;
        private NumericUpDown SizeH;
        private bool _isRefresh;

        public PropSurface(EditeurReel editeur, int couche, int objet)
        {
            InitializeComponent();
            _editeur = editeur;
            _couche = couche;
            _objet = objet;
            _isRefresh = false;
            // This comes after the fields are set, because the refresh reads through them.
            RefreshElements();
        }

        private void RefreshElements()
        {
            NiveauReel level = _editeur.EditLevel.AsNiveauReel;
            // The flag keeps ModifValeur from writing half-refreshed values back.
            _isRefresh = true;
            PositionX.Value = (decimal) level.Couches[_couche].Surfaces[_objet].Position.X;
            PositionY.Value = (decimal) level.Couches[_couche].Surfaces[_objet].Position.Y;
            // The size boxes keep NumericUpDown's default minimum of 0, so a negative width or
            // height in the level throws here.
            SizeW.Value = (decimal) level.Couches[_couche].Surfaces[_objet].Size.X;
            SizeH.Value = (decimal) level.Couches[_couche].Surfaces[_objet].Size.Y;
            _isRefresh = false;
        }

        private void ModifValeur(object sender, EventArgs e)
        {
            if (_isRefresh)
                return;
            NiveauReel level = _editeur.EditLevel.AsNiveauReel;
            NiveauReel game = _editeur.Game.Level.AsNiveauReel;
            // Both the edited level and the running one get the change, so collisions follow at
            // once.
            foreach (Surface surface in new[] { level.Couches[_couche].Surfaces[_objet], game.Couches[_couche].Surfaces[_objet] })
            {
                // Position and size are rebuilt from all four boxes whichever one changed, e.g.
                // boxes 10, 20, 64, 32 give Position (10, 20) and Size (64, 32).
                surface.Position = new Vector2((float)PositionX.Value, (float)PositionY.Value);
                surface.Size = new Vector2((float)SizeW.Value, (float)SizeH.Value);
            }
            // The level counts as unsaved after any write.
            _editeur.IsSaved = false;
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
        /// Designer layout: the position boxes span -999999999 to 999999999, the size boxes 0 to
        /// 999999999, and all four raise ModifValeur on ValueChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.PositionX = new System.Windows.Forms.NumericUpDown();
            this.PositionY = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.SizeW = new System.Windows.Forms.NumericUpDown();
            this.SizeH = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.PositionX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SizeW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SizeH)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Text = "Position";
            // 
            // PositionX
            // 
            this.PositionX.Location = new System.Drawing.Point(62, 8);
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
            this.PositionX.TabIndex = 0;
            this.PositionX.ValueChanged += new System.EventHandler(this.ModifValeur);
            // 
            // PositionY
            // 
            this.PositionY.Location = new System.Drawing.Point(130, 8);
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
            this.PositionY.TabIndex = 1;
            this.PositionY.ValueChanged += new System.EventHandler(this.ModifValeur);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 35);
            this.label2.Name = "label2";
            this.label2.Text = "Taille";
            // 
            // SizeW
            // 
            this.SizeW.Location = new System.Drawing.Point(62, 33);
            this.SizeW.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.SizeW.Name = "SizeW";
            this.SizeW.Size = new System.Drawing.Size(62, 20);
            this.SizeW.TabIndex = 2;
            this.SizeW.ValueChanged += new System.EventHandler(this.ModifValeur);
            // 
            // SizeH
            // 
            this.SizeH.Location = new System.Drawing.Point(130, 33);
            this.SizeH.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.SizeH.Name = "SizeH";
            this.SizeH.Size = new System.Drawing.Size(62, 20);
            this.SizeH.TabIndex = 3;
            this.SizeH.ValueChanged += new System.EventHandler(this.ModifValeur);
            // 
            // PropSurface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SizeH);
            this.Controls.Add(this.SizeW);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.PositionY);
            this.Controls.Add(this.PositionX);
            this.Controls.Add(this.label1);
            this.Name = "PropSurface";
            this.Size = new System.Drawing.Size(207, 63);
            ((System.ComponentModel.ISupportInitialize)(this.PositionX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SizeW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SizeH)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
