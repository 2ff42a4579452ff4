/*
 * Visitor contract: an implementation handles each Element passed to Visit.
 */
namespace DoFactory.GangOfFour.Visitor.RealWorld
{
    interface IVisitor
    {
        void Visit(Element element);
    }
}
