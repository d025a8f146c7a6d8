/*
 * Seeds a "Non-IT devices" dashboard page for every web user. The public entry point first deletes
 * every tab with that name, then walks all users and, for each one, creates a new tab and attaches
 * a fixed set of tab controls to it. The tab id returned by the tab-creation step links the
 * controls to their tab. All work runs through the one database context the caller passes in.
 */
namespace PrineMex.BL;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.WebUsers;
using PrineMex.IBL;
using PrineMex.IDL.WebUsers;

public class WebTabManager(
    IWebUserRepository webUserRepository,
    IWebTabRepository webTabRepository,
    IWebTabControlRepository webTabControlRepository)
    : IWebTabManager
{
    /// <summary>
    /// Each repository is null-checked here, so a missing dependency fails when the manager is
    /// built rather than on first use.
    /// </summary>
    private readonly IWebUserRepository userRepository = webUserRepository
                                          ?? throw new ArgumentNullException(nameof(webUserRepository));

    private readonly IWebTabRepository tabRepository = webTabRepository
                                          ?? throw new ArgumentNullException(nameof(webTabRepository));

    private readonly IWebTabControlRepository tabControlRepository = webTabControlRepository
                                                 ?? throw new ArgumentNullException(nameof(webTabControlRepository));

    /// <summary>
    ///     Add a new page to all users that only contains the Non-IT overview
    /// </summary>
    public void AddNonItDevicesPageForAllUsers(IDbContext context)
    {
        // First remove any non-it pages that were added previously
        tabRepository.RemoveBy(
            t => String.Equals(t.TabName, "Non-IT devices"),
            context);

        // Per user, add a page and corresponding tab + controls
        List<Int32> users = userRepository.GetAll(context).Select(x => x.PageId).ToList();
        // The value iterated is each user's PageId, and it is what gets stored as the new tab's
        // PageId.
        foreach (Int32 userId in users)
        {
            // Users are processed one at a time, and each insert saves separately, so a failure
            // partway leaves the earlier users' pages in place.
            this.AddNonItDevicesPageForUser(userId, context);
        }
    }

    private void AddNonItDevicesPageForUser(Int32 userId, IDbContext context)
    {
        Int32 tabId = this.AddNonItDevicesTab(userId, context);
        // A tab id of zero or below is treated as "no tab created", and that user gets no controls
        // rather than controls pointing at an invalid tab.
        if (tabId <= 0)
        {
            return;
        }

        // The controls below use fixed control ids, grid positions (RowId/ColumnId) and State
        // strings, and each is saved on its own.
        tabControlRepository.AddAndSave(new WebTabControl
        {
            TabId     = tabId,
            ControlId = 59,
            RowId     = 1,
            ColumnId  = 3,
            State     = "minimized",
        }, context);

        tabControlRepository.AddAndSave(new WebTabControl
        {
            TabId     = tabId,
            ControlId = 21,
            RowId     = 3,
            ColumnId  = 2,
            State     = "Outliers",
        }, context);

        // This filter text matches the one in the control at row 3, column 4, except for the extra
        // trailing clause that excludes the 'VirtualMachine' type.
        tabControlRepository.AddAndSave(new WebTabControl
        {
            TabId     = tabId,
            ControlId = 21,
            RowId     = 4,
            ColumnId  = 2,
            State =
                "and assets_base.AssetType in ('mobiledevices','printers','storage','scanners','ipphone','nic','network','sip','ct3000','snmp','webserver','sipGateway','IPSO','voip','powerbroker', 'VCenterHost', 'VMWareHost', 'VCenterDataCenter', 'VMWareDataCenter', 'VCenterVirtualMachine', 'VMWareAppliance', 'VMWareVirtualMachine', 'VMWareService', 'Scanner_Extron','storage_netapp', 'PrineMex' ) and assets_base.AssetType not in ('VirtualMachine')",
        }, context);

        tabControlRepository.AddAndSave(new WebTabControl
        {
            TabId     = tabId,
            ControlId = 20,
            RowId     = 2,
            ColumnId  = 1,
            State     = "Mobile devices Estimated Total Cost - excluding 24 phones and 5 tablets",
        }, context);

        // State values prefixed with "push:" are passed through as literal text, with no parsing
        // of the prefix in this class.
        tabControlRepository.AddAndSave(new WebTabControl
        {
            TabId     = tabId,
            ControlId = 20,
            RowId     = 2,
            ColumnId  = 3,
            State = "push:Non-IT Device Types",
        }, context);

        tabControlRepository.AddAndSave(new WebTabControl
        {
            TabId     = tabId,
            ControlId = 21,
            RowId     = 3,
            ColumnId  = 4,
            State =
                "and assets_base.AssetType in ('mobiledevices','printers','storage','scanners','ipphone','nic','network','sip','ct3000','snmp','webserver','sipGateway','IPSO','voip','powerbroker', 'VCenterHost', 'VMWareHost', 'VCenterDataCenter', 'VMWareDataCenter', 'VCenterVirtualMachine', 'VMWareAppliance', 'VMWareVirtualMachine', 'VMWareService', 'Scanner_Extron','storage_netapp', 'PrineMex')",
        }, context);

        tabControlRepository.AddAndSave(new WebTabControl
        {
            TabId     = tabId,
            ControlId = 21,
            RowId     = 4,
            ColumnId  = 4,
            State = "push:Non-IT devices",
        }, context);

        tabControlRepository.AddAndSave(new WebTabControl
        {
            TabId     = tabId,
            ControlId = 59,
            RowId     = 1,
            ColumnId  = 1,
            State     = "minimized",
        }, context);
    }

    /// <summary>
    ///     Add a new page for a certain userId, even if one already exists
    /// </summary>
    /// <returns>The Tab ID of the newly created page</returns>
    private Int32 AddNonItDevicesTab(Int32 userId, IDbContext context)
    {
        // The user's existing tabs are read without tracking, only to find the highest sort order.
        List<WebTab> userTabs = tabRepository.GetAllAsNoTracking(context)
                               .Where(t => t.PageId == userId)
                               .ToList();
        // For example, existing sort orders 2 and 5 give 5, so the new tab gets 6. With no tabs
        // the base is 0, so the new tab gets 1 and is placed last.
        Int32 sortOrder = userTabs.Count == 0 ? 0 : userTabs.Max(t => t.Sortorder);
        var tab = new WebTab
        {
            TabName    = "Non-IT devices",
            PageId     = userId,
            TemplateId = 8,
            Sortorder  = sortOrder + 1,
            GlobalTabs = false,
            Helpdesk   = false,
        };
        // The id is read from the entity that AddAndSave returns, so the caller gets whatever
        // TabId the saved entity carries.
        tab = tabRepository.AddAndSave(tab, context);
        return tab.TabId;
    }
}
