/*
 * Behaviour modes for the AI, with Attendre as the zero default.
 */
namespace Papyrus
{
    public enum ComportementTypeIA
    {
        Attendre = 0,
        Suivre,
        Destination,
        Parcours,
        Diapason,
        PouvoirJem,
        Agressif,
        SuivreClone,
        Inactif
    }
}
