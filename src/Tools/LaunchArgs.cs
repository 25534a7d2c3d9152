using System.Linq;

namespace Papyrus.Tools
{
    /// <summary>
    /// Gère toutes les informations importants du lancement du jeu.
    /// </summary>
    public static class LaunchArgs
    {
        #region Properties

        /// <summary>
        /// Détermine si il faut lancer le jeu en mode debuggage.
        /// </summary>
        public static bool Debug { get; set; }

        public static bool Editor { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Initialise tous les éléments liés au lancement du jeu.
        /// <para>Chargement des différentes informations de lancement du jeu</para>
        /// </summary>
        public static void Initialize(string[] args)
        {
            Debug = false;
            Editor = false;

            if (!args.Any())
                return;
            
            Editor = args[0] == "-editor";
            Debug = args[0] == "-editor" || args[0] == "-debug";
        }
        #endregion
    }
}
