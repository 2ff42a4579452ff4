/*
 * Changes a nut actor's idle animation on each update by its fraction of remaining HP, using the
 * animation player found in InitProperty.
 */
namespace Eel.RtsFrameSync
{
    using ConfigTable;
    using UnityEngine;
    using XLua;

    [Hotfix(HotfixFlag.Stateless)]
    public class FightNut : FightActor
    {
        private AnimationPlayer animationPlayer;

        public override void update(float time)
        {
            base.update(time);
            // Multiplying by 1f avoids integer division. For example, 45 of 100 HP gives 0.45,
            // which plays Idle2. At 0.6 or above Idle plays, and below 0.3 Idle3 plays.
            float hpRatio = (base.Hp * 1f) / base.MaxHp;
            if (hpRatio >= 0.6f)
            {
                this.animationPlayer.Play(EAnimType.Idle, false);
            }
            else if ((hpRatio >= 0.3f) && (hpRatio < 0.6f))
            {
                this.animationPlayer.Play(EAnimType.Idle2, false);
            }
            else if (hpRatio < 0.3f)
            {
                this.animationPlayer.Play(EAnimType.Idle3, false);
            }
        }

        public override Vector3 Pos
        {
            get => 
                base.transform.position;
            set => 
                base.transform.position = value;
        }

        protected override void InitProperty()
        {
            base.InitProperty();
            // Takes the first child of the first child, so InitProperty must run before update
            // uses the player.
            this.animationPlayer = base.transform.GetChild(0).GetChild(0).gameObject.GetComponent<AnimationPlayer>();
        }
    }
}
