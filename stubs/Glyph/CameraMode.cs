// Stand-in for the Glyph engine: how the camera moves.
namespace Glyph
{
    public enum CameraMode
    {
        /// <summary>Follows the target (plus RelativeGoal) at once.</summary>
        Free,
        /// <summary>Eases toward the target (plus RelativeGoal), faster the farther it is (RelativeSpeed per second).</summary>
        RelativeSpeed,
        /// <summary>Travels to Destination at Speed (px/s) and ignores the target.</summary>
        Script
    }
}
