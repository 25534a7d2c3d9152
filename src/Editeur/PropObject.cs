/*
 * Edits the asset name and position of one decor object, addressed by layer and object index,
 * through a small control. Every edit is written to both the editor's level and the running game's
 * level, and each edit marks the editor unsaved. RefreshElements copies the object back into the
 * controls, and _isRefresh keeps those programmatic writes from being treated as user edits.
 */
#region Using Directives

using System.Windows.Forms;
using Microsoft.Xna.Framework;

#endregion

namespace Papyrus.Editeur
{
	public partial class PropObject : UserControl
	{
		#region Constructeurs

		readonly int _couche;
		readonly EditeurReel _editeur;
		readonly int _objet;
		/// <summary>
		/// Set only while RefreshElements fills the spin boxes, whose ValueChanged events both
		/// route to ModifValeur.
		/// </summary>
		private bool _isRefresh;

		/// <summary>
		/// Edits decor object objet of layer couche. Both indices must be valid in the edited level and in
		/// the running game's level.
		/// </summary>
		public PropObject( EditeurReel editeur, int couche, int objet )
		{
			InitializeComponent();

			_editeur = editeur;
			_couche = couche;
			_objet = objet;
			_isRefresh = false;

			RefreshElements();
		}

		#endregion

		#region Méthodes

		private void RefreshElements()
		{
			var level = _editeur.EditLevel.AsNiveauReel;
			_isRefresh = true;
			Asset.Text = level.Couches[_couche].Decor[_objet].Asset;
			PositionX.Value = (decimal)level.Couches[_couche].Decor[_objet].Position.X;
			PositionY.Value = (decimal)level.Couches[_couche].Decor[_objet].Position.Y;
			_isRefresh = false;
		}

		private void ModifValeur( object sender, System.EventArgs e )
		{
			if ( _isRefresh )
				return;

			var level = _editeur.EditLevel.AsNiveauReel;
			var game = _editeur.Game.Level.AsNiveauReel;

			// Both levels receive the same vector so the game view follows the editor; X and Y are
			// read together, so changing one axis also rewrites the other from its spin box.
			level.Couches[_couche].Decor[_objet].Position = new Vector2( (float)PositionX.Value, (float)PositionY.Value );
			game.Couches[_couche].Decor[_objet].Position = new Vector2( (float)PositionX.Value, (float)PositionY.Value );
			_editeur.IsSaved = false;
		}

        private void buttonAsset_Click( object sender, System.EventArgs e )
        {
            using var open = new OpenFileDialog { InitialDirectory = EditeurManager.ContentPath };
            if ( open.ShowDialog() != DialogResult.OK )
                return;

            var level = _editeur.EditLevel.AsNiveauReel;
            var game = _editeur.Game.Level.AsNiveauReel;

            if ( open.SafeFileName == null )
	            return;
            
            // Keeps the text before the first dot, e.g. "rock.big.png" becomes "rock".
            var name = open.SafeFileName.Split('.')[0];
            level.Couches[_couche].Decor[_objet].Asset = name;
            game.Couches[_couche].Decor[_objet].Asset = name;
            _editeur.IsSaved = false;

            // Reloads content for the new asset name in both levels before RefreshElements shows
            // the new name.
            level.Couches[_couche].Decor[_objet].LoadContent( _editeur.Ressources );
            game.Couches[_couche].Decor[_objet].LoadContent( _editeur.Ressources );

            RefreshElements();
        }
        #endregion
	}
}
