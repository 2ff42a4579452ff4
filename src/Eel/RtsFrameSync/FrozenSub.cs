/*
 * A stationary projectile that slows the FightZombie it sits under. Init runs from Start: it tints
 * the first SpriteRenderer under its parent, sets the zombie's ReductionRatio to proso.speed and
 * scales the zombie's animation speed. OnDestroy undoes these changes.
 */
using UnityEngine;

namespace Eel.RtsFrameSync
{
    public class FrozenSub : ProjectileBase
    {
        public SpriteRenderer spriteRenderer;
        public Color color;
        private float destroyTime;

        private FightZombie zombie;

        public float timer;

        /// <summary>
        /// Kept so that OnDestroy can put the zombie's animation speed back.
        /// </summary>
        private int original_anim_speed;
        private void Start()
        {
            Init();
        }

        public override void Init()
        {
            base.Init();
            destroyTime = proso.destroyTime;
            zombie = gameObject.GetComponentInParent<FightZombie>();
            spriteRenderer = transform.parent.gameObject.GetComponentInChildren<SpriteRenderer>();
            if (spriteRenderer != null)
            {
                spriteRenderer.color = color;
            }
            if (zombie != null)
            {
                zombie.ReductionRatio = proso.speed;
                original_anim_speed = zombie.animationPlayer.anim_speed;
                // The product is truncated to int: anim_speed 100 gives 50 with speed 0.5, and 33
                // with speed 0.33.
                zombie.AnimeSpeedChange((int)(original_anim_speed * proso.speed));
            }
        }

        void OnDestroy()
        {
            if (spriteRenderer != null)
            {
                // White is restored here, not whatever color the sprite had before Init.
                spriteRenderer.color = Color.white;
            }
            if (zombie != null)
            {
                zombie.ReductionRatio = 1;
                zombie.AnimeSpeedChange(original_anim_speed);
            }
        }

        /// <summary>
        /// Left empty, so the object stays where it is attached.
        /// </summary>
        public override void Moving(float deltaTime)
        {
        }
    }
}
