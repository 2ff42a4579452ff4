// Stand-in for the GameFramework-style finite state machine the fight code runs on (IFsm, Fsm,
// FsmState, FsmManager), in the global namespace where the fight code sees it. States are keyed by
// their name string. Creating a machine initialises every state; Start enters the named state;
// Update ticks the current one; ChangeState leaves it and enters the named one; destroying a
// machine leaves its current state (as a shutdown) and destroys every state. Compiled into Game
// because the fight code overrides the states' protected internal hooks.
using System;
using System.Collections.Generic;

public interface IFsm<T> where T : class
{
    string Name { get; }

    T Owner { get; }

    FsmState<T> CurrentState { get; }
}

public abstract class FsmState<T> where T : class
{
    /// <summary>The name the machine knows this state by.</summary>
    public virtual string name => GetType().Name;

    protected internal virtual void OnInit(IFsm<T> fsm)
    {
    }

    protected internal virtual void OnEnter(IFsm<T> fsm)
    {
    }

    protected internal virtual void OnUpdate(IFsm<T> fsm, float elapseSeconds)
    {
    }

    protected internal virtual void OnLeave(IFsm<T> fsm, bool isShutdown)
    {
    }

    protected internal virtual void OnDestroy(IFsm<T> fsm)
    {
    }

    protected void ChangeState(IFsm<T> fsm, string stateName)
    {
        ((Fsm<T>)fsm).ChangeState(stateName);
    }
}

public class Fsm<T> : IFsm<T> where T : class
{
    private readonly Dictionary<string, FsmState<T>> m_states = new Dictionary<string, FsmState<T>>();

    internal Fsm(string name, T owner, FsmState<T>[] states)
    {
        if (owner == null)
        {
            throw new ArgumentNullException(nameof(owner));
        }
        if (states == null || states.Length == 0)
        {
            throw new ArgumentException("An FSM needs at least one state.", nameof(states));
        }
        Name = name ?? "";
        Owner = owner;
        foreach (FsmState<T> state in states)
        {
            if (m_states.ContainsKey(state.name))
            {
                throw new ArgumentException("FSM '" + Name + "' has two states named '" + state.name + "'.", nameof(states));
            }
            m_states.Add(state.name, state);
        }
        foreach (FsmState<T> state in states)
        {
            state.OnInit(this);
        }
    }

    public string Name { get; }

    public T Owner { get; }

    public FsmState<T> CurrentState { get; private set; }

    public void Start(string stateName)
    {
        if (CurrentState != null)
        {
            throw new InvalidOperationException("FSM '" + Name + "' is already running.");
        }
        CurrentState = Find(stateName);
        CurrentState.OnEnter(this);
    }

    public void Update(float elapseSeconds)
    {
        CurrentState?.OnUpdate(this, elapseSeconds);
    }

    public void ChangeState(string stateName)
    {
        if (CurrentState == null)
        {
            throw new InvalidOperationException("FSM '" + Name + "' has not been started.");
        }
        FsmState<T> next = Find(stateName);
        CurrentState.OnLeave(this, false);
        CurrentState = next;
        CurrentState.OnEnter(this);
    }

    internal void Shutdown()
    {
        CurrentState?.OnLeave(this, true);
        CurrentState = null;
        foreach (FsmState<T> state in m_states.Values)
        {
            state.OnDestroy(this);
        }
        m_states.Clear();
    }

    private FsmState<T> Find(string stateName)
    {
        if (stateName == null || !m_states.TryGetValue(stateName, out FsmState<T> state))
        {
            throw new ArgumentException("FSM '" + Name + "' has no state named '" + stateName + "'.", nameof(stateName));
        }
        return state;
    }
}

public class FsmManager
{
    private readonly Dictionary<(Type, string), object> m_fsms = new Dictionary<(Type, string), object>();

    public static FsmManager Instance { get; } = new FsmManager();

    /// <summary>Makes the machine named name for owner; a live machine of that owner type and name
    /// must be destroyed first.</summary>
    public Fsm<T> CreateFsm<T>(string name, T owner, params FsmState<T>[] states) where T : class
    {
        var key = (typeof(T), name ?? "");
        if (m_fsms.ContainsKey(key))
        {
            throw new InvalidOperationException("An FSM named '" + name + "' for " + typeof(T).Name + " already exists.");
        }
        var fsm = new Fsm<T>(name, owner, states);
        m_fsms.Add(key, fsm);
        return fsm;
    }

    /// <summary>Shuts the machine down and forgets it; false when it was not a live machine.</summary>
    public bool DestroyFsm<T>(Fsm<T> fsm) where T : class
    {
        var key = (typeof(T), fsm?.Name ?? "");
        if (fsm == null || !m_fsms.TryGetValue(key, out object live) || !ReferenceEquals(live, fsm))
        {
            return false;
        }
        m_fsms.Remove(key);
        fsm.Shutdown();
        return true;
    }
}
