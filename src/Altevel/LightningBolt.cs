using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Draws a lightning bolt with line renderers: each line is a jagged path with one point per
    /// segment length, and the light renderer is the straight glow between the ends.
    /// </summary>
    public class LightningBolt
    {
        private readonly float segmentLength;
        private LineRenderer[] lineRenderers;
        private LineRenderer lightRenderer;

        public LightningBolt(float segmentLength, int index)
        {
            this.segmentLength = segmentLength;
        }

        public void Init(LineRenderer[] lineRenderers, LineRenderer lightRenderer)
        {
            this.lineRenderers = lineRenderers;
            this.lightRenderer = lightRenderer;
        }

        public void Activate()
        {
            SetEnabled(true);
        }

        public void Deactivate()
        {
            SetEnabled(false);
        }

        private void SetEnabled(bool value)
        {
            foreach (var line in lineRenderers)
            {
                line.enabled = value;
            }
            lightRenderer.enabled = value;
        }

        /// <summary>
        /// The inner points are pushed sideways by up to disperse, so every call draws a new
        /// shape; the two ends stay fixed.
        /// </summary>
        public void DrawLightning(Vector2 source, Vector2 target, Color color, float disperse)
        {
            Vector2 path = target - source;
            int segments = System.Math.Max(1, (int)(path.magnitude / segmentLength));
            Vector2 side = new Vector2(-path.y, path.x).normalized;

            foreach (var line in lineRenderers)
            {
                line.SetVertexCount(segments + 1);
                line.SetColors(color, color);
                for (int i = 0; i <= segments; i++)
                {
                    Vector2 point = source + path * ((float)i / segments);
                    if (i > 0 && i < segments)
                    {
                        point += side * Random.Range(-disperse, disperse);
                    }
                    line.SetPosition(i, point);
                }
            }

            lightRenderer.SetVertexCount(2);
            lightRenderer.SetColors(color, color);
            lightRenderer.SetPosition(0, source);
            lightRenderer.SetPosition(1, target);
        }
    }
}
