using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

using Glyph;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Papyrus.Tools;

namespace Papyrus
{
    /// <summary>
    /// Script d'un niveau : les triggers de son bloc triggerlist et ses fonctions, dont les lignes
    /// appellent les commandes de Cmd (nom de la méthode sans "cmd_").
    /// </summary>
    public class ScriptManager
    {
        #region Fields
        /// <summary>
        /// Objets qu'une commande object_* désigne par leur nom
        /// </summary>
        private readonly Dictionary<string, GameObject> _objets;

        private readonly List<Fonction> _fonctions = new List<Fonction>();
        #endregion

        #region Properties
        public TriggerManager Triggers { get; private set; }

        public bool DrawTriggerZone { get; set; }
        #endregion

        #region Constructors
        public ScriptManager(Jeu jeu)
        {
            Triggers = new TriggerManager();
            _objets = new Dictionary<string, GameObject> { { "joueur", jeu.Joueur }, { "ai", jeu.AI } };
        }
        #endregion

        #region Methods
        /// <summary>
        /// Remplace le script courant. La fonction init ne s'exécute qu'au prochain Update, quand
        /// le contenu est chargé et la caméra initialisée.
        /// </summary>
        public void LoadScript(string path)
        {
            Triggers.Clear();
            _fonctions.Clear();

            var reader = LaunchArgs.Editor ? new StreamReader(path) : new StreamReader(TitleContainer.OpenStream(path));
            bool triggerList = false;
            Fonction fonction = null;
            Fonction init = null;
            while (!reader.EndOfStream)
            {
                string ligne = reader.ReadLine().Trim();
                if (ligne == "")
                    continue;
                // Le premier mot est l'instruction, le reste (après un espace) ses arguments
                int espace = ligne.IndexOf(' ');
                string mot = espace < 0 ? ligne : ligne.Substring(0, espace);
                string reste = espace < 0 ? "" : ligne.Substring(espace + 1);
                switch (mot)
                {
                    case "triggerlist":
                        triggerList = true;
                        break;
                    case "end":
                        triggerList = false;
                        break;
                    case "function":
                        fonction = new Fonction();
                        _fonctions.Add(fonction);
                        if (reste == "init")
                            init = fonction;
                        break;
                    case "cond":
                        fonction.Conditions.AddRange(reste.Split(','));
                        break;
                    default:
                        if (triggerList)
                            Triggers.Add(mot, NewTrigger(reste.Split(' ')));
                        else
                            fonction.Lignes.Add(NewLigne(mot, reste.Split(',')));
                        break;
                }
            }
            reader.Close();
            init?.Start();
        }

        /// <summary>
        /// "nom" : switch actif ; "nom true|false" : switch à cette valeur ;
        /// "nom zone x,y,w,h,layer" : zone en pixels du monde.
        /// </summary>
        private static Trigger NewTrigger(string[] mots)
        {
            if (mots[0] == "")
                return new Trigger();
            if (mots[0] != "zone")
                return new Trigger(bool.Parse(mots[0]));
            int[] v = mots[1].Split(',').Select(Entier).ToArray();
            return new TriggerZone(v[0], v[1], v[2], v[3], v[4]);
        }

        /// <summary>
        /// Chaque valeur est convertie au type du paramètre de la commande.
        /// </summary>
        private ScriptLine NewLigne(string cmd, string[] valeurs)
        {
            ParameterInfo[] parametres = typeof(Cmd).GetMethod("cmd_" + cmd).GetParameters();
            var args = new object[parametres.Length];
            for (int i = 0; i < args.Length; i++)
            {
                Type type = parametres[i].ParameterType;
                if (type == typeof(int))
                    args[i] = Entier(valeurs[i]);
                else if (type == typeof(bool))
                    args[i] = bool.Parse(valeurs[i]);
                else if (type == typeof(Period))
                    args[i] = new Period(Entier(valeurs[i]));
                else if (type == typeof(IEnumerable<int>))
                    args[i] = valeurs.Skip(i).Select(Entier).ToList();
                else if (type == typeof(GameObject))
                    args[i] = _objets[valeurs[i]];
                else
                    args[i] = valeurs[i];
            }
            return new ScriptLine(cmd, args);
        }

        private static int Entier(string s)
        {
            return int.Parse(s, CultureInfo.InvariantCulture);
        }

        public void LoadContent(ContentLibrary ressources)
        {
            foreach (TriggerZone zone in Triggers.Values.OfType<TriggerZone>())
                zone.LoadContent(ressources);
        }

        /// <summary>
        /// Les zones suivent le joueur, puis chaque fonction dont toutes les conditions sont actives
        /// démarre si elle ne tourne pas déjà. Une fonction exécute ses lignes dans la frame tant
        /// qu'elles sont finies ; une commande pas finie est rappelée à la frame suivante.
        /// </summary>
        public void Update(Joueur joueur)
        {
            foreach (TriggerZone zone in Triggers.Values.OfType<TriggerZone>())
                zone.Update(joueur);

            foreach (Fonction f in _fonctions)
            {
                if (f.Pointeur < 0 && f.Conditions.Any() && f.Conditions.All(c => Triggers[c].Actif))
                    f.Start();
                while (f.Pointeur >= 0 && f.Pointeur < f.Lignes.Count && Execute(f.Lignes[f.Pointeur]))
                    f.Pointeur++;
                if (f.Pointeur >= f.Lignes.Count)
                    f.Pointeur = -1;
            }
        }

        private static bool Execute(ScriptLine ligne)
        {
            try
            {
                return (bool)typeof(Cmd).GetMethod("cmd_" + ligne.Cmd).Invoke(null, ligne.Args);
            }
            catch (TargetInvocationException e)
            {
                // L'exception de la commande elle-même (ex. trigger inconnu) remonte telle quelle
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (!DrawTriggerZone)
                return;
            foreach (TriggerZone zone in Triggers.Values.OfType<TriggerZone>())
                zone.Draw(spriteBatch);
        }
        #endregion

        #region Internal Classes
        private class Fonction
        {
            public readonly List<string> Conditions = new List<string>();
            public readonly List<ScriptLine> Lignes = new List<ScriptLine>();

            /// <summary>
            /// Ligne en cours, -1 quand la fonction ne tourne pas
            /// </summary>
            public int Pointeur = -1;

            /// <summary>
            /// Repart de la première ligne avec des attentes (wait) remises à zéro
            /// </summary>
            public void Start()
            {
                Pointeur = 0;
                foreach (Period p in Lignes.SelectMany(l => l.Args).OfType<Period>())
                    p.Init();
            }
        }
        #endregion
    }
}
