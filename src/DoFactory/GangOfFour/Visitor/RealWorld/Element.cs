// Stand-in for the dofactory Visitor sample's Element, which IVisitor.cs beside this file names.
namespace DoFactory.GangOfFour.Visitor.RealWorld
{
    abstract class Element
    {
        public abstract void Accept(IVisitor visitor);
    }
}
