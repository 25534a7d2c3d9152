namespace Papyrus
{
    /// <summary>
    /// TypeEnergie - Indiquer le type d'énergie d'un Halo
    /// </summary>
    public enum TypeEnergie
    {
        /// <summary>
        /// Blanche is 0, so it is the default energy type.
        /// </summary>
        Blanche = 0,
        Noir,
        Bouclier
    }
}
