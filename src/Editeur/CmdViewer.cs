/*
 * Lists commands given as MethodInfo objects and turns the picked one back into a script line.
 * Initialize adds the list box items in the same order as the stored method list, so a list index
 * is also an index into _methods. MethodSelect reads that index after the dialog closes with OK,
 * from the button or from a double click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Papyrus.Editeur
{
    /// <summary>
    /// Lists the script commands with their parameters; OK hands back the chosen one as a script
    /// line to insert.
    /// </summary>
    public class CmdViewer : Form
    {
        private List<MethodInfo> _methods;
        private ListBox listCmd;
        private Button OkButton;

        /// <summary>
        /// The chosen command as script text: its name without "cmd_", then a space and its
        /// parameter names as placeholders, e.g. "player_position x,y".
        /// </summary>
        public string MethodSelect
        {
            get
            {
                // Needs a selected item: with SelectedIndex at -1 this indexing throws.
                MethodInfo m = _methods[listCmd.SelectedIndex];
                string s = m.Name.Replace("cmd_", "");
                if (m.GetParameters().Any())
                    s += " " + string.Join(",", m.GetParameters().Select(p => p.Name));
                return s;
            }
        }

        public CmdViewer()
        {
            InitializeComponent();
        }

        public void Initialize(List<MethodInfo> methods)
        {
            _methods = methods;
            listCmd.Items.Clear();
            foreach (MethodInfo m in methods)
                listCmd.Items.Add(m.Name.Replace("cmd_", "") + " (" + string.Join(", ", m.GetParameters().Select(p => p.ParameterType.Name + " " + p.Name)) + ")");
            // The list must hold at least one method, since selecting index 0 in an empty list box
            // throws.
            listCmd.SelectedIndex = 0;
        }

        private void listCmd_DoubleClick(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form exactly as the OK button does.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.listCmd = new System.Windows.Forms.ListBox();
            this.OkButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listCmd
            // 
            this.listCmd.Location = new System.Drawing.Point(12, 12);
            this.listCmd.Name = "listCmd";
            this.listCmd.Size = new System.Drawing.Size(360, 407);
            this.listCmd.TabIndex = 0;
            this.listCmd.DoubleClick += new System.EventHandler(this.listCmd_DoubleClick);
            // 
            // OkButton
            // 
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(297, 426);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 1;
            this.OkButton.Text = "Insérer";
            this.OkButton.UseVisualStyleBackColor = true;
            // 
            // CmdViewer
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 461);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.listCmd);
            this.Name = "CmdViewer";
            this.Text = "Commandes";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
