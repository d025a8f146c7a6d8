namespace PrineMex.DL.Repositories.Exchange
{
    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Exchange;
    using PrineMex.IDL.Exchange;

    /// <summary>
    /// EF repository of <see cref="ExchangeMailboxStatistics"/> objects.
    /// </summary>
    public class ExchangeMailboxStatisticsRepository :
        RepositoryBase<ExchangeMailboxStatistics>, IExchangeMailboxStatisticsRepository
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="dbContextFactory"> The database context factory. </param>
        public ExchangeMailboxStatisticsRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        #endregion
    }
}
