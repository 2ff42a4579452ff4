/*
 * Observer contract: an investor is handed a Stock through Update.
 */
namespace DoFactory.GangOfFour.Observer.RealWorld
{
    interface IInvestor
    {
        void Update(Stock stock);
    }
}
