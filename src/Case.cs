namespace Papyrus
{
    /// <summary>
    /// Case - Indique qu'elle propriété possède une case, ce qui à un lien direct pour l'IA.
    /// </summary>
    public enum Case
    {
        /// <summary>
        /// Vide is 0, so a default Case is an empty cell.
        /// </summary>
        Vide = 0,
        Plein,
        Barriere,
        Object,
        PathException
    }
}
