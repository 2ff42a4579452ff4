/// <summary>
/// Animation kinds numbered in declaration order from Idle = 0, so Count is 8 and WB1 is 9.
/// </summary>
public enum EAnimType
{
    Idle,
    Walk,
    Dead,
    Skill,
    Born,
    Attack,
    Idle2,
    Idle3,
    Count,
    WB1,
    WB2,
    WB3,
    AtkB1,
    AtkB2,
    AtkB3,
    Idle4,
    Idle5,
}
