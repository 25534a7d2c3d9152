// Stand-in for the Glyph engine: the world camera (centre, zoom toward a goal, follow modes, level edges).
using System;
using Microsoft.Xna.Framework;

namespace Glyph
{
    public static class Camera
    {
        public static Vector2 Center { get; set; }
        public static Vector2 Destination { get; set; }
        public static Vector2 RelativeGoal { get; set; }
        public static float Zoom { get; set; }
        public static float ZoomGoal { get; set; }
        /// <summary>Zoom change per ms.</summary>
        public static float ZoomSpeed { get; set; }
        /// <summary>Script travel speed, px/s.</summary>
        public static float Speed { get; set; }
        public static float RelativeSpeed { get; set; }
        public static bool IsAdaptToEdges { get; set; }
        public static CameraMode Mode { get; set; }

        static Vector2 ViewSize => Resolution.VirtualSize / Zoom;
        static Vector2 TopLeft => Center - ViewSize / 2f;

        public static Matrix MatrixPosition => Matrix.CreateTranslation(-TopLeft.X, -TopLeft.Y, 0f);
        public static Matrix MatrixZoom => Matrix.CreateScale(Zoom, Zoom, 1f);

        public static Rectangle DisplayRectangle =>
            new Rectangle((int)TopLeft.X, (int)TopLeft.Y, (int)ViewSize.X, (int)ViewSize.Y);

        /// <summary>
        /// Every speed starts at 0: the camera holds its centre and zoom until a caller gives it speeds.
        /// </summary>
        public static void Initialize()
        {
            Center = Vector2.Zero;
            Destination = Vector2.Zero;
            RelativeGoal = Vector2.Zero;
            Zoom = 1f;
            ZoomGoal = 1f;
            ZoomSpeed = 0f;
            Speed = 0f;
            RelativeSpeed = 0f;
            IsAdaptToEdges = false;
            Mode = CameraMode.RelativeSpeed;
        }

        public static void Update(GameTime gameTime, Vector2 target, IPlatformerSpace space)
        {
            var ms = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            var zoomStep = ZoomSpeed * ms;
            Zoom = Math.Abs(ZoomGoal - Zoom) <= zoomStep ? ZoomGoal : Zoom + Math.Sign(ZoomGoal - Zoom) * zoomStep;

            var goal = target + RelativeGoal;
            switch (Mode)
            {
                case CameraMode.Free:
                    Center = goal;
                    break;
                case CameraMode.RelativeSpeed:
                    Center += (goal - Center) * Math.Min(1f, RelativeSpeed * ms / 1000f);
                    break;
                case CameraMode.Script:
                    var distance = Vector2.Distance(Center, Destination);
                    var step = Speed * ms / 1000f;
                    Center = distance <= step ? Destination : Center + (Destination - Center) / distance * step;
                    break;
            }

            if (IsAdaptToEdges && space != null && Mode != CameraMode.Script)
                Center = CorrectionEdges(Center, space.Size);
        }

        /// <summary>
        /// Keeps the view inside the level; a level smaller than the view is centred.
        /// </summary>
        public static Vector2 CorrectionEdges(Vector2 center, Vector2 levelSize)
        {
            var half = ViewSize / 2f;
            return new Vector2(Clamp(center.X, half.X, levelSize.X - half.X), Clamp(center.Y, half.Y, levelSize.Y - half.Y));
        }

        static float Clamp(float value, float min, float max)
        {
            return min > max ? (min + max) / 2f : Math.Max(min, Math.Min(max, value));
        }

        /// <summary>
        /// World point to window pixels (camera, then resolution scale and letterbox).
        /// </summary>
        public static Vector2 PositionObjectOnScreen(Vector2 position)
        {
            return Resolution.ToWindow((position - TopLeft) * Zoom);
        }

        internal static Vector2 ToWorld(Vector2 virtualPosition)
        {
            return virtualPosition / Zoom + TopLeft;
        }
    }
}
