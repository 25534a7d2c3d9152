namespace Papyrus.Editeur
{
    partial class PropObject
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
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
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.PositionY = new System.Windows.Forms.NumericUpDown();
            this.PositionX = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonAsset = new System.Windows.Forms.Button();
            this.Asset = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PositionY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionX)).BeginInit();
            this.SuspendLayout();
            // 
            // PositionY
            // 
            this.PositionY.Location = new System.Drawing.Point(130, 33);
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
            this.PositionY.TabIndex = 11;
            this.PositionY.ValueChanged += new System.EventHandler(this.ModifValeur);
            // 
            // PositionX
            // 
            this.PositionX.Location = new System.Drawing.Point(62, 33);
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
            this.PositionX.TabIndex = 10;
            this.PositionX.ValueChanged += new System.EventHandler(this.ModifValeur);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Position";
            // 
            // buttonAsset
            // 
            this.buttonAsset.Location = new System.Drawing.Point(167, 8);
            this.buttonAsset.Name = "buttonAsset";
            this.buttonAsset.Size = new System.Drawing.Size(25, 23);
            this.buttonAsset.TabIndex = 8;
            this.buttonAsset.Text = "...";
            this.buttonAsset.UseVisualStyleBackColor = true;
            this.buttonAsset.Click += new System.EventHandler(this.buttonAsset_Click);
            // 
            // Asset
            // 
            this.Asset.Location = new System.Drawing.Point(51, 8);
            this.Asset.Name = "Asset";
            this.Asset.ReadOnly = true;
            this.Asset.Size = new System.Drawing.Size(110, 20);
            this.Asset.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Asset";
            // 
            // PropObject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PositionY);
            this.Controls.Add(this.PositionX);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonAsset);
            this.Controls.Add(this.Asset);
            this.Controls.Add(this.label1);
            this.Name = "PropObject";
            this.Size = new System.Drawing.Size(251, 188);
            ((System.ComponentModel.ISupportInitialize)(this.PositionY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionX)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown PositionY;
        private System.Windows.Forms.NumericUpDown PositionX;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonAsset;
        private System.Windows.Forms.TextBox Asset;
        private System.Windows.Forms.Label label1;
    }
}
