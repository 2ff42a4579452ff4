/// <summary>
/// Handler for an event raised by an IFsm&lt;T&gt;, receiving that machine, the sender and user
/// data; T must be a reference type.
/// </summary>
public delegate void FsmEventHandler<T>(IFsm<T> fsm, object sender, object userData) where T : class;
