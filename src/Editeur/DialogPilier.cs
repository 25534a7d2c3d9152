/*
 * Edits a Pilier: length, size, direction, speed and type, besides the shared linked-object
 * fields. The constructor sets defaults for a new pillar (size 1, speed 500), and InitializeValue
 * overwrites them from an existing one. The direction list holds French labels, which are mapped
 * to orientations through SensPossibles by position.
 */
using System;
using System.Windows.Forms;
using Orientation = Glyph.Orientation;

namespace Papyrus.Editeur
{
    public class DialogPilier : DialogLinkedObject, IDialogLinkedObject<Pilier>
    {
        /// <summary>
        /// Sens proposés, dans l'ordre de la liste Haut, Gauche, Droite.
        /// </summary>
        private static readonly Orientation[] SensPossibles = { Orientation.Up, Orientation.Left, Orientation.Right };

        private readonly NumericUpDown _longueur;
        private readonly NumericUpDown _taille;
        private readonly ComboBox _sens;
        private readonly NumericUpDown _speed;
        private readonly ComboBox _type;

        public DialogPilier()
            : base("Pilier")
        {
            _longueur = AddNombre("Longueur", 1, 1000);
            _taille = AddNombre("Taille", 0, 100);
            _taille.Value = 1;
            // The label order must match SensPossibles, since Sens uses the selected index as an
            // index into that array.
            _sens = AddChoix("Sens", "Haut", "Gauche", "Droite");
            _speed = AddNombre("Vitesse", 1, 100000);
            _speed.Value = 500;
            _type = AddChoix("Type", Pilier.TypePilier.Normal, Pilier.TypePilier.Dalle, Pilier.TypePilier.DalleJum, Pilier.TypePilier.DalleAI,
                Pilier.TypePilier.Fleur, Pilier.TypePilier.Fleur2, Pilier.TypePilier.Fleur3);
        }

        public int Longueur { get { return (int)_longueur.Value; } }
        public int Taille { get { return (int)_taille.Value; } }
        /// <summary>
        /// For example, picking "Gauche" (index 1) gives Orientation.Left.
        /// </summary>
        public Orientation Sens { get { return SensPossibles[_sens.SelectedIndex]; } }
        /// <summary>
        /// The decimal box value becomes a float, so 500 gives 500f.
        /// </summary>
        public float Speed { get { return (float)_speed.Value; } }
        public Pilier.TypePilier Type { get { return (Pilier.TypePilier)_type.SelectedItem; } }

        public void InitializeValue(Pilier pilier)
        {
            base.InitializeValue(pilier);
            _longueur.Value = pilier.Longueur;
            _taille.Value = pilier.Taille;
            // An orientation missing from SensPossibles gives -1, which clears the selection;
            // reading Sens afterwards then throws.
            _sens.SelectedIndex = Array.IndexOf(SensPossibles, pilier.Orientation);
            // The float speed must fall in 1 to 100000 once made a decimal, or NumericUpDown
            // throws.
            _speed.Value = (decimal)pilier.Speed;
            _type.SelectedItem = pilier.Type;
        }
    }
}
