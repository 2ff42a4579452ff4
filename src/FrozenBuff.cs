/*
 * Slows a zombie for the buff's duration: StartBuff tints the caster's first child sprite ice
 * blue, sets the zombie's ReductionRatio to the given speed and scales its animation speed by it.
 * EndBuff sets the ratio back to 1, restores the saved animation speed and sets the sprite white.
 */
using Eel;
using Eel.AssetBundles;
using Eel.RtsFrameSync;
using UnityEngine;
using UnityEngine.UI;

public class FrozenBuff : Buff
{

    private float temp = 0;
    private GameObject eff = null;
    private float speed;
    FightZombie zombie = null;
    SpriteRenderer spriteRenderer = null;
    /// <summary>
    /// Saved in StartBuff so EndBuff can put back the exact rate the zombie had.
    /// </summary>
    int original_anim_speed = 0;
    private Color color = new Color(0.2509804f, 0.6666667f, 0.8392157f); 
    public FrozenBuff(FightActor caster, float lastTime, float speed)
        : base(caster, lastTime, BUffID.Frozen)
    {
        this.speed = speed;
    }

    public override void EndBuff()
    {

        // Casters without a FightZombie were only tinted, so there is nothing to restore here.
        if (zombie != null)
        {
            zombie.ReductionRatio = 1f;
            zombie.AnimeSpeedChange(original_anim_speed);
        }
        if (spriteRenderer != null)
        {
            // Restores white, not whatever colour the sprite had before the buff.
            spriteRenderer.color = Color.white;
        }
    }

    public override void StartBuff()
    {
        zombie = m_caster.GetComponent<FightZombie>();
        spriteRenderer = m_caster.gameObject.GetComponentInChildren<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            spriteRenderer.color = color;
        }
        if (zombie != null)
        {
            zombie.ReductionRatio = speed;
            original_anim_speed = zombie.animationPlayer.anim_speed;
            // anim_speed 12 at speed 0.5 gives 6; the int cast truncates, so 12 × 0.3 = 3.6
            // becomes 3.
            zombie.AnimeSpeedChange((int)(original_anim_speed * speed));
        }


    }
}
