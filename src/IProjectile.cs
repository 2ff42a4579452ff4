/*
 * Contract for a projectile that is given a GameObject as its target.
 */
using UnityEngine;

interface IProjectile
{
    void SetTarget(GameObject target);
}
