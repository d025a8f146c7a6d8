/*
 * Holds protected page state: a CloudConfig, two paging integers and a list of ScanServer entries.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.CloudClient;
using LS.Common.Lookups;
using LS.Loggers;
using LS.Models;
using LS.Services;
using LS.Utility;
using Constants = LS.Common.Lookups.Constants;

public partial class configuration_LinkWithCloudSite_Scanservers : LS.NoViewStatePage
{
    #region Properties

    protected CloudConfig CloudConfig;

    protected int Top;

    /// <summary>
    /// Begins at 0 for each new page instance.
    /// </summary>
    protected int Page = 0;

    /// <summary>
    /// Begins empty rather than null, so it can be read before anything fills it.
    /// </summary>
    protected List<ScanServer> ScanServers = new List<ScanServer>();

    #endregion
}
