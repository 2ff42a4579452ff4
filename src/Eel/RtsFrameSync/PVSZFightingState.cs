/*
 * Drives the battle one logic tick at a time inside the PVSZStateFight machine. Entering unpauses
 * every actor and plays audio 102. Each update steps 2D physics by the tick, runs the Schedule,
 * then updates players, actors and projectiles in that order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eel.RtsFrameSync
{
	/// <summary>
	/// Runs the battle each logic tick. The window mediator is only created in Play mode.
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
			List<FightActorBase> actors = new List<FightActorBase>();
			actors.AddRange(fsm.Owner.fightHandler.actors.Values);
			for (int i = 0; i < actors.Count; i++)
			{
				(actors[i] as FightActor).Pause = false;
			}

			AudioManager.PlayAudio(102);
		}

		protected internal override void OnUpdate(IFsm<PVSZStateFight> fsm, float elapseSeconds)
		{
			base.OnUpdate(fsm, elapseSeconds);
			// 2D physics is stepped by hand with the same elapsed time as the logic update.
			Physics2D.Simulate(elapseSeconds);
			SingletonMonoBehaviour<Schedule>.Instance.update(elapseSeconds);
			// Each collection is copied to a list before iterating, so updates can add or remove
			// entries in the handler's dictionaries without breaking the loop. Anything added
			// during a tick waits for the next one.
			List<FightPlayerBase> players = new List<FightPlayerBase>();
			players.AddRange(fsm.Owner.fightHandler.players.Values);
			for (int i = 0; i < players.Count; i++)
			{
				players[i].update(elapseSeconds);
			}
			List<FightActorBase> actors = new List<FightActorBase>();
			actors.AddRange(fsm.Owner.fightHandler.actors.Values);
			for (int i = 0; i < actors.Count; i++)
			{
				(actors[i] as FightActor).update(elapseSeconds);
			}
			List<FightProjectileBase> projectiles = new List<FightProjectileBase>();
			projectiles.AddRange(fsm.Owner.fightHandler.projectiles.Values);
			for (int i = 0; i < projectiles.Count; i++)
			{
				projectiles[i].update(elapseSeconds);
			}
		}

		protected internal override void OnLeave(IFsm<PVSZStateFight> fsm, bool isShutdown)
		{
			base.OnLeave(fsm, isShutdown);
		}
	}
}
