/*
 * Selects how a projectile works; both values carry inspector tooltips.
 */
using UnityEngine;

public enum ProjectileType
{
    [Tooltip("基于射线检测")] Raycast,
    [Tooltip("基于物理")] Projectile,
}
