namespace Papyrus
{
    /// <summary>
    /// Constantes du jeu : taille d'une case de la grille, en pixels.
    /// </summary>
    public static class PapyrusGame
    {
        public const int CaseSize = Structure.SizeCase;
        public const int CaseWidthHalf = CaseSize / 2;
    }
}
