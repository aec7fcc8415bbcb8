/*
 * Each frame, unless the mob is avoiding, stopped or dead, turns its rotatable graphics toward the
 * target. An offset from the subclass's RotationFunction, fed the movement module's Speed, is
 * added on top. MoverBase then moves the mob along that facing.
 */
using System;
using UnityEngine;

namespace Altevel
{
    public abstract class RotatorBase : MonoBehaviour
    {
        public MobMovementModule MovementModule;

        protected virtual void Awake()
        {
            // Found on this same object, whereas MoverBase searches the parents.
            MovementModule = GetComponent<MobMovementModule>();
        }

        public void Rotate(Transform obj, Transform target)
        {
            var dir3 = target.position - obj.position;
            float x = dir3.x;
            float y = dir3.y;

            var angle = Math.Atan2(y, x);

            // Subtracting π/2 from the Atan2 angle aims the up axis along the target direction; a
            // target straight above uses 0, and the offset in radians is added afterwards.
            var rot_z = Math.Abs(x) < 1e-5 && y >= 0 ? 0 : (float)angle - Mathf.PI / 2;
            rot_z += RotationFunction(MovementModule.Speed);
            var rotation = Quaternion.identity;
            QuaternionExt.Quaternion2DFromRotation(ref rotation, rot_z);
            obj.rotation = rotation;
        }

        protected abstract float RotationFunction(float speed);

        protected virtual void Update()
        {
            if (MovementModule.IsAvoiding) return;
            if (MovementModule.IsStopped) return;
            if (!MovementModule.Mob.LifeModule.IsAlive) return;

            var obj = MovementModule.Mob.GraphicsModule.RotatableGraphics;
            var target = MovementModule.Mob.TargeterModule.Target.transform;

            Rotate(obj, target);
        }
    }
}
