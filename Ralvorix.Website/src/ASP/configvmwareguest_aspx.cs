/*
 * Renders a read-only detail view of the VMware guest record for one asset, inside the
 * "assetdetail" area of the asset.master layout. The constructor loads a shared string resource
 * and a list of file dependencies into static fields once. FrameworkInitialize then points the
 * page at that resource, builds the control tree and enables request validation. During rendering,
 * __RenderContent2 checks the ReadAsset permission and loads the guest by the "assetid" request
 * value. It then writes a row of tabs chosen by the "win", "vm" and "lin" values. Last it writes a
 * licence error, a property table built by reflection, or a "No information found" note.
 */
namespace ASP {
    
    #line 1 "~\\configvmwareguest.aspx"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "~\\configvmwareguest.aspx"
    using System.Data;
    
    #line default
    #line hidden
    
    #line 3 "~\\configvmwareguest.aspx"
    using System.Configuration;
    
    #line default
    #line hidden
    
    #line 4 "~\\configvmwareguest.aspx"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 5 "~\\configvmwareguest.aspx"
    using System.Linq;
    
    #line default
    #line hidden
    
    #line 6 "~\\configvmwareguest.aspx"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 7 "~\\configvmwareguest.aspx"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 8 "~\\configvmwareguest.aspx"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 9 "~\\configvmwareguest.aspx"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 10 "~\\configvmwareguest.aspx"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 11 "~\\configvmwareguest.aspx"
    using System.Web.UI.WebControls.WebParts;
    
    #line default
    #line hidden
    
    #line 12 "~\\configvmwareguest.aspx"
    using System.Xml.Linq;
    
    #line default
    #line hidden
    
    #line 13 "~\\configvmwareguest.aspx"
    using LS;
    
    #line default
    #line hidden
    
    #line 14 "~\\configvmwareguest.aspx"
    using LS.Enums;
    
    #line default
    #line hidden
    
    #line 15 "~\\configvmwareguest.aspx"
    using LS.Models;
    
    #line default
    #line hidden
    
    #line 16 "~\\configvmwareguest.aspx"
    using LS.Models.vCenter;
    
    #line default
    #line hidden
    
    #line 17 "~\\configvmwareguest.aspx"
    using LS.Controllers.vCenter;
    
    #line default
    #line hidden
    
    #line 22 "~\\configvmwareguest.aspx"
    using Strings = LS.Strings;
    
    #line default
    #line hidden
    
    #line 23 "~\\configvmwareguest.aspx"
    using VmwareTools = LS.VmwareTools;
    
    #line default
    #line hidden
    
    #line 344 "~\\configvmwareguest.aspx"
    using System.Reflection;
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// Page handler for the guest view; implementing IReadOnlySessionState tells ASP.NET the page
    /// reads session state but does not write it, so it does not take the exclusive session lock a
    /// writable page would.
    /// </summary>
    public class configvmwareguest_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true only after __stringResource and __fileDependencies are filled, so only the
        /// first instance pays for loading them and later instances reuse the static values.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the page's static markup resource; FrameworkInitialize points each instance at it,
        /// and __RenderContent2 writes a 444-unit slice starting at offset 0 from it instead of a
        /// string literal.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the five-entry dependency array built in the constructor;
        /// FrameworkInitialize registers it on every instance, so each request's page carries the
        /// same dependency set.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configvmwareguest_aspx() {
            // The virtual path is assigned on every construction, unlike the static fields below,
            // because it is per-instance state that the base Page uses to resolve relative paths
            // such as the master page file.
            string @__currentRelativePath = "~/configvmwareguest.aspx";
            this.AppRelativeVirtualPath = @__currentRelativePath;
            // Guarded by the static flag, so ReadStringResource and GetWrappedFileDependencies run
            // for the first instance only; their results are shared through the static fields.
            if ((configvmwareguest_aspx.@__initialized == false)) {
                configvmwareguest_aspx.@__stringResource = this.ReadStringResource();
                // Five entries: this page plus both master pages and their code files, so a change
                // to the asset.master or main.master layout counts as a change to this page too.
                string[] dependencies = new string[5];
                dependencies[0] = @"~/configvmwareguest.aspx";
                dependencies[1] = @"~/asset.master";
                dependencies[2] = @"~/asset.master.cs";
                dependencies[3] = @"~/main.master";
                dependencies[4] = @"~/main.master.cs";
                configvmwareguest_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                configvmwareguest_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request's profile; the cast throws InvalidCastException if
        /// Context.Profile is some other profile type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off automatic wiring of Page_* event handlers; all of this page's
        /// output comes from the render delegate set up in __BuildControlContent2, not from event
        /// handlers.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Typed view of the application object for this request; the cast assumes the application
        /// class is global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Hides the base Master property with one typed as asset_master, so callers get its
        /// members without casting; the cast throws if the page is ever given a different master.
        /// </summary>
        public new asset_master Master {
            get {
                return ((asset_master)(base.Master));
            }
        }
        
        /// <summary>
        /// Builds the "assethead" content region; the body is empty, so this page adds nothing to
        /// that placeholder and the master's own content for it is not replaced by anything
        /// visible.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
        }
        
        /// <summary>
        /// Builds the "assetdetail" content region by giving the container a render delegate
        /// instead of child controls, so everything shown there is written directly by
        /// __RenderContent2 at render time.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the whole detail area in one pass: permission check, guest lookup, static markup,
        /// tab row, then exactly one of licence error, property table or empty-state text. The
        /// local variables declared near the top (the row counter and the guest) are shared by
        /// every later section, so their declarations must stay ahead of all uses.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\n    ");
            
            #line 165 "~\\configvmwareguest.aspx"
// The permission check comes before the guest lookup, so a user without ReadAsset rights does not
// trigger the repository query; only the leading whitespace has been written by then.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ReadAsset);
            
            #line default
            #line hidden
            
            #line 167 "~\\configvmwareguest.aspx"
    // Row counter for the property table; it starts at 1 and only grows when a row is actually
    // written, so the first shown row (1) is plain and the second (2) gets the "ne" class, giving
    // alternate shading regardless of how many properties were skipped.
    int i = 1;
    // The Request indexer searches query string, form, cookies and server variables in turn;
    // int.Parse throws ArgumentNullException when "assetid" is absent, FormatException when it is
    // not numeric and OverflowException when it exceeds Int32. A null result is allowed and is
    // handled by the later branches.
    VirtualMachine vmwareguest = new VCenterGuestController(new LS.DAL.VmwareRepository()).GetGuestByAssetId(int.Parse(Request["assetid"]));
            
            #line default
            #line hidden
            // Writes the first 444 units of the shared string resource, which is the fixed markup
            // that opens the layout and tab table before the conditional tabs.
            this.WriteUTF8ResourceString(@__w, 0, 444, true);
            
            #line 174 "~\\configvmwareguest.aspx"
 // Tab sets are chosen in order: win equal to "1" wins first, so a request with win=1&vm=0 gets
 // the Windows tabs, not the Linux ones; each tab repeats assetid, win and vm so the selected mode
 // survives navigation between tabs.
 if (Request["win"] == "1") {
            
            #line default
            #line hidden
            @__w.Write("\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 176 "~\\configvmwareguest.aspx"
            // Every icon path is prefixed with General.PathPrefix() so images resolve relative to
            // the site root rather than to the current URL.
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/os.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardware.aspx?AssetID=");
            
            #line 176 "~\\configvmwareguest.aspx"
            // Each echoed request value is URL-encoded before it goes into the href, so characters
            // such as & or a quote in "assetid" cannot break out of the query string or the
            // attribute.
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=windows&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Windows : Operating system&amp;win=");
            
            #line 176 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["win"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 176 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 176 "~\\configvmwareguest.aspx"
            // The tab key passed here selects the CSS class of the link; the same key is passed
            // for the Hardware tab in both the Windows and the Linux tab sets.
            @__w.Write(General.getSubclass("windows"));
            
            #line default
            #line hidden
            @__w.Write("\">Windows</a></td>\n                                    <td valign=\"middle\"><span class=\"small\">\n                                        <img src=\"");
            
            #line 177 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"hardware.aspx?AssetID=");
            
            #line 177 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=SystemProduct&amp;long=1&amp;title=Hardware : System product&amp;win=");
            
            #line 177 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["win"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 177 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 177 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("hardware"));
            
            #line default
            #line hidden
            @__w.Write("\">Hardware</a></td>\n\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 179 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/devices.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardware.aspx?AssetID=");
            
            #line 179 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=devices&amp;cfgname=Pointing&amp;subdet=Pointing&amp;long=1&amp;Title=Devices : Mouse&amp;win=");
            
            #line 179 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["win"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 179 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 179 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("devices"));
            
            #line default
            #line hidden
            @__w.Write("\">Devices</a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 180 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/extra.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardware.aspx?AssetID=");
            
            #line 180 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=scanned&amp;cfgname=Files&amp;subdet=File&amp;long=1&amp;Title=Extra : Scanned files&amp;win=");
            
            #line 180 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["win"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 180 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 180 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("scanned"));
            
            #line default
            #line hidden
            @__w.Write("\">Scanned info</a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 181 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/display.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardware.aspx?AssetID=");
            
            #line 181 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=display&amp;cfgname=DESKTOPMON&amp;subdet=Desktopmonitor&amp;long=1&amp;title=Monitor&amp;win=");
            
            #line 181 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["win"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 181 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 181 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("display"));
            
            #line default
            #line hidden
            @__w.Write("\">Display</a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 182 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/networkclient.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardware.aspx?AssetID=");
            
            #line 182 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=network&amp;cfgname=Network&amp;subdet=Network&amp;Title=Network&amp;win=");
            
            #line 182 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["win"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 182 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 182 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("network"));
            
            #line default
            #line hidden
            @__w.Write("\">Network</a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 183 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardware.aspx?AssetID=");
            
            #line 183 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=disk&amp;cfgname=HARDDISK&amp;subdet=Drives&amp;Title=Configuration : Harddisk&amp;win=");
            
            #line 183 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["win"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 183 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 183 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("disk"));
            
            #line default
            #line hidden
            @__w.Write("\">Disk</a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 184 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/users.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardware.aspx?AssetID=");
            
            #line 184 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=userinfo&amp;subdet=logoninfo&amp;Title=User info : Last logon&amp;win=");
            
            #line 184 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["win"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 184 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 184 "~\\configvmwareguest.aspx"
            // The User info tab passes the key "seltext" to getSubclass, unlike its "userinfo"
            // maindet value, so its class does not depend on the userinfo key.
            @__w.Write(General.getSubclass("seltext"));
            
            #line default
            #line hidden
            @__w.Write("\">User info</a></td>\n                                    <td valign=\"middle\">\n                                        <img style=\"float: left;\" src=\"");
            
            #line 185 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/ie.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a style=\"float: left;\" href=\"hardware.aspx?AssetID=");
            
            #line 185 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=ie&amp;cfgname=IEACTIVEX&amp;subdet=activex&amp;Title=Internet explorer : Active-X&amp;win=");
            
            #line 185 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["win"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 185 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 185 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("ie"));
            
            #line default
            #line hidden
            @__w.Write("\">Internet Explorer </a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 186 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            // The VMware Guest tab links back to this page, keeping win and vm so the Windows tab
            // row is drawn again after the reload.
            @__w.Write("images/vmwareguest16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"configvmwareguest.aspx?AssetID=");
            
            #line 186 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=1&amp;win=");
            
            #line 186 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["win"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 186 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 186 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("Vmwareguest"));
            
            #line default
            #line hidden
            @__w.Write("\">VMware Guest</a></td>\n                                    ");
            
            #line 187 "~\\configvmwareguest.aspx"
                                }
                                else if (Request["vm"] == "0" || Request["vm"] == "1"){ 
            
            #line default
            #line hidden
            // Reached only when win is not "1" and vm is exactly "0" or "1"; these tabs link to
            // hardwarelinux.aspx and carry "lin" in place of "win".
            @__w.Write("\n                                    <td valign=\"middle\"><span class=\"small\">\n                                        <img src=\"");
            
            #line 189 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"hardwarelinux.aspx?AssetID=");
            
            #line 189 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;subdet=System&amp;long=1&amp;lin=");
            
            #line 189 "~\\configvmwareguest.aspx"
            // lin is echoed even when absent; HttpUtility.UrlEncode of a null value writes
            // nothing, giving an empty "lin=" parameter.
            @__w.Write(HttpUtility.UrlEncode(Request["lin"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 189 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 189 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("System"));
            
            #line default
            #line hidden
            @__w.Write("\">System</a></td>\n                                    ");
            
            #line 190 "~\\configvmwareguest.aspx"
                                     // The XenServer tab is added only when lin equals "0"; any
                                     // other lin value, including none, leaves it out while the
                                     // remaining Linux tabs are still written.
                                     if (Request["lin"] == "0") { 
            
            #line default
            #line hidden
            @__w.Write("\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 192 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/XENserver1_16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
            
            #line 192 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=xenserver&amp;cfgname=Host&amp;subdet=Host&amp;long=1&amp;lin=");
            
            #line 192 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["lin"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 192 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 192 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("xenserver"));
            
            #line default
            #line hidden
            @__w.Write("\">XenServer</a></td>\n                                    ");
            
            #line 193 "~\\configvmwareguest.aspx"
                                               } 
            
            #line default
            #line hidden
            // The Hardware, Devices, Network, Disk and VMware Guest tabs below are written for
            // every request that reached the Linux branch, whatever the lin value.
            @__w.Write("\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 194 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
            
            #line 194 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=hardware&amp;cfgname=Processor&amp;subdet=Processor&amp;long=0&amp;lin=");
            
            #line 194 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["lin"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 194 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 194 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("hardware"));
            
            #line default
            #line hidden
            @__w.Write("\">Hardware</a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 195 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/devices.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
            
            #line 195 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=display&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1&amp;lin=");
            
            #line 195 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["lin"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 195 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 195 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("devices"));
            
            #line default
            #line hidden
            @__w.Write("\">Devices</a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 196 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/networkclient.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
            
            #line 196 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=network&amp;cfgname=Network&amp;subdet=Network&amp;lin=");
            
            #line 196 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["lin"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 196 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 196 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("network"));
            
            #line default
            #line hidden
            @__w.Write("\">Network</a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 197 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwarelinux.aspx?AssetID=");
            
            #line 197 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=disk&amp;cfgname=Diskpartition&amp;subdet=Diskpartition&amp;lin=");
            
            #line 197 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["lin"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 197 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 197 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("disk"));
            
            #line default
            #line hidden
            @__w.Write("\">Disk</a></td>\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 198 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            // Links back to this page with lin and vm kept, so the reload takes the same Linux
            // branch and shows the same tab set.
            @__w.Write("images/vmwareguest16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"configvmwareguest.aspx?AssetID=");
            
            #line 198 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=1&amp;lin=");
            
            #line 198 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["lin"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;vm=");
            
            #line 198 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["vm"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 198 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("Vmwareguest"));
            
            #line default
            #line hidden
            @__w.Write("\">VMware Guest</a></td>\n                                    ");
            
            #line 199 "~\\configvmwareguest.aspx"
                            } else { 
            
            #line default
            #line hidden
            // Fallback when win is not "1" and vm is neither "0" nor "1" (for example vm missing):
            // only the VMware Guest tab is shown, and its link carries no win, lin or vm, so
            // following it lands in this same branch again.
            @__w.Write("\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            
            #line 201 "~\\configvmwareguest.aspx"
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/vmwareguest16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"configvmwareguest.aspx?AssetID=");
            
            #line 201 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=1\" class=\"");
            
            #line 201 "~\\configvmwareguest.aspx"
            @__w.Write(General.getSubclass("Vmwareguest"));
            
            #line default
            #line hidden
            @__w.Write("\">VMware Guest</a></td>\n                                    ");
            
            #line 202 "~\\configvmwareguest.aspx"
                                }
            
            #line default
            #line hidden
            // Closes the tab row and the nested layout tables that the static markup opened; the
            // markup is balanced only if exactly one of the three tab branches above ran.
            @__w.Write("\n                                </tr>\n                            </table>\n                        </td>\n                    </tr>\n                </table>\n            </td>\n        </tr>\n        ");
            
            #line 207 "~\\configvmwareguest.aspx"
          // The licence check comes first, so an unlicensed install sees the feature error even
          // when the guest lookup found a record; the guest has already been loaded by this point
          // either way.
          if (!((asset_master)(Master)).license.HasAccessToFeatures()) {
            
            #line default
            #line hidden
            @__w.Write("\n        <tr>\n            <td>\n                ");
            
            #line 209 "~\\configvmwareguest.aspx"
            // Server.Execute runs FeatureError.aspx inside the current request, passing
            // assetpage=1 and the integer value of Feature.VMWareGuests as the feature query
            // value.
            Server.Execute(General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)Feature.VMWareGuests);
            
            #line default
            #line hidden
            @__w.Write("\n            </td>\n        </tr>\n        ");
            
            #line 211 "~\\configvmwareguest.aspx"
          } else if (vmwareguest != null) {
            
            #line default
            #line hidden
            // Reached when the licence grants access and the lookup returned a guest; each
            // non-empty public property of the guest becomes one table row.
            @__w.Write("\n        <tr>\n            <td>\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\n                    ");
            
            #line 215 "~\\configvmwareguest.aspx"
                     // DeclaredOnly limits the list to properties declared on VirtualMachine
                     // itself, so public properties it inherits from a base type are not listed.
                     PropertyInfo[] properties= typeof(VirtualMachine).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
                    // Names are compared after lowercasing with the invariant culture, so every
                    // entry here must be written in lowercase to take effect; the listed ids, keys
                    // and flags are hidden from the table.
                    List<string> invalidproperties = new List<string>(){"id","guestid","assetid", "icon" , "hostid", "host" ,"assettype", "uuid", "instanceuuid", "show", "internalkey","esxikey" };
                    // Sorting by name puts rows in alphabetical order, independent of the order in
                    // which VirtualMachine declares its properties.
                    foreach (var item in properties.OrderBy(x=>x.Name)){
                        // A property is shown only if its value is non-null, its ToString() is not
                        // empty and its lowercased name is not in the excluded list; a zero number
                        // or false boolean still passes because their strings are not empty.
                        if(item.GetValue(vmwareguest,null)!=null && !String.IsNullOrEmpty(item.GetValue(vmwareguest,null).ToString())&& !invalidproperties.Contains(item.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture)))
                        {
                        // True for any property whose name ends in "mb" in any letter case, e.g.
                        // "MemoryMB"; the label then drops those two letters and the value gets a
                        // " MB" suffix.
                        bool storagevalueinmegabytes = item.Name.ToLower().EndsWith("mb");
            
            #line default
            #line hidden
            @__w.Write("\n                    <tr ");
            
            #line 219 "~\\configvmwareguest.aspx"
                                // Even counter values add class="ne" to the row; odd values write
                                // a bare <tr>, which gives the alternating row style.
                                if (i % 2 == 0) {
            
            #line default
            #line hidden
            @__w.Write("class=\"ne\"\n                        ");
            
            #line 220 "~\\configvmwareguest.aspx"
                   } 
            
            #line default
            #line hidden
            @__w.Write(">\n                        <td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\n                        <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");
            
            #line 222 "~\\configvmwareguest.aspx"
            // Label trace: for "MemoryMB" the last two characters are cut to give "Memory" before
            // CamelCaseSplit; other names are split whole. The result is HTML-encoded before
            // output.
            @__w.Write(HttpUtility.HtmlEncode(storagevalueinmegabytes? Strings.CamelCaseSplit(item.Name.Substring(0,item.Name.Length-2)) : Strings.CamelCaseSplit(item.Name)));
            
            #line default
            #line hidden
            @__w.Write(":&nbsp;</b></td>\n                        <td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">\n\n                            ");
            
            #line 225 "~\\configvmwareguest.aspx"
                             // Branches are tested in order, so a DateTime property is
                             // date-formatted even if its name ends in "mb". A non-null DateTime?
                             // boxes as a plain DateTime, so the direct cast works for both types;
                             // nulls were already filtered out.
                             if (item.PropertyType == typeof(DateTime) || item.PropertyType == typeof(DateTime?)) { 
            
            #line default
            #line hidden
            
            #line 226 "~\\configvmwareguest.aspx"
            // Dates use the current user's DateTimeFormat string, so the same guest can render
            // differently for different users.
            @__w.Write(HttpUtility.HtmlEncode(((DateTime)item.GetValue(vmwareguest, null)).ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write("\n                            ");
            
            #line 227 "~\\configvmwareguest.aspx"
                             } else if (storagevalueinmegabytes) { 
            
            #line default
            #line hidden
            
            #line 228 "~\\configvmwareguest.aspx"
            // The value is written as-is with " MB" appended; no unit conversion is done, so 2048
            // shows as "2048 MB".
            @__w.Write(HttpUtility.HtmlEncode(item.GetValue(vmwareguest,null).ToString() + " MB"));
            
            #line default
            #line hidden
            @__w.Write("\n                            ");
            
            #line 229 "~\\configvmwareguest.aspx"
                             } else if (item.Name.ToLower() == "unsharedstorage") { 
            
            #line default
            #line hidden
            
            #line 230 "~\\configvmwareguest.aspx"
            // The unboxing cast requires the property to hold a long exactly; the value is
            // multiplied by 1024 and turned into an invariant-culture string before FormatMemory,
            // e.g. 2048 becomes "2097152".
            @__w.Write(HttpUtility.HtmlEncode(LS.General.FormatMemory((((long)item.GetValue(vmwareguest, null)) * 1024).ToString(System.Globalization.CultureInfo.InvariantCulture), true)));
            
            #line default
            #line hidden
            @__w.Write("\n                            ");
            
            #line 231 "~\\configvmwareguest.aspx"
                             }
                            else if (item.Name.ToLower() == "toolsrunningstatus") { 
            
            #line default
            #line hidden
            
            #line 233 "~\\configvmwareguest.aspx"
            // Running, version and general tools status values are each passed as their string
            // form to the matching VmwareTools method, and whatever text it returns is
            // HTML-encoded.
            @__w.Write(HttpUtility.HtmlEncode(VmwareTools.ToolsRunningStatus(item.GetValue(vmwareguest, null).ToString())));
            
            #line default
            #line hidden
            @__w.Write("\n                            ");
            
            #line 234 "~\\configvmwareguest.aspx"
                             }
                            else if (item.Name.ToLower() == "toolsversionstatus") { 
            
            #line default
            #line hidden
            
            #line 236 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.HtmlEncode(VmwareTools.ToolsVersionStatus(item.GetValue(vmwareguest, null).ToString())));
            
            #line default
            #line hidden
            @__w.Write("\n                            ");
            
            #line 237 "~\\configvmwareguest.aspx"
                              }
                            else if (item.Name.ToLower() == "toolsstatus") { 
            
            #line default
            #line hidden
            
            #line 239 "~\\configvmwareguest.aspx"
            @__w.Write(HttpUtility.HtmlEncode(VmwareTools.ToolsStatus(item.GetValue(vmwareguest, null).ToString())));
            
            #line default
            #line hidden
            @__w.Write("\n                            ");
            
            #line 240 "~\\configvmwareguest.aspx"
                             } else { 
            
            #line default
            #line hidden
            
            #line 241 "~\\configvmwareguest.aspx"
            // Any other property is shown through its ToString() result; like every value in this
            // table it is HTML-encoded before writing.
            @__w.Write(HttpUtility.HtmlEncode(item.GetValue(vmwareguest,null).ToString()));
            
            #line default
            #line hidden
            @__w.Write("\n                            ");
            
            #line 242 "~\\configvmwareguest.aspx"
                             } 
            
            #line default
            #line hidden
            @__w.Write("\n                        </td>\n                        <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\n                    </tr>\n                    ");
            
            #line 247 "~\\configvmwareguest.aspx"
                    // The counter is advanced inside the filter, after the row is written, so
                    // skipped properties do not disturb the alternating row classes; the two
                    // braces close the filter and the loop.
                    i++; } } 
            
            #line default
            #line hidden
            // Closes the property table and its cell; this markup is written only when the table
            // branch ran.
            @__w.Write("\n                </table>\n            </td>\n        </tr>\n        ");
            
            #line 252 "~\\configvmwareguest.aspx"
          } 
            
            #line default
            #line hidden
            // Closes the outer table for all three outcomes of the licence and guest checks.
            @__w.Write("\n    </table>\n\n    ");
            
            #line 254 "~\\configvmwareguest.aspx"
// The empty-state text appears only for a licensed install with no guest found; when unlicensed,
// the feature error above is the only message, so both are never written together.
if(vmwareguest == null && ((asset_master)Master).license.HasAccessToFeatures()) { 
            
            #line default
            #line hidden
            @__w.Write("\n    <div style=\"padding: 10px;\">No information found.</div>\n    ");
            
            #line 256 "~\\configvmwareguest.aspx"
    } 
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Configures the page before the request runs: master page, UTF-8 response encoding, no
        /// view state and no event validation, then the two content templates. The template names
        /// must match content placeholder IDs in asset.master for the output to appear.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configvmwareguest_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is set up here, before the content templates are added, so any
            // culture-dependent formatting later in the request sees it.
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The two newline literals between the page's directives and content regions become
            // direct children of the page.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// The order matters: the string resource pointer must be set before rendering calls
        /// WriteUTF8ResourceString, and the control tree must exist before dependencies are added.
        /// ValidateInput switches on request validation, so request values read later during
        /// rendering, such as "assetid", "win", "vm" and "lin", are checked when first accessed.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(configvmwareguest_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(configvmwareguest_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed number for this page type; it is the same for every instance and
        /// request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -739585051;
        }
        
        /// <summary>
        /// IHttpHandler entry point; it adds nothing and hands the whole request to the base Page
        /// pipeline, which in turn runs FrameworkInitialize and the render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
