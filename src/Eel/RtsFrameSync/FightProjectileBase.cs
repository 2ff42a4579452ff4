/*
 * Wraps a ProjectileBase component for a projectile spawned by the fight handler. Init records the
 * owner, target and throw object ids, places the projectile and calls InitProperty. InitProperty
 * puts it on its owner team's projectile layer and aims the ProjectileBase at the target actor.
 * Each update moves it, and Remove hands it back to the handler. Correct and IsTeamA forward to
 * the ProjectileBase, so they need InitProperty to have run.
 */
using UnityEngine;

namespace Eel.RtsFrameSync
{
    public class FightProjectileBase : MonoBehaviour
    {
        public int ActorId { get; private set; }
        public int TargetActorId { get; private set; }
        public int ThrowObjectID { get; private set; }
        public int ProjectileId { get; internal set; }
        public FightHandlerBase FightHandler
        {
            get
            {
                return fightHandler;
            }
        }
        public bool Correct
        {
            get
            {
                return projectile.Correct;
            }
            set
            {
                projectile.Correct = value;
            }
        }

        private FightHandlerBase fightHandler;
        private ProjectileBase projectile;

        private Transform model;

        public bool IsTeamA()
        {
            return projectile.isTeamA;
        }

        /// <summary>
        /// Assumes the handler is a PVSZFightHandler and that both the owner and target actors can
        /// be found. The owner's team decides the layer and the projectile's side.
        /// </summary>
        protected virtual void InitProperty()
        {
            var fightHandler = this.fightHandler as PVSZFightHandler;
            var isTeamA = (fightHandler.GetActor(ActorId) as FightActor).TeamA;

            fightHandler.SetGameObjectLayer(gameObject, isTeamA ?
                PVSZFightHandler.Layer.TEAM_A_Projectile : PVSZFightHandler.Layer.TEAM_B_Projectile);

            model = transform;

            projectile = model.GetComponent<ProjectileBase>();
            projectile.SetTarget(fightHandler.GetActor(TargetActorId).gameObject);
            projectile.isTeamA = isTeamA;
            projectile.Init();
        }

        internal void Remove()
        {
            fightHandler.RemoveProjectile(this);
        }

        /// <summary>
        /// The handler is stored before InitProperty because InitProperty reads it.
        /// </summary>
        internal void Init(int actorId, int targetActorId, int throwObjectID, Vector3 pos, FightHandlerBase fightHandler)
        {
            ActorId = actorId;
            TargetActorId = targetActorId;
            ThrowObjectID = throwObjectID;
            transform.position = pos;
            this.fightHandler = fightHandler;
            InitProperty();
        }

        public void update(float deltaTime)
        {
            projectile.Moving(deltaTime);
        }

        /// <summary>
        /// Looks the owner up by ActorId on each call rather than keeping a reference.
        /// </summary>
        public FightActor GetOrigin()
        {
            return (fightHandler as PVSZFightHandler).GetActor(ActorId) as FightActor;
        }
    }

}
