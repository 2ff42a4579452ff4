/*
 * Base for timed effects on a FightActor: each Update adds elapsed time to curTime, runs the
 * subclass's UpdateBuff hook, and once curTime reaches lastTime calls EndBuff and returns true so
 * the caller can drop the buff.
 */
using Eel.RtsFrameSync;

public abstract class Buff
{
    protected FightActor m_caster;
    protected float lastTime;
    public float curTime;
    public BUffID id;
    public abstract void StartBuff();
    public abstract void EndBuff();
    public Buff(FightActor m_caster, float lastTime, BUffID id)
    {
        this.m_caster = m_caster;
        this.lastTime = lastTime;
        this.curTime = 0;
        this.id = id;
    }
    protected virtual void UpdateBuff(float time)
    {
    }
    /// <summary>
    /// Setting 0 restarts the full duration; a value at or past lastTime ends the buff on the next
    /// Update.
    /// </summary>
    public void SetCurBuffTime(float time)
    {
        curTime = time;
    }
    public bool Update(float time)
    {
        curTime += time;
        UpdateBuff(time);
        // The check follows the add, so lastTime 3 with steps of 1 ends on the third call.
        if (curTime >= lastTime)
        {
            EndBuff();
            return true;
        }
        return false;
    }
}
