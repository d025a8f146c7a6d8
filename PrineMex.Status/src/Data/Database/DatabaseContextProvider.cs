/*
 * Hands out a new StatusDbContext built from the stored configuration on every call, and the
 * virtual method and protected constructor let a subclass supply a different context.
 */
namespace PrineMex.Status.Data.Database
{
    public class DatabaseContextProvider 
    {
        private readonly IStatusServiceIntegrationConfiguration _config;

        protected DatabaseContextProvider() { }

        public DatabaseContextProvider(IStatusServiceIntegrationConfiguration config)
        {
            _config = config;
        }

        public virtual StatusDbContext GetStatusDbContext()
        {
            return new StatusDbContext(_config);
        }
    }
}
