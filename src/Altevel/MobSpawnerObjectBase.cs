/*
 * Base class for spawners. It places a mob according to Shape and hands it to MobsManager.Spawn,
 * and it draws the spawn area as a gizmo when selected in the editor. Rect takes a random offset
 * from Field within Size around the transform. Ellipse takes a random point on the outline of an
 * ellipse whose axes are Size, and Camera takes a position from Field around the camera view. Any
 * other shape spawns at the transform itself.
 */
using UnityEngine;

namespace Altevel
{
    public class MobSpawnerObjectBase : MonoBehaviour
    {
        public TypeOfShape Shape;
        public bool IsStopped;
        [SerializeField] protected Vector2 Size = new Vector2(1, 1);

        protected Vector3 GetRandomPosition()
        {
            // The 2D offset is added to the transform's x and y, and the result's z is 0.
            return Field.GetRandomPositionOnRect(Size) + (Vector2)transform.position;
        }

        protected void Spawn(TypeOfMob typeOfMob)
        {
            // This is the default for shapes not handled below.
            var spawnPosition = transform.position;

            switch (Shape)
            {
                case TypeOfShape.Rect:
                    spawnPosition = GetRandomPosition();
                    break;
                case TypeOfShape.Ellipse:
                    spawnPosition = GetRandomEllipsePoint();
                    break;
                case TypeOfShape.Camera:
                    spawnPosition = Field.Instance.GetRandomPositionOnCamera(Vector2.one * 2);
                    break;
            }

            

            MobsManager.Instance.Spawn(typeOfMob, spawnPosition);
        }

        protected Vector3 GetRandomEllipsePoint()
        {
            // The angle is uniform, but the point lies on the outline, not inside the ellipse.
            float angle = 2f*Mathf.PI*UnityEngine.Random.Range(0f, 1f);
            return GetEllipsePoint(angle);
        }

        private Vector3 GetEllipsePoint(float angle)
        {
            // Size is the full width and height, so the semi-axes are half of it. Example: Size
            // (4,2) at angle π/2 gives transform.position + (0,1), with z 0.
            var halfSize = Size *0.5f;
            float spawnHelperX = halfSize.x*Mathf.Cos(angle);
            float spawnHelperY = halfSize.y*Mathf.Sin(angle);

            return new Vector3(transform.position.x + spawnHelperX, transform.position.y + spawnHelperY);
        }

        /// <summary>
        /// The Camera shape draws no gizmo.
        /// </summary>
        public void OnDrawGizmosSelected()
        {
            switch (Shape)
            {
                case TypeOfShape.Rect:
                    DrawRect();
                    break;
                case TypeOfShape.Ellipse:
                    DrawEllipse();
                    break;
            }
        }

        private void DrawRect()
        {
            // Converting Size to Vector3 gives z 0, so the rectangle is drawn at the transform's
            // depth.
            Vector3 size = Size;

            var halfs = size*0.5f;
            // start is the top-right corner. The four lines go down the right side, along the
            // bottom, up the left side and back across the top.
            var start = transform.position + halfs;
            var down1 = start - new Vector3(0, size.y);
            var end = transform.position - halfs;
            var up = end + new Vector3(0, size.y);

            Gizmos.DrawLine(start, down1);
            Gizmos.DrawLine(down1, end);
            Gizmos.DrawLine(end, up);
            Gizmos.DrawLine(up, start);
        }

        protected void DrawEllipse()
        {
            // Radius
            Vector2 radius = Size*0.5f;


            // The outline is approximated by 16 chords. i runs up to segments inclusive, so the
            // last chord ends at angle 2π and closes the loop at the starting point.
            int segments = 16;
            Vector3 from = transform.position + new Vector3(radius.x, 0);
            for (int i = 1; i <= segments; i++)
            {
                float angle = ((float) i/segments)*2*Mathf.PI;

                float spawnHelperX = radius.x*Mathf.Cos(angle);
                float spawnHelperY = radius.y*Mathf.Sin(angle);
                Vector3 to = new Vector3(transform.position.x + spawnHelperX, transform.position.y + spawnHelperY);

                Gizmos.DrawLine(from, to);

                from = to;
            }
        }
    }
}
