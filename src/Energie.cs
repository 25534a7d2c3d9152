/*
 * Represents one unit of energy. Blanche entries never expire, while Noir and Bouclier entries
 * carry a Period of TimeNoir or TimeBouclier that Update advances.
 */
using Microsoft.Xna.Framework;

namespace Papyrus
{
    public struct Energie
    {
        #region Référentiel
        private const int TimeNoir = 10000;
        private const int TimeBouclier = 30000;
        #endregion

        public TypeEnergie Type { get; set; }

        public Glyph.Period Period { get; set; }

        public static Energie Blanche
        {
            get { return new Energie(TypeEnergie.Blanche); }
        }

        public static Energie Noir
        {
            get { return new Energie(TypeEnergie.Noir); }
        }

        public static Energie Bouclier
        {
            get { return new Energie(TypeEnergie.Bouclier); }
        }

        public float TimeLeft
        {
            // Blanche has no Period to read, so it reports 0 time left.
            get { return Type != TypeEnergie.Blanche ? Period.TimeLeft : 0; }
        }
        
        public bool IsEnd
        {
            // A Blanche energy never ends, so StockEnergie.Update can only remove the timed kinds.
            get { return Type != TypeEnergie.Blanche && Period.IsEnd; }
        }

        public Energie(TypeEnergie type) : this()
        {
            Type = type;
            switch (Type)
            {
                // Blanche returns here with Period left at its default; TimeLeft and IsEnd never
                // read it for that type.
                default: return;
                case TypeEnergie.Noir:
                    Period = new Glyph.Period(TimeNoir);
                    break;
                case TypeEnergie.Bouclier:
                    Period = new Glyph.Period(TimeBouclier);
                    break;
            }
        }

        public void Update(GameTime gameTime)
        {
            switch (Type)
            {
                default: return;
                case TypeEnergie.Noir:
                case TypeEnergie.Bouclier:
                    Period.Update(gameTime);
                    break;
            }
        }
    }
}
