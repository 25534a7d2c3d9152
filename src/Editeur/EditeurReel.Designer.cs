namespace Papyrus.Editeur
{
    partial class EditeurReel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditeurReel));
            this.buttonAddElement = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.NewButton = new System.Windows.Forms.ToolStripButton();
            this.chargerButton = new System.Windows.Forms.ToolStripButton();
            this.SauvegarderButton = new System.Windows.Forms.ToolStripButton();
            this.SaveAsButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ScriptButton = new System.Windows.Forms.ToolStripButton();
            this.TriggerButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.CheckpointButton = new System.Windows.Forms.ToolStripButton();
            this.SurfacesButton = new System.Windows.Forms.ToolStripButton();
            this.SwitchsButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.LancerButton = new System.Windows.Forms.ToolStripButton();
            this.gridCouche = new System.Windows.Forms.DataGridView();
            this.Couche = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AddCouche = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.Profondeur = new System.Windows.Forms.NumericUpDown();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabFond = new System.Windows.Forms.TabPage();
            this.gridFond = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabDecor = new System.Windows.Forms.TabPage();
            this.gridDecor = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabObject = new System.Windows.Forms.TabPage();
            this.gridObject = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabSurface = new System.Windows.Forms.TabPage();
            this.gridSurface = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProfondeurButton = new System.Windows.Forms.Button();
            this.SupprCouche = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ActifCheckBox = new System.Windows.Forms.CheckBox();
            this.boxProp = new System.Windows.Forms.GroupBox();
            this.SupprElement = new System.Windows.Forms.Button();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCouche)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Profondeur)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabFond.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFond)).BeginInit();
            this.tabDecor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDecor)).BeginInit();
            this.tabObject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridObject)).BeginInit();
            this.tabSurface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSurface)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAddElement
            // 
            this.buttonAddElement.Location = new System.Drawing.Point(12, 504);
            this.buttonAddElement.Name = "buttonAddElement";
            this.buttonAddElement.Size = new System.Drawing.Size(138, 23);
            this.buttonAddElement.TabIndex = 2;
            this.buttonAddElement.Text = "AddElement";
            this.buttonAddElement.UseVisualStyleBackColor = true;
            this.buttonAddElement.Click += new System.EventHandler(this.buttonAddElement_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewButton,
            this.chargerButton,
            this.SauvegarderButton,
            this.SaveAsButton,
            this.toolStripSeparator1,
            this.ScriptButton,
            this.TriggerButton,
            this.toolStripSeparator3,
            this.CheckpointButton,
            this.SurfacesButton,
            this.SwitchsButton,
            this.toolStripSeparator2,
            this.LancerButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(503, 25);
            this.toolStrip1.TabIndex = 8;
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
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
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
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // CheckpointButton
            // 
            this.CheckpointButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CheckpointButton.Image = ((System.Drawing.Image)(resources.GetObject("CheckpointButton.Image")));
            this.CheckpointButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CheckpointButton.Name = "CheckpointButton";
            this.CheckpointButton.Size = new System.Drawing.Size(23, 22);
            this.CheckpointButton.Text = "Checkpoint";
            this.CheckpointButton.Click += new System.EventHandler(this.CheckpointButton_Click);
            // 
            // SurfacesButton
            // 
            this.SurfacesButton.CheckOnClick = true;
            this.SurfacesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SurfacesButton.Image = ((System.Drawing.Image)(resources.GetObject("SurfacesButton.Image")));
            this.SurfacesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SurfacesButton.Name = "SurfacesButton";
            this.SurfacesButton.Size = new System.Drawing.Size(23, 22);
            this.SurfacesButton.Text = "Surfaces";
            this.SurfacesButton.Click += new System.EventHandler(this.SurfacesButton_Click);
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
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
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
            // gridCouche
            // 
            this.gridCouche.AllowUserToAddRows = false;
            this.gridCouche.AllowUserToDeleteRows = false;
            this.gridCouche.AllowUserToResizeColumns = false;
            this.gridCouche.AllowUserToResizeRows = false;
            this.gridCouche.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridCouche.ColumnHeadersVisible = false;
            this.gridCouche.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Couche});
            this.gridCouche.Location = new System.Drawing.Point(13, 28);
            this.gridCouche.Name = "gridCouche";
            this.gridCouche.RowHeadersVisible = false;
            this.gridCouche.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridCouche.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridCouche.Size = new System.Drawing.Size(200, 150);
            this.gridCouche.TabIndex = 9;
            this.gridCouche.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridCouche_CellClick);
            // 
            // Couche
            // 
            this.Couche.HeaderText = "Couche";
            this.Couche.Name = "Couche";
            this.Couche.ReadOnly = true;
            this.Couche.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Couche.Width = 196;
            // 
            // AddCouche
            // 
            this.AddCouche.Location = new System.Drawing.Point(13, 184);
            this.AddCouche.Name = "AddCouche";
            this.AddCouche.Size = new System.Drawing.Size(137, 23);
            this.AddCouche.TabIndex = 10;
            this.AddCouche.Text = "Ajouter couche";
            this.AddCouche.UseVisualStyleBackColor = true;
            this.AddCouche.Click += new System.EventHandler(this.AddCouche_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Profondeur :";
            // 
            // Profondeur
            // 
            this.Profondeur.DecimalPlaces = 2;
            this.Profondeur.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.Profondeur.Location = new System.Drawing.Point(77, 37);
            this.Profondeur.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.Profondeur.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.Profondeur.Name = "Profondeur";
            this.Profondeur.Size = new System.Drawing.Size(81, 20);
            this.Profondeur.TabIndex = 12;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabFond);
            this.tabControl.Controls.Add(this.tabDecor);
            this.tabControl.Controls.Add(this.tabObject);
            this.tabControl.Controls.Add(this.tabSurface);
            this.tabControl.Location = new System.Drawing.Point(13, 283);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(201, 215);
            this.tabControl.TabIndex = 13;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabFond
            // 
            this.tabFond.Controls.Add(this.gridFond);
            this.tabFond.Location = new System.Drawing.Point(4, 22);
            this.tabFond.Name = "tabFond";
            this.tabFond.Padding = new System.Windows.Forms.Padding(3);
            this.tabFond.Size = new System.Drawing.Size(193, 189);
            this.tabFond.TabIndex = 0;
            this.tabFond.Text = "Fonds";
            this.tabFond.UseVisualStyleBackColor = true;
            // 
            // gridFond
            // 
            this.gridFond.AllowUserToAddRows = false;
            this.gridFond.AllowUserToDeleteRows = false;
            this.gridFond.AllowUserToResizeColumns = false;
            this.gridFond.AllowUserToResizeRows = false;
            this.gridFond.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFond.ColumnHeadersVisible = false;
            this.gridFond.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1});
            this.gridFond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFond.Location = new System.Drawing.Point(3, 3);
            this.gridFond.Name = "gridFond";
            this.gridFond.RowHeadersVisible = false;
            this.gridFond.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridFond.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridFond.Size = new System.Drawing.Size(187, 183);
            this.gridFond.TabIndex = 10;
            this.gridFond.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridElements_CellClick);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Couche";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.Width = 183;
            // 
            // tabDecor
            // 
            this.tabDecor.Controls.Add(this.gridDecor);
            this.tabDecor.Location = new System.Drawing.Point(4, 22);
            this.tabDecor.Name = "tabDecor";
            this.tabDecor.Padding = new System.Windows.Forms.Padding(3);
            this.tabDecor.Size = new System.Drawing.Size(193, 189);
            this.tabDecor.TabIndex = 1;
            this.tabDecor.Text = "Decors";
            this.tabDecor.UseVisualStyleBackColor = true;
            // 
            // gridDecor
            // 
            this.gridDecor.AllowUserToAddRows = false;
            this.gridDecor.AllowUserToDeleteRows = false;
            this.gridDecor.AllowUserToResizeColumns = false;
            this.gridDecor.AllowUserToResizeRows = false;
            this.gridDecor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridDecor.ColumnHeadersVisible = false;
            this.gridDecor.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn2});
            this.gridDecor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDecor.Location = new System.Drawing.Point(3, 3);
            this.gridDecor.Name = "gridDecor";
            this.gridDecor.RowHeadersVisible = false;
            this.gridDecor.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridDecor.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridDecor.Size = new System.Drawing.Size(187, 183);
            this.gridDecor.TabIndex = 11;
            this.gridDecor.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridElements_CellClick);
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Couche";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn2.Width = 183;
            // 
            // tabObject
            // 
            this.tabObject.Controls.Add(this.gridObject);
            this.tabObject.Location = new System.Drawing.Point(4, 22);
            this.tabObject.Name = "tabObject";
            this.tabObject.Padding = new System.Windows.Forms.Padding(3);
            this.tabObject.Size = new System.Drawing.Size(193, 189);
            this.tabObject.TabIndex = 2;
            this.tabObject.Text = "Objects";
            this.tabObject.UseVisualStyleBackColor = true;
            // 
            // gridObject
            // 
            this.gridObject.AllowUserToAddRows = false;
            this.gridObject.AllowUserToDeleteRows = false;
            this.gridObject.AllowUserToResizeColumns = false;
            this.gridObject.AllowUserToResizeRows = false;
            this.gridObject.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridObject.ColumnHeadersVisible = false;
            this.gridObject.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3});
            this.gridObject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridObject.Location = new System.Drawing.Point(3, 3);
            this.gridObject.Name = "gridObject";
            this.gridObject.RowHeadersVisible = false;
            this.gridObject.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridObject.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridObject.Size = new System.Drawing.Size(187, 183);
            this.gridObject.TabIndex = 11;
            this.gridObject.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridElements_CellClick);
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Couche";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn3.Width = 183;
            // 
            // tabSurface
            // 
            this.tabSurface.Controls.Add(this.gridSurface);
            this.tabSurface.Location = new System.Drawing.Point(4, 22);
            this.tabSurface.Name = "tabSurface";
            this.tabSurface.Padding = new System.Windows.Forms.Padding(3);
            this.tabSurface.Size = new System.Drawing.Size(193, 189);
            this.tabSurface.TabIndex = 3;
            this.tabSurface.Text = "Surfaces";
            this.tabSurface.UseVisualStyleBackColor = true;
            // 
            // gridSurface
            // 
            this.gridSurface.AllowUserToAddRows = false;
            this.gridSurface.AllowUserToDeleteRows = false;
            this.gridSurface.AllowUserToResizeColumns = false;
            this.gridSurface.AllowUserToResizeRows = false;
            this.gridSurface.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridSurface.ColumnHeadersVisible = false;
            this.gridSurface.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn4});
            this.gridSurface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSurface.Location = new System.Drawing.Point(3, 3);
            this.gridSurface.Name = "gridSurface";
            this.gridSurface.RowHeadersVisible = false;
            this.gridSurface.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridSurface.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridSurface.Size = new System.Drawing.Size(187, 183);
            this.gridSurface.TabIndex = 12;
            this.gridSurface.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridElements_CellClick);
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Couche";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn4.Width = 183;
            // 
            // ProfondeurButton
            // 
            this.ProfondeurButton.Location = new System.Drawing.Point(164, 34);
            this.ProfondeurButton.Name = "ProfondeurButton";
            this.ProfondeurButton.Size = new System.Drawing.Size(30, 23);
            this.ProfondeurButton.TabIndex = 14;
            this.ProfondeurButton.Text = "Ok";
            this.ProfondeurButton.UseVisualStyleBackColor = true;
            this.ProfondeurButton.Click += new System.EventHandler(this.ProfondeurButton_Click);
            // 
            // SupprCouche
            // 
            this.SupprCouche.Location = new System.Drawing.Point(156, 184);
            this.SupprCouche.Name = "SupprCouche";
            this.SupprCouche.Size = new System.Drawing.Size(57, 23);
            this.SupprCouche.TabIndex = 15;
            this.SupprCouche.Text = "Suppr.";
            this.SupprCouche.UseVisualStyleBackColor = true;
            this.SupprCouche.Click += new System.EventHandler(this.SupprCouche_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ActifCheckBox);
            this.groupBox1.Controls.Add(this.ProfondeurButton);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.Profondeur);
            this.groupBox1.Location = new System.Drawing.Point(13, 214);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 63);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Propriétés couche";
            // 
            // ActifCheckBox
            // 
            this.ActifCheckBox.AutoSize = true;
            this.ActifCheckBox.Location = new System.Drawing.Point(6, 19);
            this.ActifCheckBox.Name = "ActifCheckBox";
            this.ActifCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ActifCheckBox.Size = new System.Drawing.Size(62, 17);
            this.ActifCheckBox.TabIndex = 15;
            this.ActifCheckBox.Text = ": Visible";
            this.ActifCheckBox.UseVisualStyleBackColor = true;
            this.ActifCheckBox.CheckedChanged += new System.EventHandler(this.ActifCheckBox_CheckedChanged);
            // 
            // boxProp
            // 
            this.boxProp.Location = new System.Drawing.Point(220, 29);
            this.boxProp.Name = "boxProp";
            this.boxProp.Size = new System.Drawing.Size(271, 498);
            this.boxProp.TabIndex = 17;
            this.boxProp.TabStop = false;
            this.boxProp.Text = "Propriétés objet";
            // 
            // SupprElement
            // 
            this.SupprElement.Location = new System.Drawing.Point(156, 504);
            this.SupprElement.Name = "SupprElement";
            this.SupprElement.Size = new System.Drawing.Size(57, 23);
            this.SupprElement.TabIndex = 18;
            this.SupprElement.Text = "Suppr.";
            this.SupprElement.UseVisualStyleBackColor = true;
            this.SupprElement.Click += new System.EventHandler(this.SupprElement_Click);
            // 
            // EditeurReel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(503, 533);
            this.Controls.Add(this.SupprElement);
            this.Controls.Add(this.boxProp);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.SupprCouche);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.AddCouche);
            this.Controls.Add(this.gridCouche);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.buttonAddElement);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Editeur_Reel";
            this.Text = "Editeur Réel";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Editeur_FormClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCouche)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Profondeur)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabFond.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFond)).EndInit();
            this.tabDecor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridDecor)).EndInit();
            this.tabObject.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridObject)).EndInit();
            this.tabSurface.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSurface)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonAddElement;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton chargerButton;
        private System.Windows.Forms.ToolStripButton SauvegarderButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ScriptButton;
        private System.Windows.Forms.ToolStripButton TriggerButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton LancerButton;
        private System.Windows.Forms.DataGridView gridCouche;
        private System.Windows.Forms.Button AddCouche;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown Profondeur;
        private System.Windows.Forms.DataGridViewTextBoxColumn Couche;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabFond;
        private System.Windows.Forms.TabPage tabDecor;
        private System.Windows.Forms.TabPage tabObject;
        private System.Windows.Forms.DataGridView gridFond;
        private System.Windows.Forms.DataGridView gridDecor;
        private System.Windows.Forms.DataGridView gridObject;
        private System.Windows.Forms.TabPage tabSurface;
        private System.Windows.Forms.DataGridView gridSurface;
        private System.Windows.Forms.Button ProfondeurButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.Button SupprCouche;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ActifCheckBox;
        private System.Windows.Forms.GroupBox boxProp;
        private System.Windows.Forms.ToolStripButton NewButton;
        private System.Windows.Forms.ToolStripButton SaveAsButton;
        private System.Windows.Forms.Button SupprElement;
        private System.Windows.Forms.ToolStripButton SurfacesButton;
        private System.Windows.Forms.ToolStripButton CheckpointButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton SwitchsButton;
    }
}
