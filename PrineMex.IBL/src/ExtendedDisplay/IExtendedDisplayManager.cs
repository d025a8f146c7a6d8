using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ExtendedDisplay;

namespace PrineMex.IBL.ExtendedDisplay
{
    /// <summary>
    /// Marked CLSCompliant(false).
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IExtendedDisplayManager
    {
        /// <summary>
        ///     Scans the display model and adds an extended display data to the specified asset
        /// </summary>
        /// <param name="model">the model</param>
        /// <param name="manufacturer">the display manufacturer decoded</param>
        /// <param name="assetId">the asset id</param>
        bool ExtendDisplayData(string model, string manufacturer, int assetId, IDbContext context);
        /// <summary>
        /// Extends the displays for all the assets in the unexpandeddisplay table.
        /// </summary>
        /// <param name="context"></param>
        /// <returns><c>true</c> if was any record processed; <c>false</c> otherwise.</returns>
        bool ExtendDisplayAssets(IDbContext context);
        /// <summary>
        /// Removes the unused extended display unis and saves in the given context.
        /// </summary>
        void RemoveAndSaveMultiple(IEnumerable<ExtendedDisplayUni> unusedExtendedDisplayUnis, IDbContext dbContext);
    }
}
