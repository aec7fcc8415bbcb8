using System.Collections;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Keeps the camera over its target in x and y, plus a passing offset for kicks and shakes.
    /// </summary>
    public class CameraFollower2D : MonoBehaviour
    {
        public Transform Target;
        public float KickBackTime = 0.2f;

        private Vector3 offset;

        private void LateUpdate()
        {
            Vector3 position = Target.position + offset;
            position.z = transform.position.z;
            transform.position = position;
        }

        /// <summary>
        /// Moves the view by kick at once, then eases it back over KickBackTime.
        /// </summary>
        public IEnumerator KickCameraBack(Vector2 kick)
        {
            for (float time = 0; time < KickBackTime; time += Time.deltaTime)
            {
                offset = Vector3.Lerp(kick, Vector3.zero, time / KickBackTime);
                yield return null;
            }
            offset = Vector3.zero;
        }

        /// <summary>
        /// Shakes the view by up to power units each frame, fading out over time seconds.
        /// </summary>
        public IEnumerator CameraShake(float time, float power)
        {
            for (float elapsed = 0; elapsed < time; elapsed += Time.deltaTime)
            {
                float amount = power * (1 - elapsed / time);
                offset = new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
                yield return null;
            }
            offset = Vector3.zero;
        }
    }
}
