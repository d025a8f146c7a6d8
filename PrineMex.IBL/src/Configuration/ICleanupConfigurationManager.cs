/*
 * Declares update of a given CleanupConfiguration and re-creation from a cleanup server name,
 * neither taking a context.
 */
using PrineMex.Domain.Configuration;

namespace PrineMex.IBL.Configuration
{
    public interface ICleanupConfigurationManager
    {
        void UpdateAndSaveCleanupConfiguration(CleanupConfiguration configuration);
        void ReCreateAndSaveCleanupConfiguration(string cleanupServer);
    }
}
