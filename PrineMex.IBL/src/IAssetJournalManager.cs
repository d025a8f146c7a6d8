/*
 * Contract for an asset journal that can be switched on or off, truncated, or processed per
 * install and client key.
 */
using PrineMex.ISA.DBProducer;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL
{
    public interface IAssetJournalManager
    {
        int Truncate();
        void Process(long installKey, long clientKey, IDbContext dbContext, IKinesisServiceAgent kinesisServiceAgent = null);
        bool IsEnabled { get; set; }
    }
}
