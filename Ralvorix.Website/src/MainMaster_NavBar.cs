  /*
   * Builds the main navigation bar by writing a stylesheet link and a nested HTML list straight to
   * the render output, with one top-level item per area. Each dropdown is a NavBarMenuBoxControl.
   * Its frames hold fixed links, or name a FlyoutId whose links come from the matching FlyoutLists
   * entry. The data comes from ViewModel tables and lists, the current user's language, roles and
   * session objects, and an application-level setup table. Some items are written only under role
   * or setup checks. View state is switched off in FrameworkInitialize, so the whole menu is
   * rebuilt from that data on every request.
   */
  using System;
  using System.Collections.Generic;
  using System.Configuration;
  using System.Data;
  using System.Linq;
  using System.Web;
  using System.Web.Security;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using LS;
  using LS.CustomControls.NavBar;
  using LS.Models.Exchange;
  using LS.Models.Office365;
  using Ralvorix.FeatureToggles;

public partial class MainMaster_NavBar
{
  #region "Variables"
  #endregion

  /// <summary>
  /// Called while the control tree is being set up, before any Render call.
  /// </summary>
  protected override void FrameworkInitialize()
  {
    base.FrameworkInitialize();
    // With view state off, nothing in this menu is stored in the page's hidden state. Render
    // recreates everything from ViewModel on each request, so no menu value depends on an earlier
    // postback.
    EnableViewState = false;
    // The culture is set here, ahead of Render, where LS.Tr.Do and TranslateMenuText produce the
    // translated labels.
    InitializeCulture();
  }

  /// <summary>
  /// Returns a menu label translated by LS.Tr.Do with Html encoding. For German the translation is
  /// used exactly as returned. For any other language it is lowercased with ToLowerInvariant and
  /// then passed through LS.Strings.UCaseFirst, so a translation reading "Last Viewed Tickets"
  /// reaches that call as "last viewed tickets". It reads LS.User.Current() on every call, so a
  /// current user must exist.
  /// </summary>
  private static string TranslateMenuText(string text)
  {
    // The same translation is requested in both branches; only the non-German branch changes its
    // case.
    return LS.User.Current().Lang == LS.Enums.Language.Deu
      ? LS.Tr.Do(text, LS.Tr.TranslationEncoding.Html, new object[0])
      : LS.Strings.UCaseFirst(LS.Tr.Do(text, LS.Tr.TranslationEncoding.Html, new object[0]).ToLowerInvariant());
  }

  /// <summary>
  /// Writes the whole menu in one pass, interleaving literal HTML strings with control objects. The
  /// order of the Write calls is the on-screen order of the menu items. A new item must go between
  /// a closing "&lt;/li&gt;" string and the next "&lt;li" string, or the list nesting breaks.
  /// </summary>
  protected override void Render(HtmlTextWriter writer)
  {
    // The stylesheet link is written just before the list, so the menu's CSS is referenced
    // together with its markup.
    writer.Write("\r\n\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"");
    writer.Write(LS.General.PathPrefix());
    writer.Write("css/NavBar.css?");
    // The web version is appended as the query string, so the CSS address changes whenever the
    // version changes. HtmlEncode keeps the value valid inside the href attribute.
    writer.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
    // Opens the root list and the first item. The ul stays open until the last Write in this
    // method, and every later item is appended inside it.
    writer.Write("\" />\r\n\r\n<ul class=\"navmenu\" style=\"margin-left: 14px; margin-top: 14px; width: 9999px;\" id=\"mainlsmenu\">\r\n    <li class=\"maindropdown\" data-type=\"dashboard\" data-cy=\"dropdown-dashboard\">\r\n        ");
    // HtmlTextWriter.Write(object) writes the object's ToString() result. The NavBar controls
    // therefore reach the output through their string form, not through the page's control tree.
    // The last argument is false for every top-level link except Community.
    writer.Write(new NavBarLinkControl("dashboard-sm.png", "Dashboard", LS.General.PathPrefix() + "Default.aspx", false));
    writer.Write("\r\n        ");
    // Dashboard dropdown: one frame with no heading, holding one link per row of ViewModel.DsTabs.
    writer.Write(new NavBarMenuBoxControl
    {
      MenuTitle = "Dashboard",
      Frames = new List<NavBarFrameControl>
      {
        new NavBarFrameControl
        {
          // Each tab row becomes a link to Default.aspx?tabid=<tabid>. The tab name is
          // HTML-encoded because it is written as markup. GlobalTabs picks the icon: true gives
          // widget.png, false gives application-detail.png. A row with tabid 3 and GlobalTabs
          // false yields Default.aspx?tabid=3 with application-detail.png. Field<bool> and
          // Field<int> throw if those columns hold DBNull.
          Links = ViewModel.DsTabs.AsEnumerable().Select(x => new NavBarFrameLinkControl
          {
            Text = HttpUtility.HtmlEncode(x.Field<string>("tabname")),
            Image = x.Field<bool>("GlobalTabs") ? "widget.png" : "application-detail.png",
            Link = LS.General.PathPrefix() + "Default.aspx?tabid=" + x.Field<int>("tabid")
          }).ToList()
        }
      }
    });
    writer.Write("\r\n    </li>\r\n    <li class=\"maindropdown\" data-type=\"assets\">\r\n        ");
    // The top-level Assets link goes to Assets.aspx; the dropdown written next holds the detailed
    // entries.
    writer.Write(new NavBarLinkControl("asset-sm.png", "Assets", LS.General.PathPrefix() + "Assets.aspx", false));
    writer.Write("\r\n        ");
    // Assets dropdown. A frame with a FlyoutId has no links of its own; its entries come from the
    // FlyoutLists entry with the same key, so the six ids must match exactly on both sides. Each
    // such frame's count is the row count of the table that feeds its flyout: 4 domain rows give a
    // count of 4 and 4 flyout links. Per-row links take their own count from the Total column,
    // except dynamic groups, which set none. An IP location that is null or empty is labelled
    // "Undefined" in text and title while its query parameter stays empty.
    writer.Write(new NavBarMenuBoxControl
    {
      MenuTitle = "Assets",
      Frames = new List<NavBarFrameControl>
      {
        new NavBarFrameControl
        {
          // This frame is tagged with EditAssets. Its "Assets without a location" count reads
          // Reportamounts[7], the highest index this method reads, so Reportamounts needs at least
          // eight entries or Render throws.
          Text = "Assets",
          Permission = LS.Enums.Permission.EditAssets,
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "New asset", Link = LS.General.PathPrefix() + "editasset.aspx?new=1", Image = "addtab.png" },
            new NavBarFrameLinkControl { Text = "New location", Link = LS.General.PathPrefix() + "Map.aspx?new=1", Image = "addloc.png" },
            new NavBarFrameLinkControl { Text = "Assets without a location", Link = LS.General.PathPrefix() + "Report/report.aspx?det=web50nolocation&title=Assets%20without%20a%20location", Image = "report.png", AmountOfRowsInReport = ViewModel.Reportamounts[7] },
            new NavBarFrameLinkControl { Text = "Import assets", Link = LS.General.PathPrefix() + "AssetsImport.aspx", Image = "runreport.png" },
            new NavBarFrameLinkControl { Text = "Editing mode", Link = LS.General.PathPrefix() + "Assets.aspx?edit=1", Image = "edit.png" }
          }
        },
        new NavBarFrameControl { FlyoutId = "domainsMenu", CssClass = "assetMenuItem", Text = "Domains & workgroups", AmountOfRowsInReport = ViewModel.Dsdomains.Rows.Count },
        new NavBarFrameControl { FlyoutId = "assetTypesMenu", CssClass = "assetMenuItem", Text = "Asset types", AmountOfRowsInReport = ViewModel.Dsdevices.Rows.Count },
        new NavBarFrameControl
        {
          Text = "DalteLor",
          Permission = LS.Enums.Permission.DalteLor,
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "DalteLor assets", Image = "daltelor_asset16.png", Link = LS.General.PathPrefix() + "Assets/Echo/EchoAssets.aspx" }
          }
        },
        new NavBarFrameControl
        {
          Text = "Asset Radar",
          Permission = LS.Enums.Permission.ScanningTargets,
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "Asset Radar assets", Image = "magnifier.png", Link = LS.General.PathPrefix() + "Report/report.aspx?det=web50repallassetsdetectedbyassetradar&title=Assets%3a+detected+by+Asset+Radar" }
          }
        },
        new NavBarFrameControl
        {
          Text = "SCCM",
          Permission = LS.Enums.Permission.ScanningTargets,
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "SCCM assets", Image = "Sccm16.png", Link = LS.General.PathPrefix() + "Report/report.aspx?det=web50SccmAssets&title=SCCM+assets" }
          }
        },
        new NavBarFrameControl { FlyoutId = "assetGroupsMenu", CssClass = "assetMenuItem", Text = "Asset groups", AmountOfRowsInReport = ViewModel.Dsassetgroups.Rows.Count },
        new NavBarFrameControl { FlyoutId = "dynGroupsMenu", CssClass = "assetMenuItem", Text = "Dynamic groups", AmountOfRowsInReport = ViewModel.DsassetgroupsDynamic.Rows.Count },
        new NavBarFrameControl { FlyoutId = "ipLocationsMenu", CssClass = "assetMenuItem", Text = "IP locations", AmountOfRowsInReport = ViewModel.Dsiplocation.Rows.Count },
        new NavBarFrameControl { FlyoutId = "assetStatesMenu", CssClass = "assetMenuItem", Text = "Asset states", AmountOfRowsInReport = ViewModel.DsStates.Rows.Count }
      },
      FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
      {
        {
          "domainsMenu",
          ViewModel.Dsdomains.AsEnumerable().Select(x => new NavBarFrameLinkControl
          {
            Text = HttpUtility.HtmlEncode(LS.General.MakeTextok(x.Field<string>("domain"))),
            Image = "domain.gif",
            Link = LS.General.PathPrefix() + "Report/report.aspx?det=Web50getdomain&@domain=" + HttpUtility.UrlEncode(x.Field<string>("domain")) + "&title=Computers+in+" + HttpUtility.UrlEncode(x.Field<string>("domain")),
            AmountOfRowsInReport = x.Field<int>("Total")
          }).ToList()
        },
        {
          "assetTypesMenu",
          ViewModel.Dsdevices.AsEnumerable().Select(x => new NavBarFrameLinkControl
          {
            Text = HttpUtility.HtmlEncode(x.Field<string>("AssetTypename")),
            Image = x.Field<string>("Assettypeicon16"),
            Link = LS.General.PathPrefix() + "Report/report.aspx?det=Web50getdevicebytype&title=All+" + x.Field<string>("AssetTypename").Replace(' ', '+') + "+assets&@devicetype=" + x.Field<int>("AssetType"),
            AmountOfRowsInReport = x.Field<int>("Total")
          }).ToList()
        },
        {
          "assetGroupsMenu",
          ViewModel.Dsassetgroups.AsEnumerable().Select(x => new NavBarFrameLinkControl
          {
            Text = HttpUtility.HtmlEncode(x.Field<string>("assetgroup")),
            Image = "tag_green.png",
            Link = LS.General.PathPrefix() + "Report/report.aspx?det=web50getassetgroups&@assetgroupid=" + x.Field<int>("assetgroupid") + "&title=Assets+in+" + HttpUtility.UrlEncode(x.Field<string>("assetgroup")),
            AmountOfRowsInReport = x.Field<int>("Total")
          }).ToList()
        },
        {
          "dynGroupsMenu",
          ViewModel.DsassetgroupsDynamic.AsEnumerable().Select(x => new NavBarFrameLinkControl
          {
            Text = HttpUtility.HtmlEncode(x.Field<string>("assetgroup")),
            Image = "tag_green.png",
            Link = LS.General.PathPrefix() + "Report/report.aspx?det=dynamicGroup&@assetgroupid=" + x.Field<int>("assetgroupid") + "&title=Assets+in+" + HttpUtility.UrlEncode(x.Field<string>("assetgroup"))
          }).ToList()
        },
        {
          "ipLocationsMenu",
          ViewModel.Dsiplocation.AsEnumerable().Select(x => new NavBarFrameLinkControl
          {
            Text = string.IsNullOrEmpty(x.Field<string>("iplocation")) ? "Undefined" : HttpUtility.HtmlEncode(x.Field<string>("iplocation")),
            Image = "network.gif",
            Link = LS.General.PathPrefix() + "Report/report.aspx?det=web50get1IPlocation&@iplocation=" + HttpUtility.UrlEncode(x.Field<string>("iplocation")) + "&title=Assets+in+IP+location+" + (string.IsNullOrEmpty(x.Field<string>("iplocation")) ? "Undefined" : HttpUtility.UrlEncode(x.Field<string>("iplocation"))),
            AmountOfRowsInReport = x.Field<int>("Total")
          }).ToList()
        },
        {
          "assetStatesMenu",
          ViewModel.DsStates.AsEnumerable().Select(x => new NavBarFrameLinkControl
          {
            Text = HttpUtility.HtmlEncode(x.Field<string>("Statename")),
            Image = "tag_purple.png",
            Link = LS.General.PathPrefix() + "Report/report.aspx?det=Web50getdevicebystate&title=All+" + HttpUtility.UrlEncode(x.Field<string>("Statename")) + "+assets&@state=" + x.Field<int>("State"),
            AmountOfRowsInReport = x.Field<int>("Total")
          }).ToList()
        }
      }
    });
    // Closes the assets item and opens the reports item.
    writer.Write("\r\n    </li>\r\n    <li class=\"maindropdown\" data-type=\"reports\">\r\n        ");
    // The top-level Reports link has the same target as the "View all reports" entry inside the
    // dropdown.
    writer.Write(new NavBarLinkControl("reports-sm.png", "Reports", LS.General.PathPrefix() + "Report/report.aspx?det=all", false));
    writer.Write("\r\n        ");
    // Reports dropdown with a minimum list height of 500. "changesByTypeMenu" uses each Dschanges
    // row's display value both as the link text and as the page parameter. "allReportsMenu" links
    // each Dsreports row to its Reportquery, with the query and the title URL-encoded. A null
    // Total becomes 0, so a report row without a Total still gets a link showing 0. Both flyouts
    // set KeepEmptyRowsLink on every link.
    writer.Write(new NavBarMenuBoxControl
    {
      MenuTitle = "Reports",
      MinimumListHeight = 500,
      Frames = new List<NavBarFrameControl>
      {
        new NavBarFrameControl
        {
          // Two links here are tagged EditReports. The download link has an absolute external
          // target and OpenInNewTab set, while the others are built on PathPrefix.
          Text = "Reports",
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "View all reports", Link = LS.General.PathPrefix() + "Report/report.aspx?det=all", Image = "report.png" },
            new NavBarFrameLinkControl { Text = "Create new report", Link = LS.General.PathPrefix() + "Report/editreport.aspx", Image = "report_add.png", Permission = LS.Enums.Permission.EditReports },
            new NavBarFrameLinkControl { Text = "Download more reports", Link = "https://www.product-vendor.example/report/", Image = "Download-icon.png", OpenInNewTab = true },
            new NavBarFrameLinkControl { Text = "Database documentation", Link = LS.General.PathPrefix() + "Report/DatabaseDocumentation.aspx", Image = "database-info.png", Permission = LS.Enums.Permission.EditReports },
            new NavBarFrameLinkControl { Text = "Configuration history", Link = LS.General.PathPrefix() + "Report/history.aspx", Image = "history.png" }
          }
        },
        new NavBarFrameControl { Text = "Changes by type", AmountOfRowsInReport = ViewModel.Dschanges.Rows.Count, FlyoutId = "changesByTypeMenu" },
        new NavBarFrameControl { Text = "All reports", AmountOfRowsInReport = ViewModel.Dsreports.Rows.Count, FlyoutId = "allReportsMenu" }
      },
      FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
      {
        {
          "changesByTypeMenu",
          ViewModel.Dschanges.AsEnumerable().Select(x => new NavBarFrameLinkControl
          {
            Image = "report.png",
            Text = x.Field<string>("display"),
            Link = LS.General.PathPrefix() + "Report/report.aspx?det=changes&page=" + x.Field<string>("display"),
            KeepEmptyRowsLink = true
          }).ToList()
        },
        {
          "allReportsMenu",
          ViewModel.Dsreports.AsEnumerable().Select(x => new NavBarFrameLinkControl
          {
            Image = "repsm.gif",
            Text = HttpUtility.HtmlEncode(x.Field<string>("reporttitle")),
            AmountOfRowsInReport = x.Field<int?>("Total") ?? 0,
            Link = LS.General.PathPrefix() + "Report/report.aspx?det=" + HttpUtility.UrlEncode(x.Field<string>("Reportquery")) + "&title=" + HttpUtility.UrlEncode(x.Field<string>("reporttitle")),
            KeepEmptyRowsLink = true
          }).ToList()
        }
      }
    });
    // Closes reports and opens software; unlike the first three items, this li carries no
    // data-type attribute.
    writer.Write("\r\n    </li>\r\n \r\n    <li class=\"maindropdown\">\r\n        ");
    // The top-level Software link goes to the Windows software report.
    writer.Write(new NavBarLinkControl("apps-sm.png", "Software", LS.General.PathPrefix() + "Software/report.aspx?det=web50windowssoftware&title=Windows%20Software", false));
    writer.Write("\r\n        ");
    // Software dropdown: fixed frames per platform, then two frames backed by ViewModel lists
    // instead of DataTables. Each of those two frames shows its list's Count and sets
    // SpecialRequirements to whether the list has at least one entry. The organization flyout
    // links by TenantId, URL-encoded from its string form. The server flyout links by AssetId to
    // the server detail view with maindet and subdet query values.
    writer.Write(new NavBarMenuBoxControl
    {
      MenuTitle = "Software",
      Frames = new List<NavBarFrameControl>
      {
        new NavBarFrameControl
        {
          // Links inside these frames carry permissions per action. Editing purchased licenses is
          // tagged EditLicenses, compliance pages LicenseCompliance, settings pages Configuration,
          // and key settings EditLicenseKeys. The scanned-item report links carry no permission at
          // link level.
          Text = "Windows",
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "Windows software", Link = LS.General.PathPrefix() + "Software/report.aspx?det=web50windowssoftware&title=Windows%20software", Image = "software.png" },
            new NavBarFrameLinkControl { Text = "Edit purchased licenses", Link = LS.General.PathPrefix() + "Software/licenses/softwarelicenses.aspx", Image = "editlicense.png", Permission = LS.Enums.Permission.EditLicenses },
            new NavBarFrameLinkControl { Text = "License compliance", Link = LS.General.PathPrefix() + "Software/licenses/licensecalc.aspx", Image = "license.png", Permission = LS.Enums.Permission.LicenseCompliance },
            new NavBarFrameLinkControl { Text = "Authorization", Link = LS.General.PathPrefix() + "Software/Authorization", Image = "activexsoft.png", Permission = LS.Enums.Permission.Configuration }
          }
        },
        new NavBarFrameControl
        {
          Text = "Linux",
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "Linux software", Link = LS.General.PathPrefix() + "Software/report.aspx?det=web50linuxsoftwaretotal&title=Linux%20Software", Image = "disc-blue-linux.png" }
          }
        },
        new NavBarFrameControl
        {
          Text = "Apple Mac",
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "Apple Mac software", Link = LS.General.PathPrefix() + "Software/report.aspx?det=web50macsoftwaretotal&title=Apple%20Mac%20Software", Image = "disc-blue-mac.png" }
          }
        },
        new NavBarFrameControl
        {
          Text = "License keys",
          Permission = LS.Enums.Permission.ViewLicenseKeys,
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "Scanned license keys", Link = LS.General.PathPrefix() + "Software/report.aspx?det=web50scannedlicensekeys&title=Scanned%20License%20Keys", Image = "key.png" },
            new NavBarFrameLinkControl { Text = "License key settings", Link = LS.General.PathPrefix() + "Software/ProductKeys", Image = "application_key.png", Permission = LS.Enums.Permission.EditLicenseKeys }
          }
        },
        new NavBarFrameControl
        {
          Text = "Anti-virus",
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "Scanned anti-virus", Link = LS.General.PathPrefix() + "Software/report.aspx?det=web50scannedantivirus&title=Scanned%20Anti-virus", Image = "tick-shield.png" },
            new NavBarFrameLinkControl { Text = "Anti-virus settings", Link = LS.General.PathPrefix() + "Software/Antivirus", Image = "shield.png", Permission = LS.Enums.Permission.Configuration }
          }
        },
        new NavBarFrameControl
        {
          Text = "Operating systems",
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "Scanned OS", Link = LS.General.PathPrefix() + "Software/report.aspx?det=web50scannedos&title=Scanned%20OS", Image = "Windows16.png" },
            new NavBarFrameLinkControl { Text = "Edit purchased licenses", Link = LS.General.PathPrefix() + "Software/licenses/windowslicenses.aspx", Image = "editlicense.png", Permission = LS.Enums.Permission.EditLicenses },
            new NavBarFrameLinkControl { Text = "License compliance", Link = LS.General.PathPrefix() + "Software/licenses/licensecalcOS.aspx", Image = "license.png", Permission = LS.Enums.Permission.LicenseCompliance }
          }
        },
        new NavBarFrameControl
        {
          Text = "SQL servers",
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "Scanned SQL servers", Link = LS.General.PathPrefix() + "Software/report.aspx?det=web50scannedqlservers&title=Scanned%20SQL%20Servers", Image = "sqlserver16.png" },
            new NavBarFrameLinkControl { Text = "Edit purchased licenses", Link = LS.General.PathPrefix() + "Software/licenses/sqllicenses.aspx", Image = "editlicense.png", Permission = LS.Enums.Permission.EditLicenses },
            new NavBarFrameLinkControl { Text = "License compliance", Link = LS.General.PathPrefix() + "Software/licenses/licensecalcSQL.aspx", Image = "license.png", Permission = LS.Enums.Permission.LicenseCompliance }
          }
        },
        new NavBarFrameControl { Text = "Microsoft 365 organizations", AmountOfRowsInReport = ViewModel.Office365Organizations.Count, FlyoutId = "o365OrganizationsMenu", SpecialRequirements = ViewModel.Office365Organizations.Count > 0 },
        new NavBarFrameControl { Text = "Exchange servers", AmountOfRowsInReport = ViewModel.ExchangeServers.Count, FlyoutId = "exchangeServersMenu", SpecialRequirements = ViewModel.ExchangeServers.Count > 0 }
      },
      FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
      {
        {
          "o365OrganizationsMenu",
          ViewModel.Office365Organizations.Select(organization => new NavBarFrameLinkControl
          {
            Text = organization.Displayname,
            Image = "office365_16.png",
            Link = LS.General.PathPrefix() + "Software/OrganizationOffice365.aspx?tenantid=" + HttpUtility.UrlEncode(organization.TenantId.ToString())
          }).ToList()
        },
        {
          "exchangeServersMenu",
          ViewModel.ExchangeServers.Select(server => new NavBarFrameLinkControl
          {
            Text = server.Name,
            Image = "exchange16.png",
            Link = LS.General.PathPrefix() + "AssetExchange.aspx?assetid=" + server.AssetId + "&maindet=exchange&subdet=server"
          }).ToList()
        }
      }
    });
    // Opens the scanning item, which has id scanningMenuItem. The ScanServers row count picks the
    // layout. With exactly one server, the "Asset Radar" frame and the single "Scanning targets"
    // link point straight at that server. With more than one, three flyout frames list every
    // server, and the two Asset Radar flyouts put an "All scanservers" entry first. So 3 servers
    // give 3 target links and 4 links in each Asset Radar flyout. With zero servers, both the
    // one-server and the many-server flags are false.
    writer.Write("\r\n    </li>\r\n     \r\n    <li class=\"maindropdown\" id=\"scanningMenuItem\">\r\n        ");
    // With the ScanningTargets role the top link goes to Scanning/ScanningMethods/; otherwise it
    // goes to the report of assets scanned in the last 7 days.
    writer.Write(new NavBarLinkControl("scanning-sm.png", "Scanning", LS.General.PathPrefix() + "Scanning/" + (LS.User.Current().IsInRole(LS.Enums.Permission.ScanningTargets) ? "ScanningMethods/" : "report.aspx?det=web50scannedinlast7days&title=Scanned+in+last+7+days"), false));
    writer.Write("\r\n        ");
    // The "Scanning options" flag reads as (ScanningTargets and exactly one server) or
    // ScanningCredentials, because && binds tighter than ||. A credentials-only user with 3
    // servers therefore still gets true. The single-server Asset Radar log link is set to an empty
    // string when ScanServers has no rows, so Rows[0] is never read on an empty table.
    // Reportamounts indexes 0 to 6 feed the status and issue counts.
    writer.Write(new NavBarMenuBoxControl
    {
      MenuTitle = "Scanning",
      Frames = new List<NavBarFrameControl>
      {
        new NavBarFrameControl { Text = "Scanning targets", AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count, FlyoutId = "scanningTargetsMenu", Permission = LS.Enums.Permission.ScanningTargets, SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1 },
        new NavBarFrameControl
        {
          Text = "Scanning options",
          Permission = LS.Enums.Permission.ScanningCredentials,
          SpecialRequirements = LS.User.Current().IsInRole(LS.Enums.Permission.ScanningTargets) && ViewModel.ScanServers.Rows.Count == 1 || LS.User.Current().IsInRole(LS.Enums.Permission.ScanningCredentials),
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "Scanning targets", Link = LS.General.PathPrefix() + "Scanning/ScanningMethods/", Image = "magnifier.png", Permission = LS.Enums.Permission.ScanningTargets, SpecialRequirements = ViewModel.ScanServers.Rows.Count == 1 },
            new NavBarFrameLinkControl { Text = "Scanning credentials", Link = LS.General.PathPrefix() + "Scanning/Credentials/", Image = "key.png" }
          }
        },
        new NavBarFrameControl
        {
          Text = "Data selection",
          Permission = LS.Enums.Permission.ScanningDataSelection,
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "File & registry scanning", Link = LS.General.PathPrefix() + "Scanning/CustomScanning", Image = "magnifier_zoom_in.png" },
            new NavBarFrameLinkControl { Text = "Scanned item interval", Link = LS.General.PathPrefix() + "Scanning/Itemwaittime", Image = "lastseen.png" },
            new NavBarFrameLinkControl { Text = "Performance scanning", Link = LS.General.PathPrefix() + "Scanning/PerformanceScanning", Image = "performance.png" }
          }
        },
        new NavBarFrameControl
        {
          Text = "Custom OID scanning",
          Permission = LS.Enums.Permission.ScanningDataSelection,
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "OID scanning targets", Link = LS.General.PathPrefix() + "Scanning/CustomOidScanning", Image = "node-design.png" },
            new NavBarFrameLinkControl { Text = "MIB importer", Link = LS.General.PathPrefix() + "Scanning/CustomOidScanning/MibBrowser.aspx", Image = "node.png" },
            new NavBarFrameLinkControl { Text = "MIB library", Link = LS.General.PathPrefix() + "Scanning/CustomOidScanning/OidExplorer.aspx", Image = "nodes.png" }
          }
        },
        new NavBarFrameControl { Text = "Asset Radar compatibility & settings", AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count, FlyoutId = "assetRadarMenu", Permission = LS.Enums.Permission.ScanningTargets, SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1 },
        new NavBarFrameControl { Text = "Asset Radar logs", AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count, FlyoutId = "assetRadarLogsMenu", Permission = LS.Enums.Permission.ScanningTargets, SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1 },
        new NavBarFrameControl
        {
          Text = "Asset Radar",
          Permission = LS.Enums.Permission.ScanningTargets,
          SpecialRequirements = ViewModel.ScanServers.Rows.Count == 1,
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "Compatibility & settings", Link = LS.General.PathPrefix() + "Scanning/AssetRadar/", Image = "magnifier.png" },
            new NavBarFrameLinkControl
            {
              Text = "Asset Radar logs",
              Link = ViewModel.ScanServers.Rows.Count == 0 ? "" : LS.General.PathPrefix() + "Scanning/report.aspx?det=web50AssetRadarLogForServer&title=Asset+Radar+Log+For+Server+" + HttpUtility.UrlEncode(ViewModel.ScanServers.Rows[0]["Servername"].ToString()) + "+&@server=" + HttpUtility.UrlEncode(ViewModel.ScanServers.Rows[0]["Servername"].ToString()),
              Image = "report.png"
            }
          }
        },
        new NavBarFrameControl
        {
          Text = "DalteLor",
          Permission = LS.Enums.Permission.DalteLor,
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "DalteLor scanning", Link = LS.General.PathPrefix() + "Scanning/Echo/", Image = "daltelor16.png" },
            new NavBarFrameLinkControl { Text = "Relay configuration", Link = LS.General.PathPrefix() + "Scanning/Echo/RelayConfiguration.aspx", Image = "daltelor_gear16.png" }
          }
        },
        new NavBarFrameControl
        {
          Text = "Scanning status",
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "Scanning queue", Link = LS.General.PathPrefix() + "Scanning/ScanningQueue/", Image = "queue.png", Permission = LS.Enums.Permission.ScanningTargets },
            new NavBarFrameLinkControl { Text = "Scanned in last 7 days", Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50scannedinlast7days&title=Scanned+in+last+7+days", Image = "report.png", AmountOfRowsInReport = ViewModel.Reportamounts[0] },
            new NavBarFrameLinkControl { Text = "Scanned in last 24 hours", Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50scannedinlast24hours&title=Scanned+in+last+24+hours", Image = "report.png", AmountOfRowsInReport = ViewModel.Reportamounts[1] }
          }
        },
        new NavBarFrameControl
        {
          Text = "Scanning issues",
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "Never scanned OS", Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50neverscannedOS&title=Never+scanned+OS", Image = "bugsmall.png", AmountOfRowsInReport = ViewModel.Reportamounts[2] },
            new NavBarFrameLinkControl { Text = "DNS errors", Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50dnserrors&title=DNS+errors", Image = "bugsmall.png", AmountOfRowsInReport = ViewModel.Reportamounts[3] },
            new NavBarFrameLinkControl { Text = "Access denied issues", Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50accessdeniederrors&title=Access+denied+issues", Image = "bugsmall.png", AmountOfRowsInReport = ViewModel.Reportamounts[4] },
            new NavBarFrameLinkControl { Text = "Offline or firewall issues", Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50offlineorfirewalled&title=Offline+or+firewall+issues", Image = "bugsmall.png", AmountOfRowsInReport = ViewModel.Reportamounts[5] },
            new NavBarFrameLinkControl { Text = "Other scanning issues", Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50otherscanningerrors&title=Other+scanning+issues", Image = "bugsmall.png", AmountOfRowsInReport = ViewModel.Reportamounts[6] }
          }
        }
      },
      FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
      {
        {
          "scanningTargetsMenu",
          ViewModel.ScanServers.AsEnumerable().Select(x => new NavBarFrameLinkControl
          {
            Text = x.Field<string>("Servername"),
            Image = "magnifier.png",
            Link = LS.General.PathPrefix() + "Scanning/ScanningMethods/Default.aspx?server=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))
          }).ToList()
        },
        {
          "assetRadarMenu",
          new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "All scanservers", Image = "magnifier.png", Link = LS.General.PathPrefix() + "Scanning/AssetRadar/Default.aspx" }
          }.Concat(ViewModel.ScanServers.AsEnumerable().Select(x => new NavBarFrameLinkControl
          {
            Text = x.Field<string>("Servername"),
            Image = "magnifier.png",
            Link = LS.General.PathPrefix() + "Scanning/AssetRadar/Default.aspx?server=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))
          }).ToList()).ToList()
        },
        {
          "assetRadarLogsMenu",
          new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "All scanservers", Image = "report.png", Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50AssetRadarLogForAllServers&title=Asset+Radar+Log+For+All+Servers+&@server=All+Scanservers" }
          }.Concat(ViewModel.ScanServers.AsEnumerable().Select(x => new NavBarFrameLinkControl
          {
            Text = x.Field<string>("Servername"),
            Image = "report.png",
            Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50AssetRadarLogForServer&title=Asset+Radar+Log+For+Server+" + HttpUtility.UrlEncode(x.Field<string>("Servername")) + "+&@server=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))
          }).ToList()).ToList()
        }
      }
    });
    // Closes the scanning item. The helpdesk item, if written, opens and closes inside the
    // following block.
    writer.Write("\r\n    </li>\r\n\r\n        ");
    // The helpdesk item is written only when the disablehelpdesk column in the first row of the
    // application-level "hdsetup" table is false. The casts assume that table is in Application
    // state with at least one row and a non-null boolean in that column; otherwise this line
    // throws and Render stops.
    if (!(bool)((DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"])
    {
      // Copies LastTickets' keys into an array once, so the flyout count, the height choice and
      // the flyout links all use the same ids in the same order.
      object[] lastTicketIds = new object[ViewModel.LastTickets.Keys.Count];
      ViewModel.LastTickets.Keys.CopyTo(lastTicketIds, 0);
      Dictionary<int, DataRow> tabs = new Dictionary<int, DataRow>();
      // The user's Tabs dictionary is fetched while holding the user's TabsLock object.
      lock (LS.User.Current().TabsLock)
      {
        tabs = LS.User.Current().Tabs;
      }
      // In the last-viewed flyout, each LastTickets value is a string array: element 0 is an icon
      // file name under ../helpdesk/icons/ and element 1 is the title, which is HTML-encoded. Key
      // 42 with title "Printer" renders as "#42: Printer" and links to ticket.aspx?tid=42.
      writer.Write("\r\n            <li class=\"maindropdown\">\r\n                ");
      // The Helpdesk label calls LS.Tr.Do directly, keeping the translation's own capitalization
      // instead of going through TranslateMenuText.
      writer.Write(new NavBarLinkControl("help-sm.png", LS.Tr.Do("Helpdesk", LS.Tr.TranslationEncoding.Html, new object[0]), LS.General.PathPrefix() + "helpdesk/", false));
      writer.Write("\r\n                ");
      // Helpdesk dropdown. The minimum height is 270 when there are last-viewed tickets and -1
      // when there are none. The new-ticket link unboxes SessionObjects["newticket"] as an int, so
      // that entry must hold an int or Render throws. Each tab becomes a link to
      // Tickets.aspx?fid=<key>. A title of "0" shows the translated "New tab"; any other title is
      // HTML-encoded. A non-empty filterid that parses above 0 gives book-open-bookmark.png,
      // otherwise bookmark.png, and a non-numeric filterid makes int.Parse throw. A fixed "New
      // Tab" link is appended after the tabs.
      writer.Write(new NavBarMenuBoxControl
      {
        MenuTitle = "Helpdesk",
        MinimumListHeight = lastTicketIds.Length == 0 ? -1 : 270,
        Frames = new List<NavBarFrameControl>
        {
          new NavBarFrameControl { Text = TranslateMenuText("Helpdesk Search"), SearchId = "ticketsearchinmenu", SearchLabelId = "ticketsearcherrinmenu" },
          new NavBarFrameControl
          {
            Text = LS.Tr.Do("Helpdesk", LS.Tr.TranslationEncoding.Html, new object[0]),
            Links = new List<NavBarFrameLinkControl>
            {
              new NavBarFrameLinkControl { Text = TranslateMenuText("New Ticket"), Link = LS.General.PathPrefix() + "helpdesk/NewTicket.aspx?tid=" + (int)LS.User.Current().SessionObjects["newticket"], Image = "startnew16.png" },
              new NavBarFrameLinkControl { ID = "gototicket", Text = TranslateMenuText("Go To Ticket"), Image = "layout--arrow.png" }
            }
          },
          new NavBarFrameControl { Text = TranslateMenuText("Last Viewed Tickets"), FlyoutId = "lastViewedTickets", AmountOfRowsInReport = lastTicketIds.Length, SpecialRequirements = ViewModel.LastTickets.Count > 0 },
          new NavBarFrameControl
          {
            Text = TranslateMenuText("View Tickets"),
            Links = tabs.Select(x => new NavBarFrameLinkControl
            {
              Text = x.Value["title"].ToString() == "0" ? LS.Tr.Do("New tab", LS.Tr.TranslationEncoding.Html, new object[0]) : HttpUtility.HtmlEncode(x.Value["title"].ToString()),
              Link = LS.General.PathPrefix() + "helpdesk/Tickets.aspx?fid=" + x.Key,
              Image = x.Value["filterid"].ToString() != "" && int.Parse(x.Value["filterid"].ToString()) > 0 ? "book-open-bookmark.png" : "bookmark.png"
            }).ToList().Concat(new List<NavBarFrameLinkControl>
            {
              new NavBarFrameLinkControl { Text = TranslateMenuText("New Tab"), Link = LS.General.PathPrefix() + "helpdesk/Tickets.aspx?newtab=1", Image = "plus.png" }
            }).ToList()
          }
        },
        FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
        {
          {
            "lastViewedTickets",
            lastTicketIds.Select(x => new NavBarFrameLinkControl
            {
              Text = "#" + x + ": " + HttpUtility.HtmlEncode(((string[])ViewModel.LastTickets[x])[1]),
              Link = LS.General.PathPrefix() + "helpdesk/ticket.aspx?tid=" + x,
              Image = "../helpdesk/icons/" + ((string[])ViewModel.LastTickets[x])[0]
            }).ToList()
          }
        }
      });
      // Closes the helpdesk item inside the same block, so a disabled helpdesk leaves no empty li
      // behind.
      writer.Write("\r\n            </li>\r\n        ");
    }
    // The knowledge-base li is always written with id kbmenuli, so the element exists even when it
    // is hidden.
    writer.Write("\r\n            <li class=\"maindropdown\" id=\"kbmenuli\" ");
    // It is hidden only when the knowledge base is off and the user also lacks Configuration. A
    // Configuration user sees it even while it is disabled.
    if (!ViewModel.IsKbEnabled && !LS.User.Current().IsInRole(LS.Enums.Permission.Configuration))
    {
      // Written inside the still-open li start tag, before the ">" that the next Write adds.
      writer.Write("style=\"display: none;\"");
    }
    writer.Write(">\r\n            ");
    // The item's content comes from executing KnowledgebasePageActions.aspx with action=kbmenuli
    // through Server.Execute, not from a NavBarMenuBoxControl.
    Server.Execute(LS.General.PathPrefix() + "Knowledgebase/KnowledgebasePageActions.aspx?action=kbmenuli");
    writer.Write("\r\n            </li>\r\n    ");
    // Calendar needs both an agent user and the ViewCalendar role; if either is missing, the whole
    // item is left out.
    if (LS.User.Current().IsAgent() && LS.User.Current().IsInRole(LS.Enums.Permission.ViewCalendar))
    {
      writer.Write("\r\n        <li class=\"maindropdown\">\r\n            ");
      writer.Write(new NavBarLinkControl("calendar-sm.png", LS.Tr.Do("Calendar", LS.Tr.TranslationEncoding.Html, new object[0]), LS.General.PathPrefix() + "Calendar/Default.aspx", false));
      writer.Write("\r\n            ");
      // Calendar dropdown with HasAutoWidth and one untitled frame. Each label goes through
      // TranslateMenuText, and the entries differ only by their view query value. "New event" is
      // the only entry with a permission, EditCalendar.
      writer.Write(new NavBarMenuBoxControl
      {
        MenuTitle = "Calendar",
        HasAutoWidth = true,
        Frames = new List<NavBarFrameControl>
        {
          new NavBarFrameControl
          {
            Links = new List<NavBarFrameLinkControl>
            {
              new NavBarFrameLinkControl { Text = TranslateMenuText("Today"), Link = LS.General.PathPrefix() + "Calendar/Default.aspx?view=agendaDay", Image = "calendar_view_day.png" },
              new NavBarFrameLinkControl { Text = TranslateMenuText("This week"), Link = LS.General.PathPrefix() + "Calendar/Default.aspx?view=agendaWeek", Image = "calendar_view_month.png" },
              new NavBarFrameLinkControl { Text = TranslateMenuText("This month"), Link = LS.General.PathPrefix() + "Calendar/Default.aspx?view=month", Image = "calendar_view_month.png" },
              new NavBarFrameLinkControl { Text = TranslateMenuText("Agenda"), Link = LS.General.PathPrefix() + "Calendar/Default.aspx?view=list", Image = "cal.png" },
              new NavBarFrameLinkControl { Text = TranslateMenuText("New event"), Link = LS.General.PathPrefix() + "Calendar/Default.aspx?new=1", Image = "cal_add.png", Permission = LS.Enums.Permission.EditCalendar }
            }
          }
        }
      });
      writer.Write("\r\n        </li>\r\n    ");
    }
    // Deployment is written only for users with the Deployment role.
    if (LS.User.Current().IsInRole(LS.Enums.Permission.Deployment))
    {
      writer.Write("\r\n        <li class=\"maindropdown\">\r\n            ");
      writer.Write(new NavBarLinkControl("deployment-sm.png", "Deployment", LS.General.PathPrefix() + "deployment/", false));
      writer.Write("\r\n            ");
      // Deployment dropdown, with the same one-versus-many ScanServers split as Scanning. With one
      // server, the "Deployment logs" link uses Rows[0]'s ServerName; with no rows the link is
      // empty, so Rows[0] is not read. With more than one server, a flyout lists a logs link per
      // server and the minimum height is 270 instead of -1. The title is URL-encoded as a whole:
      // "Deployment logs: SRV1" becomes "Deployment+logs%3a+SRV1".
      writer.Write(new NavBarMenuBoxControl
      {
        MenuTitle = "Deployment",
        MinimumListHeight = ViewModel.ScanServers.Rows.Count > 1 ? 270 : -1,
        Frames = new List<NavBarFrameControl>
        {
          new NavBarFrameControl
          {
            Links = new List<NavBarFrameLinkControl>
            {
              new NavBarFrameLinkControl { Text = "Deployment packages", Link = LS.General.PathPrefix() + "deployment/", Image = "package.png" },
              new NavBarFrameLinkControl { Text = "Scheduled deployments", Link = LS.General.PathPrefix() + "deployment/deploymentSchedules.aspx", Image = "clock_yellow.png" },
              new NavBarFrameLinkControl { Text = "Security options", Link = LS.General.PathPrefix() + "deployment/packageshares.aspx", Image = "lock.png" },
              new NavBarFrameLinkControl
              {
                Text = "Deployment logs",
                Link = ViewModel.ScanServers.Rows.Count == 0 ? "" : LS.General.PathPrefix() + "Report/report.aspx?det=web50deploymentLogs&title=" + HttpUtility.UrlEncode("Deployment logs: " + ViewModel.ScanServers.Rows[0]["ServerName"]) + "&@Servername=" + HttpUtility.UrlEncode(ViewModel.ScanServers.Rows[0]["ServerName"].ToString()),
                Image = "serverlog.png",
                SpecialRequirements = ViewModel.ScanServers.Rows.Count == 1
              }
            }
          },
          new NavBarFrameControl { Text = "Deployment logs", AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count, SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1, FlyoutId = "deploymentLogsMenu" }
        },
        FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
        {
          {
            "deploymentLogsMenu",
            ViewModel.ScanServers.AsEnumerable().Select(x => new NavBarFrameLinkControl
            {
              Text = x.Field<string>("Servername"),
              Image = "serverlog.png",
              Link = LS.General.PathPrefix() + "Report/report.aspx?det=web50deploymentLogs&title=" + HttpUtility.UrlEncode("Deployment logs: " + x.Field<string>("Servername")) + "&@Servername=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))
            }).ToList()
          }
        }
      });
      writer.Write("\r\n        </li>\r\n    ");
    }
    // The Configuration item is written only for users in the Configuration role.
    if (LS.User.Current().IsInRole(LS.Enums.Permission.Configuration))
    {
      // Opens the configuration item with id configMenuItem.
      writer.Write("\r\n        <li class=\"maindropdown\" id=\"configMenuItem\">\r\n            ");
      writer.Write(new NavBarLinkControl("configuration-sm.png", "Configuration", LS.General.PathPrefix() + "Configuration/" + (LS.User.Current().IsInRole(LS.Enums.Permission.Configuration) ? "" : "MainPage/"), false));
      writer.Write("\r\n            ");
      // Configuration dropdown, again split on ScanServers. With exactly one server, "Server
      // options", "Server log" and "E-mail alerts" are direct links. With more than one, they
      // become the serverOptionsMenu, serverLogsMenu and emailAlertsMenu flyouts, each passing the
      // URL-encoded server name as ?server=. The minimum height is 270 with more than one server,
      // else -1. The "General" scanning link depends on
      // FeatureTogglesProvider.IsProductivityDisplaysEnabled, and "Database tables" is tagged
      // DatabaseOptions.
      writer.Write(new NavBarMenuBoxControl
      {
        MenuTitle = "Configuration",
        MinimumListHeight = ViewModel.ScanServers.Rows.Count > 1 ? 270 : -1,
        Frames = new List<NavBarFrameControl>
        {
          new NavBarFrameControl
          {
            // The cloud-platform link takes its label from
            // LS.Utility.Constants.CloudPlatformMenuItem instead of a literal.
            Text = "Installation settings",
            Links = new List<NavBarFrameLinkControl>
            {
              new NavBarFrameLinkControl { Text = "Your Ralvorix license", Link = LS.General.PathPrefix() + "Configuration/", Image = "license_key.png", CypressAttribute = "configuration-yourralvorixlicense" },
              new NavBarFrameLinkControl { Text = LS.Utility.Constants.CloudPlatformMenuItem, Link = LS.General.PathPrefix() + "Configuration/LinkWithCloudSite", Image = "Cloud-Scanning-Icon-48x48.png" }
            }
          },
          new NavBarFrameControl
          {
            Text = "Security settings",
            Links = new List<NavBarFrameLinkControl>
            {
              new NavBarFrameLinkControl { Text = "User access & roles", Link = LS.General.PathPrefix() + "Configuration/HelpdeskUsers/", Image = "user2.png" },
              new NavBarFrameLinkControl { Text = "Website settings", Link = LS.General.PathPrefix() + "Configuration/WebUsers/", Image = "page_white_world.png" },
              new NavBarFrameLinkControl { Text = "Privacy settings", Link = LS.General.PathPrefix() + "Configuration/PrivacyOptions/", Image = "shield.png" }
            }
          },
          new NavBarFrameControl
          {
            Text = "Scanning setup",
            Links = new List<NavBarFrameLinkControl>
            {
              new NavBarFrameLinkControl { Text = "General", Link = LS.General.PathPrefix() + "Configuration/ScanningSetupGeneral/", Image = "setup.png", SpecialRequirements = FeatureTogglesProvider.IsProductivityDisplaysEnabled },
              new NavBarFrameLinkControl { Text = "Server options", Link = LS.General.PathPrefix() + "Configuration/ServerOptions/", Image = "server.png", SpecialRequirements = ViewModel.ScanServers.Rows.Count == 1 },
              new NavBarFrameLinkControl { Text = "Server log", Link = LS.General.PathPrefix() + "Configuration/ServerLog/", Image = "serverlog.png", SpecialRequirements = ViewModel.ScanServers.Rows.Count == 1 },
              new NavBarFrameLinkControl { Text = "Database tables", Link = LS.General.PathPrefix() + "Configuration/DatabaseOptions/", Image = "database.png", Permission = LS.Enums.Permission.DatabaseOptions }
            }
          },
          new NavBarFrameControl { Text = "Server options", AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count, SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1, FlyoutId = "serverOptionsMenu" },
          new NavBarFrameControl { Text = "Server logs", AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count, SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1, FlyoutId = "serverLogsMenu" },
          new NavBarFrameControl
          {
            Text = "Asset management",
            Links = new List<NavBarFrameLinkControl>
            {
              new NavBarFrameLinkControl { Text = "Asset groups", Link = LS.General.PathPrefix() + "configuration/AssetGroups/", Image = "tag_green.png" },
              new NavBarFrameLinkControl { Text = "Asset pages", Link = LS.General.PathPrefix() + "configuration/AssetPages/", Image = "page_white_wrench.png" },
              new NavBarFrameLinkControl { Text = "User pages", Link = LS.General.PathPrefix() + "configuration/UserPages/", Image = "user.png" },
              new NavBarFrameLinkControl { Text = "Asset mapping", Link = LS.General.PathPrefix() + "configuration/AssetMapping/", Image = "mapping.png" },
              new NavBarFrameLinkControl { Text = "Relational mapping", Link = LS.General.PathPrefix() + "configuration/RelationalMapping/", Image = "relationalmapping.png" },
              new NavBarFrameLinkControl { Text = "Widgets", Link = LS.General.PathPrefix() + "configuration/Widgets/", Image = "widget.png" }
            }
          },
          new NavBarFrameControl
          {
            Text = "Reports & alerts",
            Links = new List<NavBarFrameLinkControl>
            {
              new NavBarFrameLinkControl { Text = "Report options", Link = LS.General.PathPrefix() + "configuration/Reports/", Image = "alertreport.png" },
              new NavBarFrameLinkControl { Text = "E-mail alerts", Link = LS.General.PathPrefix() + "configuration/Emailalerts/", Image = "email_error.png", SpecialRequirements = ViewModel.ScanServers.Rows.Count == 1 },
              new NavBarFrameLinkControl { Text = "In-app notifications", Link = LS.General.PathPrefix() + "configuration/Notifications/", Image = "bell_bright.png" }
            }
          },
          new NavBarFrameControl { Text = "E-mail alerts", AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count, SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1, FlyoutId = "emailAlertsMenu" },
          new NavBarFrameControl
          {
            Text = "Helpdesk settings",
            Links = new List<NavBarFrameLinkControl>
            {
              new NavBarFrameLinkControl { Text = "News page", Link = LS.General.PathPrefix() + "Configuration/MainPage/", Image = "bank--pencil.png" },
              new NavBarFrameLinkControl { Text = "General settings", Link = LS.General.PathPrefix() + "Configuration/HelpdeskSetup/", Image = "setup.png" },
              new NavBarFrameLinkControl { Text = "E-mail settings", Link = LS.General.PathPrefix() + "Configuration/HelpdeskEmail/", Image = "email_edit.png" },
              new NavBarFrameLinkControl { Text = "Ticket content", Link = LS.General.PathPrefix() + "Configuration/TicketContent/", Image = "layout.png" },
              new NavBarFrameLinkControl { Text = "Look & feel", Link = LS.General.PathPrefix() + "Configuration/HelpdeskLook/", Image = "palette.png" },
              new NavBarFrameLinkControl { Text = "Ticket API", Link = LS.General.PathPrefix() + "Configuration/Api/HelpdeskApi.aspx", Image = "multigear.png" },
              new NavBarFrameLinkControl { Text = "Import tickets", Link = LS.General.PathPrefix() + "Configuration/TicketTransfer/TicketTransfer.aspx", Image = "link-comp.png" },
              new NavBarFrameLinkControl { Text = "Translations", Link = LS.General.PathPrefix() + "Configuration/Translations/Translations.aspx", Image = "translate.png" }
            }
          }
        },
        FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
        {
          {
            "serverOptionsMenu",
            ViewModel.ScanServers.AsEnumerable().Select(x => new NavBarFrameLinkControl
            {
              Text = x.Field<string>("Servername"),
              Image = "server.png",
              Link = LS.General.PathPrefix() + "Configuration/ServerOptions/Default.aspx?server=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))
            }).ToList()
          },
          {
            "serverLogsMenu",
            ViewModel.ScanServers.AsEnumerable().Select(x => new NavBarFrameLinkControl
            {
              Text = x.Field<string>("Servername"),
              Image = "serverlog.png",
              Link = LS.General.PathPrefix() + "Configuration/ServerLog/Default.aspx?server=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))
            }).ToList()
          },
          {
            "emailAlertsMenu",
            ViewModel.ScanServers.AsEnumerable().Select(x => new NavBarFrameLinkControl
            {
              Text = x.Field<string>("Servername"),
              Image = "email_error.png",
              Link = LS.General.PathPrefix() + "Configuration/Emailalerts/Default.aspx?server=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))
            }).ToList()
          }
        }
      });
      writer.Write("\r\n        </li>\r\n    ");
    }
    // Closes the preceding item and opens Community, which is written for every user.
    writer.Write("\r\n\r\n    <li class=\"maindropdown\">\r\n        ");
    // The fourth argument is true only for this top-level link, whose target is an absolute
    // external address instead of a PathPrefix path.
    writer.Write(new NavBarLinkControl("community-sm.png", "Community", "https://community.product-vendor.example", true));
    writer.Write("\r\n        ");
    // Community dropdown: one untitled auto-width frame whose links all have absolute external
    // targets and all set OpenInNewTab.
    writer.Write(new NavBarMenuBoxControl
    {
      MenuTitle = "Community",
      HasAutoWidth = true,
      Frames = new List<NavBarFrameControl>
      {
        new NavBarFrameControl
        {
          Links = new List<NavBarFrameLinkControl>
          {
            new NavBarFrameLinkControl { Text = "API", Link = "https://docs.product-vendor.example/docs/api/intro", Image = "community2.png", OpenInNewTab = true },
            new NavBarFrameLinkControl { Text = "Custom actions", Link = "https://community.product-vendor.example/t5/forums/filteredbylabelpage/board-id/Product_General_Forum/label-name/custom%20actions", Image = "community2.png", OpenInNewTab = true },
            new NavBarFrameLinkControl { Text = "Forum", Link = "https://community.product-vendor.example", Image = "community2.png", OpenInNewTab = true },
            new NavBarFrameLinkControl { Text = "Installer packages", Link = "https://community.product-vendor.example/t5/forums/filteredbylabelpage/board-id/Product_General_Forum/label-name/deployment%20packages", Image = "community2.png", OpenInNewTab = true },
            new NavBarFrameLinkControl { Text = "Integrations", Link = "https://www.product-vendor.example/integrations/", Image = "community2.png", OpenInNewTab = true },
            new NavBarFrameLinkControl { Text = "Knowledge base", Link = "http://www.product-vendor.example/kb/", Image = "community2.png", OpenInNewTab = true },
            new NavBarFrameLinkControl { Text = "Report library", Link = "https://www.product-vendor.example/report/", Image = "community2.png", OpenInNewTab = true }
          }
        }
      }
    });
    // Closes Community, adds a last li holding an 80px non-breaking-space spacer, and closes the
    // root list opened at the start of Render.
    writer.Write("\r\n    </li>\r\n    <li>\r\n        <div style=\"width: 80px;\">&nbsp;</div>\r\n    </li>\r\n</ul>\r\n");
  }
}
