/*
 * Renders the Linux asset detail area of an asset page in stages: a role check, a data load, a
 * configuration menu, a submenu for the chosen main section, an optional last-scan banner, and
 * then the scanned data as either a vertical record list or a table. The query string drives every
 * stage: assetid picks the asset, maindet picks the submenu, SubDet and subdet pick the stored
 * procedure and the icons, and long picks the layout. The constructor records the file
 * dependencies once per type. FrameworkInitialize builds the control tree, which attaches
 * __RenderContent2 to the assetdetail placeholder, and that method writes all markup straight to
 * the HtmlTextWriter.
 */
namespace ASP {
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Reflection;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Services;
    using System.Web.DynamicData;
    using System.Data;
    using System.Data.Linq;
    using System.Linq;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web.Script.Services;
    using LS;
    using LS.Models.Assets.Hardware;
    using LS.Models.Citrix;
    
    
    /// <summary>
    ///hardwarelinux 的类。
    ///</summary>
    public class hardwarelinux_aspx : hardwarelinux, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the first instance has built the dependency list, so later constructions of
        /// this page type reuse the stored list instead of building it again. Being static, the
        /// flag lives for the whole application domain rather than for one request. It is never
        /// reset, so the list built on the first construction stays in use for as long as the type
        /// is loaded.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list that the constructor builds once. Every
        /// FrameworkInitialize call passes it to AddWrappedFileDependencies. It is typed object
        /// because the wrapped form is only handed back to the base class and is never inspected
        /// here.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        ///hardwarelinux 的构造函数。
        ///</summary>
        [DebuggerNonUserCode()]
        public hardwarelinux_aspx() {
            string[] dependencies;
            // Set on every instance, not only the first, because each request creates a new page
            // object. The base control uses this app-relative location when it resolves paths
            // relative to this page.
            this.AppRelativeVirtualPath = "~/hardwarelinux.aspx";
            if ((global::ASP.hardwarelinux_aspx.@__initialized == false)) {
                // The six entries name the page markup, both master pages with their code files,
                // and the page's own code file. The framework ties the compiled page to these
                // files, so editing any of them forces a recompile. Adding another master or
                // include file would need a matching entry and a larger array.
                dependencies = new string[6];
                dependencies[0] = "~/hardwarelinux.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/hardwarelinux.aspx.cs";
                // GetWrappedFileDependencies turns the path strings into the opaque form that
                // AddWrappedFileDependencies accepts. Doing this once here avoids repeating the
                // conversion on every request.
                global::ASP.hardwarelinux_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.hardwarelinux_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Fills the master page's assethead content placeholder with a single newline literal, so
        /// this page adds nothing of its own to the asset header area. __BuildControlTree registers
        /// it as a template builder, and the framework calls it when the master instantiates that
        /// placeholder.
        /// </summary>
        [DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The placeholder control is fed through IParserAccessor, the same path the markup
            // parser uses, so the literal becomes an ordinary child control of the placeholder.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Fills the assetdetail placeholder. Instead of adding child controls, it sets a render
        /// delegate. When the placeholder renders, __RenderContent2 writes the whole detail area
        /// straight into the output and can still read this page's Request and properties.
        /// </summary>
        [DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // With a render delegate set, the placeholder's rendering is done by the delegate, and
            // that method receives the writer and the container as arguments.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Works in five phases: a permission check, data loading into locals, the configuration
        /// menu with the maindet submenu, an optional last-scan banner, and finally a license
        /// error, the data in record or table layout, or a no-data message. Locals loaded at the
        /// top are read again far below: myData, host, showExtraInfo, customIcon, scanTimes and
        /// hasDmidecodeError. Moving or renaming one means following every use down to the closing
        /// table tag.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            
            #line 3 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // Runs before any query and before any markup other than the leading newline, so the
            // Viewer-level permission check happens before any asset data is read.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Viewer);
            
            #line default
            #line hidden
            @__w.Write("\r\n");
            
            #line 7 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
            // myindex numbers the record blocks of the record layout and is shown after the title
            // only when there is more than one row. temp serves two purposes: it holds the heading
            // icon name in the record layout and the last header caption in the table layout. It
            // starts empty.
            int myindex = 0;
            string temp = "";
            
            	
            // int.Parse throws on a missing or non-numeric assetid, so the page needs a numeric
            // assetid before anything renders. host is null when the asset has no host record;
            // every query below then passes 0 as @hostId instead of dereferencing it.
            CitrixHost host = LS.Controllers.Citrix.CitrixHostController.GetHostByAssetId(int.Parse(Request["assetid"]));
            // Starts as an empty table so that later checks of myData.Rows.Count are valid even
            // when neither loading branch below runs, as happens for the azure section.
            DataTable myData = new DataTable();
            // An underscore in SubDet switches the page into extra-info mode: SubDet ExtraInfo_3
            // sets the flag, while Bios does not. The flag also decides whether the xenserver
            // submenu gets a second row of per-type links and whether customIcon is loaded.
            bool showExtraInfo = SubDet.Contains("_");
            string customIcon = null;
            if (showExtraInfo)
            {
                // The text before the first underscore completes the procedure name, and the
                // second part becomes the info type id. For ExtraInfo_3, the procedure whose name
                // ends in ExtraInfo is called with @infoTypeId 3. Any further underscore-separated
                // parts are ignored. SubDet is split three times, giving the same parts each time.
                string name = "Web50configcitrixhost" + (SubDet.Split('_'))[0];
                myData = LS.DB.ExecuteObject(name, true, LS.DB.NewDBParameter("@hostId", host == null ? 0 : host.HostId), LS.DB.NewDBParameter("@infoTypeId", (SubDet.Split('_'))[1]));
                // customIcon is set only in extra-info mode. In the table layout it supplies the
                // row image whenever the result has no usable Icon value. Convert.ToInt32 throws
                // FormatException if the second part is not numeric.
                customIcon = LS.Controllers.Citrix.CitrixHostController.GetExtraInfoTypeIcon(Convert.ToInt32((SubDet.Split('_'))[1]));
            }
            else if (!String.Equals(MainDet, "azure", StringComparison.InvariantCultureIgnoreCase))
            {
                // The procedure name is the prefix plus SubDet unchanged; for example, SubDet Bios
                // gives Web50hwlinuxBios. The asset id goes in as the raw query text, and the host
                // id as a number or 0.
                string name = "Web50hwlinux" + SubDet;
                string myassetid = Request["assetid"];
                myData = LS.DB.ExecuteObject(name, true, LS.DB.NewDBParameter("@AssetID", myassetid), LS.DB.NewDBParameter("@hostId", host == null ? 0 : host.HostId));
                // The check lowercases the procedure name, so it matches web50hwlinuxmemorydevices
                // whatever case SubDet uses for the memory devices part.
                if (name.ToLower().Equals("web50hwlinuxmemorydevices"))
                {
                    // Empty slots are dropped only when there are at least 16 of them. With 18
                    // rows, 16 of which read No Module Installed, only the two fitted modules
                    // remain. With 15 empty slots and 2 modules, all 17 rows stay. Select compares
                    // the Size column using the table's own string comparison settings.
                    bool allEmpty = myData.Select("Size = 'No Module Installed'").Length >= 16;
                    if (allEmpty)
                    {
                        // Select returns the rows that are not empty slots, and CopyToDataTable
                        // builds a new table with the same columns from them. That new table
                        // replaces myData, so everything below sees only the filtered rows.
                        myData = myData.Select("Size <> 'No Module Installed'").CopyToDataTable();
                    }
                }
            }
            // The asset's dmidecodeerror flag is read on every request, whatever the section, and
            // is used only to choose the message shown when myData has no rows. The direct cast
            // needs the column to hold a bool, and Rows[0] needs the asset to have a row in
            // tblassetcustom.
            bool hasDmidecodeError = (bool)LS.DB.ExecuteDataset("Select dmidecodeerror from tblassetcustom WHERE AssetID=@assetID", true, LS.DB.NewDBParameter("@assetID", Request["assetid"])).Rows[0]["dmidecodeerror"];
            // All extra-info types are loaded on every request, but only the xenserver submenu
            // uses them. There the first entry backs the Extra Info link and the full list fills
            // the second link row.
            List<CitrixHostExtraInfoType> hostExtraInfoList = LS.Controllers.Citrix.CitrixHostController.GetExtraInfoTypes();
            // Holds a query fragment: &onlySCCM=1 when onlySCCM has any non-empty value, and empty
            // text otherwise. It is appended only to the configuration menu URL, not to the
            // submenu links.
            string lastScanned = string.IsNullOrEmpty(Request["onlySCCM"]) ? "" : "&onlySCCM=1";
            DataTable scanTimes = null;
            // Only the last-scan banner uses scan times, and it also requires the toggle, so the
            // query is skipped when no cfgname is given. scanTimes then stays null, and the banner
            // check treats it as absent. Links in the linuxUserInfo submenu carry no cfgname, so
            // those subpages never show the banner.
            if (Request["cfgname"] != null && Ralvorix.FeatureToggles.FeatureTogglesProvider.IsNewLinuxScanningEnabled)
            {
                scanTimes = LS.DB.ExecuteObject("web50getScantime", true, LS.DB.NewDBParameter("@comp", Request["assetid"]), LS.DB.NewDBParameter("@CFGNAME", Request["cfgname"]));
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        ");
            
            #line 54 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // Five query values are URL-encoded and appended to every submenu link, so moving
            // between subpages keeps them. An absent value encodes to null, which concatenates as
            // empty text. With only lin=1 present, the result is
            // &lin=1&vm=&xen=&showAzure=&showAws=.
            string extraQueryStrings = "&lin=" + System.Web.HttpUtility.UrlEncode(Request["lin"]) + "&vm=" + System.Web.HttpUtility.UrlEncode(Request["vm"]) + "&xen=" + System.Web.HttpUtility.UrlEncode(Request["xen"]) + "&showAzure=" + System.Web.HttpUtility.UrlEncode(Request["showAzure"]) + "&showAws=" + System.Web.HttpUtility.UrlEncode(Request["showAws"]);
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\"" +
                    " style=\"border-bottom: 1px solid #CCCCCC;\">\r\n                    <tr>\r\n       " +
                    "                 <td>\r\n                            ");
            
            #line 59 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // Server.Execute runs HardwareConfigMenu.aspx within this same request and inserts its
            // output here, inside the menu table cell. It receives the asset id and maindet
            // URL-encoded, followed by the extra values and the onlySCCM fragment.
            Server.Execute(LS.General.PathPrefix() + "HardwareConfigMenu.aspx?AssetID=" + System.Web.HttpUtility.UrlEncode(Request["assetid"]) + "&maindet=" + System.Web.HttpUtility.UrlEncode(Request["maindet"]) + extraQueryStrings + lastScanned);
            
            #line default
            #line hidden
            @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                </table>" +
                    "\r\n\r\n                ");
            
            #line 63 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            			
            // An empty maindet falls back to userinfo. No case below matches userinfo, so no
            // submenu appears. An absent maindet is null rather than empty, so mydet is null and
            // also matches no case. The switch compares exactly, so a capitalised maindet such as
            // Hardware would not reach the hardware case.
            string mydet = Request["maindet"] == "" ? "userinfo" : Request["maindet"];
            // Every submenu link starts from this URL and then appends cfgname, subdet and long.
            // baseUrl is HTML-encoded wherever it is written into an href, and the literal
            // fragments written after it already use &amp;, so each link decodes to an ordinary
            // ampersand-separated query string.
            string baseUrl = LS.General.PathPrefix() + "hardwarelinux.aspx?AssetID=" + System.Web.HttpUtility.UrlEncode(Request["assetid"]) + "&maindet=" + mydet;
            
            // Each case draws one row of icon links for its section. In every link, cfgname names
            // the scan configuration used by the banner, subdet selects the procedure and the
            // icons, and long=1 asks for the record layout, while long=0 or no long asks for the
            // table layout.
            switch (mydet)
            {
                // The xenserver section lists Host, PCIs, Physical CPUs, Crash Dumps, Extra Info
                // and Patches. Only Host uses the record layout.
                case "xenserver": 
            		
            
            #line default
            #line hidden
            
            #line 70 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // In extra-info mode the link row gets its own table, which is closed after the row so
            // that a second row of per-type links can follow. Otherwise the row sits directly in
            // the outer table.
            if (showExtraInfo)
            {
            
            #line default
            #line hidden
            @__w.Write("\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\"" +
                    " class=\"compmenu\" style=\"border-bottom: 1px solid #CCCCCC;\">\r\n                   " +
                    " ");
            
            #line 72 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td align=\"left\" valign=\"top\"" +
                    ">\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"" +
                    "2\">\r\n                                <tr>\r\n                                    <td>" +
                    "<img src=\"");
            
            #line 79 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // PathPrefix is HTML-encoded because it lands inside a src attribute. The image file
            // name that follows it is literal.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/XENServer_Host16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbotto" +
                    "m\" /><a href= \"");
            
            #line 79 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            // The Host link asks for the record layout with long=1, and its cfgname and subdet are
            // both Host.
            @__w.Write("&amp;cfgname=Host&amp;subdet=Host&amp;long=1");
            
            #line 79 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // extraQueryStrings is HTML-encoded here so that its ampersands become &amp; inside
            // the attribute, matching the literal fragments around it.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 79 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // getSubclass receives the same key that the link sends as subdet, so each link's
            // class attribute is chosen per subpage key.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Host")));
            
            #line default
            #line hidden
            @__w.Write("\">Host</a></td>\r\n                                    <td><img src=\"");
            
            #line 80 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/PCIs.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href" +
                    "=\"");
            
            #line 80 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=PCIs&amp;subdet=PCIs&amp;long=0");
            
            #line 80 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 80 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("PCIs")));
            
            #line default
            #line hidden
            @__w.Write("\">PCIs</a></td>\r\n          " +
                    "                          <td><img src=\"");
            
            #line 81 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/PhysicalCPUs.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom" +
                    "\" /><a href=\"");
            
            #line 81 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=PhysicalCPUs&amp;subdet=PhysicalCPUs&amp;long=0");
            
            #line 81 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 81 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("PhysicalCPUs")));
            
            #line default
            #line hidden
            @__w.Write("\">Physical CPUs</a></td>\r\n                                    <td><img src=\"");
            
            #line 83 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/CrashDumps.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /" +
                    "><a href=\"");
            
            #line 83 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=CrashDumps&amp;subdet=CrashDumps&amp;long=0");
            
            #line 83 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 83 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("CrashDumps")));
            
            #line default
            #line hidden
            @__w.Write("\">Crash Dumps</a></td>\r\n                                    <td><img src=\"");
            
            #line 84 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/ExtraInfo.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />" +
                    "<a href=\"");
            
            #line 84 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=");
            
            #line 84 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // The Extra Info link opens the first type in the loaded list. It uses the type's name
            // as cfgname and its id after ExtraInfo_ as subdet. The list must hold at least one
            // entry for this index access to succeed.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(hostExtraInfoList[0].Name));
            
            #line default
            #line hidden
            @__w.Write("&amp;subdet=ExtraInfo_");
            
            #line 84 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(hostExtraInfoList[0].InfoTypeId));
            
            #line default
            #line hidden
            @__w.Write("&amp;long=0");
            
            #line 84 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 84 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("ExtraInfo")));
            
            #line default
            #line hidden
            @__w.Write("\">Extra Info</a></td>\r\n                                    <td><img src=\"");
            
            #line 85 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/patches.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />" +
                    "<a href=\"");
            
            #line 85 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Patches&amp;subdet=Patches&amp;long=0");
            
            #line 85 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 85 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Patches")));
            
            #line default
            #line hidden
            @__w.Write("\">Patches</a></td>\r\n                                </tr>\r\n              " +
                    "              </table>\r\n                        </td>\r\n                   " +
                    " </tr>\r\n                    ");
            
            #line 91 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
            // After the main link row, extra-info mode closes the inner table and adds a row with
            // one link per extra-info type. The user can then switch between types without going
            // back through the Extra Info link.
            if (showExtraInfo)
            {
            
            #line default
            #line hidden
            @__w.Write("\r\n                </table>\r\n\r\n                <tr>\r\n                    <td" +
                    " align=\"left\" valign=\"top\">\r\n                        <table border=\"0\" c" +
                    "ellpadding=\"1\" cellspacing=\"2\">\r\n                            <tr>\r\n       " +
                    "                         ");
            
            #line 99 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // Types are listed in the order GetExtraInfoTypes returns them. Each link builds its
            // URL from PathPrefix rather than from baseUrl, and maindet is fixed to xenserver.
            foreach(CitrixHostExtraInfoType mytype in hostExtraInfoList)
                {
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <td>\r\n                                    <img" +
                    " src=\"");
            
            #line 101 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 101 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // Each type supplies its own small icon file name, which is written after the images
            // folder.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(mytype.ExtraInfoTypeIcon16));
            
            #line default
            #line hidden
            @__w.Write(" \" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                " +
                    "                    <a href=\"");
            
            #line 102 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("hardwarelinux.aspx?AssetID=");
            
            #line 102 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // The asset id is encoded for two layers: UrlEncode for the query-string value and
            // HtmlEncode for the attribute that holds the URL.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(Request["assetid"])));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=xenserver&amp;cfgname=");
            
            #line 102 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(mytype.Name));
            
            #line default
            #line hidden
            @__w.Write("&amp;subdet=ExtraInfo_");
            
            #line 102 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(mytype.InfoTypeId));
            
            #line default
            #line hidden
            // The Title parameter carries the type name to the target page, where the record
            // layout prefers a page settings title if one exists.
            @__w.Write("&amp;Title=");
            
            #line 102 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(mytype.Name));
            
            #line default
            #line hidden
            // No separator is written before extraQueryStrings because it starts with its own
            // ampersand, which HtmlEncode turns into &amp;.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 102 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // The class key is the full subdet string, ExtraInfo_ followed by the type id, so each
            // type's link gets its class by its own key. The Extra Info link above uses the plain
            // ExtraInfo key instead.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("ExtraInfo_" + mytype.InfoTypeId)));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 102 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(mytype.Name));
            
            #line default
            #line hidden
            @__w.Write(" </a>\r\n                                </td>\r\n                                ");
            
            #line 104 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </tr>\r\n                        </table>\r\n        " +
                    "            </td>\r\n                </tr>\r\n                ");
            
            #line 108 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            
            #line default
            #line hidden
            
            #line 109 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
            			break;
            		// The hardware section lists links for processors, memory devices and
            		// controller, BIOS, baseboard, sound, memory modules, PCI cards and the
            		// enclosure. Only the processor links depend on the new scanning toggle.
            		case "hardware":
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td align=\"left\" valign=\"top\"" +
                    ">\r\n                        <table border=\"0\" cellpadding=\"1\" cellspacing=\"" +
                    "2\">\r\n                            <tr>\r\n                                ");
            
            #line 115 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // With the toggle on, two processor links share cfgname Processor: PhysicalProcessor
            // in the record layout and Processor core in the table layout. With the toggle off, a
            // single Processor link uses the table layout.
            if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsNewLinuxScanningEnabled)
              {
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <td>\r\n                                    <img" +
                    " src=\"");
            
            #line 117 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/physicalprocessor.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom" +
                    "\" /><a href=\"");
            
            #line 117 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Processor&amp;subdet=PhysicalProcessor&amp;long=1");
            
            #line 117 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 117 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("PhysicalProcessor")));
            
            #line default
            #line hidden
            @__w.Write("\">Processor</a></td>\r\n" +
                    "                                <td>\r\n                                    <i" +
                    "mg src=\"");
            
            #line 118 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/processor.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /" +
                    "><a href=\"");
            
            #line 118 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Processor&amp;subdet=Processor&amp;long=0");
            
            #line 118 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 118 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Processor")));
            
            #line default
            #line hidden
            @__w.Write("\">Processor core</a></td>\r\n" +
                    "                                ");
            
            #line 119 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            else
              {
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <td>\r\n                                  " +
                    " <img src=\"");
            
            #line 121 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/processor.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /" +
                    "><a href=\"");
            
            #line 121 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Processor&amp;subdet=Processor&amp;long=0");
            
            #line 121 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 121 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Processor")));
            
            #line default
            #line hidden
            @__w.Write("\">Processor</a></td>\r\n\r\n                                 ");
            
            #line 124 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <td>\r\n                                    <i" +
                    "mg src=\"");
            
            #line 125 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /" +
                    "><a href=\"");
            
            #line 125 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            // cfgname is MemoryDevices while subdet is Memorydevices. When SubDet carries this
            // value, the lowercased procedure name equals web50hwlinuxmemorydevices, and the
            // empty-slot filter near the top applies.
            @__w.Write("&amp;cfgname=MemoryDevices&amp;subdet=Memorydevices&amp;long=0");
            
            #line 125 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 125 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Memorydevices")));
            
            #line default
            #line hidden
            @__w.Write("\">Memory devices</a></td>\r\n" +
                    "                                <td>\r\n                                    <i" +
                    "mg src=\"");
            
            #line 126 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/memory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a" +
                    " href=\"");
            
            #line 126 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            // Memory controller, BIOS, baseboard and enclosure use the record layout, because they
            // usually describe one component with many fields.
            @__w.Write("&amp;cfgname=MemoryController&amp;subdet=Memorycontroller&amp;long=1");
            
            #line 126 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 126 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Memorycontroller")));
            
            #line default
            #line hidden
            @__w.Write("\">Memory controller</a></td>\r\n" +
                    "                                <td>\r\n                                    <i" +
                    "mg src=\"");
            
            #line 127 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/bios.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a" +
                    " href=\"");
            
            #line 127 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Bios&amp;subdet=Bios&amp;long=1");
            
            #line 127 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 127 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Bios")));
            
            #line default
            #line hidden
            @__w.Write("\">Bios</a></td>\r\n                " +
                    "                <td>\r\n                                    <img src=\"");
            
            #line 128 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/baseboard.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />" +
                    "<a href=\"");
            
            #line 128 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Baseboard&amp;subdet=Baseboard&amp;long=1");
            
            #line 128 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 128 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Baseboard")));
            
            #line default
            #line hidden
            @__w.Write("\">Baseboard</a></td>\r\n                                <td>\r\n            " +
                    "                        <img src=\"");
            
            #line 129 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/sound.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a" +
                    " href=\"");
            
            #line 129 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Sound&amp;subdet=Sound&amp;long=0");
            
            #line 129 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 129 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Sound")));
            
            #line default
            #line hidden
            @__w.Write("\">Sound</a></td>\r\n                 " +
                    "               <td>\r\n                                    <img src=\"");
            
            #line 130 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" " +
                    "/><a href=\"");
            
            #line 130 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Memorymodules&amp;subdet=Memorymodules&amp;long=0");
            
            #line 130 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 130 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Memorymodules")));
            
            #line default
            #line hidden
            @__w.Write("\">Memory modules</a></td>\r\n  " +
                    "                              <td>\r\n                                    <" +
                    "img src=\"");
            
            #line 131 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><" +
                    "a href=\"");
            
            #line 131 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Pcicards&amp;subdet=pcicards&amp;long=0");
            
            #line 131 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 131 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("pcicards")));
            
            #line default
            #line hidden
            @__w.Write("\">PCI-cards</a></td>\r\n                 " +
                    "               <td>\r\n                                    <img src=\"");
            
            #line 132 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/chassis.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><" +
                    "a href=\"");
            
            #line 132 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Enclosure&amp;subdet=Enclosure&amp;long=1");
            
            #line 132 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 132 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Enclosure")));
            
            #line default
            #line hidden
            @__w.Write("\">Enclosure</a></td>\r\n                        " +
                    "    </tr>\r\n\r\n                        </table>\r\n                    </td>" +
                    "\r\n                </tr>\r\n                ");
            
            #line 138 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
            		break;
            		// The display section has a single Video card link. Its Title parameter
            		// supplies the heading Devices : Video, and its cfgname differs from its
            		// subdet.
            		case "display":
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td align=\"left\" valign=\"top\"" +
                    ">\r\n                        <table border=\"0\" cellpadding=\"1\" cellspacing=\"" +
                    "2\">\r\n                            <tr>\r\n                                <td" +
                    "><span class=\"small\">\r\n                                    <img src=\"");
            
            #line 145 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/video.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></sp" +
                    "an><a href=\"");
            
            #line 145 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1&amp;Title=Devices : Video");
            
            #line 145 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 145 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Video")));
            
            #line default
            #line hidden
            @__w.Write("\">Video card</a></td>\r\n                            </tr>\r\n                  " +
                    "      </table>\r\n                    </td>\r\n                </tr>\r\n        " +
                    "        ");
            
            #line 149 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
            		break;
            		// The Network link sends no long value, so Request["long"] is null on that
            		// subpage and the table layout is used.
            		case "network":
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td align=\"left\" valign=\"top\"" +
                    ">\r\n                        <table border=\"0\" cellpadding=\"1\" cellspacing=\"" +
                    "2\">\r\n                            <tr>\r\n                                <td" +
                    "><span class=\"small\">\r\n                                    <img src=\"");
            
            #line 156 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></s" +
                    "pan><a href=\"");
            
            #line 156 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            // subdet Network is one of the two values exempted from the dmidecode notice when the
            // result is empty.
            @__w.Write("&amp;cfgname=Network&amp;subdet=Network");
            
            #line 156 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 156 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Network")));
            
            #line default
            #line hidden
            @__w.Write("\">Network</a></td>\r\n                            </tr>\r\n                    " +
                    "    </table>\r\n                    </td>\r\n                </tr>\r\n      " +
                    "          ");
            
            #line 160 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
            		break;
            		// The disk section always shows Partitions, Volumes and CDrom. With the toggle
            		// on, it adds Harddisk before them and links for volume groups, physical
            		// volumes and logical volumes after Volumes.
            		case "disk":
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td align=\"left\" valign=\"top\"" +
                    ">\r\n                        <table border=\"0\" cellpadding=\"1\" cellspacing=\"" +
                    "2\">\r\n                            <tr>\r\n                                ");
            
            #line 167 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsNewLinuxScanningEnabled)
                    {
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <td>\r\n                                    <img" +
                    " src=\"");
            
            #line 169 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/physicalharddisks.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbott" +
                    "om\" /><a href=\"");
            
            #line 169 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            // subdet PhysicalHardDisks makes the table layout send Size values to the size
            // formatter without the times-1024 scaling used for partitions.
            @__w.Write("&amp;cfgname=PhysicalHardDisks&amp;subdet=PhysicalHardDisks&amp;long=0");
            
            #line 169 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 169 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("PhysicalHardDisks")));
            
            #line default
            #line hidden
            @__w.Write("\">Harddisk</a></td>\r\n   " +
                    "                             ");
            
            #line 170 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    <td>\r\n                               " +
                    "     <img src=\"");
            
            #line 171 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom" +
                    "\" /><a href=\"");
            
            #line 171 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            // subdet Diskpartition makes the table layout multiply Size, Used and Available values
            // by 1024 before formatting. It also exempts an empty result from the dmidecode
            // notice.
            @__w.Write("&amp;cfgname=Diskpartition&amp;subdet=Diskpartition&amp;long=0");
            
            #line 171 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 171 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Diskpartition")));
            
            #line default
            #line hidden
            @__w.Write("\">Partitions</a></td>\r\n " +
                    "                               <td>\r\n                                    " +
                    "<img src=\"");
            
            #line 172 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a " +
                    "href=\"");
            
            #line 172 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Volumes&amp;subdet=Volumes");
            
            #line 172 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 172 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Volumes")));
            
            #line default
            #line hidden
            @__w.Write("\">Volumes</a></td>\r\n " +
                    "                               ");
            
            #line 173 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsNewLinuxScanningEnabled)
                      {
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    <td>\r\n                                        <img src=\"");
            
            #line 175 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a" +
                    " href=\"");
            
            #line 175 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=VolumeGroups&amp;subdet=VolumeGroups&amp;long=0");
            
            #line 175 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 175 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("VolumeGroups")));
            
            #line default
            #line hidden
            @__w.Write("\">Volume groups</a></td>\r\n " +
                    "                                   <td>\r\n                                  " +
                    "      <img src=\"");
            
            #line 176 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a" +
                    " href=\"");
            
            #line 176 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=PhysicalVolumes&amp;subdet=PhysicalVolumes&amp;long=0");
            
            #line 176 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 176 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("PhysicalVolumes")));
            
            #line default
            #line hidden
            @__w.Write("\">Physical volumes</a></td>\r\n                 " +
                    "                   <td>\r\n                                        <img src=\"" +
                    "");
            
            #line 177 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a " +
                    "href=\"");
            
            #line 177 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=LogicalVolumes&amp;subdet=LogicalVolumes&amp;long=0");
            
            #line 177 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 177 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("LogicalVolumes")));
            
            #line default
            #line hidden
            @__w.Write("\">Logical volumes</a></td>\r\n   " +
                    "                             ");
            
            #line 178 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <td>\r\n                                    <" +
                    "img src=\"");
            
            #line 179 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/ide.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a hr" +
                    "ef=\"");
            
            #line 179 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Cdrom&amp;subdet=Cdrom&amp;long=0");
            
            #line 179 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 179 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("Cdrom")));
            
            #line default
            #line hidden
            @__w.Write("\">CDrom</a></td>\r\n   " +
                    "                         </tr>\r\n\r\n                        </table>\r\n         " +
                    "           </td>\r\n                </tr>\r\n                ");
            
            #line 183 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
            		break;
            		// With the toggle off, this case breaks before writing anything, so the
            		// submenu area stays empty for scannedinfo.
            		case "scannedinfo":
            			
            		if (!Ralvorix.FeatureToggles.FeatureTogglesProvider.IsNewLinuxScanningEnabled)
                    {
            			break;
            		}
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td align=\"left\" valign=\"top\"" +
                    ">\r\n                        <table border=\"0\" cellpadding=\"1\" cellspacing=\"" +
                    "2\">\r\n                            <tr>\r\n                                <td" +
                    ">\r\n                                    <img src=\"");
            
            #line 192 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/file.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" alt=\"" +
                    "\"/>\r\n                                    <a href=\"");
            
            #line 193 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            // subdet FileInfo maps to the heading icon named file in the record layout, and its
            // Size values go through the size formatter there.
            @__w.Write("&amp;cfgname=LinuxFiles&amp;subdet=FileInfo&amp;long=1");
            
            #line 193 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 193 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("FileInfo")));
            
            #line default
            #line hidden
            @__w.Write("\">File and directory inf" +
                    "o</a>\r\n                                </td>\r\n                       " +
                    "     </tr>\r\n                        </table>\r\n                    </td>\r" +
                    "\n                </tr>\r\n                ");
            
            #line 204 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
            		break;
                    // These links carry neither cfgname nor long, so their subpages use the table
                    // layout and never show the last-scan banner.
                    case "linuxUserInfo":
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td align=\"left\" valign=\"top\"" +
                    ">\r\n                        <table border=\"0\" cellpadding=\"1\" cellspacing=\"" +
                    "2\">\r\n                            <tr>\r\n                                <td" +
                    ">\r\n                                    <img src=\"");
            
            #line 212 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/logoninfo.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><" +
                    "a href=\"");
            
            #line 212 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;subdet=LinuxUserLogons");
            
            #line 212 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 212 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("LinuxUserLogons")));
            
            #line default
            #line hidden
            @__w.Write("\">Last Logon</a><td>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 213 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/user.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a hr" +
                    "ef=\"");
            
            #line 213 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;subdet=LinuxUsers");
            
            #line 213 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 213 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("LinuxUsers")));
            
            #line default
            #line hidden
            @__w.Write("\">Users</a><td>\r\n         " +
                    "                       <td>\r\n                                    <img src=\"" +
                    "");
            
            #line 214 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/groups.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a " +
                    "href=\"");
            
            #line 214 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;subdet=LinuxGroups");
            
            #line 214 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 214 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("LinuxGroups")));
            
            #line default
            #line hidden
            @__w.Write("\">Groups</a></td>\r\n     " +
                    "                           <td>\r\n                                    <img s" +
                    "rc=\"");
            
            #line 215 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/users.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a hr" +
                    "ef=\"");
            
            #line 215 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(baseUrl));
            
            #line default
            #line hidden
            @__w.Write("&amp;subdet=LinuxUsersInGroups");
            
            #line 215 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(extraQueryStrings));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 215 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("LinuxUsersInGroups")));
            
            #line default
            #line hidden
            @__w.Write("\">Users In groups</a></td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                ");
            
            #line 221 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            				break;
            		}
            
            #line default
            #line hidden
            // Closes the submenu row. The banner and data rows below are added to the same outer
            // table that was opened before the menu.
            @__w.Write("\r\n        </tr>\r\n    ");
            
            #line 225 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // The banner needs scan times to have been loaded, the toggle to still be on, and at
            // least one row. Only the first row is read.
            if(scanTimes != null && Ralvorix.FeatureToggles.FeatureTogglesProvider.IsNewLinuxScanningEnabled && scanTimes.Rows.Count > 0) {
            
            #line default
            #line hidden
            @__w.Write("\r\n            <tr>\r\n                <td class=\"mhead\">\r\n                  " +
                    "  <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n      " +
                    "                  <tr>\r\n                            <td>Last scan at ");
            
            #line 230 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // Lasttime is cast directly to DateTime and formatted with the current user's
            // DateTimeFormat string.
            @__w.Write(((DateTime)scanTimes.Rows[0]["Lasttime"]).ToString(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            @__w.Write(" took \r\n                                ");
            
            #line 231 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // If Scantime cannot be converted, for example when it holds DBNull, the exception is
            // caught and a non-breaking space takes the place of the duration. A value of 12.3456
            // prints as 12.35 with N2, using the current culture's separators.
            try
                                {
            
            #line default
            #line hidden
            
            #line 232 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(Convert.ToDouble(scanTimes.Rows[0]["Scantime"]).ToString("N2"));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                ");
            
            #line 233 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            catch
                                {
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    &nbsp;\r\n                                " +
                    "");
            
            #line 235 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            } 
            
            #line default
            #line hidden
            @__w.Write(" \r\n                                seconds, \r\n                               " +
                    " ");
            
            #line 237 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // Enabled is compared as lowercased text, so both a bool false, whose text is False,
            // and a string false show the disabled notice. Any other value, including an empty
            // one, shows the wait time in days instead.
            if(scanTimes.Rows[0]["Enabled"].ToString().ToLowerInvariant() == "false") {
            
            #line default
            #line hidden
            @__w.Write("<span class=\"rred\">item is disabled from scanning.</span>\r\n                    " +
                    "            ");
            
            #line 238 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            } else {
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    waittime is ");
            
            #line 239 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(scanTimes.Rows[0]["Waitdays"]);
            
            #line default
            #line hidden
            @__w.Write(" days.\r\n                                ");
            
            #line 240 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("<br />\r\n                            </td>\r\n                        </tr>\r\n         " +
                    "           </table>\r\n                </td>\r\n            </tr>\r\n        ");
            
            #line 245 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
             }
            
            #line default
            #line hidden
            
            #line 246 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // This is the license gate. For maindet xenserver or azure, compared ignoring case, a
            // master whose license lacks feature access causes FeatureError.aspx to run in place
            // of the data, with a different feature number for each. The cast expects Master to be
            // an assetmaster instance.
            if (String.Equals(Request["maindet"], "xenserver", StringComparison.InvariantCultureIgnoreCase) && !((assetmaster)Master).license.HasAccessToFeatures())
            {
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>\r\n                ");
            
            #line 250 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // The error page is executed inline, like the configuration menu, so its markup lands
            // inside this table cell and rendering then continues to the closing table tag.
            Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + 7);
            
            #line default
            #line hidden
            @__w.Write("\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 253 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            else if (String.Equals(Request["maindet"], "azure", StringComparison.InvariantCultureIgnoreCase) && !((assetmaster)Master).license.HasAccessToFeatures())
            {
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>\r\n                ");
            
            #line 257 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + 22);
            
            #line default
            #line hidden
            @__w.Write("\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 260 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            else if (!String.Equals(Request["maindet"], "azure", StringComparison.InvariantCultureIgnoreCase))
            {
                // An azure request with license access reaches none of these branches and gets no
                // data section. For every other section, a result with rows is drawn below, and an
                // empty result shows a message instead.
                if (myData.Rows.Count > 0)
                {
            
            #line default
            #line hidden
            
            #line 263 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                    // Only the exact value 1 selects the record layout. A value of 0, any other
                    // value, or an absent long gives the table layout.
                    if (Request["long"] == "1")
                    {
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" borde" +
                    "r=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                    ");
            
            #line 268 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // Each result row becomes its own block. The block opens with a heading line holding
            // the icon, the title and, for multi-row results, a running number. One
            // label-and-value line follows for each shown column.
            foreach (DataRow row in myData.Rows)
                        {
                            myindex++;
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        ");
            
            #line 272 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // A present maindet adds a top border to each block heading. Without maindet, the
            // heading has no border.
            if (Request["maindet"] != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <td colspan=\"4\" class=\"mhead lijntje\" style=\"borde" +
                    "r-top:1px solid #CCCCCC; height: 19px \">\r\n                            ");
            
            #line 274 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            else
                            { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <td colspan=\"4\" class=\"mhead lijntje\" style=" +
                    "\"height: 19px \">\r\n                                ");
            
            #line 277 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            
            #line default
            #line hidden
            
            #line 278 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                                     // temp becomes the heading icon file name: the subdet value
                                     // as it stands, except that system maps to systemproduct and
                                     // fileinfo maps to file, both compared ignoring case. It is
                                     // set again on every row, with the same result each time.
                                     temp = Request["subdet"];
                                     if (temp.ToLower() == "system") { temp = "systemproduct"; }
                                     if (temp.ToLower() == "fileinfo") { temp = "file"; }
                                    
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n\r\n\r\n                                <img src=\"");
            
            #line 284 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 284 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(temp));
            
            #line default
            #line hidden
            @__w.Write(".png\" align=\"absbottom\" alt=\"\"/>\r\n                                &nbsp" +
                    ";\r\n                                ");
            
            #line 285 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // The heading prefers the page settings title and falls back to the raw subdet value.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(PageSettings != null && PageSettings.Title != null ? PageSettings.Title : Request["subdet"]));
            
            #line default
            #line hidden
            @__w.Write(" ");
            
            #line 285 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // The running number appears only for results with several rows. Three rows show the
            // title followed by 1, 2 and 3, while a single row shows the title alone.
            if (myData.Rows.Count > 1) @__w.Write(System.Web.HttpUtility.HtmlEncode(myindex));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                  " +
                    "      ");
            
            #line 290 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // count restarts at 1 for each block and drives the striping of that block's lines.
            int count = 1;
                        
            #line default
            #line hidden
            
            #line 291 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            foreach (DataColumn mycolumn in myData.Columns)
                        {
                            HardwareFieldSettings setting = null;
                            // Field settings are matched to the column caption ignoring case. A
                            // caption without a setting leaves setting null, and the caption
                            // itself is then used as the label.
                            if (PageSettings != null && PageSettings.FieldSettings != null)
                            {
                                setting = PageSettings.FieldSettings.Find(x => x.Field.ToLowerInvariant() == mycolumn.Caption.ToLowerInvariant());
                            }
            
            
                            // A column captioned notscanned is never shown in this layout,
                            // whatever it holds.
                            if (LS.Strings.LCase(mycolumn.Caption) != "notscanned")
                            {
                                
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </tr>\r\n                    ");
            
            #line 297 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                                // Empty values are skipped, and DBNull also converts to empty
                                // text, so null columns produce no line. Skipped columns do not
                                // advance count, so the striping alternates over shown lines only.
                                if (row[mycolumn.Caption].ToString() != "")
                                {
                                    // Timestamp columns and the applied column are always hidden
                                    // in this layout. A continue inside this switch moves on to
                                    // the next column of the enclosing foreach.
                                    switch (LS.Strings.LCase(mycolumn.Caption))
                                    {
                                        case "lastseen":
                                        case "last scanned":
                                        case "last changed":
                                        case "lastchanged":
                                        case "last seen":
                                        case "lastscanned":
                                        case "applied":
                                            continue;
                                        // Placeholder values are hidden. An asset tag reading
                                        // exactly No Asset Tag and a version reading exactly N/A
                                        // are skipped, while any other value breaks out of the
                                        // switch and is shown.
                                        case "smbiosassettag":
                                            if(row[mycolumn.Caption].ToString() == "No Asset Tag")
                                            {
                                                continue;
                                            }
                                            break;
                                        case "version":
                                            if(row[mycolumn.Caption].ToString() == "N/A")
                                            {
                                                continue;
                                            }
                                            break;
                                    }
                                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr ");
            
            #line 335 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // Lines with an even count get the ne class. The first shown line has no class, the
            // second has it, the third has none, and so on.
            if ((count) % 2 == 0)
                                                { 
            
            #line default
            #line hidden
            @__w.Write("class=\"ne\"");
            
            #line 335 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write(">\r\n                        <td align=\"right\" valign=\"top\" class=\"stippel\" " +
                    "width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n            " +
                    "            <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-sp" +
                    "ace: nowrap\"><b>");
            
            #line 337 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // The label uses the setting's AlternateName when there is one, and the column caption
            // otherwise.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((setting != null && setting.AlternateName != null) ? setting.AlternateName : mycolumn.Caption));
            
            #line default
            #line hidden
            @__w.Write(":&nbsp;</b></td>\r\n                        <td valign=\"top\" class=\"stippel" +
                    "\" style=\"white-space: nowrap\">\r\n                            ");
            
            #line 338 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                                    // written records whether one of the special formats below has
                                    // already output the value, so the raw-value fallback writes
                                    // only when none did.
                                    bool written = false;
                                    switch (mycolumn.Caption.ToLowerInvariant())
                                    {
                                        // On the host and fileinfo subpages, size and
                                        // memoryoverhead values are parsed as a float and passed
                                        // to ConvertSizeToHumanReadableFormat as invariant-culture
                                        // text, with true as the second argument. Values that fail
                                        // to parse, and values on other subpages, fall through to
                                        // the raw text.
                                        case "size":
                                        case "memoryoverhead":
                                            float test = 0;
                                            if ((Request["subdet"].ToLower() == "host" || Request["subdet"].ToLower() == "fileinfo") && Single.TryParse(row[mycolumn.Caption].ToString(), out test))
                                            {
            
            #line default
            #line hidden
            
            #line 344 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(test.ToString(CultureInfo.InvariantCulture),true)));
            
            #line default
            #line hidden
            @__w.Write("\r\n                            ");
                                                written = true;
                                            }
                                            break;
                                        // On the host subpage, ismaster and enabled values that
                                        // parse as a bool are shown as yes or no; for example,
                                        // True gives yes. Text that does not parse, and these
                                        // columns on other subpages, are written unchanged.
                                        case "ismaster":
                                        case "enabled":
                                            bool flagValue;
                                            if (Request["subdet"].ToLower() == "host" && bool.TryParse(row[mycolumn.Caption].ToString(), out flagValue))
                                            {
            @__w.Write(System.Web.HttpUtility.HtmlEncode(flagValue ? "yes" : "no"));
            @__w.Write("\r\n                            ");
                                                written = true;
                                            }
                                            break;
                                    }
                                    // This fallback covers every value that no special format
                                    // wrote: the raw cell value, HTML-encoded.
                                    if (!written)
                                    {
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row[mycolumn.Caption]));
            @__w.Write("\r\n                            ");
                                    }
            
            @__w.Write("\r\n                                                    \r\n                        </td> <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n                    </tr>");
            
            #line 375 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // count advances only after a line has actually been written, which keeps the striping
            // aligned with what is shown.
            count++;
                                }
                            }
                        }
                        }
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 382 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
                     }
                    else
                    {
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>");
            
            #line 384 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // count starts at 1 for the first data row. The header row is not counted.
            int count = 1;
            
            #line default
            #line hidden
            @__w.Write("\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing" +
                    "=\"0\" style=\"border-top:1px solid #CCCCCC;\">\r\n         " +
                    "           <tr>\r\n                        <td width=\"10\" class=\"tblcell\">&nb" +
                    "sp;</td>\r\n                        ");
            
            #line 386 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                        // For maindet xenserver combined with these three extra-info subdet
                        // values, the key column is hidden in both the header and the body. Both
                        // query values are lowercased before comparison.
                        List<string> keyToIgnoreList = new List<string>(){"extrainfo_2","extrainfo_9","extrainfo_10"};
                        foreach (DataColumn mycolumn in myData.Columns)
                        {
            
            #line default
            #line hidden
            
            #line 389 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                            HardwareFieldSettings setting = null;
                            if (PageSettings != null)
                            {
                                // The setting lookup matches the caption ignoring case, as in the
                                // record layout, and supplies the header label and the tooltip.
                                setting = PageSettings.FieldSettings.Find(x => x.Field.ToLowerInvariant() == mycolumn.Caption.ToLowerInvariant());
                            }
                            if (!(mycolumn.Caption.ToLower() == "key" && Request["maindet"].ToLower() == "xenserver" && keyToIgnoreList.Contains(Request["subdet"].ToLower())))
                            {
                                // temp is overwritten for each column that passes the key rule,
                                // even one the switch below then hides. After the loop it
                                // therefore holds the caption of the last such column, and the row
                                // loop below tests that value.
                                temp = mycolumn.Caption;
                  
            
            #line default
            #line hidden
            
            #line 394 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            		// Timestamp and icon columns get no header cell. The Icon column's value is
            		// used for the row image instead of a cell of its own.
            		switch (mycolumn.Caption.ToLower())
                                {
                                    case "lastseen":
                                    case "last scanned":
                                    case "last changed":
                                    case "lastchanged":
                                    case "last seen":
                                    case "lastscanned":
                                    case "icon":
                                        continue;
                                }
                            
            
            #line default
            #line hidden
            
            #line 406 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <td valign=\"middle\" class=\"tblcell\" style=\"white-s" +
                    "pace: nowrap\">");
            
            #line 407 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((setting != null && setting.AlternateName != null) ? setting.AlternateName : mycolumn.Caption));
            
            #line default
            #line hidden
            @__w.Write("\r\n                            ");
            
            #line 408 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // When the setting has a tooltip, an info image is added to the header cell, carrying
            // the HTML-encoded tooltip text in its rel attribute.
            if (setting != null && setting.Tooltip != null)
                            { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <img align=\"absmiddle\" class=\"infoImageBa" +
                    "lloon\" style=\"cursor: help;\" src=\"");
            
            #line 410 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1");
            
            #line 410 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(setting.Tooltip));
            
            #line default
            #line hidden
            @__w.Write("\"/>\r\n                            ");
            
            #line 411 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                          </td>\r\n                          ");
            
            #line 413 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
                        }
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </tr>\r\n\r\n                    ");
            
            #line 418 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            foreach (DataRow row in myData.Rows)
                    { 	
            			// Rows are drawn only when the last header caption held in temp is not
            			// notscanned. Otherwise every row is skipped, and the table shows only its
            			// header.
            			if (LS.Strings.LCase(temp) != "notscanned")
            				{
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr ");
            
            #line 421 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // The first data row has count 1 and no class, and every second row after it gets ne.
            if ((count) % 2 == 0)
                                { 
            
            #line default
            #line hidden
            @__w.Write("class=\"ne\"");
            
            #line 421 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write(">\r\n                        <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n    " +
                    "                        ");
            
            #line 423 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // The row image comes from the first available source: a non-null Icon value in the
            // row, then the extra-info type icon, and finally an image named after the subdet
            // value with .png appended.
            if (row.Table.Columns.Contains("Icon") && row["Icon"] != DBNull.Value)
                            { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <img src=\"");
            
            #line 425 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 425 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Icon"]));
            
            #line default
            #line hidden
            @__w.Write("\" width=\"16\" height=\"16\" />\r\n                            ");
            
            #line 426 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            else if (customIcon != null)
                            {
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <img src=\"");
            
            #line 428 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 428 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(customIcon));
            
            #line default
            #line hidden
            @__w.Write("\" width=\"16\" height=\"16\" />\r\n                            ");
            
            #line 429 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            else
                            { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <img src=\"");
            
            #line 431 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 431 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"]));
            
            #line default
            #line hidden
            @__w.Write(".png\" width=\"16\" height=\"16\" />\r\n                            ");
            
            #line 432 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                        </td>\r\n                        ");
            
            #line 434 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                        // visibleRows counts the cells written in this row so far, which lets the
                        // first cell get a different class from the rest. It restarts for every
                        // row.
                        int visibleRows = 0;
                        foreach (DataColumn mycolumn in myData.Columns)
                        {
                            // The same key and caption rules as in the header apply here, so each
                            // data cell lines up with a header cell.
                            if (!(mycolumn.Caption.ToLower() == "key" && Request["maindet"].ToLower() == "xenserver" && keyToIgnoreList.Contains(Request["subdet"].ToLower())))
                            {
                  		switch (LS.Strings.LCase(mycolumn.Caption))
                                {
                                    case "lastseen":
                                    case "last scanned":
                                    case "last changed":
                                    case "lastchanged":
                                    case "last seen":
                                    case "lastscanned":
                                    case "icon":
                                        continue;
                                }
                            
            
            #line default
            #line hidden
            
            #line 451 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                            visibleRows++;
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <td valign=\"top\"\r\n                            ");
            
            #line 454 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
             // The first cell uses stippel, right-aligned when the column is family. Later cells
             // use lef for Size columns and cll for all other columns.
             if (visibleRows != 1)
                            {
                                if (mycolumn.Caption.ToLower() == "size") 
                                { 
            
            #line default
            #line hidden
            @__w.Write("class=\"lef\"");
            
            #line 456 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
             } else { 
            
            #line default
            #line hidden
            @__w.Write("class=\"cll\" align=\"left\"");
            
            #line 456 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
                            }
                            else if (mycolumn.Caption.ToLower() == "family") 
                            { 
            
            #line default
            #line hidden
            @__w.Write("class=\"stippel\" align=\"right\"");
            
            #line 459 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
             } else { 
            
            #line default
            #line hidden
            @__w.Write("class=\"stippel\"");
            
            #line 459 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            } 
            
            #line default
            #line hidden
            @__w.Write(" style=\"max-width:200px\">\r\n                            ");
            
            #line 460 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                               // rowValue is the cell as text, empty for DBNull. rowFloatValue
                               // receives the parsed number when one of the size branches below
                               // matches.
                               string rowValue = (row[mycolumn.Caption]).ToString();
                               float rowFloatValue = 0 ;
                               
            
            #line default
            #line hidden
            
            #line 463 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                                // Disk partition size, used and available values, and patch sizes,
                                // are multiplied by 1024 before formatting, so a partition size of
                                // 512 reaches ConvertSizeToHumanReadableFormat as 524288. Values
                                // that fail float.TryParse go to the raw text branch.
                                if ((Request["subdet"].ToLower() == "diskpartition" && 
                                (mycolumn.Caption.ToLower() == "size" ||
                                mycolumn.Caption.ToLower() == "used" ||
                                mycolumn.Caption.ToLower() == "available") &&
                                float.TryParse(rowValue, out rowFloatValue))
                                ||(Request["subdet"].ToLower() == "patches" &&
                                mycolumn.Caption.ToLower() == "size" && 
                                float.TryParse(rowValue, out rowFloatValue)))
                                {
            
            #line default
            #line hidden
            
            #line 471 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat((rowFloatValue*1024).ToString(CultureInfo.InvariantCulture), true)));
            
            #line default
            #line hidden
            @__w.Write("\r\n                            ");
            
            #line 472 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
                                }
                                else if (Request["subdet"].ToLower() == "physicalharddisks" && mycolumn.Caption.ToLower() == "size" && float.TryParse(rowValue, out rowFloatValue))
                                {
            
            #line default
            #line hidden
            
            #line 474 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // Physical hard disk sizes are formatted without scaling, so the stored number goes to
            // the formatter as it is.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(rowFloatValue.ToString(CultureInfo.InvariantCulture), true)));
            
            #line default
            #line hidden
            @__w.Write("\r\n                             ");
            
            #line 475 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
                                }
                                else if (Request["subdet"].ToLower() == "patches" &&
                                mycolumn.Caption.ToLower() == "applied" && !(row[mycolumn.Caption] is DBNull))
                                {
            
            #line default
            #line hidden
            
            #line 478 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // A patch's applied date is shown in the user's date format; a DBNull one is written
            // by the branch below as empty text.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row[mycolumn.Caption]).ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                            ");
            
            #line 479 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                                }else
                                {
            
            #line default
            #line hidden
            
            #line 481 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // Every other value is written as the cell text, HTML-encoded, so markup characters
            // stored in scan data are shown rather than interpreted.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(rowValue));
            
            #line default
            #line hidden
            @__w.Write("\r\n                            ");
            
            #line 482 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                                }
            
            #line default
            #line hidden
            @__w.Write(" \r\n                        </td>\r\n                        ");
            
            #line 484 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
                        }
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </tr>\r\n                    ");
            
            #line 487 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            
                            // count advances once for each drawn row, alternating the striping.
                            count++;
            			}
                    }
                    
            
            #line default
            #line hidden
            @__w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 492 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 493 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
                else
                {
            
            #line default
            #line hidden
            // No rows: the message depends on the dmidecodeerror flag read at the top and on which
            // subpage is open.
            @__w.Write("\r\n        <tr>\r\n            <td>\r\n                <br />\r\n                ");
            
            #line 498 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // When the flag is set, every subpage except Diskpartition and Network, compared with
            // exact case, shows a notice with a help link in place of the plain message. Those two
            // subpages, or a cleared flag, show No information found.
            if((Request["subdet"] != "Diskpartition" && Request["subdet"] != "Network") && hasDmidecodeError != false)
                {
            
            #line default
            #line hidden
            @__w.Write("\r\n                         &nbsp; &nbsp;<img src=\"");
            
            #line 500 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            @__w.Write("images/hand.png\" width=\"16\" height=\"16\" align=\"absbottom\"><a style=\"color:red" +
                    "\" href=\"http://www.support-docs.example/kb/41/Dmidecode-not-installed-during-linux-" +
                    "scanning.html\" target=\"_blank\"> More information about this asset is availa" +
                    "ble if you install dmidecode. </a>\r\n                ");
            
            #line 501 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
             }  
            else 
                {
            
            #line default
            #line hidden
            @__w.Write("\r\n                        &nbsp;No information found<br />\r\n                <" +
                    "br />\r\n                ");
            
            #line 504 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 508 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
                }
            }
            
            #line default
            #line hidden
            // Closes the outer table that was opened before the configuration menu.
            @__w.Write("\r\n    </table>\r\n");
        }
        
        /// <summary>
        /// Builds the page's control tree in this order: an empty title, the asset.master master
        /// page, culture setup, the two content templates, and finally two newline literals as
        /// direct children.
        /// </summary>
        [DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.hardwarelinux_aspx @__ctrl) {
            @__ctrl.Title = "";
            
            #line 1 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // MasterPageFile is set before the content templates are registered, and
            // AddContentTemplate pairs each template with a placeholder name in that master.
            @__ctrl.MasterPageFile = "~/asset.master";
            
            #line default
            #line hidden
            
            #line 1 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // InitializeCulture runs here, inside FrameworkInitialize, so culture settings are in
            // place before any rendering formats dates or numbers.
            this.InitializeCulture();
            
            #line default
            #line hidden
            
            #line 1 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // The assethead placeholder receives the template that adds only a newline.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            
            #line default
            #line hidden
            
            #line 1 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            // The assetdetail placeholder receives the template that attaches __RenderContent2, so
            // all of the detail output comes from that method.
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 1 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 1 "C:\inetpub\ALSAVEXInstall 5.5.4.0\AssetDetail\hardwarelinux.aspx"
            @__parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// The order matters. The base class initializes first. The control tree and master are
        /// then set up, and the dependency list stored by the constructor is registered. Request
        /// validation is switched on last, before any rendering reads the query string.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.hardwarelinux_aspx.@__fileDependencies);
            // ValidateInput marks the Form, QueryString and Cookies collections for validation.
            // Query values read during rendering are therefore checked when first accessed, and a
            // value that fails validation raises an exception.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value that the framework uses to identify this page's control hierarchy.
        /// </summary>
        [DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 308452770;
        }
        
        /// <summary>
        /// This is the IHttpHandler entry point, and it hands the whole request lifecycle to the
        /// base page. The IRequiresSessionState marker on the class gives the request read-write
        /// session access.
        /// </summary>
        [DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
