/*
 * Base for per-state UI mediators. Register(true) hooks the abstract OnEnter, OnLeave and OnUpdate
 * onto the state's delegates, and Register(false) unhooks them. Subclasses override Register, call
 * the base, and add their own handlers.
 */
using UnityEngine;

namespace Eel.RtsFrameSync
{
	public abstract class PVSZStateFightFsmMediatorBase
	{
		protected PVSZStateFightFsmBase state;

		protected Window window;

		public PVSZStateFightFsmMediatorBase(PVSZStateFightFsmBase state, Window window)
		{
			this.state = state;
			this.window = window;
		}

		public virtual void Register(bool register)
		{
			if (register)
			{
				state.onEnter += OnEnter;
				state.onLeave += OnLeave;
				state.onUpdate += OnUpdate;
			}
			else
			{
				state.onEnter -= OnEnter;
				state.onLeave -= OnLeave;
				state.onUpdate -= OnUpdate;
			}
		}

		protected abstract void OnEnter();

		protected abstract void OnLeave();

		protected abstract void OnUpdate(float deltaTime);
	}
}
