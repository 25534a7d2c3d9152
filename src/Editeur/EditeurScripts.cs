/*
 * Script editor window: a rich text box holds the script source, which is loaded from and saved to
 * a script file next to an optional ".text" file whose lines are kept by a TextRefEditor. The
 * constructor builds a sorted completion list from Cmd's public bool-returning methods plus a few
 * keywords. TextChanged inserts a selected suggestion after the caret when one character is typed
 * and the line holds no space before the caret. KeyDown lets Return accept the suggestion and
 * Up/Down cycle through the others. Closing only hides the form, after an optional save under the
 * name last passed to LoadScript.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Text;

namespace Papyrus.Editeur
{
    public class EditeurScripts : Form
    {
        /// <summary>
        /// Cmd method names with "cmd_" removed plus four keywords, sorted alphabetically so the
        /// first suggestion shown is always the alphabetically first match.
        /// </summary>
        private readonly List<string> _autoComplete;
        private readonly List<MethodInfo> _methods;
        /// <summary>
        /// Suggestions for the current prefix: the rest of each matching candidate, cut at its next
        /// underscore, without duplicates.
        /// </summary>
        private readonly List<string> _possibility;
        private readonly TextRefEditor _textRefEditor;
        private int _idPossibility;
        private bool _isSaved;
        /// <summary>
        /// Text length after the last TextChanged, used to tell a single typed character (growth of
        /// exactly one) from pastes, deletions and programmatic edits.
        /// </summary>
        private int _lastSize;
        private string _lvlName;
        /// <summary>
        /// Set while Up/Down swap the shown suggestion, so the TextChanged events this raises start
        /// no new completion.
        /// </summary>
        private bool _noComplete;
        private IContainer components;
        private Button SauvegarderButton;
        private RichTextBox textBox;
        private ToolStrip toolStrip1;
        private ToolStripButton CmdButton;
        private ToolStripButton triggerButton;
        private ToolStripButton textButton;

        public EditeurScripts()
        {
            InitializeComponent();
            _textRefEditor = new TextRefEditor();
            _autoComplete = new List<string>();
            _possibility = new List<string>();
            _methods = new List<MethodInfo>();
            foreach (MethodInfo m in typeof (Cmd).GetMethods())
            {
                // Equals is excluded because every type inherits this bool method from object.
                if (m.ReturnType == typeof (bool) && m.Name != "Equals")
                    _methods.Add(m);
            }
            foreach (MethodInfo m in _methods)
                _autoComplete.Add(m.Name.Replace("cmd_", ""));
            _autoComplete.Add("triggerlist");
            _autoComplete.Add("function");
            _autoComplete.Add("cond");
            _autoComplete.Add("end");
            _autoComplete.Sort();
        }

        #region Edition

        public void InitializeText()
        {
            // Default script: an empty triggerlist block and an empty init function.
            textBox.Text = "triggerlist\nend\n\nfunction init\nend\n";
            _textRefEditor.Initialize(new List<string>());
            // Keeps _lastSize in step so the first keystroke is measured against this template.
            _lastSize = textBox.Text.Length;
        }

        public void LoadScript(string path)
        {
            _lvlName = path;
            string txt = "";
            // path has no extension; FileExtention.Script is appended here and ".text" below.
            StreamReader reader = new StreamReader(path + FileExtention.Script);
            while (!reader.EndOfStream)
                txt = txt + reader.ReadLine() + "\n";
            reader.Close();
            textBox.Text = txt;
            _lastSize = textBox.Text.Length;

            // The .text file is optional; without it the text editor is left empty.
            if (File.Exists(path + ".text"))
            {
                reader = new StreamReader(path + ".text");
                List<string> list = new List<string>();
                while (!reader.EndOfStream)
                    list.Add(reader.ReadLine());
                reader.Close();
                _textRefEditor.Initialize(list);
            }
            else
                _textRefEditor.Initialize(new List<string>());
            // Set last because assigning textBox.Text above raised TextChanged, which marks the
            // script unsaved.
            _isSaved = true;
        }

        public void SaveScript(string levelName)
        {
            StreamWriter writer = new StreamWriter(levelName + FileExtention.Script);
            writer.Write(textBox.Text);
            writer.Close();

            List<string> texts = _textRefEditor.TextList;
            // When there are no text lines, no .text file is written and any existing one is
            // deleted.
            if (texts.Any())
            {
                // FileMode.Create truncates an existing file; Encoding.UTF8 writes a byte order
                // mark, unlike the script file above, written with StreamWriter's default
                // encoding.
                FileStream fileStream = new FileStream(levelName + ".text", FileMode.Create, FileAccess.Write);
                writer = new StreamWriter(fileStream, Encoding.UTF8);
                foreach (string s in texts)
                    writer.WriteLine(s);
                writer.Close();
            }
            else
                File.Delete(levelName + ".text");
            _isSaved = true;
        }

        #endregion

        #region Evenements

        private void Editeur_Scripts_Closing(object sender, FormClosingEventArgs e)
        {
            // Every path sets e.Cancel, so the form is never closed, only hidden with its state
            // kept.
            if (!_isSaved)
            {
                switch (MessageBox.Show("Sauvegarder avant de fermer ?", "Message de confirmation",
                                        MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        // After saving, control falls through to the hide below the switch.
                        SaveScript(_lvlName);
                        break;
                    case DialogResult.No:
                        e.Cancel = true;
                        Hide();
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        return;
                }
            }
            e.Cancel = true;
            Hide();
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            _isSaved = false;
            if (textBox.Text.Length != _lastSize + 1) //Si ce n'est pas juste un caractere en plus.
            {
                _lastSize = textBox.Text.Length;
                return;
            }
            _lastSize = textBox.Text.Length;
            if (_noComplete)
                return;
            //Auto-complétions
            _possibility.Clear();
            // fin is the caret, just after the typed character; no completion happens when it sits
            // at the very end of the text, because the scan below reads the character at fin.
            int fin = textBox.SelectionStart;
            int debut = fin;
            if (debut >= textBox.Text.Length)
                return;
            bool previous = false;
            // Walks back to the line start and gives up on any space. The character at fin is not
            // tested for a newline, since it is usually the line's own terminator. Example: line
            // "tr" then "\n", caret 2: indices 2, 1, 0 are read, debut reaches -1 and becomes 0,
            // so the prefix is "tr".
            while (debut >= 0)
            {
                if (previous && textBox.Text[debut] == '\n')
                    break;
                if (textBox.Text[debut] == ' ')
                    return;
                debut--;
                previous = true;
            }
            debut++;
            int longeur = fin - debut;
            if (longeur < 1)
                return;
            string selection = textBox.Text.Substring(debut, longeur);
            bool found = false;
            foreach (string s in _autoComplete)
            {
                if (s.Length > longeur && s.Substring(0, longeur) == selection)
                {
                    // For prefix "tr", "triggerlist" yields "iggerlist"; a candidate with
                    // underscores after the prefix gives only the part up to the next one, so it
                    // completes one segment at a time.
                    string t = s.Substring(longeur).Split(new[] {'_'}).First();
                    if (!_possibility.Contains(t))
                        _possibility.Add(t);
                    found = true;
                }
            }
            if (!found)
                return;
            _idPossibility = 0;
            // The suggestion is left selected, so typing replaces it, Return accepts it and
            // Up/Down swap it.
            textBox.Text = textBox.Text.Insert(fin, _possibility.First());
            textBox.SelectionStart = fin;
            textBox.SelectionLength = _possibility.First().Length;
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return with any selection moves the caret past it and is suppressed, so accepting a
            // completion inserts no newline.
            if (e.KeyCode == Keys.Return && textBox.SelectionLength != 0)
            {
                e.Handled = e.SuppressKeyPress = true;
                textBox.SelectionStart = textBox.SelectionStart + textBox.SelectionLength;
                textBox.SelectionLength = 0;
            }
            if (e.KeyCode == Keys.Down && textBox.SelectionLength != 0 && _possibility.Any())
            {
                e.Handled = e.SuppressKeyPress = true;
                // Moving past the last suggestion wraps back to the first; the Up branch below
                // wraps the other way.
                ++_idPossibility;
                if (_idPossibility >= _possibility.Count)
                    _idPossibility = 0;
                _noComplete = true;
                int deb = textBox.SelectionStart;
                textBox.Text = textBox.Text.Remove(deb, textBox.SelectionLength);
                textBox.Text = textBox.Text.Insert(deb, _possibility[_idPossibility]);
                textBox.SelectionStart = deb;
                textBox.SelectionLength = _possibility[_idPossibility].Length;
                _noComplete = false;
            }
            if (e.KeyCode == Keys.Up && textBox.SelectionLength != 0 && _possibility.Any())
            {
                e.Handled = e.SuppressKeyPress = true;
                --_idPossibility;
                if (_idPossibility < 0)
                    _idPossibility = _possibility.Count - 1;
                _noComplete = true;
                int deb = textBox.SelectionStart;
                textBox.Text = textBox.Text.Remove(deb, textBox.SelectionLength);
                textBox.Text = textBox.Text.Insert(deb, _possibility[_idPossibility]);
                textBox.SelectionStart = deb;
                textBox.SelectionLength = _possibility[_idPossibility].Length;
                _noComplete = false;
            }
        }

        private void SauvegarderButton_Click(object sender, EventArgs e)
        {
            SaveScript(_lvlName);
        }

        private void buttonCmd_Click(object sender, EventArgs e)
        {
            using CmdViewer cv = new CmdViewer();
            cv.Initialize(_methods);
            if (cv.ShowDialog() == DialogResult.OK)
                textBox.Text = textBox.Text.Insert(textBox.SelectionStart, cv.MethodSelect);
        }

        private void buttonTriggerZone_Click(object sender, EventArgs e)
        {
            Microsoft.Xna.Framework.Rectangle zone = Glyph.Tools.EditorCursor.SelectionSpace;
            // Example: a selection at 10,20 of size 30 by 40 inserts "zone 10,20,30,40,0" at the
            // caret.
            string s = "zone " + zone.X + "," + zone.Y + "," + zone.Width + "," + zone.Height + ",0";
            textBox.Text = textBox.Text.Insert(textBox.SelectionStart, s);
        }

        private void textButton_Click(object sender, EventArgs e)
        {
            _textRefEditor.Show();
        }

        #endregion

        #region Methodes

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (EditeurScripts));
            this.SauvegarderButton = new System.Windows.Forms.Button();
            this.textBox = new System.Windows.Forms.RichTextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.CmdButton = new System.Windows.Forms.ToolStripButton();
            this.triggerButton = new System.Windows.Forms.ToolStripButton();
            this.textButton = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SauvegarderButton
            // 
            this.SauvegarderButton.Location = new System.Drawing.Point(369, 527);
            this.SauvegarderButton.Name = "SauvegarderButton";
            this.SauvegarderButton.Size = new System.Drawing.Size(203, 35);
            this.SauvegarderButton.TabIndex = 1;
            this.SauvegarderButton.Text = "Sauvegarder";
            this.SauvegarderButton.UseVisualStyleBackColor = true;
            this.SauvegarderButton.Click += new System.EventHandler(this.SauvegarderButton_Click);
            // 
            // textBox
            // 
            this.textBox.AcceptsTab = true;
            this.textBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBox.DetectUrls = false;
            this.textBox.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox.Location = new System.Drawing.Point(12, 28);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(560, 493);
            this.textBox.TabIndex = 2;
            this.textBox.Text = "";
            this.textBox.WordWrap = false;
            this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CmdButton,
            this.triggerButton,
            this.textButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(584, 25);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // CmdButton
            // 
            this.CmdButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CmdButton.Image = ((System.Drawing.Image)(resources.GetObject("CmdButton.Image")));
            this.CmdButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CmdButton.Name = "CmdButton";
            this.CmdButton.Size = new System.Drawing.Size(79, 22);
            this.CmdButton.Text = "Commandes";
            this.CmdButton.Click += new System.EventHandler(this.buttonCmd_Click);
            // 
            // triggerButton
            // 
            this.triggerButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.triggerButton.Image = ((System.Drawing.Image)(resources.GetObject("triggerButton.Image")));
            this.triggerButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.triggerButton.Name = "triggerButton";
            this.triggerButton.Size = new System.Drawing.Size(76, 22);
            this.triggerButton.Text = "TriggerZone";
            this.triggerButton.Click += new System.EventHandler(this.buttonTriggerZone_Click);
            // 
            // textButton
            // 
            this.textButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.textButton.Image = ((System.Drawing.Image)(resources.GetObject("textButton.Image")));
            this.textButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textButton.Name = "textButton";
            this.textButton.Size = new System.Drawing.Size(44, 22);
            this.textButton.Text = "Textes";
            this.textButton.Click += new System.EventHandler(this.textButton_Click);
            // 
            // EditeurScripts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 566);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.SauvegarderButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditeurScripts";
            this.Text = "Editeur_Scripts";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Editeur_Scripts_Closing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion
    }
}
