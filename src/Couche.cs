/*
 * Groups one layer of a level: background images, visible decor, objects that have behaviour, and
 * surfaces. LoadContent, Update and Draw pass the call on to each list in turn. Setting Profondeur
 * pushes one depth value to every member of the layer. The depth only reaches members already in
 * the lists, so the lists must be filled before Initialize sets Profondeur.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    public class Couche
    {
        #region Properties

        /// <summary>
        /// Holds the last depth given to Profondeur. Members added to the lists later keep whatever
        /// depth they had.
        /// </summary>
        private float _profondeur;
        /// <summary>
        /// Background
        /// </summary>
        public List<Background> Fonds { get; set; }

        /// <summary>
        /// (S)Elements
        /// </summary>
        public List<GameObject> Decor { get; set; }

        /// <summary>
        /// Tous les objets pas forcement visible mais avec un comportement
        /// </summary>
        public List<DecorObject> Objects { get; set; }

        /// <summary>
        /// Zones
        /// </summary>
        public List<Surface> Surfaces { get; set; }

        /// <summary>
        /// Condition d'affichage des surfaces
        /// </summary>
        [XmlIgnore]
        public bool DrawSurfaces { get; set; }

        /// <summary>
        /// Each set walks all four lists, so a list replaced with null through its public setter
        /// would make the set throw.
        /// </summary>
        public float Profondeur
        {
            get { return _profondeur; }
            set
            {
                _profondeur = value;
                // Décors visible
                foreach (var goCommun in Decor)
                {
                    goCommun.Depth = _profondeur;
                }
                // Décors non visible
                foreach (var goCommun in Objects)
                {
                    goCommun.Depth = _profondeur;
                }

                foreach (var background in Fonds)
                {
                    background.Depth = _profondeur;
                }

                // Zones
                foreach (var surface in Surfaces)
                {
                    // Surfaces receive the value through Layer, not Depth.
                    surface.Layer = _profondeur;
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Starts with empty lists so that Profondeur, LoadContent, Update and Draw can loop over
        /// them before anything is added.
        /// </summary>
        public Couche()
        {
            Fonds = new List<Background>();
            Decor = new List<GameObject>();
            Objects = new List<DecorObject>();
            Surfaces = new List<Surface>();
            DrawSurfaces = false;
        }
        #endregion

        #region Methods

        #region Initialize
        public virtual void Initialize(float profondeur)
        {
            Profondeur = profondeur;
        }
        #endregion

        #region LoadContent
        public virtual void LoadContent(ContentLibrary ressources)
        {
            foreach (var go in Decor)
            {
                go.LoadContent(ressources);
            }

            foreach (var lo in Objects)
            {
                lo.LoadContent(ressources);
            }

            foreach (var f in Fonds)
            {
                f.LoadContent(ressources);
            }

            // Chargement des surfaces
            foreach (var s in Surfaces)
            {
                s.LoadContent(ressources);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Surfaces are loaded and drawn but never updated here.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            foreach (var decor in Objects)
            {
                decor.Update(gameTime);
            }

            foreach (var go in Decor)
            {
                go.Update(gameTime);
            }

            foreach (var f in Fonds)
            {
                f.Update(gameTime);
            }
        }

        #endregion

        #region Draw
        /// <summary>
        /// Backgrounds are submitted first, then decor, then objects, then surfaces, all in one
        /// spriteBatch.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            for (var i = 0 ; i < Fonds.Count ; i++)
            {
                Fonds[i].Draw(spriteBatch);
            }

            foreach (var go in Decor)
            {
                go.Draw(spriteBatch);
            }

            foreach (var decor in Objects)
            {
                decor.Draw(spriteBatch);
            }

            // Surfaces are drawn only when DrawSurfaces is true. It is false after construction
            // and is never read from or written to the XML.
            if (!DrawSurfaces) return;

            foreach (var s in Surfaces)
            {
                s.Draw(spriteBatch);
            }
        }
        #endregion
        #endregion
    }
}
