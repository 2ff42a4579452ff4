/*
 * Contract for an action run against a fight actor and tagged with its NetActionType.
 */
namespace Eel
{
    public interface IAction
    {
        void ExecAction(FightActorBase actor);
        NetActionType NetActionType { get; }
    }
}
