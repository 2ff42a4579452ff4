/*
 * Contract for objects holding a FightHandlerBase, opened either with a handler passed in or
 * without one.
 */
namespace Eel
{
    public interface IFightHandlerBase
    {
        FightHandlerBase fightHandler { get; set; }
        void OpenWithFightHandlerBase(FightHandlerBase fightHandlerBase);
        void Open();
    }
}
