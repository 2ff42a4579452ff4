/*
 * Runs the fight phase of the outer FightHandler machine through a nested machine with the
 * BeforeFight and Fighting states. On entry it shows the loading window and reports loading
 * finished to the fight module. It then starts lock-step playback and the nested machine, going
 * through a catch-up route first when recorded rounds exist. Each update forwards the elapsed time
 * to the nested machine; leaving disables lock-step, and destroying frees the nested machine.
 */
using UnityEngine;

namespace Eel.RtsFrameSync
{
	public class PVSZStateFight : StateFightBase
	{
		public FightHandler fightHandler;

		private Fsm<PVSZStateFight> state = null;

		/// <summary>
		/// fightHandler is set before the nested machine is built because the Fighting state's
		/// OnInit reads Owner.fightHandler.
		/// </summary>
		protected internal override void OnInit(IFsm<FightHandlerBase> fsm)
		{
			fightHandler = fsm.Owner as FightHandler;
			base.OnInit(fsm);
			FsmState<PVSZStateFight>[] states = new FsmState<PVSZStateFight>[]
			{
				new PVSZBeforeFightState(),
				new PVSZFightingState()
			};
			state = FsmManager.Instance.CreateFsm<PVSZStateFight>("PVSZStateFight", this, states);
		}

		protected internal override void OnEnter(IFsm<FightHandlerBase> fsm)
		{
			base.OnEnter(fsm);
			// When recorded rounds already exist, lock-step and BeforeFight start at once and the
			// Chase coroutine runs first. Loading is reported only when Chase calls back, and the
			// reply to that report closes the window and sets LockStep.Active.
			if (fightHandler.fightModule.pbFightRoundDict.Count > 0)
			{
				fightHandler.SetLockStepEnable(true);
				SingletonMonoBehaviour<LockStep>.Instance.PlaybackSpeed = FightHandlerBase.PLAYBACKSPEED.ONE;
				SingletonMonoBehaviour<LockStep>.Instance.PlaybackFlag = FightHandlerBase.PLAYBACKFLAG.PLAY;
				state.Start("BeforeFight");
				SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.Open();
				SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.SetTip("加载进度中...");
				SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.SetTotalCurMax("加载进度中...");
				SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.SetProgress(0);
				SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.SetTotalCurMax("");
				SingletonMonoBehaviour<LockStep>.Instance.StartCoroutine(SingletonMonoBehaviour<LockStep>.Instance.Chase(() =>
				{
					SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.SetTotalCurMax("等待玩家加入");
					SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.SetTip("等待玩家加入");
					SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.SetProgress(100);
					SingletonMonoBehaviour<GameMgr>.Instance.gameObject.AddComponent<CheckLoadingTimeOut>();
					(fightHandler as PVSZFightHandler).isLoading = false;
					SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.SendPlayerHasFinishLoading(() =>
					{
						SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.Close();
						SingletonMonoBehaviour<LockStep>.Instance.Active = true;
					});
				}));
				return;
			}
			// Without recorded rounds, lock-step playback and BeforeFight start only inside the
			// reply to the loading report.
			SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.Open();
			SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.SetTotalCurMax("等待玩家加入");
			SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.SetTip("等待玩家加入");
			SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.SetProgress(100);
			SingletonMonoBehaviour<GameMgr>.Instance.gameObject.AddComponent<CheckLoadingTimeOut>();
			(fightHandler as PVSZFightHandler).isLoading = false;
			SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.SendPlayerHasFinishLoading(() =>
			{
				SingletonMonoBehaviour<Eel.UGUI.LoadingWindow>.Instance.Close();
				fightHandler.SetLockStepEnable(true);
				SingletonMonoBehaviour<LockStep>.Instance.PlaybackSpeed = FightHandlerBase.PLAYBACKSPEED.ONE;
				SingletonMonoBehaviour<LockStep>.Instance.PlaybackFlag = FightHandlerBase.PLAYBACKFLAG.PLAY;
				state.Start("BeforeFight");
			});
		}

		protected internal override void OnUpdate(IFsm<FightHandlerBase> fsm, float elapseSeconds)
		{
			base.OnUpdate(fsm, elapseSeconds);
			state.Update(elapseSeconds);
		}

		protected internal override void OnLeave(IFsm<FightHandlerBase> fsm, bool isShutdown)
		{
			base.OnLeave(fsm, isShutdown);
			(fsm.Owner as FightHandler).SetLockStepEnable(false);
		}

		protected internal override void OnDestroy(IFsm<FightHandlerBase> fsm)
		{
			base.OnDestroy(fsm);
			// Clearing the field makes a second destroy do nothing.
			if (state != null)
			{
				FsmManager.Instance.DestroyFsm(state);
				state = null;
			}
		}
	}
}
