/*
 * Runs the preparation phase of the PVSZ fight FSM, counting time until ConstantRefMgr's
 * prepareTime. At that point every non-teacher player without actors gets a default plant on a
 * random empty cell on its camp's side. CreateAIPlant then fills every remaining empty cell on
 * both sides with ownerless plants, and the FSM moves to "Fighting". Camp A uses columns 1 and 2,
 * the other camp columns 14 and 15, each with rows 0 to 4.
 */
using System.Collections.Generic;
using ConfigTable;
using UnityEngine;
using UnityEngine.Assertions;
using Eel.UGUI;
using Object = UnityEngine.Object;

namespace Eel.RtsFrameSync
{
	internal class PVSZBeforeFightState:PVSZStateFightFsmBase
	{
		public override string name
		{
			get { return "BeforeFight"; }
		}
        
		/// <summary>
		/// Seconds spent in this state. OnEnter does not reset it, so it keeps counting across
		/// entries.
		/// </summary>
		public float time;

		protected internal override void OnInit (IFsm<PVSZStateFight> fsm)
		{
			base.OnInit (fsm);
			// The window mediator is only wired in Play mode.
			if (fsm.Owner.fightHandler.mode == RunMode.Play)
				eventRegister = new PVSZBeforeFightFightMediator (this, SingletonWindow<PVSZFightWindow>.Instance);
		}

		protected internal override void OnEnter (IFsm<PVSZStateFight> fsm)
		{
			base.OnEnter (fsm);
		}

		protected internal override void OnUpdate (IFsm<PVSZStateFight> fsm, float elapseSeconds)
		{
			time += elapseSeconds;
			base.OnUpdate (fsm, elapseSeconds);

			//倒计时结束 进入战斗
			if (time >= ConfigTable.ConstantRefMgr.Get ().prepareTime)
			{
				foreach (var player in fsm.Owner.fightHandler.GetAllPlayers())
				{
					var pvszPlayer = player as PVSZFightPlayer;
					if(pvszPlayer.IsTeacher)
						continue;
					var plants = player.GetActors();
					// Only players who have no actors at the deadline get a default plant.
					if (plants.Count <= 0)
					{
						var poss = new List<Vector2Int>();
						if (pvszPlayer.camp == PVSZFightPlayer.Camp.A)
						{
							for (int x = 1; x <= 2; x++)
							{
								for (int y = 0; y < 5; y++)
								{
									if (MapConfigInfo.Instance.IsPosEmpty(new Vector2Int(x, y)))
									{
										poss.Add(new Vector2Int(x, y));
									}
								}
							}
						}
						else
						{
							for (int x = 14; x <= 15; x++)
							{
								for (int y = 0; y < 5; y++)
								{
									if (MapConfigInfo.Instance.IsPosEmpty(new Vector2Int(x,y)))
									{
										poss.Add(new Vector2Int(x, y));
									}
								}
							}
						}
						
						
						// Walks the list from the end and swaps each slot with one picked by
						// RandomManager.Range(0, i), so poss[0] becomes the randomly chosen cell.
						for (var i = poss.Count - 1; i >= 0; i--)
						{
							//随机
							var index = RandomManager.Range(0, i);
							if (index != i)
							{
								var value = poss[i];
								poss[i] = poss[index];
								poss[index] = value;
							}
						}

						// A side with no empty cell leaves this player without a plant.
						if (poss.Count == 0)
						{
							continue;
						}

						MapConfigInfo.Instance.notEmptyPoss.Add(poss[0]);
					

						// Type 1001 maps to config row 100101, the same whichId * 100 + 1 rule
						// that CreateAction uses.
						var whichId = 1001;

						var level = UnitLevelRefMgr.Get(whichId * 100 + 1);
						fsm.Owner.fightHandler.SummonActorAtOnce (level.model,pvszPlayer.UserId, new object[] {whichId * 100 + 1, new Vector2Int (poss[0].x, poss[0].y),pvszPlayer.camp==PVSZFightPlayer.Camp.A}, (FightPlant actor) =>
						{
							//显示自身信息
							actor.CreatePlayerInfo ();
							if(actor.UserId == Framework.Instance.GetService().playerId)
							{
								((PVSZFightHandler)
									FightMgr.Instance.RtsFrameSyncFightHandler).MyActorId = actor.ActorId;
							}
						});
					}
				}
				// This runs after the default plants, so AI plants fill only the cells still
				// empty.
				CreateAIPlant ();
				ChangeState (fsm, "Fighting");
			}

		}

		protected internal override void OnLeave (IFsm<PVSZStateFight> fsm, bool isShutdown)
		{
			base.OnLeave (fsm, isShutdown);
		}

		//创建AI植物
		private void CreateAIPlant ()
		{
			// AI plants use user id -1 and an empty callback, so they get no player info. The camp
			// flag is true for columns 1 and 2 and false for columns 14 and 15.
			for (int x = 1; x <= 2; x++)
			{
				for (int y = 0; y < 5; y++)
				{
					if (MapConfigInfo.Instance.IsPosEmpty(new Vector2Int(x, y)))
					{
						MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(x,y));
					
						var plantType = 1001;
						var level = UnitLevelRefMgr.Get(plantType * 100 + 1);
						fsm.Owner.fightHandler.SummonActorAtOnce<FightPlant>(level.model, -1,
							new object[] {plantType * 100 + 1, new Vector2Int(x, y), true},
							(FightPlant actor) => { });
					}
				}
			}

			for (int x = 14; x <= 15; x++)
			{
				for (int y = 0; y < 5; y++)
				{
					if (MapConfigInfo.Instance.IsPosEmpty(new Vector2Int(x, y)))
					{
						MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(x,y));
					
						var plantType = 1001;
						var level = UnitLevelRefMgr.Get(plantType * 100 + 1);
						fsm.Owner.fightHandler.SummonActorAtOnce<FightPlant>(level.model, -1,
							new object[] {plantType * 100 + 1, new Vector2Int(x, y), false},
							(FightPlant actor) => { });
					}
				}
			}
		}
	}
}
