using System.Threading.Tasks;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    /// <summary>
    /// Interface that provided the required features for the returning a prerequisites object by this repository.
    /// </summary>
    /// <typeparam name="T">Return type of the prerequisites data type.</typeparam>
    public interface ICanRetrievePrerequisitesCheck<T>
        : IRepositoryBase<T> where T : class, IPrerequisitesCheck
    {
        /// <summary>
        /// Gets most recent prerequisites for Azure returns null when there are no prerequisites 
        /// </summary>
        /// <param name="serverName">Name of the Scan server.</param>
        /// <param name="context">Specify Context.</param>
        /// <returns>A prerequisite object based on the type to return.</returns>
        Task<T> RetrievePrerequisites(string serverName, IDbContext context);
    }
}
