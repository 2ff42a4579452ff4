/*
 * Binds a fight player to its handler and user id through Init, then runs the InitProperty hook
 * for subclasses. GetActors finds this player's actors by matching that id against every actor the
 * handler holds.
 */
using System.Collections.Generic;

namespace Eel
{
    /// <summary>
    /// One player of a fight, known by user id; the actors it owns carry the same id.
    /// </summary>
    public abstract class FightPlayerBase
    {
        public FightHandlerBase fightHandler;
        public int UserId;

        internal void Init(FightHandlerBase fightHandler, int userId)
        {
            this.fightHandler = fightHandler;
            UserId = userId;
            // Runs after both fields are set, so overrides can read fightHandler and UserId.
            InitProperty();
        }

        protected virtual void InitProperty()
        {
        }

        public virtual bool IsFailure()
        {
            return false;
        }

        public virtual void update(float time)
        {
        }

        public List<FightActorBase> GetActors()
        {
            List<FightActorBase> owned = new List<FightActorBase>();
            // Builds a new list on each call by scanning all of the handler's actors; an empty
            // list means no actor carries this id.
            foreach (FightActorBase actor in fightHandler.actors.Values)
            {
                if (actor.UserId == UserId)
                {
                    owned.Add(actor);
                }
            }
            return owned;
        }
    }
}
