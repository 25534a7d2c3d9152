/*
 * Edits a list of texts as the lines of one multiline box. Initialize writes the list in, and
 * TextList reads it back as a new list each time. A user close only hides the form.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Papyrus.Editeur
{
    /// <summary>
    /// Edits the level's text lines, one text per line. Closing only hides the window, so it can be
    /// shown again with its content.
    /// </summary>
    public class TextRefEditor : Form
    {
        private TextBox textBox;

        public List<string> TextList
        {
            // Built from the box's current lines, so a text that contains a line break comes back
            // as two entries.
            get { return textBox.Lines.ToList(); }
        }

        public TextRefEditor()
        {
            InitializeComponent();
        }

        public void Initialize(List<string> texts)
        {
            // This replaces the whole content with one line per text.
            textBox.Lines = texts.ToArray();
        }

        private void TextRefEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes that come from the application or the system go ahead; only a user close is
            // turned into Hide.
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            Hide();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox.TabIndex = 0;
            this.textBox.WordWrap = false;
            // 
            // TextRefEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.textBox);
            this.Name = "TextRefEditor";
            this.Text = "Textes";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TextRefEditor_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
