// Stand-in for the Glyph engine: a character with gravity, walking, and collisions against its level.
using System;
using Microsoft.Xna.Framework;

namespace Glyph
{
    public abstract class PlatformCharacter : GameObject
    {
        private IDynamicFloor _floor;

        public int Layer { get; set; }
        public bool OnGround { get; set; }
        // px/s, + is down.
        public float VerticalSpeed { get; set; }
        public CollisionState Collision { get; private set; }

        // Hitbox offset and size relative to Position.
        protected abstract Rectangle CollisionMask { get; }

        public override Rectangle Hitbox
        {
            get
            {
                Rectangle mask = CollisionMask;
                return new Rectangle((int)Position.X + mask.X, (int)Position.Y + mask.Y, mask.Width, mask.Height);
            }
        }

        protected PlatformCharacter()
        {
            Collision = new CollisionState();
        }

        public virtual void Initialize(int x, int y, int layer)
        {
            Initialize();
            Position = new Vector2(x, y);
            Layer = layer;
            VerticalSpeed = 0;
            OnGround = false;
            Collision = new CollisionState();
            _floor = null;
        }

        // One physics step: carry by the floor stood on, gravity, walking, then the level's collisions.
        public virtual void Update(GameTime gameTime, IPlatformerSpace space)
        {
            float ms = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            float s = ms / 1000f;
            if (_floor != null)
                Position = new Vector2(Position.X + _floor.DynamicX * ms, Position.Y - _floor.DynamicY * s);
            _floor = null;
            OnGround = false;
            Collision = new CollisionState();

            VerticalSpeed += space.Gravity * s;
            Position = new Vector2(Position.X + Direction.X * Speed * ms, Position.Y + VerticalSpeed * s);
            space.ManageCollision(this);

            DirectionToOrientation();
            UpdateAnimation(gameTime);
        }

        public void CollisionRectangle(Rectangle obstacle)
        {
            Collide(obstacle);
        }

        // Zero-size boxes are ignored; standing on a dynamic floor makes it carry the character.
        public void CollisionObject(GameObject obj)
        {
            if (Collide(obj.Hitbox) == ObstructionType.TopBlocked && obj is IDynamicFloor)
                _floor = (IDynamicFloor)obj;
        }

        // Keeps the hitbox inside the level; the bottom edge acts as ground.
        public void CollisionBorders(Rectangle bounds)
        {
            Rectangle box = Hitbox;
            if (box.Left < bounds.Left)
                TraitementObstacle(ObstructionType.RightBlocked, bounds.Left - box.Left, 0);
            else if (box.Right > bounds.Right)
                TraitementObstacle(ObstructionType.LeftBlocked, box.Right - bounds.Right, 0);
            if (box.Top < bounds.Top)
                TraitementObstacle(ObstructionType.BottomBlocked, 0, bounds.Top - box.Top);
            else if (box.Bottom >= bounds.Bottom)
                TraitementObstacle(ObstructionType.TopBlocked, 0, box.Bottom - bounds.Bottom);
        }

        // The overlap decides the axis; touching contact counts (a 0-px floor keeps OnGround).
        private ObstructionType Collide(Rectangle obstacle)
        {
            Rectangle box = Hitbox;
            int w = Math.Min(box.Right, obstacle.Right) - Math.Max(box.Left, obstacle.Left);
            int h = Math.Min(box.Bottom, obstacle.Bottom) - Math.Max(box.Top, obstacle.Top);
            if (obstacle.Width == 0 || obstacle.Height == 0 || w < 0 || h < 0 || (w == 0 && h == 0))
                return ObstructionType.None;

            ObstructionType type;
            if (w > h)
                type = box.Center.Y < obstacle.Center.Y ? ObstructionType.TopBlocked : ObstructionType.BottomBlocked;
            else
                type = box.Center.X < obstacle.Center.X ? ObstructionType.LeftBlocked : ObstructionType.RightBlocked;
            TraitementObstacle(type, w, h);
            return type;
        }

        // Named after the obstacle's face: TopBlocked is a floor, LeftBlocked a wall on the right.
        protected void TraitementObstacle(ObstructionType type, int w, int h)
        {
            switch (type)
            {
                case ObstructionType.TopBlocked:
                    Position = new Vector2(Position.X, (float)Math.Floor(Position.Y) - h);
                    OnGround = true;
                    if (VerticalSpeed > 0)
                        VerticalSpeed = 0;
                    break;
                case ObstructionType.BottomBlocked:
                    Position = new Vector2(Position.X, Position.Y + h);
                    if (VerticalSpeed < 0)
                        VerticalSpeed = 0;
                    break;
                case ObstructionType.LeftBlocked:
                    Position = new Vector2(Position.X - w, Position.Y);
                    Collision.IsWallRight = true;
                    break;
                case ObstructionType.RightBlocked:
                    Position = new Vector2(Position.X + w, Position.Y);
                    Collision.IsWallLeft = true;
                    break;
            }
        }

        protected virtual void DirectionToOrientation()
        {
            if (Direction.X < 0)
                Orientation = Orientation.Left;
            else if (Direction.X > 0)
                Orientation = Orientation.Right;
        }
    }

    public class CollisionState
    {
        public bool IsWallLeft { get; set; }
        public bool IsWallRight { get; set; }
    }
}
