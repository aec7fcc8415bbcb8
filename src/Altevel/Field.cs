using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// The play area: a rectangle of Size centred on this object. It gives random points for
    /// spawning and wandering.
    /// </summary>
    public class Field : Singleton<Field>
    {
        public Vector2 Size = new Vector2(20, 20);

        /// <summary>
        /// A random point inside a rectangle of size centred on the origin.
        /// </summary>
        public static Vector2 GetRandomPositionOnRect(Vector2 size)
        {
            return new Vector2(Random.Range(-size.x, size.x), Random.Range(-size.y, size.y)) * 0.5f;
        }

        /// <summary>
        /// A random point inside a circle of radius centred on the origin.
        /// </summary>
        public static Vector2 GetRandomPositionOnCircle(float radius)
        {
            float angle = Random.Range(0f, 2f * Mathf.PI);
            return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * Random.Range(0f, radius);
        }

        public Vector2 GetRandomPositionOnField()
        {
            return GetRandomPositionOnRect(Size) + (Vector2)transform.position;
        }

        public Vector2 ClampToFieldPoint(Vector2 point)
        {
            Vector2 center = transform.position;
            var half = Size * 0.5f;
            return new Vector2(Mathf.Clamp(point.x, center.x - half.x, center.x + half.x),
                               Mathf.Clamp(point.y, center.y - half.y, center.y + half.y));
        }

        /// <summary>
        /// A random point on the edge of the camera view grown by margin on every side, so a mob
        /// placed there comes in from just off the screen.
        /// </summary>
        public Vector2 GetRandomPositionOnCamera(Vector2 margin)
        {
            var camera = Camera.main;
            var half = new Vector2(camera.orthographicSize * camera.aspect + margin.x, camera.orthographicSize + margin.y);
            var point = new Vector2(Random.Range(-half.x, half.x), Random.Range(-half.y, half.y));
            // One coordinate is pushed out to its side of the rectangle.
            if (Random.Range(0, 2) == 0)
            {
                point.x = point.x < 0 ? -half.x : half.x;
            }
            else
            {
                point.y = point.y < 0 ? -half.y : half.y;
            }

            return point + (Vector2)camera.transform.position;
        }
    }
}
