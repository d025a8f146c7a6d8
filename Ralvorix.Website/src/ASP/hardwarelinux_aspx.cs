/*
 * Renders the detail view for one asset's hardware data as raw HTML into the "assetdetail" region
 * of the asset.master master page. FrameworkInitialize builds the control tree, which registers
 * two content templates; the second one installs __RenderContent2 as its render delegate, so all
 * visible output is written straight to an HtmlTextWriter. The query string values assetid,
 * subdet, maindet, lin, vm and long select the data and the layout: a top tab row, a second tab
 * row chosen by maindet, then a table in either a one-block-per-row layout or a grid. The rows
 * come from a DataTable whose source name is built from subdet, with a separate CitrixHost
 * extra-info path when subdet contains an underscore. Three static fields hold the string resource
 * and file dependencies; they are filled when the first instance is constructed and reused by
 * every later instance.
 */
namespace ASP {
    #line 1 "hardwarelinux.aspx"
    using System;
    	
    #line default
    
    #line 2 "hardwarelinux.aspx"
    	
    #line default
    
    #line 3 "hardwarelinux.aspx"
    using System.Collections.Generic;
    	
    #line default
    
    #line 4 "hardwarelinux.aspx"
    	
    #line default
    
    #line 5 "hardwarelinux.aspx"
    using System.Data;
    	
    #line default
    
    #line 6 "hardwarelinux.aspx"
    using System.Linq;
    	
    #line default
    
    #line 7 "hardwarelinux.aspx"
    using System.Web;
    	
    #line default
    
    #line 8 "hardwarelinux.aspx"
    using System.Web.Security;
    	
    #line default
    
    #line 9 "hardwarelinux.aspx"
    using System.Web.UI;
    	
    #line default
    
    #line 10 "hardwarelinux.aspx"
    using System.Web.UI.HtmlControls;
    	
    #line default
    
    #line 11 "hardwarelinux.aspx"
    using System.Web.UI.WebControls;
    	
    #line default
    
    #line 12 "hardwarelinux.aspx"
    using System.Web.UI.WebControls.WebParts;
    	
    #line default
    
    #line 13 "hardwarelinux.aspx"
    	
    #line default
    
    #line 15 "hardwarelinux.aspx"
    using System.Globalization;
    	
    #line default
    
    #line 16 "hardwarelinux.aspx"
    using LS;
    	
    #line default
    
    #line 17 "hardwarelinux.aspx"
    using LS.Controllers.Citrix;
    	
    #line default
    
    #line 18 "hardwarelinux.aspx"
    using LS.Models.Citrix;
    	
    #line default
    
    #line 19 "hardwarelinux.aspx"
    using LS.Enums;
    	
    #line default
    
    
    #line 1 "hardwarelinux.aspx"
    /// <summary>
    /// SupportAutoEvents is overridden to return false further down, so lifecycle handlers are not
    /// bound by name and all work happens through the render delegate set on the second content
    /// template.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class hardwarelinux_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true only after both other static fields have been assigned, so later
        /// constructors skip reading the string resource and building the dependency list again.
        /// </summary>
        static bool @__initialized;
        
        /// <summary>
        /// Filled by ReadStringResource on first construction and handed to
        /// SetStringResourcePointer at offset 0 in FrameworkInitialize for each instance.
        /// </summary>
        static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the five paths: this page, the two master pages and their code files.
        /// FrameworkInitialize registers it on every instance through AddWrappedFileDependencies.
        /// </summary>
        static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public hardwarelinux_aspx() {
            string[] dependencies;
            // Assigned before the static check so that every instance, not only the first, knows
            // its own virtual path.
            this.AppRelativeVirtualPath = "~/hardwarelinux.aspx";
            // Only the first constructor call pays for reading the resource and building the
            // dependency array; later instances reuse the stored results.
            if ((global::ASP.hardwarelinux_aspx.@__initialized == false)) {
                global::ASP.hardwarelinux_aspx.@__stringResource = this.ReadStringResource();
                // The array has exactly five slots, one per file listed below; adding a dependency
                // means enlarging it.
                dependencies = new string[5];
                dependencies[0] = "~/hardwarelinux.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                // The wrapped result, not the plain string array, is what is stored and registered
                // later.
                global::ASP.hardwarelinux_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.hardwarelinux_aspx.@__initialized = true;
            }
        }
        
        #line 6 "hardwarelinux.aspx"
        /// <summary>
        /// Typed accessor over Context.Profile; the explicit cast requires the configured profile
        /// object to be a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        #line 7 "hardwarelinux.aspx"
        /// <summary>
        /// Returning false turns off automatic wiring of Page_Load-style methods, so this page
        /// relies on the render delegate rather than named event handlers.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        #line 8 "hardwarelinux.aspx"
        /// <summary>
        /// Typed accessor that casts the running application instance to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        #line 9 "hardwarelinux.aspx"
        /// <summary>
        /// Hides the base Master property with a version cast to asset_master; the render code
        /// separately casts Master to assetmaster when checking the license.
        /// </summary>
        public asset_master Master {
            get {
                return ((asset_master)(base.Master));
            }
        }
        
        #line default
        
        /// <summary>
        /// Builder for the "assethead" region; it adds nothing, so this page contributes no head
        /// content to the master page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
        }

        /// <summary>
        /// Builder for the "assetdetail" region; instead of adding child controls it hands
        /// rendering to __RenderContent2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            // With a render delegate set, the container's rendering calls __RenderContent2 with
            // the writer, and that method produces all of this region's markup.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the whole detail region in one pass: permission check, data lookup, top tab row,
        /// the maindet-specific sub tab row, then either a feature error, the data table in one of
        /// two layouts, or an empty-result message. Every section reads the request values again
        /// rather than caching them, so the same names must be present throughout.
        /// </summary>
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\n    ");
            
            #line 258 "hardwarelinux.aspx"
            // Called before any data is read, with Permission.Read, so the lookups below only run
            // once this check has returned.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Read);
            // Row counter used for striping: lines or rows with an even value get class "ne". It
            // is reset per data row in the long layout and once for the whole grid.
            int colnum;
            // Holds the caption of the last column that passed the key filter in the grid header
            // loop; the row loop later tests this single value for "notscanned".
            string classname = "";
            
            #line 261 "hardwarelinux.aspx"
            // Looked up from the raw assetid; a null result is handled below by passing 0 as the
            // host id.
            LS.Models.Citrix.CitrixHost citrixHost = CitrixHostController.GetHostByAssetId(Request["assetid"]);
            // subdet must be present: Contains, Split and ToLower are called on it without a null
            // check.
            string subdet = Request["subdet"];
            DataTable dt;
            
            // An underscore marks the CitrixHost extra-info path. For example "ExtraInfo_3" is
            // true and "Processor" is false.
            bool IsCitrixHostInfo = subdet.Contains("_");
            string iconName = "";
            if(IsCitrixHostInfo){
                // Source name = "Web50configcitrixhost" plus the part before the first underscore
                // with every non-alphanumeric removed. Example: subdet "ExtraInfo_3" gives
                // "Web50configcitrixhostExtraInfo", @hostId = host id or 0, @infoTypeId = "3" as a
                // string. Text after a second underscore is ignored, so "ExtraInfo_3_x" still
                // passes "3".
                dt = LS.DB.ExecuteObject("Web50configcitrixhost" + System.Text.RegularExpressions.Regex.Replace(subdet.Split('_')[0], "[^A-Za-z0-9]", ""), true, LS.DB.NewDBParameter("@hostId", citrixHost == null ? 0 : citrixHost.HostId), LS.DB.NewDBParameter("@infoTypeId", subdet.Split('_')[1]));
                // The same second segment is converted with Convert.ToInt32, so a non-numeric
                // value such as "ExtraInfo_abc" throws FormatException here.
                iconName = CitrixHostController.GetExtraInfoTypeIcon(Convert.ToInt32(subdet.Split('_')[1]));
            }else{
                // Non-extra-info path: the name is "Web50hwlinux" plus subdet stripped to letters
                // and digits, e.g. "Diskpartition" gives "Web50hwlinuxDiskpartition" and
                // "pci-cards" gives "Web50hwlinuxpcicards". The raw assetid and the host id (or 0)
                // are passed as parameters.
                dt = LS.DB.ExecuteObject("Web50hwlinux" + System.Text.RegularExpressions.Regex.Replace(Request["subdet"], "[^A-Za-z0-9]", ""), true, LS.DB.NewDBParameter("@AssetID", Request["assetid"]), LS.DB.NewDBParameter("@hostId", citrixHost == null ? 0 : citrixHost.HostId));
            }
            // Reads the first row's dmidecodeerror column and casts it to bool. This needs at
            // least one tblassetcustom row for the asset and a non-null value; DBNull would make
            // the cast throw. The flag is only consulted when the main query returns no rows.
            bool dmidecodeerror = (bool)LS.DB.ExecuteDataset("Select dmidecodeerror from tblassetcustom WHERE AssetID=@assetID", true, LS.DB.NewDBParameter("@assetID", Request["assetid"])).Rows[0]["dmidecodeerror"];
            // Fetched on every render. The xenserver tab row indexes its first element, so the
            // list must be non-empty whenever maindet is "xenserver".
            List<LS.Models.Citrix.CitrixHostExtraInfoType> allExtraInfoTypes = LS.Controllers.Citrix.CitrixHostController.GetExtraInfoTypes();
            
            #line default
            // Opens the outer 1022-pixel table, which is closed at the end of the method on every
            // branch, and starts the top tab row with the System link.
            @__w.Write("\n\n    <table width=\"1022\" align=\"center\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"atlite\">\r\n                    <tr>\r\n                        <td>\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n                                <tr><td> \r\n                                        <img src=\"");
            // Every image path in this method is prefixed with LS.General.PathPrefix(), so icons
            // resolve the same way from any page depth.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"hardwarelinux.aspx?AssetID=");
            // assetid, lin and vm are URL-encoded and repeated in every tab link, so the asset and
            // the lin/vm tab choices carry over from tab to tab.
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;subdet=System&amp;long=1&amp;lin=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
            @__w.Write("&amp;vm=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
            @__w.Write("\" class=\"");
            // Each tab's class attribute comes from LS.General.getSubclass with that tab's key;
            // the same call pattern is used for every link on the page.
            @__w.Write(LS.General.getSubclass("System"));
            @__w.Write("\">System</a></td>\n                                    ");
            
            #line 286 "hardwarelinux.aspx"
            // The XenServer tab appears only when lin is exactly "0"; a missing lin or any other
            // value leaves it out.
            if (Request["lin"] == "0") {
                @__w.Write("\n                                    <td valign=\"middle\">\n                                       <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/XENserver1_16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                // Opens the Host view directly: maindet=xenserver selects the XenServer sub tabs
                // and subdet=Host selects the data, with long=1 for the one-block-per-row layout.
                @__w.Write("&amp;maindet=xenserver&amp;cfgname=Host&amp;subdet=Host&amp;long=1&amp;lin=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                @__w.Write("&amp;vm=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                @__w.Write("\" class=\"");
                @__w.Write(LS.General.getSubclass("xenserver"));
                @__w.Write("\">XenServer</a></td>\n                                    ");
            }
            
            #line default
            @__w.Write("\n                                        <td valign=\"middle\">\n                                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            // Hardware opens Processor with long=0, the grid layout; System and Display use
            // long=1. Network and Disk links below carry no long value, so Request["long"] is null
            // there and the grid layout is used as well.
            @__w.Write("&amp;maindet=hardware&amp;cfgname=Processor&amp;subdet=Processor&amp;long=0&amp;lin=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
            @__w.Write("&amp;vm=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
            @__w.Write("\" class=\"");
            @__w.Write(LS.General.getSubclass("hardware"));
            @__w.Write("\">Hardware</a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/devices.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            // Display maps to subdet=Video, so the data name becomes "Web50hwlinuxVideo" and the
            // icon in the long layout is images/Video.png.
            @__w.Write("&amp;maindet=display&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1&amp;lin=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
            @__w.Write("&amp;vm=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
            @__w.Write("\" class=\"");
            @__w.Write(LS.General.getSubclass("display"));
            @__w.Write("\">Display</a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/networkclient.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            // No long parameter is sent here, so this view renders in the grid layout.
            @__w.Write("&amp;maindet=network&amp;cfgname=Network&amp;subdet=Network&amp;lin=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
            @__w.Write("&amp;vm=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
            @__w.Write("\" class=\"");
            @__w.Write(LS.General.getSubclass("network"));
            @__w.Write("\">Network</a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;maindet=disk&amp;cfgname=Diskpartition&amp;subdet=Diskpartition&amp;lin=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
            @__w.Write("&amp;vm=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
            @__w.Write("\" class=\"");
            @__w.Write(LS.General.getSubclass("disk"));
            @__w.Write("\">Disk</a></td>\n                                    ");
            
            #line 298 "hardwarelinux.aspx"
            // The guest tab appears only when vm is exactly "1", and it links to
            // configvmwareguest.aspx rather than back to this page.
            if (Request["vm"] == "1") {
                @__w.Write("\n                                        <td valign=\"middle\">\n                                            <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/vmwareguest16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"configvmwareguest.aspx?AssetID=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                @__w.Write("&amp;subdet=Vmwareguest&amp;long=1&amp;lin=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                @__w.Write("&amp;vm=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                @__w.Write("\" class=\"");
                @__w.Write(LS.General.getSubclass("Vmwareguest"));
                @__w.Write("\">Vmware Guest</a></td>\n                                    ");
            }
            
            #line default
            // Closes the top tab table before the maindet-specific row is written.
            @__w.Write("\n                                </tr>\n                            </table>\n                        </td>\n                    </tr>\n                </table>\n\n                \n            ");
            
            #line 310 "hardwarelinux.aspx"
            // Second tab row selector. An empty maindet becomes "userinfo", which matches no case
            // below; a missing maindet stays null, and a null string in a C# switch also matches
            // no case. Either way no second row is written.
            string maindet;

            if (Request["maindet"] == "")
                maindet = "userinfo";
            else
                maindet = Request["maindet"];


            // Each case writes one row of sub tabs. Every link repeats maindet so the same sub tab
            // row reappears after a click.
            switch (maindet)
            {
                case "xenserver":
                    // In an extra-info view this case opens an additional bordered table before
                    // the usual sub tab row.
                    if (IsCitrixHostInfo) {
                        @__w.Write("\n                                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px solid #CCCCCC;\">\n                            ");
                    }
                    @__w.Write("\n                 <tr>\r\n                        <td>\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n                                <tr>\r\n                                    <td>\r\n                                        <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/XENServer_Host16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    // maindet is echoed back through HtmlEncode here, while assetid, lin and vm
                    // use UrlEncode.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=Host&amp;subdet=Host&amp;long=1&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Host"));
                    @__w.Write("\">Host</a></td>\n                                            <td><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/PCIs.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=PCIs&amp;subdet=PCIs&amp;long=0&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("PCIs"));
                    @__w.Write("\">PCIs</a></td>\n                                            <td><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/PhysicalCPUs.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=PhysicalCPUs&amp;subdet=PhysicalCPUs&amp;long=0&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("PhysicalCPUs"));
                    @__w.Write("\">Physical CPUs</a></td>\n                                            <td><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/CrashDumps.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=CrashDumps&amp;subdet=CrashDumps&amp;long=0&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("CrashDumps"));
                    @__w.Write("\">Crash Dumps</a></td>\n                                            <td><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/ExtraInfo.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=");
                    // The Extra Info tab opens the first extra-info type: cfgname is its Name and
                    // subdet becomes "ExtraInfo_" plus its InfoTypeId. For example, a first type
                    // with InfoTypeId 2 gives subdet=ExtraInfo_2, which routes the data lookup
                    // into the CitrixHost branch.
                    @__w.Write(allExtraInfoTypes[0].Name);
                    @__w.Write("&amp;subdet=ExtraInfo_");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(allExtraInfoTypes[0].InfoTypeId));
                    @__w.Write("&amp;long=0&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("ExtraInfo"));
                    @__w.Write("\">Extra Info</a></td>\n                                            <td><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/patches.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=Patches&amp;subdet=Patches&amp;long=0&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Patches"));
                    @__w.Write("\">Patches</a></td>\n                                        </tr>\n                                    </table>\n                                </td>\n                            </tr> \n                            ");
                    
                    #line 329 "hardwarelinux.aspx"
                    // Once an extra-info type is open (subdet has an underscore), a third row
                    // lists every extra-info type so the user can switch between them.
                    if (IsCitrixHostInfo) { 
                        @__w.Write("\n                            <tr>\r\n                                <td>\r\n                                        <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n                                            <tr>\r\n                                            ");
                        // One cell per type, in list order; each link sends
                        // subdet=ExtraInfo_{InfoTypeId} and Title={Name} without a long value, so
                        // these views use the grid layout.
                        foreach (LS.Models.Citrix.CitrixHostExtraInfoType citrixHostExtraInfoType in allExtraInfoTypes) { 
                            @__w.Write("\n                                                    <td>\n                                                        <img src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/");
                            // The icon file name comes from the type's ExtraInfoTypeIcon16 and is
                            // HTML-encoded before being placed in the src attribute.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(citrixHostExtraInfoType.ExtraInfoTypeIcon16));
                            @__w.Write(" \" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\n                                                        <a href=\"hardwarelinux.aspx?AssetID=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                            @__w.Write("&amp;maindet=xenserver&amp;cfgname=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(citrixHostExtraInfoType.Name));
                            @__w.Write("&amp;subdet=ExtraInfo_");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(citrixHostExtraInfoType.InfoTypeId));
                            @__w.Write("&amp;Title=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(citrixHostExtraInfoType.Name));
                            @__w.Write("&amp;lin=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                            @__w.Write("&amp;vm=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                            @__w.Write("\" class=\"");
                            // The class key is "ExtraInfo_" plus the type id, e.g. "ExtraInfo_9",
                            // so each type's tab gets its own class lookup instead of sharing one.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("ExtraInfo_" + citrixHostExtraInfoType.InfoTypeId)));
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(citrixHostExtraInfoType.Name));
                            @__w.Write(" </a>\n                                                    </td>\n                                                ");
                        }
                        @__w.Write("\n                                            </tr>\n                                        </table>\n                                    </td>\n                                </tr>\n                            ");
                    }
                    break;        
                // Nine hardware tabs. cfgname and subdet differ in case for some of them
                // (MemoryDevices/Memorydevices); subdet is what drives the data name and the icon
                // file.
                case "hardware":
                    @__w.Write("\n                <tr>\r\n                        <td>\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n                                <tr>\r\n                                <td>\r\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/processor.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=Processor&amp;subdet=Processor&amp;long=0&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Processor"));
                    @__w.Write("\">Processor</a></td>\n                                <td>\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    // subdet keeps this casing because the grid layout builds the icon path as
                    // images/{subdet}.png.
                    @__w.Write("&amp;cfgname=MemoryDevices&amp;subdet=Memorydevices&amp;long=0&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Memorydevices"));
                    @__w.Write("\">Memory devices</a></td>\n                                <td>\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/memory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=MemoryController&amp;subdet=Memorycontroller&amp;long=1&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Memorycontroller"));
                    @__w.Write("\">Memory controller</a></td>\n                                <td>\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/bios.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=Bios&amp;subdet=Bios&amp;long=1&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Bios"));
                    @__w.Write("\">Bios</a></td>\n                                <td>\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/baseboard.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=Baseboard&amp;subdet=Baseboard&amp;long=1&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Baseboard"));
                    @__w.Write("\">Baseboard</a></td>\n                                <td>\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/sound.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=Sound&amp;subdet=Sound&amp;long=0&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Sound"));
                    @__w.Write("\">Sound</a></td>\n                                <td>\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=Memorymodules&amp;subdet=Memorymodules&amp;long=0&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Memorymodules"));
                    @__w.Write("\">Memory modules</a></td>\n                                <td>\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    // Lower-case subdet "pcicards" yields the data name "Web50hwlinuxpcicards" and
                    // the icon images/pcicards.png.
                    @__w.Write("&amp;cfgname=Pcicards&amp;subdet=pcicards&amp;long=0&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("pcicards"));
                    @__w.Write("\">PCI-cards</a></td>\n                                <td>\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/chassis.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=Enclosure&amp;subdet=Enclosure&amp;long=1&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Enclosure"));
                    @__w.Write("\">Enclosure</a></td>\n                            </tr>\n\n                        </table>\n                    </td>\n                </tr>\n                ");
                    break;        
                // Display has a single Video tab. It sends a fixed Title value and long=1.
                case "display":
                    @__w.Write("\n                <tr>\r\n                    <td>\r\n                        <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n                            <tr>\r\n                                <td>\r\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/video.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1&amp;Title=Devices : Video&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Video"));
                    @__w.Write("\">Video card</a></td>\n                            </tr>\n                        </table>\n                    </td>\n                </tr>\n                ");
                    break;
                // Network has a single tab and no long value, so it uses the grid layout.
                case "network":
                    @__w.Write("\n                <tr>\r\n                    <td>\r\n                        <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n                            <tr>\r\n                                <td>\r\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=Network&amp;subdet=Network&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Network"));
                    @__w.Write("\">Network</a></td>\n                            </tr>\n                        </table>\n                    </td>\n                </tr>\n                ");
                    break;
                // Disk offers Partitions, Volumes and CDrom. Only Volumes omits long; the others
                // send long=0. All three therefore render as grids.
                case "disk":
                    @__w.Write("\n                <tr>\r\n                    <td>\r\n                        <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n\r\n                            <tr>\r\n                                <td>\r\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    // subdet "Diskpartition" is matched case-insensitively for the size conversion
                    // in the grid, but case-sensitively in the empty-result message check.
                    @__w.Write("&amp;cfgname=Diskpartition&amp;subdet=Diskpartition&amp;long=0&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Diskpartition"));
                    @__w.Write("\">Partitions</a></td>\n                                <td>\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=Volumes&amp;subdet=Volumes&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Volumes"));
                    @__w.Write("\">Volumes</a></td>\n                                <td>\n                                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/ide.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    @__w.Write("&amp;maindet=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
                    @__w.Write("&amp;cfgname=Cdrom&amp;subdet=Cdrom&amp;long=0&amp;lin=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["lin"]));
                    @__w.Write("&amp;vm=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["vm"]));
                    @__w.Write("\" class=\"");
                    @__w.Write(LS.General.getSubclass("Cdrom"));
                    @__w.Write("\">CDrom</a></td>\n                            </tr>\n\n                        </table>\n                    </td>\n                </tr>\n                ");
                    break;
            }
            
            #line default
            // Closes the row opened above. This is written whether or not any case matched.
            @__w.Write(" \n     \n        </tr>\n        \n    ");
            
            #line 419 "hardwarelinux.aspx"
            { 
                // For the xenserver view, a license without access to features replaces the data
                // with FeatureError.aspx. dt has already been fetched by this point. The condition
                // uses Request["maindet"] directly, so it applies only when maindet is literally
                // "xenserver".
                if (Request["maindet"] == "xenserver" && !((assetmaster)Master).license.HasAccessToFeatures()){ 
                    @__w.Write("\n        <tr>\n            <td>\n                ");
                    // Server.Execute runs FeatureError.aspx with assetpage=1 and the integer value
                    // of Feature.Citrix, and includes that page's output in the current response.
                    Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)Feature.Citrix));
                    @__w.Write("\n            </td>\n        </tr>\n    ");
                } else if (dt.Rows.Count > 0) {
                    int i=0; 
                    // long exactly "1" gives the vertical layout: one headed block per data row,
                    // one line per non-empty column. Any other value, including a missing long,
                    // gives the grid.
                    if(Request["long"]=="1"){ 
                        @__w.Write("\n        <tr>\n            <td><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\n                    ");
                        foreach (System.Data.DataRow dr in dt.Rows) { 
                            // i numbers the blocks. The number is only appended when there is more
                            // than one row, e.g. 3 rows give "Processor 1" through "Processor 3",
                            // while a single row shows just "Processor".
                            i++;
                            @__w.Write("\n                    <tr>\n                        ");
                            // A present maindet, even an empty one, adds a top border to each
                            // block heading; a missing maindet does not.
                            if(Request["maindet"] != null){ 
                                @__w.Write("\n                            <td colspan=\"4\" class=\"mhead lijntje\" style=\"border-top:1px solid #CCCCCC; height: 19px \">                             \n                         ");
                            } else{              
                                @__w.Write("                                \n                            <td colspan=\"4\" class=\"mhead lijntje\" style=\"height: 19px \">           \n                        ");
                            }
                            var net = Request["subdet"];
                            // The System tab's data uses systemproduct.png as its heading icon,
                            // matching the top tab; every other subdet is used as the icon name
                            // unchanged.
                            if (net.ToLower() == "system") { net = "systemproduct"; } 
                            @__w.Write("    \n\n                        <img src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(net));
                            @__w.Write(".png\" align=\"absbottom\" />&nbsp;");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"]));
                            @__w.Write(" ");
                            if(dt.Rows.Count > 1){@__w.Write(i);}
                            @__w.Write("</td>\n                                </tr>\n                    <tr>\n                        ");
                            // Reset for each data row, so striping restarts inside every block:
                            // the first written line is plain and the second gets "ne".
                            colnum = 1;
                            foreach (DataColumn dc in dt.Columns) {
                                // Columns captioned "notscanned" in any case are never shown.
                                // Values are read by caption, which matches the column name as
                                // long as no separate caption has been set, since a DataColumn's
                                // Caption defaults to its ColumnName.
                                if (LS.Strings.LCase(dc.Caption) != "notscanned"){
                                    @__w.Write("\n                    </tr>\n                    ");
                                    // Empty values are skipped, and that includes DBNull, whose
                                    // ToString() is an empty string. A skipped field does not
                                    // advance colnum, so the stripes alternate over the lines that
                                    // are actually shown.
                                    if (dr[dc.Caption].ToString() != "") {
                                        // Timestamp-like columns and "applied" are left out of
                                        // this layout by empty cases.
                                        switch (LS.Strings.LCase(dc.Caption)){
                                            case "lastseen":{break;}
                                            case "last scanned":{break;}
                                            case "last changed":{break;}
                                            case "lastchanged":{break;}
                                            case "last seen":{break;}
                                            case "lastscanned":{break;}
                                            case "applied":{break;}
                                            
                                            default:
                                                // Placeholder values are hidden: smbiosassettag
                                                // equal to "No Asset Tag" and version equal to
                                                // "N/A", both compared case-sensitively.
                                                if ((LS.Strings.LCase(dc.Caption) == "smbiosassettag" && dr[dc.Caption].ToString() == "No Asset Tag")
                                                    || (LS.Strings.LCase(dc.Caption) == "version" && dr[dc.Caption].ToString() == "N/A")) {
                                                    // This break leaves the switch before any markup is
                                                    // written and before colnum is incremented.
                                                    break;
                                                }
                                                @__w.Write("<tr ");
                                                if (colnum % 2 == 0) {
                                                    @__w.Write("class=\"ne\"");
                                                }
                                                @__w.Write(">\n                            <td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\n                            <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");
                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(dc.Caption));
                                                @__w.Write(":&nbsp;</b></td>\n                            <td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">\n                                ");
                                                // Lower-cased with ToLowerInvariant here, while the
                                                // surrounding checks use LS.Strings.LCase.
                                                string lowerCaption = dc.Caption.ToLowerInvariant();
                                                float memoryAmmount = 0.0f;
                                                bool isMaster;
                                                // On the Host view, memoryoverhead is parsed as a
                                                // float in the current culture, then written back
                                                // with the invariant culture before being passed to
                                                // LS.General.FormatMemory with true. Values that do
                                                // not parse fall through to the plain encoded
                                                // output.
                                                if (lowerCaption == "memoryoverhead" && Request["subdet"].ToLower() == "host" && float.TryParse(dr[dc.Caption].ToString(), out memoryAmmount)) {
                                                    @__w.Write(LS.General.FormatMemory(memoryAmmount.ToString(System.Globalization.CultureInfo.InvariantCulture), true));
                                                } else if ((lowerCaption == "ismaster" || lowerCaption == "enabled") && Request["subdet"].ToLower() == "host" && bool.TryParse(dr[dc.Caption].ToString(), out isMaster)) {
                                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(isMaster ? "yes" : "no"));
                                                } else {
                                                    // Uses the HtmlEncode(object) overload, so any value
                                                    // type is written through its string form.
                                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(dr[dc.Caption]));
                                                }
                                                @__w.Write("\n                                        ");
                                                @__w.Write("\n                                \n                            </td> <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\n                        </tr>");
                                                // Only lines that were actually written advance the
                                                // stripe counter.
                                                colnum++;
                                                break; 
                                        }
                                    }
                                }
                            }
                        }
                        // Closes the vertical layout's inner table and its row.
                        @__w.Write("\n                </table></td>\n        </tr>\n        ");
                    } else {
                        // Grid layout: one header row of captions, then one table row per data
                        // row.
                        @__w.Write("\n        <tr>\n            <td>");
                        // Set once for the whole grid and increased per written row, so the first
                        // data row is plain and the second gets class "ne".
                        colnum = 1; 
                        @__w.Write("\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"border-top:1px solid #CCCCCC;\">\n                    <tr>\n                        <td width=\"10\" class=\"tblcell\">&nbsp;</td>\n                        ");
                        // For xenserver views of extra-info types 2, 9 and 10 (subdet compared
                        // case-insensitively), the "key" column is left out of both the header and
                        // the cells. Example: "ExtraInfo_9" hides it, "ExtraInfo_3" shows it.
                        var expectedValuesForKey = new List<string>() {"extrainfo_2", "extrainfo_9", "extrainfo_10"}; 
                        foreach (DataColumn dc in dt.Columns)
                        {
                            // The caption test runs first and short-circuits, so
                            // Request["maindet"].ToLower() is only evaluated when a column is
                            // captioned "key". maindet must be present in that case.
                            if (!(dc.Caption.ToLower() == "key" && Request["maindet"].ToLower() == "xenserver" && expectedValuesForKey.Contains(Request["subdet"].ToLower()) ))
                            {
                                // Assigned before the switch, so a skipped timestamp column can
                                // still be the last value kept.
                                classname = dc.Caption;
                                // The header skips the same timestamp captions as the cells.
                                // "applied" is not skipped here, so the Patches grid shows it and
                                // the date handling below formats it.
                                switch (LS.Strings.LCase(dc.Caption))
                                {
                                    case "lastseen": {break;}
                                    case "last scanned": {break;}
                                    case "last changed": {break;}
                                    case "lastchanged": {break;}
                                    case "last seen": {break;}
                                    case "lastscanned": {break;}
                                
                                    default:
                                        @__w.Write("\n                        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(dc.Caption));
                                        @__w.Write("</td>\n                        ");
                                        break; 
                                }
                            }
                        }
                        @__w.Write("\n                    </tr>\n\n                    ");
                        foreach (System.Data.DataRow dr in dt.Rows) {
                            // classname is the same for every row, so this test either writes all
                            // rows or none of them.
                            if(LS.Strings.LCase(classname) != "notscanned"){
                                @__w.Write("\n                    <tr ");
                                if (colnum % 2 == 0) {
                                    @__w.Write("class=\"ne\"");
                                }
                                @__w.Write(">\n                        <td width=\"16\" valign=\"top\" class=\"stippel\">\n                            ");
                                // The extra-info path uses the icon from GetExtraInfoTypeIcon for
                                // every row; otherwise the icon is images/{subdet}.png, e.g.
                                // images/Diskpartition.png.
                                if(IsCitrixHostInfo){ 
                                    @__w.Write("\n                                <img src=\"");
                                    @__w.Write(LS.General.PathPrefix());
                                    @__w.Write("images/");
                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(iconName));
                                    @__w.Write("\" width=\"16\" height=\"16\" /> \n                            ");
                                } else { 
                                    @__w.Write("\n                                <img src=\"");
                                    @__w.Write(LS.General.PathPrefix());
                                    @__w.Write("images/");
                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"]));
                                    @__w.Write(".png\" width=\"16\" height=\"16\" />                  \n                            ");
                                } 
                                // Counts the visible cells in the current row to pick their style.
                                int colno = 0;
                                @__w.Write("\n                        </td>\n                        ");
                                foreach (DataColumn dc in dt.Columns) {

                                    if (!(dc.Caption.ToLower() == "key" && Request["maindet"].ToLower() == "xenserver" && expectedValuesForKey.Contains(Request["subdet"].ToLower())))
                                    {
                                        switch (LS.Strings.LCase(dc.Caption))
                                        {
                                            case "lastseen": {break;}
                                            case "last scanned": {break;}
                                            case "last changed": {break;}
                                            case "lastchanged": {break;}
                                            case "last seen": {break;}
                                            case "lastscanned": {break;}
                                
                                            default:
                                                // Incremented only for shown columns, so the first
                                                // visible column, not the first column in the table,
                                                // gets the first-cell style.
                                                colno = colno + 1;
                                                @__w.Write("\n                        <td valign=\"top\" \n\t\t\t\t\t\t\t");
                                                // Styles: the first visible cell gets "stippel",
                                                // right-aligned when captioned "family"; later cells
                                                // get "cll" left-aligned, except "size" cells, which
                                                // get "lef".
                                                if (colno != 1) { 
                                                    if(dc.Caption.ToLower() == "size") 
                                                    {
                                                        @__w.Write("class=\"lef\"");
                                                    }
                                                    else
                                                    {
                                                        @__w.Write("class=\"cll\" align=\"left\"");
                                                    }
                                                } else if(dc.Caption.ToLower() == "family") { 
                                                    @__w.Write("class=\"stippel\" align=\"right\"");
                                                } else { 
                                                    @__w.Write("class=\"stippel\"");
                                                } 
                                                @__w.Write(" style=\"max-width:200px\">\n                            ");
                                                // DBNull gives an empty string here, so null cells
                                                // render as blanks in the default branch.
                                                string strValue = dr[dc.Caption].ToString();
                                                float val = 0;

                                                // Partition size, used and available columns and
                                                // Patches size values that parse as floats (current
                                                // culture) are scaled before formatting. Example:
                                                // "2048" becomes 2097152, which is passed as
                                                // "2097152" to LS.General.FormatMemory with true.
                                                // Values that do not parse are shown as plain text.
                                                if ((Request["subdet"].ToLower() == "diskpartition" && ((dc.Caption.ToLower() == "size" || 
                                                                                                       dc.Caption.ToLower() == "used" || 
                                                                                                       dc.Caption.ToLower() == "available") && 
                                                                                                       float.TryParse(strValue, out val)))
                                                    || 
                                                   ((Request["subdet"].ToLower() == "patches" && (dc.Caption.ToLower() == "size") && 
                                                                                                       float.TryParse(strValue, out val))))
                                                { 
                                                    // The scaled value is turned back into text with the
                                                    // invariant culture, so FormatMemory always receives
                                                    // a period as the decimal separator.
                                                    @__w.Write(LS.General.FormatMemory((val * 1024).ToString(System.Globalization.CultureInfo.InvariantCulture), true));
                                                    @__w.Write("\n                            ");
                                                } else if (Request["subdet"].ToLower() == "patches" && (dc.Caption.ToLower() == "applied") && !(dr[dc.Caption] is DBNull)) {										
                                                    // On the Patches tab the applied column is cast to
                                                    // DateTime and formatted with the current user's
                                                    // date format; a DBNull one is written as empty text below.
                                                    @__w.Write(((DateTime)dr[dc.Caption]).ToString(LS.User.Current().DateTimeFormat));
                                                    // Closes the applied date cell content.
                                                    @__w.Write("\n                                    \n                            ");
                                                } else { 
                                                    // Default: the cell's string value, HTML-encoded.
                                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(strValue));
                                                    @__w.Write("\n                            ");
                                                } 
                                                @__w.Write(" \n                        </td>\n                        ");
                                                break;
                                        }
                                    }
                                }
                                @__w.Write("\n                    </tr>\n                    ");
                                // Advances the row stripe counter only for rows that were written.
                                colnum++;
                            }
                        }
                        // Closes the grid table and its row.
                        @__w.Write("\n                </table></td>\n        </tr>");
                    } 
                } else {
                    // No rows: a single cell explains why.
                    @__w.Write("<tr><td><br />\n\n                         ");
                    // The dmidecode warning appears only when subdet is neither exactly
                    // "Diskpartition" nor exactly "Network" (case-sensitive) and the asset's
                    // dmidecodeerror flag is true. Example: "Bios" with the flag set shows the
                    // warning, while "Diskpartition" or a cleared flag shows "No information
                    // found".
                    if (Request["subdet"] != "Diskpartition" && Request["subdet"] != "Network" && dmidecodeerror != false) {
                        @__w.Write("\n            &nbsp; &nbsp;<img src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/warning.png\" height=\"16\" /> <b>Please run the dmidecode scanoption with th" +
                            "e linux credentials in order to get this information</b>\r\n                        ");
                    } else{ 
                        @__w.Write("\n            &nbsp;No information found<br />\n                         <br />\n                         ");
                    }
                    @__w.Write("\n\n\n                     </td></tr>");
                }
                // Closes the outer 1022-pixel table opened at the top; it is written after the
                // feature-error, data and empty-result branches alike.
                @__w.Write("\n    </table>\n");
            }
            
            #line default
        }
        
        #line 1 "hardwarelinux.aspx"
        
        /// <summary>
        /// Applies the page settings, then registers the two content templates, then adds a newline
        /// literal. The master page file is set before the templates that fill its regions are
        /// added.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.hardwarelinux_aspx @__ctrl) {
            // Parser accessor over this page, used at the end to add the newline literal as a
            // child object.
            System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line 4 "hardwarelinux.aspx"
            // The master page must provide the "assethead" and "assetdetail" regions that the
            // templates below are registered under.
            @__ctrl.MasterPageFile = "~/asset.master";
            
            #line default
            #line 2 "hardwarelinux.aspx"
            // Responses from this page are encoded as UTF-8.
            @__ctrl.ResponseEncoding = "utf-8";
            
            #line default
            #line 7 "hardwarelinux.aspx"
            // Output is written directly by the render delegate and no server controls hold state,
            // so view state is turned off.
            @__ctrl.EnableViewState = false;
            
            #line default
            #line 5 "hardwarelinux.aspx"
            // Event validation is off; this page renders plain links and posts nothing back.
            @__ctrl.EnableEventValidation = false;
            
            #line default
            // Culture setup runs before the content templates are registered.
            this.InitializeCulture();
            // The head region gets the empty builder; the detail region gets the builder that
            // installs the render delegate.
            this.AddContentTemplate("assethead", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("assetdetail", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            // A single newline literal is added directly to the page.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points this instance at the string resource shared through the static field,
            // starting at offset 0.
            this.SetStringResourcePointer(global::ASP.hardwarelinux_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Registers the shared dependency list on this instance.
            this.AddWrappedFileDependencies(global::ASP.hardwarelinux_aspx.@__fileDependencies);
            // Enables request validation, so the query string and form values are checked for
            // markup when they are first read, including every Request[...] read in the render
            // method.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 413330163;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Delegates entirely to the base page, which runs the page lifecycle, including
            // FrameworkInitialize and the rendering through __RenderContent2.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
