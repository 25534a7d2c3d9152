namespace Papyrus
{
    /// <summary>
    /// Session possible du jeu.
    /// </summary>
    public enum SessionState
    {
        /// <summary>
        /// Home is 0, but startup uses Logo, or Game in debug mode.
        /// </summary>
        Home = 0,
        Intro,
        Game,
        End,
        Pad,
        Logo
    }
}
