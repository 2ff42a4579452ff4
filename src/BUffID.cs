using UnityEngine;

public enum BUffID
{
    /// <summary>
    /// Values follow declaration order: Frozen is 0, Fire is 1.
    /// </summary>
    Frozen,     // 冰冻,
    Fire,       // 燃烧
}
