/*
 * Unit that moves across the navigation mesh: each update steps it 0.02 units along move, and
 * position assignments snap to the mesh.
 */
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;
using Eel.UGUI;
using XLua;
using com.lormenia.game.protobuf.data;
using ConfigTable;

namespace Eel.RtsFrameSync
{
    [Hotfix]
    public class FightUnit : FightActor
    {
        float speed = .02f;
        public Vector3 move;
        NavMeshPath path;
        NavMeshAgent agent;

        public override void update(float time)
        {
            base.update(time);
            
            if (path == null)
            {
                path = new NavMeshPath();
            }
            // Moves only when move is non-zero and a path exists, jumping to the path's last
            // corner; when CalculatePath fails the unit stays where it is.
            if (move != Vector3.zero && NavMesh.CalculatePath(transform.position, transform.position + move.normalized * speed, NavMesh.AllAreas, path))
            {
                transform.position = path.corners[path.corners.Length - 1];
            }
        }

        public override Vector3 Pos
        {
            set
            {
                NavMeshHit hit;
                // Snaps to the nearest mesh point within 5 units; if none is found, the position
                // is left unchanged.
                if (NavMesh.SamplePosition(value, out hit, 5, NavMesh.AllAreas))
                {
                    transform.position = hit.position;
                }
            }
            get
            {
                return transform.position;
            }
        }
    }
}
