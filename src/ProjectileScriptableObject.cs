using Eel.RtsFrameSync;
using UnityEngine;

/// <summary>
/// A projectile's data: flight, damage, look, sounds, area, and the sub-projectile it leaves.
/// </summary>
[CreateAssetMenu(fileName = "Projectile", menuName = "Eel/Projectile")]
public class ProjectileScriptableObject : ScriptableObject
{
    public float speed;
    public float gravity;
    public float destroyTime;
    public float Palstance;
    public int hurt;
    public Sprite normalSprite;
    public Sprite hitSprite;
    public bool isAOE;
    public AOEType aoeType;
    public int hitSoundId;
    public int shootSoundId;
    public bool haveSubProj;
    public ProjectileBase subProj;
}
