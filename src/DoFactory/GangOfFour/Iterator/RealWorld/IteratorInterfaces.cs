/*
 * Iterator pattern: a collection creates its Iterator, which steps through Items with First, Next,
 * IsDone and CurrentItem.
 */
namespace DoFactory.GangOfFour.Iterator.RealWorld
{
    interface IAbstractCollection
    {
        Iterator CreateIterator();
    }

    interface IAbstractIterator
    {
        Item First();
        Item Next();
        bool IsDone { get; }
        Item CurrentItem { get; }
    }
}
