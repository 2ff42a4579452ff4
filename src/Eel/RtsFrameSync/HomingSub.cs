/*
 * A homing sub-projectile. Init rotates it by angle and puts it on its team's projectile layer.
 * Each Moving call then flies it straight along its up vector for the first 0.1 seconds and steers
 * it toward its target after that; after 5 seconds it removes the owning FightProjectileBase. If
 * the target is missing or dead, it switches to the nearest enemy zombie, or with none left it
 * finishes at the last known position.
 */
using UnityEngine;

namespace Eel.RtsFrameSync
{
    public class HomingSub : ProjectileBase
    {
        Vector3 destination;
        public Vector3 direction;
        [Range(0, 10)]
        public float t;//转向系数
        private FightProjectileBase projectileBase;
        private float timer = 0;
        public Vector3 angle;
        float track_before_time = 0.1f;
        float maxTime = 5f; //超时时间


        private void Start()
        {
            
        }

        public override void Init()
        {
            base.Init();

            // target must be set before Init, because its position is read here.
            destination = target.transform.position;
            direction = Vector3.zero;
            timer = 0;

            projectileBase = gameObject.GetComponentInParent<FightProjectileBase>();
            transform.rotation = Quaternion.Euler(angle);
            projectileBase.FightHandler.SetGameObjectLayer(gameObject, projectileBase.IsTeamA() ? PVSZFightHandler.Layer.TEAM_A_Projectile : PVSZFightHandler.Layer.TEAM_B_Projectile);
        }
        public override void Moving(float deltaTime)
        {
            timer += deltaTime;
            //if timeout, remove
            if (timer >= maxTime)
            {
                projectileBase.Remove();
            }
            else if (timer < track_before_time)
            {
                TrackBefore(deltaTime);
            } 
            else
            {
                Tracking(deltaTime);
            }
        }

        private void TrackBefore(float deltaTime)
        {
            transform.position += transform.up * proso.speed * deltaTime;
        }

        private void Tracking(float deltaTime)
        {
            //目标丢失
            if (target == null || target.GetComponent<FightZombie>().Hp <= 0)
            {
                var zombie = (FightZombie)projectileBase.GetOrigin().FindNearestEnemyZombie();
                if (zombie == null)
                {
                    // When no replacement exists, the projectile keeps heading to the last
                    // destination and is removed once it is within 0.1 units of it.
                    if (Vector3.Distance(transform.position, destination) < 0.1f)
                    {
                        projectileBase.Remove();
                        return;
                    }
                }
                else
                {
                    target = zombie.gameObject;
                }
            }
            if (target != null)
            {
                destination = target.transform.position;
            }
            // The turn fraction is 0.5 / distance * t, with distance measured in x and y only, and
            // Slerp clamps it to 0..1. With t = 4, a target 10 units away gets a 20% turn per
            // frame, and one 2 units away or closer is faced fully.
            transform.up = Vector3.Slerp(transform.up, destination - transform.position, 0.5f / Vector2.Distance(transform.position, destination) * t);
            transform.position += transform.up * proso.speed * deltaTime;
        }

        public override void SetTarget(GameObject target)
        {
            base.SetTarget(target);
        }
    }
}
