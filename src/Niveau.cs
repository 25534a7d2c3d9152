using System.Collections.Generic;
using System.Xml.Serialization;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    /// <summary>
    /// Base for both kinds of level; the XML loader picks the concrete kind at load time.
    /// </summary>
    public abstract class Niveau : IPlatformerSpace
    {
        #region Constants
        /// <summary>
        /// Gravitée : Aléatoire donné par l'equipe décor
        /// </summary>
        [XmlIgnore]
        public abstract float Gravity { get; }
        #endregion

        #region Properties
        /// <summary>
        /// Taille du niveau à initialiser en fonction des données
        /// </summary>
        public abstract Vector2 Size { get; }

        protected List<LightSource> Halos;

        /// <summary>
        /// Viseur pour la lumiere noir et la lumiere blanche
        /// </summary>
        protected LightSource Viseur;

        /// <summary>
        /// Checkpoints du niveau
        /// </summary>
        public List<Checkpoint> Checkpoints { get; set; }

        /// <summary>
        /// Textes flottants dans le niveau
        /// </summary>
        [XmlIgnore]
        public List<TexteFlottant> TextesFlottants { get; set; }
        /// <summary>
        /// Niveau sous la forme reel
        /// </summary>
        public NiveauReel AsNiveauReel
        {
            get
            {
                var nivReel = this as NiveauReel;
                // Casting the wrong kind of level fails loudly instead of returning null.
                if (nivReel == null)
                    throw new System.NullReferenceException();
                return nivReel;
            }
        }

        /// <summary>
        /// Niveau sous la forme parallaxe
        /// </summary>
        public NiveauPara AsNiveauPara
        {
            get
            {
                var nivPara = this as NiveauPara;
                if (nivPara == null)
                    throw new System.NullReferenceException();
                return nivPara;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constyructeur par défaut
        /// </summary>
        protected Niveau()
        {
            Checkpoints = new List<Checkpoint>();
            TextesFlottants = new List<TexteFlottant>();
        }
        #endregion

        #region Methods
        #region Initialize
        /// <summary>
        /// Initialisation des variables
        /// </summary>
        public virtual void Initialize()
        { }
        #endregion

        #region LoadContent
        /// <summary>
        /// Gestion du chargement des ressources textuelles, sonores des objets communs
        /// </summary>
        /// <param name="ressources"></param>
        public virtual void LoadContent(ContentLibrary ressources)
        { }
        #endregion

        #region Update
        /// <summary>
        /// Gère les mise à jours des infos dans le niveau
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            // Finished messages stay in the list and keep being visited; their Update does nothing
            // once ended.
            foreach (var t in TextesFlottants)
            {
                t.Update(gameTime);
            }
        }
        #endregion

        #region Ciblage
        public abstract void VerifCiblage(PlatformCharacter perso, GameTime gameTime);
        public abstract void VerifAction(Jumelle perso, GameTime gameTime, TriggerManager triggers);
        #endregion

        #region Collisions
        public abstract void ManageCollision(PlatformCharacter perso);
        #endregion

        #region Draw
        /// <summary>
        /// Back layer is empty here; subclasses draw their objects behind the player.
        /// </summary>
        public virtual void DrawBack(SpriteBatch spriteBatch, GraphicsDevice graphicsDevice, int coucheJoueur)
        {
        }

        /// <summary>
        /// Floating texts are drawn in the front pass so they sit over the scene.
        /// </summary>
        public virtual void DrawFront(SpriteBatch spriteBatch, GraphicsDevice graphicsDevice, int coucheJoueur)
        {
            foreach (var t in TextesFlottants)
            {
                t.Draw(spriteBatch);
            }
        }
        #endregion
        #endregion
        #region IO
        /// <summary>
        /// Sauvegarder la structure d'un niveau
        /// </summary>
        public abstract void SaveData(string path);

        /// <summary>
        /// Charger une structure depuis des données XML
        /// </summary>
        public static Niveau LoadData(string path)
        {
            // A file is first read as a real level; when the serializer rejects it with
            // InvalidOperationException, it is read again as a parallax level. Any other failure
            // is not caught.
            try
            {
                return NiveauReel .LoadDataReel(path);
            }
            catch (System.InvalidOperationException)
            {
                return NiveauPara.LoadDataPara(path);
            }
        }
        #endregion

        #region VerifHalo
        /// <summary>
        /// Génère une liste de toutes les lumières du jeu
        /// </summary>
        /// <returns></returns>
        public abstract IEnumerable<LightSource> GenerateListHalo(Joueur joueur);
        #endregion
    }

}
