/*
 * Declares one call that takes four strings and a database context and returns an int.
 */
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.ActiveDirectory
{
    public interface IAdComputerManager
    {
        int AddNonWindowsComputer(string ipAddress, string macAddress, string name, string domain, IDbContext context);
    }
}
