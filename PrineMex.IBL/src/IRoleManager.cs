using PrineMex.Domain;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL
{
    /// <summary>
    /// Manages adding new code-first roles to the currently opened Ralvorix installation.
    /// </summary>
    public interface IRoleManager
    {
        /// <summary>
        /// Adds bitlocker role if not exists
        /// </summary>
        void AddBitlockerPermissions(IDbContext context);
    }
}
