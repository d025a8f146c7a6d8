/*
 * Declares one call taking a scanning asset and a caller-supplied database context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Scanning;

namespace PrineMex.IBL.Aix
{
    public interface IAixManager
    {
        void SaveAixData(IScanningAsset scanningAsset, IDbContext context);
    }
}
