/*
 * Defines the Fighting sub-state of the nested fight FSM. OnInit picks a mediator from the
 * handler's run mode, OnEnter records the first actor id of the local player, and OnUpdate ticks
 * every actor in the handler each frame with the elapsed seconds.
 */
using System.Collections.Generic;
using Eel.NGUI;

namespace Eel.RtsFrameSync
{
    class FightingState : StateFightFsmBase
    {
        public int ActorId;

        public override string name
        {
            get { return "Fighting"; }
        }

        protected internal override void OnInit(IFsm<StateFight> fsm)
        {
            base.OnInit(fsm);

            // Only Play and Playback set eventRegister. In any other mode it stays null, and the
            // base OnEnter uses it.
            if (fsm.Owner.fightHandler.mode == RunMode.Play)
            {
                eventRegister = new FightingFightMediator(this, SingletonWindow<RtsFrameSyncFightWindow>.Instance);
            }
            else if (fsm.Owner.fightHandler.mode == RunMode.Playback)
            {
                eventRegister = new FightingPlaybackMediator(this, SingletonWindow<RtsFrameSyncPlaybackWindow>.Instance);
            }
        }

        protected internal override void OnEnter(IFsm<StateFight> fsm)
        {
            base.OnEnter(fsm);

            List<FightActorBase> myActors = SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler.GetPlayer(Framework.Instance.GetService().playerId).GetActors();
            // This requires the local player to own at least one actor, because an empty list
            // makes index 0 throw ArgumentOutOfRangeException.
            ActorId = myActors[0].ActorId;
        }

        protected internal override void OnUpdate(IFsm<StateFight> fsm, float elapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds);

            // Copying the dictionary values into a separate list lets an actor update add or
            // remove entries in actors without breaking this loop, since enumerating a dictionary
            // while it changes throws.
            List<FightActorBase> actors = new List<FightActorBase>();
            actors.AddRange(fsm.Owner.fightHandler.actors.Values);
            for (int i = 0; i < actors.Count; ++i)
            {
                (actors[i] as FightActor).update(elapseSeconds);
            }
        }
        protected internal override void OnLeave(IFsm<StateFight> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
        }
    }
}
