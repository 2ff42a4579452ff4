/*
 * A straight-flying projectile that steps along a direction fixed once by SetTarget; until then
 * the direction is zero and it stays still.
 */
using UnityEngine;

namespace Eel.RtsFrameSync
{
    public class PeaProjectile : ProjectileBase
    {
        Vector3 targetDirection = Vector3.zero;
        public override void Moving(float deltaTime)
        {
            float moveSpeed = proso.speed * deltaTime;
            // MoveTowards never passes the point one direction-length ahead: speed 5 at 0.02 s
            // moves 0.1, but a step is never longer than that length.
            transform.position = Vector3.MoveTowards(transform.position, transform.position + targetDirection, moveSpeed);
        }

        public override void SetTarget(GameObject target)
        {
            base.SetTarget(target);

            targetDirection = (target.transform.position - transform.position).normalized;//目标方向
            // y is cleared after normalising, so travel stays in the x-z plane and the length can
            // drop below 1.
            targetDirection.y = 0;
        }

        public override void Init()
        {
            base.Init();
              
        }
    }
}
