/*
 * Declares operations on extended display data; the caller passes each one its database context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL;

namespace PrineMex.IBL;

public interface IExtendedDisplayManager
{
    void ExtendDisplayData(string model, string manufacturer, int assetId, IDbContext context);

    void RemoveAllExtendedDisplayData(IDbContext context);

    void ExtendDisplayAssets(IDbContext context);

    bool IsExtendedDisplayDataInDb(IDbContext context);

    /// <summary>
    /// Takes the concrete DatabaseContext, not IDbContext like the other members.
    /// </summary>
    void RemoveUnlinkedExtendedDisplayUniData(DatabaseContext dbContext);
}
