namespace PrineMex.DL.Repositories
{
    using System;
    using System.Linq;

    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Echo;
    using PrineMex.IDL.Echo;

    using Microsoft.EntityFrameworkCore;

    /// <summary>
    ///     EF repository of <see cref="EchoRelayConfig" /> objects.
    /// </summary>
    public class EchoRelayConfigRepository :
        RepositoryBase<EchoRelayConfig>, IEchoRelayConfigRepository
    {
        #region Constructors

        /// <summary>
        ///     Default constructor.
        /// </summary>
        /// <param name="dbContextFactory"> The database context factory. </param>
        public EchoRelayConfigRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        #endregion

        #region Methods.Public

        /// <summary>
        ///     Returns the Echo relay configuration for the specified scan server.
        ///     <para />
        ///     <c>NOTE</c>: If no server is specified, the method will return the first configuration found.
        /// </summary>
        /// <param name="context">  The db context in which to do the operation. </param>
        /// <param name="serverName">
        ///     [Optional] The name of the server for which to look up the
        ///     'Echo relay config'. It should not be the Console server as those won't report "Echo urls".
        /// </param>
        /// <returns> The Echo relay configuration. </returns>
        public EchoRelayConfig GetEchoRelayConfig(IDbContext context, string serverName = null)
        {
            // The wrapper either uses the supplied context or creates one from the factory, so the
            // query below must finish before the using block ends and the wrapper is disposed.
            using (var wrapper = new ContextManager(this.DbContextFactory, context))
            {
                // A null or empty name means any configuration will do; FirstOrDefault has no
                // ordering here, so which row comes back is not fixed when several exist.
                if (string.IsNullOrEmpty(serverName))
                    return this.GetDbSet(wrapper.Context).AsSingleQuery().Include(x => x.ScanServer).FirstOrDefault();
                // ScanServer is included so callers can read the server without another query; a
                // name that matches no server yields null rather than an error.
                return this.GetDbSet(wrapper.Context).AsSingleQuery().Include(x => x.ScanServer)
                    .Where(x => x.ScanServer.Servername == serverName)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        ///     Creates an <see cref="EchoRelayConfig" /> and saves it to database.
        /// </summary>
        /// <param name="relayConfig">The object that needs to save to database. </param>
        /// <param name="context">The db context in which to do the operation. </param>
        /// <returns>
        ///     The <see cref="EchoRelayConfig" />.
        /// </returns>
        public EchoRelayConfig CreateEchoRelayConfig(
            EchoRelayConfig relayConfig,
            IDbContext context)
        {
            // The entity is added and saved in one step, and the returned object is the one passed
            // through AddAndSave.
            return this.AddAndSave(relayConfig, context);
        }

        /// <summary>
        ///     Updated the relay secret (the secret that is sent by company cloud to relays
        ///     to identify that they are trusted) based on the provided params. Both params represent
        ///     already encrypted object and its hash.
        /// </summary>
        /// <param name="relayConfigId">The <see cref="EchoRelayConfig" /> target id.</param>
        /// <param name="ciphertext">The encrypted object.</param>
        /// <param name="keyHash">The encrypted object's hash.</param>
        /// <param name="context">The db context in which to do the operation. </param>
        public void SaveRelaySecret(Guid relayConfigId, string ciphertext, int? keyHash, IDbContext context)
        {
            // Both columns are written by a set-based update in the database without loading the
            // entity, so tracked copies of this config in the same context keep their old values;
            // an id that matches no row changes nothing, and a null keyHash is stored as null.
            this.ExecuteUpdate(
                echoRelayConfig => echoRelayConfig.Id == relayConfigId,
                e => e
                    .SetProperty(x => x.RelaySecret, _ => ciphertext)
                    .SetProperty(x => x.RelaySecretKeyHash, _ => keyHash),
                context);
        }
        #endregion
    }
}
