/*
 * Business-layer wrapper over the Windows cluster repository that looks clusters up by FQDN, lists
 * them, removes them and adds or updates them. Most methods pass the caller's context straight to
 * the repository. Only AddOrUpdateAndSave wraps the context in a ContextManager, logs repository
 * failures to the data-access log instead of throwing them, and then still saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IBL.WindowsCluster;
using PrineMex.IDL.WindowsCluster;
using PrineMex.Logging;

namespace PrineMex.BL.WindowsCluster
{
    public class WindowsClusterManager : IWindowsClusterManager
    {
        private readonly IWindowsClusterRepository _WindowsClusterRepository;
        private readonly IDbContextFactory         _DbContextFactory;

        public WindowsClusterManager(IWindowsClusterRepository windowsClusterRepository, IDbContextFactory dbContextFactory)
        {
            // Both dependencies are required; a null argument makes construction throw
            // ArgumentNullException.
            _WindowsClusterRepository = windowsClusterRepository ?? throw new ArgumentNullException(nameof(windowsClusterRepository));
            _DbContextFactory         = dbContextFactory         ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        public PrineMex.Domain.WindowsCluster.WindowsCluster GetWindowsClusterByFqdn(string fqdn, IDbContext context)
        {
            return _WindowsClusterRepository.GetWindowsClusterByFQDN(fqdn, context);
        }

        public List<PrineMex.Domain.WindowsCluster.WindowsCluster> GetAll(IDbContext context)
        {
            // ToList runs the query once and copies the results into a new list, so entities added
            // to the set later are not in the returned list.
            return _WindowsClusterRepository.GetDbSet(context).ToList();
        }
        
        /// <summary>
        /// Behaves exactly like RemoveAndSave below, because both call the repository's
        /// RemoveAndSave, so a plain Remove also saves.
        /// </summary>
        public void Remove(PrineMex.Domain.WindowsCluster.WindowsCluster windowsCluster, IDbContext context)
        {
            _WindowsClusterRepository.RemoveAndSave(windowsCluster, context);
        }
        
        public void RemoveAndSave(PrineMex.Domain.WindowsCluster.WindowsCluster windowsCluster, IDbContext context)
        {
            _WindowsClusterRepository.RemoveAndSave(windowsCluster, context);
        }

        public void AddOrUpdateAndSave(PrineMex.Domain.WindowsCluster.WindowsCluster windowsCluster, IDbContext context)
        {
            using var dbManager = new ContextManager(_DbContextFactory, context);
            
            try
            {
                _WindowsClusterRepository.AddOrUpdateAndSave(windowsCluster, dbManager.Context);
            }
            catch (Exception ex)
            {
                // A failing add/update is logged with the cluster's FQDN, name and IP address and
                // then swallowed, so callers never see the exception; the null-conditionals keep
                // building the message from throwing when the cluster is null.
                string message = $"Error while trying to add/update WindowsCluster. Exception: {ex.Message} WindowsCluster: {windowsCluster?.Fqdn}, {windowsCluster?.Name}, {windowsCluster?.IpAddress}";
                Logger.LogSection(LogSection.DataAccess, LogLevel.ERROR, message, LoggingType.Database);
            }

            // Runs whether or not the repository call threw, and the using declaration disposes
            // dbManager only after this save.
            dbManager.SaveChanges();
        }
    }
}
