/*
 * Burning effect: StartBuff loads the fire prefab asynchronously and parents a copy under the
 * caster, UpdateBuff deals damage once per accumulated second while the caster has Hp left, and
 * EndBuff marks the buff ended, signals the effect's animator and destroys it.
 */
using Eel;
using Eel.AssetBundles;
using UnityEngine;

public class FireBuff : Buff
{

    private GameObject eff = null;
    private int damage;
    private Animator animator = null;
    private bool ended = false;
    public FireBuff(Eel.RtsFrameSync.FightActor caster, float lastTime, int damage)
        : base(caster, lastTime, BUffID.Fire)
    {
        this.damage = damage;
    }

    public override void EndBuff()
    {
        // Ended before the load called back: there is no effect yet, and none is made later.
        ended = true;
        if (animator != null)
        {
            animator.SetBool("End", true);
        }
        GameObject.Destroy(eff);
    }

    public override void StartBuff()
    {
        AssetMgr.Instance.LoadOfGameObject("Prefab/projectile/fire.prefab", (path, go) =>
        {
            if (ended)
            {
                return;
            }
            eff = UIUtils.Instantiate(go, m_caster.transform, false);
            animator = eff.GetComponent<Animator>();
        });
    }

    float _time = 0;
    protected override void UpdateBuff(float time)
    {
        _time += time;
        if (_time >= 1)
        {
            // Subtracting one keeps the remainder, e.g. 0.6 + 0.5 = 1.1 hurts and carries 0.1; at
            // most one hit lands per call.
            _time--;
            // A caster already at 0 Hp takes no further ticks.
            if (m_caster.Hp > 0)
            {
                m_caster.Hurt(damage);
            }
        }
    }
}
