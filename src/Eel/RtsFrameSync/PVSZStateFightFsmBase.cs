/*
 * Base for the two nested fight states, holding the machine reference and a mediator that
 * subclasses create in OnInit. Entering registers the mediator and then raises onEnter; leaving
 * raises onLeave and then unregisters. The mediator's OnEnter and OnLeave are hooked through these
 * delegates, so they run on the same transition.
 */
using System;
using UnityEngine;
using Debug = Debuger;
using Random = UnityEngine.Random;
using Vector2 = UnityEngine.Vector2;
using Vector2Int = UnityEngine.Vector2Int;
using Vector3 = UnityEngine.Vector3;

namespace Eel.RtsFrameSync
{
	public abstract class PVSZStateFightFsmBase : FsmState<PVSZStateFight>
	{
		/// <summary>
		/// These strings must match the name each state returns and the name passed to Start.
		/// </summary>
		public class Name
		{
			public const string BeforeFight = "BeforeFight";

			public const string Fighting = "Fighting";
		}

		protected IFsm<PVSZStateFight> fsm;

		protected PVSZStateFightFsmMediatorBase eventRegister;

		public Action onEnter;
		public Action onLeave;
		public Action<float> onUpdate;

		public IFsm<PVSZStateFight> Fsm => fsm;

		protected internal override void OnInit(IFsm<PVSZStateFight> fsm)
		{
			base.OnInit(fsm);
			this.fsm = fsm;
		}

		protected internal override void OnEnter(IFsm<PVSZStateFight> fsm)
		{
			base.OnEnter(fsm);
			eventRegister.Register(true);
			if(onEnter!=null)
				onEnter();
		}

		protected internal override void OnLeave(IFsm<PVSZStateFight> fsm, bool isShutdown)
		{
			base.OnLeave(fsm, isShutdown);
			if (onLeave != null)
				onLeave();
			eventRegister.Register(false);
		}
		protected internal override void OnUpdate(IFsm<PVSZStateFight> fsm, float elapseSeconds)
		{
			base.OnUpdate(fsm, elapseSeconds);
			if (onUpdate != null)
				onUpdate(elapseSeconds);
		}
		protected internal override void OnDestroy(IFsm<PVSZStateFight> fsm)
		{
			base.OnDestroy(fsm);
			eventRegister = null;
		}
	}
}
