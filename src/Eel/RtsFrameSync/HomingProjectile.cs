/*
 * A launcher projectile that fans out homing sub-projectiles toward the nearest enemy zombie. Init
 * finds the owning FightProjectileBase in its parents and calls Shoot. Shoot summons one
 * sub-projectile per 60-degree step through the owner's FightHandler and then removes the owner.
 * Moving is empty, so the launcher itself never travels.
 */
using UnityEngine;
using static Eel.RtsFrameSync.FightPlant;

namespace Eel.RtsFrameSync
{
    public class HomingProjectile : ProjectileBase
    {
        Vector3 destination;
        Vector3 direction;

        //散弹数量
        private int sumProj = 0;
        //发射次数
        private int count=0;
        
        private FightProjectileBase projectileBase;

        //间隔
        float timespan = 0.5f;

        /// <summary>
        /// Number of sub-projectiles per shot; at 60-degree steps, six give 60, 120, 180, 240, 300
        /// and 360 degrees, a full circle.
        /// </summary>
        private int subtotal=6;

        private void Start()
        {
        
        }

        public override void Init()
        {
            base.Init();
    
            direction = (destination - transform.position).normalized;
            // Shoot relies on this owner, so it is looked up before Shoot runs.
            projectileBase = gameObject.GetComponentInParent<FightProjectileBase>();

            this.Shoot();
        }


        public override void Moving(float deltaTime)
        {
        }

        public void Shoot()
        {
            var target = projectileBase.GetOrigin().FindNearestEnemyZombie();
            // With no enemy zombie found, nothing is summoned and the owner is not removed here.
            if (target == null)
            {
                return;
            }
            var pos = this.transform.position;
            var targetId = target.ActorId;
            for (int i=1 ;i <= subtotal; i++)
            {
                //角度
                float Angle = 60 * i;
                // The angle is written to the HomingSub on the subProj template before each
                // summon; HomingSub.Init reads angle to set the starting rotation.
                var homing = proso.subProj.GetComponent<HomingSub>();
                homing.angle = new Vector3(0, 0, Angle);
                // Every sub-projectile starts at the launcher's position and gets the same target
                // id and ThrowObjectID as the owner.
                var projectile = projectileBase.FightHandler.SummonProjectileSub<FightProjectileBase>(proso.subProj.gameObject, projectileBase.ActorId, targetId, projectileBase.ThrowObjectID, pos);
            }
            projectileBase.Remove();
        }

        private void old(float deltaTime)
        {
            this.transform.Rotate(0, 0, proso.Palstance * deltaTime);
            if (Vector3.Distance(transform.position, destination) > 0.1f)
            {
                this.transform.position += direction * proso.speed * deltaTime;
            }
            else
            {
                if(sumProj >= 30)
                {
                    projectileBase.Remove();
                    return;
                }
                if (timespan < 0.1f)
                {
                    timespan += deltaTime;
                    return;
                }
                var target = projectileBase.GetOrigin().FindNearestEnemyZombie();
                if (target == null)
                {
                    return;
                }
                var pos = this.transform.position + this.transform.up;
                var targetId = target.ActorId;

                var projectile = projectileBase.FightHandler.SummonProjectileSub<FightProjectileBase>(proso.subProj.gameObject,projectileBase.ActorId, targetId,projectileBase.ThrowObjectID, pos);

                timespan = 0;
                sumProj++;
            }
        }
    }
}
