// Stand-in for the dofactory Iterator sample's Item and Iterator, which IteratorInterfaces.cs
// beside this file names. Iterator is declared in this namespace because here the bare name would
// otherwise mean the namespace DoFactory.GangOfFour.Iterator.
namespace DoFactory.GangOfFour.Iterator.RealWorld
{
    class Item
    {
        public Item(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    abstract class Iterator : IAbstractIterator
    {
        public abstract Item First();
        public abstract Item Next();
        public abstract bool IsDone { get; }
        public abstract Item CurrentItem { get; }
    }
}
