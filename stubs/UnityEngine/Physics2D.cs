// Stand-in for the Unity engine: box colliders, layer masks and point queries in 2D.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min;
        public Vector3 max;

        public Bounds(Vector3 center, Vector3 size)
        {
            min = new Vector3(center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2);
            max = new Vector3(center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2);
        }

        internal bool Overlaps(Bounds other) => min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y;

        internal bool Contains(Vector2 point) => min.x <= point.x && point.x <= max.x && min.y <= point.y && point.y <= max.y;
    }

    public abstract class Collider2D : Component
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Unlike Unity's, this box ignores offset, scale and rotation: it is centred on the
        /// position with exactly its size.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position, new Vector3(size.x, size.y, 0));
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            foreach (Collider2D collider in Engine.Components<Collider2D>())
            {
                if ((layerMask & 1 << collider.gameObject.layer) != 0 && collider.bounds.Contains(point)) return collider;
            }
            return null;
        }
    }
}
