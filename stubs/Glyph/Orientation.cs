// Stand-in for the Glyph engine: facing and direction enum, with the aliases the game uses.
namespace Glyph
{
    public enum Orientation
    {
        Centre = 0,
        Left = 1, West = Left, Gauche = Left, LEFT = Left,
        Right = 2, East = Right, Droite = Right, RIGHT = Right,
        Up = 3, North = Up, Top = Up, UP = Up,
        DOWN = 4
    }
}
