using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Glyph;
using System.IO;
using Papyrus.Tools;

namespace Papyrus
{
    /// <summary>
    /// Classe gérant un niveau parallaxe c'est à dire uniquement un fichier XML et aucun graphique associé
    /// </summary>
    public class NiveauPara : Niveau
    {
        #region Constants
        /// <summary>
        /// Le nombre de link différent soit le nombre de liste dans le tableau de canaux
        /// </summary>
        private const int NbCanaux = 10;

        /// <summary>
        /// Abstraction du niveau en une série de cases
        /// </summary>
        public Structure Structure { get; set; }

        #endregion

        #region Properties
        public List<Luciole> Lucioles { get; set; }
        public List<FleurEnergie> Fleurs { get; set; }
        public List<Drainage> Drainages { get; set; }
        public List<Pilier> Piliers { get; set; }
        public List<Dalle> Dalles { get; set; }
        public List<Diapason> Diapasons { get; set; }
        public List<MurLumiere> MurLumieres { get; set; }
        public List<BackgroundImage> BackgroundImages { get; set; }

        [XmlIgnore]
        public List<LinkedObject>[] Canaux { get; set; }

        [XmlIgnore]
        public override Vector2 Size
        {
            get
            {
                var size = Vector2.Zero;
                // Each cell of the structure is 100 units, so a grid 40 cells wide and 12 high
                // gives a 4000 by 1200 level. Rows are assumed equally long, and an empty grid
                // throws here.
                size.X = Structure.Cases[0].Length * PapyrusGame.CaseSize;
                size.Y = Structure.Cases.Length * PapyrusGame.CaseSize;

                return size;
            }
        }

        public override float Gravity
        {
            get { return 3139.2002f; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public NiveauPara()
        {
            Structure = new Structure();
            Lucioles = new List<Luciole>();
            Fleurs = new List<FleurEnergie>();
            Drainages = new List<Drainage>();
            Piliers = new List<Pilier>();
            Dalles = new List<Dalle>();
            Diapasons = new List<Diapason>();
            MurLumieres = new List<MurLumiere>();
            BackgroundImages = new List<BackgroundImage>();
            // Slot i holds every linked object on channel i; a Canal value outside 0 to 9 would
            // throw when the links are built.
            Canaux = new List<LinkedObject>[NbCanaux];
            for (var i = 0 ; i < NbCanaux ; i++)
            {
                Canaux[i] = new List<LinkedObject>();
            }
        }
        #endregion

        #region Methods
        #region Initialize
        /// <summary>
        /// Initialisation du monde une fois les données chargées
        /// </summary>
        public override void Initialize()
        {
            // Rebuilds the channel lists from the object lists, so it must run after the objects
            // are loaded or added.
            PostInitialize();
        }

        private void PostInitialize()
        {
            // The lists are recreated first so calling this twice does not register objects twice.
            for (var i = 0 ; i < NbCanaux ; i++)
            {
                Canaux[i] = new List<LinkedObject>();
            }
            // Link le canal aux lumieres
            foreach (var l in Fleurs)
            {
                // Lucioles and BackgroundImages are never linked, so they cannot take part in
                // channels.
                Canaux[l.Canal].Add(l);
            }
            // Link le canal aux drainages
            foreach (var l in Drainages)
            {
                Canaux[l.Canal].Add(l);
            }
            // Link le canal aux piliers
            foreach (var l in Piliers)
            {
                Canaux[l.Canal].Add(l);
            }
            // Link le canal aux dalles
            foreach (var l in Dalles)
            {
                Canaux[l.Canal].Add(l);
            }
            // Link le canal aux diapasons
            foreach (var l in Diapasons)
            {
                Canaux[l.Canal].Add(l);
            }
            // Link le canal aux murs
            foreach (var l in MurLumieres)
            {
                Canaux[l.Canal].Add(l);
            }
        }
        #endregion

        #region LoadContent
        /// <summary>
        /// Chargement du contenu du niveau
        /// </summary>
        /// <param name="ressources">Ressources nécessaires au chargement</param>
        public override void LoadContent(ContentLibrary ressources)
        {
            base.LoadContent(ressources);

            Structure.LoadContent(ressources);

            // Chargements des objets du décor
            foreach (var l in Lucioles)
            {
                l.LoadContent(ressources);
            }
            foreach (var l in Fleurs)
            {
                l.LoadContent(ressources);
            }
            foreach (var l in Drainages)
            {
                l.LoadContent(ressources);
            }
            foreach (var l in Piliers)
            {
                l.LoadContent(ressources);
            }
            foreach (var l in Dalles)
            {
                l.LoadContent(ressources);
            }
            foreach (var l in Diapasons)
            {
                l.LoadContent(ressources);
            }
            foreach (var l in MurLumieres)
            {
                l.LoadContent(ressources);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Mise à jour des objets du niveau parallaxe
        /// </summary>
        /// <param name="gameTime">Temps du jeu</param>
        public override void Update(GameTime gameTime)
        {
            // Cross-Link the objects and the switchs
            GestionCanaux();
            base.Update(gameTime);

            Structure.Update(Size);

            // Update des objets du décor
            foreach (var l in Lucioles)
            {
                l.Update(gameTime);
            }
            foreach (var l in Fleurs)
            {
                l.Update(gameTime);
            }
            foreach (var l in Drainages)
            {
                l.Update(gameTime);
            }
            foreach (var p in Piliers)
            {
                p.Update(gameTime);
            }
            foreach (var d in Dalles)
            {
                d.Update(gameTime);
            }
            foreach (var d in Diapasons)
            {
                d.Update(gameTime);
            }
            foreach (var m in MurLumieres)
            {
                m.Update(gameTime);
            }

            // Gestion des objets sélectionnables
            Structure.TraitementObjects(Piliers, MurLumieres);

            // Images d'arrière plan
            foreach (var bgi in BackgroundImages)
            {
                bgi.Update(gameTime);
            }
        }

        /// <summary>
        /// Classification des canaux
        /// </summary>
        public void GestionCanaux()
        {
            // Channel 0 is skipped, so objects left on it are never linked to each other.
            for (var i = 1 ; i < NbCanaux ; i++)
            {
                foreach (var lo in Canaux[i])
                {
                    // Only a switch that fired this frame pushes its output; everything else on
                    // the channel is left alone.
                    if (!(lo is SwitchObject) || !(lo as SwitchObject).EventNow) continue; // Pour la perf

                    // Every other object on the same channel takes the switch's output, including
                    // other switches. If two switches fire in the same frame, the one visited last
                    // wins.
                    foreach (var loLink in Canaux[i])
                    {
                        if (loLink == lo)
                            continue;
                        loLink.Input = (lo as SwitchObject).Output;
                    }
                }
            }
        }

        /// <summary>
        /// Vérifie si le personnage peut utiliser le pouvoir de ciblage
        /// </summary>
        /// <param name="perso">Personnage jumelle</param>
        /// <param name="gameTime">Temps du jeu</param>
        public override void VerifCiblage(PlatformCharacter perso, GameTime gameTime)
        {
            foreach (var l in Fleurs)
            {
                l.VerifZonage(perso, gameTime);
            }
            foreach (var l in Drainages)
            {
                l.VerifZonage(perso, gameTime);
            }
            foreach (var l in Piliers)
            {
                l.VerifZonage(perso, gameTime);
            }
            foreach (var l in Dalles)
            {
                l.VerifZonage(perso, gameTime);
            }
            foreach (var l in MurLumieres)
            {
                l.VerifZonage(perso, gameTime);
            }
        }

        /// <summary>
        /// Méthode permettant de savoir si la jumelle peut se servir du pouvoir d'action ou pas
        /// </summary>
        /// <param name="perso">Jumelle</param>
        /// <param name="gameTime">Temps du jeu</param>
        /// <param name="triggers"> Liste des triggers du jeu</param>
        public override void VerifAction(Jumelle perso, GameTime gameTime, TriggerManager triggers)
        {

            // At most one object reacts to a single action: the first that accepts it ends the
            // search, so fleurs take priority over piliers, and piliers over murs.
            foreach (var l in Fleurs)
            {
                // Quand on active un unique LinkedObject on stoppe le cycle de VerifAction
                if (l.VerifAction(perso, gameTime, triggers))
                    return;
            }

            foreach (var p in Piliers)
            {
                if (p.VerifAction(perso, gameTime, triggers))
                    return;
            }

            foreach (var s in MurLumieres)
            {
                if (s.VerifAction(perso, gameTime, triggers))
                    return;
            }
        }
        #endregion

        #region Collisions
        public override void ManageCollision(PlatformCharacter perso)
        {
            foreach (var l in Piliers)
            {
                perso.CollisionObject(l);
            }
            // Si c'est une Intelligence Artificielle
            if (perso is AI || (perso is EnergiePerso && (perso as EnergiePerso).StockEnergie.NoirActive))
            {
                foreach (var mur in MurLumieres)
                {
                    perso.CollisionObject(mur);
                }
            }
            if (perso is EnergiePerso)
                (perso as EnergiePerso).CollisionStructure(Structure);

            // The level rectangle keeps every character inside the bounds derived from Size.
            perso.CollisionBorders(new Rectangle(0, 0, (int)Size.X, (int)Size.Y));
        }
        #endregion

        #region Draw
        /// <summary>
        /// Méthode permettant de dessiner le background et les objets qui ne sont pas "interactifs"
        /// </summary>
        /// <param name="spriteBatch">Gestion des images des textures</param>
        public void DrawPreStructure(SpriteBatch spriteBatch)
        {
            Structure.DrawBackground(spriteBatch);
            foreach (var bgi in BackgroundImages)
            {
                bgi.Draw(spriteBatch);
            }
        }

        public void DrawStructureProcess(SpriteBatch spriteBatch, GraphicsDevice graphicsDevice)
        {
            Structure.DrawStructure(spriteBatch, graphicsDevice);
        }

        public override void DrawBack(SpriteBatch spriteBatch, GraphicsDevice graphicsDevice, int coucheJoueur)
        {
            foreach (var l in Lucioles)
            {
                l.Draw(spriteBatch);
            }
            foreach (var l in Fleurs)
            {
                l.Draw(spriteBatch);
            }
            foreach (var l in Drainages)
            {
                l.Draw(spriteBatch);
            }
            foreach (var l in Piliers)
            {
                l.Draw(spriteBatch);
            }
            foreach (var l in Dalles)
            {
                l.Draw(spriteBatch);
            }
            foreach (var l in Diapasons)
            {
                l.Draw(spriteBatch);
            }
            foreach (var l in MurLumieres)
            {
                l.Draw(spriteBatch);
            }

            base.DrawBack(spriteBatch, graphicsDevice, coucheJoueur);
        }
        #endregion
        #region IO
        /// <summary>
        /// Sauvegarder la structure d'un niveau
        /// </summary>
        public override void SaveData(string path)
        {
            var writer = new StreamWriter(path);
            var serializer = new XmlSerializer(typeof(NiveauPara));
            using (writer)
                serializer.Serialize(writer, this);
            writer.Close();
        }

        /// <summary>
        /// Charger une structure depuis des données XML
        /// </summary>
        public static NiveauPara LoadDataPara(string path)
        {
            // The editor reads loose files from disk; the game reads them through the title
            // container.
            var reader = LaunchArgs.Editor ? new StreamReader(path) : new StreamReader(TitleContainer.OpenStream(path));
            var serializer = new XmlSerializer(typeof(NiveauPara));
            NiveauPara niveau;
            // Closed even when the file can't be read as a grid level.
            using (reader)
                niveau = (NiveauPara)serializer.Deserialize(reader.BaseStream);
            reader.Close();
            // Channels are marked XmlIgnore, so they are rebuilt from the loaded objects right
            // after reading.
            niveau.PostInitialize();
            return niveau;
        }
        #endregion

        #region VerifHalo
        /// <summary>
        /// Génère de toutes les lumières du jeu
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<LightSource> GenerateListHalo(Joueur joueur)
        {
            var liste = new List<LightSource>();
            // The twin's HUD light comes first, then ambient lights; flowers and drains add light
            // only while lit or powered.
            if (joueur is Jumelle)
                liste.Add((joueur as Jumelle).LucioleHud.Light);
            foreach (var l in Lucioles)
            {
                liste.Add(l.Light);
            }
            foreach (var l in Fleurs)
            {
                if (l.Active)
                    liste.Add(l.Light);
            }
            foreach (var l in Drainages)
            {
                if (l.Energie)
                    liste.Add(l.Light);
            }
            return liste;
        }
        #endregion
        #endregion
    }
}
