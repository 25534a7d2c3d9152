namespace Papyrus
{
    /// <summary>
    /// Gestionnaire de scènes simple.
    /// </summary>
    public static class SessionManager
    {
        #region Fields

        private static SessionState _state;
        private static bool _isChange;

        #endregion

        #region Properties

        /// <summary>
        /// Session actuellement présentée à l'utilisateur.
        /// </summary>
        public static SessionState State { get { return _state; }
            set
            {
                // Assigning the current state again does not flag a change, so the session is not
                // reinitialized.
                if(_state == value)
                    return;

                _state = value;
                _isChange = true;
            } 
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialise le gestionnaire de session.
        /// </summary>
        /// <param name="state">La session à afficher.</param>
        public static void Initialize(SessionState state)
        {
            _state = state;
        }

        /// <summary>
        /// This read consumes the flag: it is true once per change. Several changes before a read
        /// count as one.
        /// </summary>
        public static bool HasChange()
        {
            if (_isChange == false)
                return false;

            _isChange = false;
            return true;
        }
        #endregion
    }
}
