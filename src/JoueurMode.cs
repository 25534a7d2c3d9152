namespace Papyrus
{
    /// <summary>
    /// JoueurMode - Déterminer les modes de joueurs que l'on veut jouer.
    /// </summary>
    public enum JoueurMode
    {
        /// <summary>
        /// Jem is 0 and is the mode Jeu's constructor selects.
        /// </summary>
        Jem = 0,
        Hina,
        Velo,
        Nebuleuse,
    }
}
