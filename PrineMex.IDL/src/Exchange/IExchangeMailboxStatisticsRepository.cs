using PrineMex.Domain.Exchange;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Exchange
{
    public interface IExchangeMailboxStatisticsRepository : IRepositoryBase<ExchangeMailboxStatistics>
    {
    }
}
