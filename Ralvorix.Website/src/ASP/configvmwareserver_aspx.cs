/*
 * Renders the VMware detail view of an asset inside the asset master page. The header holds two
 * tab links, and below it the page shows either the ESXi host's own properties or that host's
 * product information, chosen by the subdet query value. The constructor caches the string
 * resource and file dependencies once per type in static fields. FrameworkInitialize points the
 * page at that resource before building the control tree, so the fixed offsets used while
 * rendering resolve. Of the two content templates, only assetdetail gets a render delegate, and it
 * writes HTML straight to the writer. Both property tables are built by reflection over the model
 * type and stripe their rows with one shared counter.
 */
namespace ASP {
    using System;
    using System.Reflection;
    using System.Globalization;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Linq;
    using System.Collections.Generic;
    using System.Resources;
    
    
    /// <summary>
    /// The marker interfaces give the page read-only session access. It derives straight from Page,
    /// so all its logic sits in the render method below.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configvmwareserver_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Casts the request's profile to DefaultProfile, so it throws if the context holds a
        /// profile of another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops handlers such as Page_Load from being wired up by name; here
        /// output is produced through the render delegate set in __BuildControlContent2.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Typed access to the running application instance; the cast throws if it is not
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Hides Page.Master behind the asset_master type. The render code casts this result again,
        /// to assetmaster, to reach the license.
        /// </summary>
        public asset_master Master {
            get {
                return ((asset_master)(base.Master));
            }
        }
        
        /// <summary>
        /// Set once the first instance has loaded the shared resource and dependency list, so later
        /// instances skip that work.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Shared by every instance: the page's static markup block, read by
        /// WriteUTF8ResourceString at fixed offsets.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped list of the files this page depends on, attached to each instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public configvmwareserver_aspx() {
            this.AppRelativeVirtualPath = "~/configvmwareserver.aspx";
            if ((global::ASP.configvmwareserver_aspx.__initialized == false)) {
                global::ASP.configvmwareserver_aspx.__stringResource = this.ReadStringResource();
                // The page itself plus both master pages and their code files; all five are
                // attached as dependencies of every instance.
                string[] dependencies = new string[5];
                dependencies[0] = "~/configvmwareserver.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                global::ASP.configvmwareserver_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configvmwareserver_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Content for the assethead slot: nothing is added, so that region stays empty.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
        }

        /// <summary>
        /// Content for the assetdetail slot: instead of child controls, the container renders
        /// through __RenderContent2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes the whole detail region from the request's assetid, maindet and subdet values.
        /// The subdet values Vmwareserver and Productinfo pick a section; any other value leaves
        /// just the tab header and the closing markup.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\n    ");

            // Checked before the host is loaded or any markup beyond a newline is written.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetsView);

            // One-based count of rows actually written. Even values get the ne class, so the
            // first, third and fifth rows are unstyled and the second and fourth are styled.
            int i = 1;
            // assetid must parse as an int, because int.Parse throws on a missing or non-numeric
            // value before any table markup is written. The host is loaded even when the license
            // check below hides the data, and it stays null when no host is linked to the asset.
            LS.Models.vCenter.Esxi host = new LS.Controllers.vCenter.VCenterHostController(new LS.DAL.VmwareRepository()).GetHostByAssetId(int.Parse(Request["assetid"]));

            LS.Models.vCenter.VmwareProductInfo productinfo = null;

            // Writes the 580-long slice of the cached static markup starting at offset 22848;
            // offset and length must match the resource loaded in the constructor.
            this.WriteUTF8ResourceString(__w, 22848, 580, true);
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/vmware16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\n\n                                        </span>\n                                        <a href=\"configvmwareserver.aspx?AssetID=");
            // assetid goes into the link URL-encoded and maindet HTML-encoded, so both tabs carry
            // the current values back when clicked.
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
            __w.Write("&amp;subdet=Vmwareserver&amp;long=1\" class=\"");
            __w.Write(LS.General.getSubclass("Vmwareserver"));
            __w.Write("\">Esxi server</a>\n                                    </td>\n                                    <td valign=\"middle\">\n                                        <span class=\"small\">\n                                            <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\n\n                                        </span>\n                                        <a href=\"configvmwareserver.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["maindet"]));
            __w.Write("&amp;subdet=Productinfo&amp;long=1\" class=\"");
            __w.Write(LS.General.getSubclass("Productinfo"));
            this.WriteUTF8ResourceString(__w, 23428, 266, true);


            // Without feature access, Server.Execute inlines the FeatureError page's output,
            // passing the VMware feature's enum value. In that case neither table is rendered, and
            // the message after the table is suppressed too.
            if (!((assetmaster)Master).license.HasAccessToFeatures())
            {

                __w.Write("\n            <tr>\n                <td>\n                    ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Enums.Feature.VMware);

                __w.Write("\n                </td>\n            </tr>\n        ");


            }
            else
            {
                // The host table appears only when a host was found and the Vmwareserver tab is
                // selected.
                if (host != null)
                {
                    if (Request["subdet"] == "Vmwareserver")
                    {

                        __w.Write("\n                <tr>\n                    <td>\n                        <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\n                            ");

                        // DeclaredOnly limits the rows to properties declared on Esxi itself,
                        // leaving out anything inherited.
                        var properties = typeof(LS.Models.vCenter.Esxi).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                        // Lower-case names of key and link properties kept out of the table.
                        // Property names are lower-cased before the lookup, so casing in the model
                        // does not matter.
                        var filteredProperties = new List<string>
                                                     {
                                                         "id",
                                                         "datacenterid",
                                                         "datastoreid",
                                                         "assetid",
                                                         "vmwareid",
                                                         "assettype",
                                                         "datastoreclusterid",
                                                         "numguests",
                                                         "internalkey",
                                                         "esxiclusterid"
                                                     }; 
                        // Rows come out in alphabetical property-name order, not declaration
                        // order.
                        foreach (var prop in properties.OrderBy(x => x.Name))
                        {
                            // A property is skipped when it is null, renders to an empty string,
                            // or is on the filter list. Skipped properties do not advance i, so
                            // the striping stays regular.
                            if (prop.GetValue(host, null) != null && !string.IsNullOrEmpty(prop.GetValue(host, null).ToString()) && !filteredProperties.Contains(prop.Name.ToLower(CultureInfo.InvariantCulture)))
                            {
                                // Names ending in mb, in any case, lose those two letters before
                                // being split into words for the label; for example, FreeSpaceMB
                                // is labelled from FreeSpace. Only the label changes, and the
                                // value prints as is.
                                var ismb = prop.Name.ToLower().EndsWith("mb");
                                __w.Write("\n                                    <tr ");
                                if (i % 2 == 0)
                                {
                                    __w.Write("class=\"ne\"");
                                }
                                this.WriteUTF8ResourceString(__w, 23694, 270, true);
                                __w.Write(System.Web.HttpUtility.HtmlEncode(ismb ? (LS.Strings.CamelCaseSplit(prop.Name.Substring(0, prop.Name.Length - 2))) : LS.Strings.CamelCaseSplit(prop.Name)));
                                __w.Write(":&nbsp;</b></td>\n                                        <td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">\n                                        \n                                            ");

                                // A nullable DateTime passes the null check above, and a boxed
                                // DateTime? with a value unboxes as DateTime, so the cast holds.
                                // The format string is the current user's.
                                if (prop.PropertyType == typeof(DateTime) || prop.PropertyType == typeof(DateTime?))
                                {
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)prop.GetValue(host, null)).ToString(LS.User.Current().DateTimeFormat)));
                                    __w.Write("\n                                            ");
                                } 
                                else if (prop.Name.ToLower() == "hostmaxvirtualdiskcapacity" || prop.Name.ToLower() == "memorysize")
                                {
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.FormatMemory(prop.GetValue(host, null).ToString(), true)));
                                    __w.Write("\n                                            ");
                                } 
                                else if (prop.PropertyType == typeof(bool) || prop.PropertyType == typeof(bool?))
                                {
                                    // Booleans print as yes or no. As with dates, the nullable
                                    // case holds because nulls were filtered out above.
                                    __w.Write(System.Web.HttpUtility.HtmlEncode((bool)prop.GetValue(host, null) ? "yes" : "no"));
                                    __w.Write("\n                                            ");
                                } 
                                else
                                {
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(prop.GetValue(host, null).ToString()));
                                    __w.Write("\n                                            ");
                                } 
                                __w.Write("\n                                        </td>\n                                        <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\n                                    </tr>\n                                    ");
                                i++;
                            }
                        }

                        __w.Write("\n                        </table>\n                    </td>\n                </tr>\n            ");

                    }
                    
                }
                {
                    // A separate block: since subdet has one value, at most one of the two tables
                    // is written per request.
                    if (host != null)
                    {
                        if (Request["subdet"] == "Productinfo")
                        {
                            // Product info is looked up by the host's VmwareId, so it needs a host
                            // first. Otherwise productinfo stays null, which the message check
                            // after the table relies on.
                            productinfo = new LS.Controllers.vCenter.VCenterHostController(new LS.DAL.VmwareRepository()).GetProductInfoByHostId(host.VmwareId);

                            if (productinfo != null)
                            {

                                __w.Write("\n                    <tr>\n                        <td>\n                            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\n                                ");

                                // The same reflection listing as the host table, but with a
                                // shorter filter list, no memory-formatting branch and the same
                                // striping counter.
                                var properties = typeof(LS.Models.vCenter.VmwareProductInfo).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                                var filteredProperties = new List<string>
                                                     {
                                                         "id",
                                                         "vcenterid"
                                                     };
   
                                foreach (var prop in properties.OrderBy(x => x.Name))
                                {
                                    if (prop.GetValue(productinfo, null) != null && !string.IsNullOrEmpty(prop.GetValue(productinfo, null).ToString()) && !filteredProperties.Contains(prop.Name.ToLower(CultureInfo.InvariantCulture)))
                                    {
                                        var ismb = prop.Name.ToLower().EndsWith("mb");
                                        __w.Write("\n                                        <tr ");
                                        if (i % 2 == 0)
                                        {
                                            __w.Write("class=\"ne\"");
                                        }
                                        this.WriteUTF8ResourceString(__w, 23964, 278, true);
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(ismb ? (LS.Strings.CamelCaseSplit(prop.Name.Substring(0, prop.Name.Length - 2))) : LS.Strings.CamelCaseSplit(prop.Name)));
                                        __w.Write(":&nbsp;</b></td>\n                                            <td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">\n                                        \n                                                ");

                                        if (prop.PropertyType == typeof(DateTime) || prop.PropertyType == typeof(DateTime?))
                                        {
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)prop.GetValue(productinfo, null)).ToString(LS.User.Current().DateTimeFormat)));
                                            __w.Write("\n                                                ");
                                        } 
                                        else if (prop.PropertyType == typeof(bool) || prop.PropertyType == typeof(bool?))
                                        {
                                            __w.Write(System.Web.HttpUtility.HtmlEncode((bool)prop.GetValue(productinfo, null) ? "yes" : "no"));
                                            __w.Write("\n                                                ");
                                        } 
                                        else
                                        {
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(prop.GetValue(productinfo, null).ToString()));
                                            __w.Write("\n                                                ");
                                        } 
                                        __w.Write("\n                                            </td>\n                                            <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\n                                        </tr>\n                                        ");
                                        i++;
                                    }
                                }

                                __w.Write("\n                            </table>\n                        </td>\n                    </tr>\n                ");

                            }
                            
                        }
                        
                    }
                    
                }
                
            }

            // Closes the table opened in the static header markup.
            __w.Write("\n    </table>\n    \n    ");

            if (((assetmaster)Master).license.HasAccessToFeatures())
            {
                // The message appears only under the same license condition, and only for a
                // selected tab that produced no data. With Productinfo selected and no host,
                // productinfo was never fetched, so the message still shows.
                if ((host == null && Request["subdet"] == "Vmwareserver") || (productinfo == null && Request["subdet"] == "Productinfo"))
                {

                    __w.Write("\n        <div style=\"padding: 10px;\">No information found.</div>\n    ");


                }
            }

        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configvmwareserver_aspx __ctrl) {
            // Page settings: asset.master supplies the layout, and view state and event validation
            // are off.
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Each template wraps one build method and is registered under the assethead or
            // assetdetail placeholder name.
            System.Web.UI.ITemplate __tmp_content_assethead = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1));
            this.AddContentTemplate("assethead", __tmp_content_assethead);
            System.Web.UI.ITemplate __tmp_content_assetdetail = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2));
            this.AddContentTemplate("assetdetail", __tmp_content_assetdetail);
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must come before __BuildControlTree and rendering, because WriteUTF8ResourceString
            // reads through this pointer, which starts at offset 0.
            this.SetStringResourcePointer(global::ASP.configvmwareserver_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configvmwareserver_aspx.__fileDependencies);
            // Turns on request validation for the form, query string and cookie values as they are
            // read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 619296017;
        }
    }
}
