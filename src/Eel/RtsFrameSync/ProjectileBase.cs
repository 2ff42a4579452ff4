/*
 * Base behaviour for fight projectiles. Subclasses supply Moving, Init swaps in the normal sprite
 * and enables the collider, and any trigger contact runs HitTheTarget. By proso settings,
 * HitTheTarget damages either the stored target alone, every enemy in one grid cell, or every
 * enemy in a cross of five cells, adding fire or frozen buffs on the way. These paths remove the
 * owning FightProjectileBase. Damage comes from the config row of the owner's ThrowObjectID, and
 * kills are credited to the origin cast to FightPlant.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eel.RtsFrameSync
{
    //攻击物体的基类
    public abstract class ProjectileBase : MonoBehaviour
    {
        /// <summary>
        /// Private, so only the Correct setter changes it, and that setter also recolors the
        /// sprite.
        /// </summary>
        private bool correct = true;
        //是否为预览状态
        public bool Correct
        {
            get { return correct; }
            set
            {
                correct = value;
                // White when correct is true and red otherwise; the renderer is read from this
                // GameObject itself, not from its children.
                gameObject.GetComponent<SpriteRenderer>().color = correct ? Color.white : Color.red;
            }
        }

        public bool isTeamA = true; //是否是A队
        public ProjectileScriptableObject proso;//攻击物体数据

        /// <summary>
        /// SingleTarget damages this object, not the collider that triggered the hit.
        /// </summary>
        public GameObject target; //攻击目标

        /// <summary>
        /// Subclasses implement per-step movement here: PeaProjectile moves straight, HomingSub
        /// steers, and FrozenSub and HomingProjectile leave it empty.
        /// </summary>
        public abstract void Moving(float deltaTime);

        public virtual void Init()
        {
            //预览体不需要，因为采用的是Crt上的Sprite
            var spriteRenderer = transform.GetComponentInChildren<SpriteRenderer>();
            // The sprite is only replaced when proso has a normalSprite; otherwise the prefab's
            // sprite stays.
            if (spriteRenderer != null && proso.normalSprite != null)
            {
                spriteRenderer.sprite = proso.normalSprite;
            }
            //将碰撞体开启
            var collider2d = transform.GetComponentInChildren<Collider2D>();
            if (collider2d != null)
            {
                collider2d.enabled = true;
            }
        }
        public virtual void OnTriggerEnter2D(Collider2D collision)
        {
            // Every trigger contact reported to this component counts as a hit, and only the other
            // object's position is passed on.
            HitTheTarget(collision.gameObject.transform.position);
        }


        //击中目标处理
        public void HitTheTarget(Vector3 targetPos)
        {
            // The hit sprite is set first, before any branch that may remove the projectile.
            gameObject.GetComponent<SpriteRenderer>().sprite = proso.hitSprite;
            var projectile = gameObject.GetComponentInParent<FightProjectileBase>();

            if (target == null)
            {
                print("target is null");
            }

            // Non-AOE hits go to the stored target, while AOE hits pick targets by grid cell from
            // targetPos. An aoeType other than Single or Cross does nothing here beyond the sprite
            // and the sound.
            if (proso.isAOE == false)  //是否是AOE，不是AOE打一个然后自毁
            {
                SingleTarget(targetPos, projectile, target);
            }
            else
            {
                if (proso.aoeType == AOEType.Single)
                {
                    SingleAoe(targetPos, projectile);
                }
                else if (proso.aoeType == AOEType.Cross)
                {
                    CrossAoe(targetPos, projectile);
                }

            }
           
            // A hit sound id of 0 skips playback.
            if (proso.hitSoundId != 0)
            {
                AudioManager.PlayAudio(proso.hitSoundId);

            }
        }

        public virtual void SetTarget(GameObject target)
        {
            this.target = target;
        }

        //单目标
        private void SingleTarget(Vector3 targetPos, FightProjectileBase projectile, GameObject target)
        {
            if (target != null)
            {
                // The actor is searched from the target upward, so the target may be a child of
                // it; the (object) cast below compares the reference only, without
                // UnityEngine.Object's overloaded null check.
                FightActor targetActor = target.GetComponentInParent<FightActor>();
                
                // shootSoundId plays here on impact, before the damage check.
                if (proso.shootSoundId != 0)
                {
                    AudioManager.PlayAudio(proso.shootSoundId);
                }
                //造成伤害
                if ((object)targetActor != null && targetActor.Hp > 0)
                {
                    // The damage is the attack value from the config row for the owner's
                    // ThrowObjectID.
                    targetActor.Hurt(ConfigTable.UnitLevelRefMgr.Get(projectile.ThrowObjectID).attack);
                   
                    // A kill counts only when this hit takes Hp from above 0 to 0 or below, so a
                    // hit on an already dead actor is not counted; the origin must be a FightPlant
                    // for the cast.
                    if (targetActor.Hp <= 0)
                    {
                        ((FightPlant)projectile.GetOrigin()).KillNum++;
                    }
                }
            }
            // The projectile is removed whether or not a target was set or damaged.
            projectile.Remove();
        }
        //AOE
        public void SingleAoe(Vector3 targetPos, FightProjectileBase projectile)
        {
            // Only enemies in the one grid cell that holds the hit position are affected.
            var gridPos = MapConfigInfo.Instance.WorldToGrid(targetPos);
            var targets = projectile.GetOrigin().FindEnemyInPosInt(gridPos);
            // An empty cell removes the projectile at once, with no buff and no damage.
            if (targets.Count == 0)
            {
                projectile.Remove();
                return;
            }
            foreach (var target in targets)
            {
                //如果这个抛射物有子抛射物，赋值子抛射物的状态
                if (proso.haveSubProj)
                {
                    //如果子抛射物名字叫fire
                    if (proso.subProj.name == "fire")
                    {
                        //查看目标上有没有FireBuff
                        var fightActor = (FightActor)target;

                        // Each target is cast to FightActor for this lookup; an existing fire buff
                        // only has curTime reset to 0, so it is restarted rather than a second one
                        // added.
                        var fireBuff = fightActor.GetBuff(BUffID.Fire);
                        //如果有这个状态，那刷新他的储存时间
                        if (fireBuff != null)
                        {

                            fireBuff.curTime = 0;
                        }
                        else
                        {
                            //创建一个子抛射物，通过这个将子抛射物中的数据载入
                            var fireSub = proso.subProj.GetComponent<FireSub>();

                            //创建FireBuff，他需要确定属于哪个Target，储存时间,伤害
                            fightActor.AddBuff(new FireBuff(fightActor, fireSub.proso.destroyTime, fireSub.proso.hurt));
                        }
                    }
                }
                // Damage still goes through SingleTarget, once for each enemy in the cell.
                SingleTarget(targetPos, projectile, target.gameObject);
            }
        }
        //十字AOE
        public void CrossAoe(Vector3 targetPos, FightProjectileBase projectile)
        {
            // The hit cell and its four neighbours are searched, and only FightZombie targets
            // receive the slow.
            var gridPos = MapConfigInfo.Instance.WorldToGrid(targetPos);//格子坐标
            // Example: a hit in cell (3, 2) gathers enemies from (3, 2), (2, 2), (4, 2), (3, 1)
            // and (3, 3), appended in that order.
            var targets = new List<FightActorBase>();
            targets.AddRange(projectile.GetOrigin().FindEnemyInPosInt(gridPos));
            targets.AddRange(projectile.GetOrigin().FindEnemyInPosInt(new Vector2Int(gridPos.x - 1, gridPos.y)));
            targets.AddRange(projectile.GetOrigin().FindEnemyInPosInt(new Vector2Int(gridPos.x + 1, gridPos.y)));
            targets.AddRange(projectile.GetOrigin().FindEnemyInPosInt(new Vector2Int(gridPos.x, gridPos.y - 1)));
            targets.AddRange(projectile.GetOrigin().FindEnemyInPosInt(new Vector2Int(gridPos.x, gridPos.y + 1)));
            
            // The projectile is removed with no effect only when all five cells are empty.
            if (targets.Count == 0)
            {
                projectile.Remove();
                return;
            }
                
            foreach (var target in targets)
            {
                // The slow applies only when the sub-projectile template is named exactly
                // FrozenSub.
                if (proso.haveSubProj && proso.subProj.name == "FrozenSub")
                {
                    // Other actor types skip the buff but are still damaged below; a new
                    // FrozenBuff takes its duration and slow ratio from the FrozenSub template's
                    // destroyTime and speed.
                    if (target is FightZombie)
                    {
                        var zombie = target as FightZombie;
                        //查看目标上有没有FrozenBuff
                        var frozenBuff = zombie.GetBuff(BUffID.Frozen);
                        //如果有这个状态，那刷新他的储存时间
                        if (frozenBuff != null)
                        {
                            // An existing frozen buff is restarted, not stacked.
                            frozenBuff.curTime = 0;
                        }
                        else
                        {
                            //创建一个子抛射物，通过这个将子抛射物中的数据载入
                            var frozenSub = proso.subProj.GetComponent<FrozenSub>();
                            //创建FrozenBuff，他需要确定属于哪个Target，储存时间,减速比例
                            zombie.AddBuff(new FrozenBuff(zombie, frozenSub.proso.destroyTime, frozenSub.proso.speed));
                        }
                    }
                }
                // Each entry in the list goes through SingleTarget, so every entry takes the full
                // config attack value.
                SingleTarget(targetPos, projectile, target.gameObject);
            }
        }
    }
}
