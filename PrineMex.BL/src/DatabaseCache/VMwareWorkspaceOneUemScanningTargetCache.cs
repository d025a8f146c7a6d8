/*
 * Reloads the VMware Workspace ONE UEM scanning targets that belong to the current server.
 * ReloadCachedItems opens a database context, either a new one or one over a given connection,
 * asks the repository for the targets matching this server's name and returns them as a list.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.BL.DatabaseCache;

public class VMwareWorkspaceOneUemScanningTargetCache : ScanningTargetCache<VMwareWorkspaceOneUemScanningTarget>
{
    private readonly IDbContextFactory dbContextFactory;
    private readonly IVMwareWorkspaceOneUemScanningTargetRepository vmwareWorkspaceOneUemScanningTargetRepository;
    private readonly IScanConfig scanConfig;

    #region Constructors

    public VMwareWorkspaceOneUemScanningTargetCache(IDbContextFactory dbContextFactory, IVMwareWorkspaceOneUemScanningTargetRepository vmwareWorkspaceOneUemScanningTargetRepository, IScanConfig scanConfig)
    {
        // Each dependency is required, so a null argument throws ArgumentNullException here
        // instead of failing later on a reload.
        this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        this.vmwareWorkspaceOneUemScanningTargetRepository = vmwareWorkspaceOneUemScanningTargetRepository ?? throw new ArgumentNullException(nameof(vmwareWorkspaceOneUemScanningTargetRepository));
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
    }

    #endregion

    #region Protected Methods

    protected override List<VMwareWorkspaceOneUemScanningTarget> ReloadCachedItems(IDbConnection connection = null)
    {
        // With no connection the factory opens its own; otherwise the context wraps the caller's
        // connection. Both branches pass the same number and text labels.
        using (var context = connection == null
            ? dbContextFactory.Create(26, "VMwareWorkspaceOneUemScanningTargetRepository_ReloadCachedItems()", "This query is slow when there are many vcenter scanning targets")
            : dbContextFactory.Create(connection, 26, "VMwareWorkspaceOneUemScanningTargetRepository_ReloadCachedItems()", "This query is slow when there are many vcenter scanning targets"))
        {
            // ToList runs the query before the using block disposes the context, so the returned
            // list does not depend on it.
            return vmwareWorkspaceOneUemScanningTargetRepository
                .GetByServerName(scanConfig.ThisServer, context)
                .ToList();
        }
    }

    #endregion
}
