using System.Collections.Generic;
using UnityEngine;

namespace Eel.RtsFrameSync
{
	/// <summary>
	/// Runs the battle each logic tick. The window mediator is only created in ONLINE mode.
	/// </summary>
	internal class PVSZFightingState : PVSZStateFightFsmBase
	{
		public override string name
		{
			get
			{
				return "Fighting";
			}
		}

		protected internal override void OnInit(IFsm<PVSZStateFight> fsm)
		{
			base.OnInit(fsm);
			if (fsm.Owner.fightHandler.mode == RunMode.Play)
			{
				eventRegister = new PVSZFightingFightMediator(this, SingletonWindow<Eel.UGUI.PVSZFightWindow>.Instance);
			}
		}

		protected internal override void OnEnter(IFsm<PVSZStateFight> fsm)
		{
			base.OnEnter(fsm);
			// The actors are copied to a list first, so unpausing cannot disturb the dictionary
			// being read.
			List<FightActorBase> list = new List<FightActorBase>();
			list.AddRange(fsm.Owner.fightHandler.actors.Values);
			for (int i = 0; i < list.Count; i++)
			{
				(list[i] as FightActor).Pause = false;
			}

			AudioManager.PlayAudio(102);
		}

		protected internal override void OnUpdate(IFsm<PVSZStateFight> fsm, float elapseSeconds)
		{
			base.OnUpdate(fsm, elapseSeconds);
			// Fixed order per tick: physics, schedule, players, actors, projectiles. Each
			// collection is copied before it is iterated, so an update may add or remove entries
			// without breaking the loop.
			Physics2D.Simulate(elapseSeconds);
			SingletonMonoBehaviour<Schedule>.Instance.update(elapseSeconds);
			List<FightPlayerBase> list = new List<FightPlayerBase>();
			list.AddRange(fsm.Owner.fightHandler.players.Values);
			for (int i = 0; i < list.Count; i++)
			{
				list[i].update(elapseSeconds);
			}
			List<FightActorBase> list2 = new List<FightActorBase>();
			list2.AddRange(fsm.Owner.fightHandler.actors.Values);
			for (int i = 0; i < list2.Count; i++)
			{
				(list2[i] as FightActor).update(elapseSeconds);
			}
			List<FightProjectileBase> list3 = new List<FightProjectileBase>();
			list3.AddRange(fsm.Owner.fightHandler.projectiles.Values);
			for (int i = 0; i < list3.Count; i++)
			{
				list3[i].update(elapseSeconds);
			}
		}

		protected internal override void OnLeave(IFsm<PVSZStateFight> fsm, bool isShutdown)
		{
			base.OnLeave(fsm, isShutdown);
		}
	}
}
