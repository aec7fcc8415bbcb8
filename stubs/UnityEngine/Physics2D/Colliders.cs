// Stand-in for UnityEngine 2D physics components: Collider2D, CircleCollider2D, Rigidbody2D, RaycastHit2D.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        public Bounds bounds
        {
            get
            {
                var s = Shape();
                float ex = s.R + System.Math.Abs(s.Ux) * s.Hx + System.Math.Abs(s.Uy) * s.Hy;
                float ey = s.R + System.Math.Abs(s.Uy) * s.Hx + System.Math.Abs(s.Ux) * s.Hy;
                return new Bounds(new Vector3(s.Cx, s.Cy, transform.position.z), new Vector3(2 * ex, 2 * ey, 0));
            }
        }

        // World shape: a box of half extents Hx, Hy along (Ux, Uy) and its normal, grown by radius R.
        internal Physics2D.Shape Shape()
        {
            Vector3 c = transform.position;
            Vector3 right = transform.right;
            float len = (float)System.Math.Sqrt(right.x * right.x + right.y * right.y);
            var s = new Physics2D.Shape { Cx = c.x, Cy = c.y, Ux = 1, Uy = 0 };
            if (len > 1e-6f) { s.Ux = right.x / len; s.Uy = right.y / len; }
            float sx = 1, sy = 1;
            for (Transform t = transform; t != null; t = t.parent) { sx *= t.localScale.x; sy *= t.localScale.y; }
            sx = System.Math.Abs(sx); sy = System.Math.Abs(sy);
            SetSize(ref s, sx, sy);
            return s;
        }

        internal virtual void SetSize(ref Physics2D.Shape s, float sx, float sy) { }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        internal override void SetSize(ref Physics2D.Shape s, float sx, float sy) { s.R = m_Radius * System.Math.Max(sx, sy); }
    }

    /// <summary>
    /// Only velocity is kept. The physics step here moves a body by its velocity alone, while a
    /// dynamic Rigidbody2D in Unity also falls under gravity by default and is pushed apart from
    /// the colliders it hits.
    /// </summary>
    public class Rigidbody2D : Component
    {
        private Vector2 m_Velocity;
        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

        public Vector2 position
        {
            get { Vector3 p = transform.position; return new Vector2(p.x, p.y); }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public float fraction { get; set; }
    }
}
