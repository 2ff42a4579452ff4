/*
 * Pairs a fight sub-state with a window. Register(true) attaches the mediator's OnEnter, OnLeave
 * and OnUpdate to the state's hooks, and Register(false) detaches them. Subclasses extend Register
 * to hook their own events.
 */
namespace Eel.RtsFrameSync
{
    public abstract class StateFightFsmMediatorBase
    {
        protected StateFightFsmBase state;
        protected Window window;

        public StateFightFsmMediatorBase(StateFightFsmBase state, Window window)
        {
            this.state = state;
            this.window = window;
        }

        protected abstract void OnEnter();
        protected abstract void OnLeave();
        protected abstract void OnUpdate();

        /// <summary>
        /// Delegate subscription is not deduplicated, so two Register(true) calls make each handler
        /// run twice per callback.
        /// </summary>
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
    }
}
