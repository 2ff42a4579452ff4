// Stand-in for the dofactory Observer sample's Stock, which IInvestor.cs beside this file names.
namespace DoFactory.GangOfFour.Observer.RealWorld
{
    class Stock
    {
        public string Symbol;
        public double Price;
    }
}
