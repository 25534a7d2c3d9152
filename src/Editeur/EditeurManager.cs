using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Papyrus.Editeur
{
    /// <summary>
    /// Mène l'éditeur : une seule fenêtre à la fois, EditeurPara pour un niveau en grille et
    /// EditeurReel pour un niveau en couches. FileName est le chemin du niveau sans extension, commun
    /// au .lvl, au .script et au .text.
    /// </summary>
    public class EditeurManager
    {
        private readonly Jeu _jeu;
        private Form _form;

        public EditeurManager(Jeu jeu)
        {
            _jeu = jeu;
        }

        /// <summary>
        /// Dossier Content/ du programme, où les dialogues de ressources s'ouvrent.
        /// </summary>
        public static string ContentPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory + "Content"; }
        }

        public string FileName { get; set; }
        public Glyph.ContentLibrary Ressources { get; private set; }

        public bool IsSaved
        {
            get { return Para?.IsSaved ?? Reel?.IsSaved ?? true; }
        }

        private EditeurPara Para { get { return _form as EditeurPara; } }
        private EditeurReel Reel { get { return _form as EditeurReel; } }
        private Niveau EditLevel { get { return Para?.EditLevel ?? Reel?.EditLevel; } }

        /// <summary>
        /// Laisse FileName sur un niveau et un script existants avant que Jeu ne les charge : un
        /// niveau ouvert, sinon un nouveau. Au retour dans la session de jeu, le niveau en cours reste.
        /// </summary>
        public void Initialize()
        {
            if (FileName != null)
                return;

            if (OpenLevelDialog())
                LoadLevel(FileName);
            else
                NewLevel();

            // Sans niveau, il n'y a rien à éditer ni à jouer.
            if (FileName == null)
                Environment.Exit(0);
        }

        public void LoadContent(Glyph.ContentLibrary ressources)
        {
            Ressources = ressources;
        }

        public void Update()
        {
            Para?.UpdateValue();
            Reel?.UpdateValue();
        }

        public void Dispose()
        {
            _form?.Dispose();
        }

        /// <summary>
        /// Propose de sauvegarder : Oui sauvegarde, Oui et Non laissent continuer, Annuler arrête.
        /// </summary>
        public bool OnExiting()
        {
            switch (MessageBox.Show("Sauvegarder les modifications du niveau ?", "Message de confirmation", MessageBoxButtons.YesNoCancel))
            {
                case DialogResult.Yes:
                    Para?.SaveLevel();
                    Reel?.SaveLevel();
                    return true;
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        public void NewLevel()
        {
            if (!IsSaved && !OnExiting())
                return;

            var choix = new Form { Text = "Nouveau niveau", FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(180, 40) };
            choix.Controls.Add(new Button { Text = "Parallèle", DialogResult = DialogResult.Yes, Location = new Point(10, 8) });
            choix.Controls.Add(new Button { Text = "Réel", DialogResult = DialogResult.No, Location = new Point(95, 8) });
            DialogResult genre = choix.ShowDialog();
            choix.Dispose();

            string ancienNom = FileName;
            if (genre == DialogResult.Cancel || !SaveLevelDialog())
                return;

            // La fenêtre du genre voulu écrit le nouveau niveau sous FileName puis le recharge.
            Form ancienne = _form;
            _form = Fenetre(genre == DialogResult.Yes);
            Niveau avant = EditLevel;
            Para?.NewLevel();
            Reel?.NewLevel();

            if (EditLevel == avant)
            {
                // Taille annulée : rien n'a été écrit, l'ancien niveau reste.
                if (_form != ancienne)
                    _form.Dispose();
                _form = ancienne;
                FileName = ancienNom;
                return;
            }
            if (ancienne != null && ancienne != _form)
                ancienne.Dispose();
            _form.Show();
        }

        public bool OpenLevelDialog()
        {
            if (!IsSaved && !OnExiting())
                return false;
            return ChoisirFichier(new OpenFileDialog());
        }

        public bool SaveLevelDialog()
        {
            return ChoisirFichier(new SaveFileDialog());
        }

        /// <summary>
        /// Ouvre dans la fenêtre de son genre le niveau path.lvl, avec son script path.script (vide
        /// s'il n'y en a pas encore à côté du niveau).
        /// </summary>
        public void LoadLevel(string path)
        {
            FileName = path;
            if (!File.Exists(path + FileExtention.Script))
                File.WriteAllText(path + FileExtention.Script, "triggerlist\nend\n\nfunction init\nend\n");
            Form form = Fenetre(Niveau.LoadData(path + FileExtention.Level) is NiveauPara);
            if (form != _form)
            {
                _form?.Dispose();
                _form = form;
            }
            Para?.LoadLevel();
            Reel?.LoadLevel();
            _form.Show();
        }

        /// <summary>
        /// La fenêtre actuelle si elle est du genre demandé, sinon une nouvelle.
        /// </summary>
        private Form Fenetre(bool grille)
        {
            if (grille ? Para != null : Reel != null)
                return _form;
            return grille ? (Form)new EditeurPara(_jeu, this) : new EditeurReel(_jeu, this);
        }

        private bool ChoisirFichier(FileDialog dialog)
        {
            dialog.Filter = "Niveau (*.lvl)|*.lvl";
            dialog.RestoreDirectory = true;
            dialog.InitialDirectory = FileName != null ? Path.GetDirectoryName(Path.GetFullPath(FileName)) : AppDomain.CurrentDomain.BaseDirectory + "Data";
            bool ok = dialog.ShowDialog() == DialogResult.OK;
            if (ok)
                FileName = Path.ChangeExtension(dialog.FileName, null);
            dialog.Dispose();
            return ok;
        }
    }
}
