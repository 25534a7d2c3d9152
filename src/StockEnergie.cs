/*
 * Holds a capped list of Energie entries that is re-sorted by Type in descending order after each
 * change. Update first records IdString, a one-character-per-entry code, then advances the timed
 * entries and drops Noir and Bouclier entries whose period ended. IsModifNow compares against that
 * recorded code. Blanche entries leave only through Remove or Init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace Papyrus
{
    public class StockEnergie
    {
        private string _lastId;

        private List<Energie> _stock;

        [XmlIgnore]
        public int Size { get; private set; }

        public bool IsModifNow
        {
            // Compares the current code with the snapshot taken at the start of the last Update,
            // or in the constructor. Any Add, Remove or Init since then makes this true.
            get { return _lastId != IdString; }
        }

        public int Count
        {
            get { return _stock.Count; }
        }

        public int CountBlanche
        {
            get
            {
                int i = 0;
                for (int j = 0; j < Count; j++)
                    if (_stock[j].Type == TypeEnergie.Blanche) i++;
                return i;
            }
        }

        public bool NoirActive
        {
            get
            {
                for (int i = 0; i < Count; i++)
                    if (_stock[i].Type == TypeEnergie.Noir) return true;
                return false;
            }
        }

        public bool BouclierActive
        {
            get
            {
                for (int i = 0; i < Count; i++)
                    if (_stock[i].Type == TypeEnergie.Bouclier) return true;
                return false;
            }
        }

        public string IdString
        {
            get
            {
                string str = "";
                // For example, one Noir followed by two Blanche gives "100".
                for (int i = 0; i < Count; i++)
                    switch (_stock[i].Type)
                    {
                        case TypeEnergie.Blanche:
                            str += '0';
                            break;
                        case TypeEnergie.Noir:
                            str += '1';
                            break;
                        case TypeEnergie.Bouclier:
                            str += '2';
                            break;
                    }
                return str;
            }
        }

        public Energie this[int key]
        {
            get { return _stock[key]; }
        }

        public StockEnergie(int size)
        {
            _stock = new List<Energie>();
            Size = size;
            // An empty stock gives an empty code, so IsModifNow starts out false.
            _lastId = IdString;
        }

        public void Init(int blanches)
        {
            _stock.Clear();
            Add(Energie.Blanche, blanches);
        }

        public void Update(GameTime gameTime)
        {
            _lastId = IdString;
            for (int i = 0; i < Count; i++)
            {
                _stock[i].Update(gameTime);

                if (_stock[i].IsEnd)
                {
                    switch (_stock[i].Type)
                    {
                        case TypeEnergie.Bouclier:
                        case TypeEnergie.Noir:
                            // RemoveAt followed by i-- keeps the entry that slid into slot i from
                            // being skipped.
                            _stock.RemoveAt(i);
                            i--;
                            break;
                    }
                    Trier();
                }
            }
        }

        /// <summary>
        /// All or nothing: if n would exceed Size, nothing is added. With Size 5 and Count 4,
        /// Add(energie, 2) fails.
        /// </summary>
        public bool Add(Energie energie, int n = 1)
        {
            if (Count + n > Size) return false;
            for (int i = 0; i < n; i++)
                _stock.Add(energie);
            Trier();
            return true;
        }

        /// <summary>
        /// Only Blanche entries are removed, scanning from the front; if fewer than n exist,
        /// nothing changes and false is returned. With [Noir, Blanche, Blanche], Remove(1) skips
        /// index 0 and drops index 1, leaving [Noir, Blanche].
        /// </summary>
        public bool Remove(int n)
        {
            if (CountBlanche < n) return false;
            int remove = 0, i = 0;
            while (remove < n)
            {
                if (_stock[i].Type == TypeEnergie.Blanche)
                {
                    _stock.RemoveAt(i);
                    remove++;
                    i--;
                }
                i++;
            }
            Trier();
            return true;
        }

        private void Trier()
        {
            // LINQ OrderBy is stable, so entries of the same Type keep their relative order. The
            // list object is replaced, not sorted in place.
            _stock = (from a in _stock
                      orderby a.Type descending
                      select a).ToList();
        }

        /// <summary>
        /// Drops every Bouclier entry. No re-sort follows; removal leaves the other entries in
        /// their existing order.
        /// </summary>
        public void PerteBouclier()
        {
            for (int i = 0; i < Count; i++)
                if (_stock[i].Type == TypeEnergie.Bouclier)
                    _stock.RemoveAt(i--);
        }
    }
}
