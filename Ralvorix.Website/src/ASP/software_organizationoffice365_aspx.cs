/*
 * Renders the Office 365 organization detail page for the tenant named by the tenantid request
 * value, inside the Software master page. The constructor loads the shared string resource and the
 * file dependency list into static fields the first time it runs. FrameworkInitialize then points
 * the page at that resource, builds the control tree and registers the dependencies. The control
 * tree attaches two content templates whose render delegates write the head markup and the main
 * body directly to the writer. The body picks one of four outputs: a missing-tenant block, a
 * feature error, a not-found block, or the full detail view with tables and report iframes.
 */
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    /// <summary>
    /// IRequiresSessionState makes ASP.NET load session state for each request this handler serves.
    /// Organization comes from the base class; both render methods read it and must cope with it
    /// being null.
    /// </summary>
    public class software_organizationoffice365_aspx : Software_OrganizationOffice365, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Set after the first constructor run, so the resource read and dependency wrapping happen
        /// once and later instances reuse the static fields.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Shared UTF-8 string resource holding the large markup blocks; every
        /// WriteUTF8ResourceString call below copies an offset and length slice of it to the
        /// writer.
        /// </summary>
        private static object __stringResource;
        /// <summary>
        /// Wrapped list of the page, master and code-behind files, attached to each instance in
        /// FrameworkInitialize so the framework can track changes to any of them.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode]
        public software_organizationoffice365_aspx()
        {
            // Set outside the initialization check, so every instance gets its virtual path and
            // not just the first one.
            base.AppRelativeVirtualPath = "~/Software/OrganizationOffice365.aspx";
            if (!__initialized)
            {
                __stringResource = this.ReadStringResource();
                // The page, both master pages and each one's code file; the list must change if
                // the page moves to another master.
                string[] dependencies = new string[] { "~/Software/OrganizationOffice365.aspx", "~/main.master", "~/main.master.cs", "~/Software/Software.master", "~/Software/Software.master.cs", "~/Software/OrganizationOffice365.aspx.cs" };
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl)
        {
            // The content control renders nothing of its own; this delegate makes it call
            // __RenderContent1 when it is rendered.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderContent1));
        }

        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write("\n    <title>Office 365 - ");
            // Organization may be null here, so the title falls back to an empty name instead of
            // throwing; the main body handles that case separately.
            __w.Write(System.Web.HttpUtility.HtmlEncode((this.Organization == null ? "" : this.Organization.Displayname)));
            __w.Write("</title>\n    <link href=\"");
            __w.Write(LS.General.PathPrefix());
            base.WriteUTF8ResourceString(__w, 45334, 2201, true);
            // The request's tenantid value is written into a script that ends on the next line by
            // calling addClass("active"); the script's start comes from the resource block written
            // just before.
            __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["tenantid"]));
            __w.Write("\").addClass(\"active\");\n        });\n    </script>\n");
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderContent2));
        }

        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write("\n    ");
            // Checks run in a fixed order: missing tenantid, then license, then organization
            // lookup. An unlicensed install therefore sees the feature error even for a tenant
            // that exists, and the detail view renders only when all three checks pass.
            if (string.IsNullOrEmpty(base.Request["tenantid"]))
            {
                // An empty or absent tenantid writes one fixed resource block and nothing else.
                base.WriteUTF8ResourceString(__w, 47535, 273, true);
            }
            else if (!((LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License)).HasAccessToFeatures())
            {
                __w.Write("\n        <div style=\"margin: 15px; float: left;\">\n            ");
                // Runs the FeatureError page within this request, with assetpage=1 and feature=18
                // in its query string, instead of rendering any organization data.
                base.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=18");
                __w.Write("\n        </div>\n    ");
            }
            else if (this.Organization == null)
            {
                // A tenantid was given but no organization is loaded for it; writes a fixed
                // resource block.
                base.WriteUTF8ResourceString(__w, 47808, 276, true);
            }
            else
            {
                // Detail view: fixed resource blocks alternate with the site path prefix, the
                // encoded display name and the tenant id, and the optional property rows follow.
                base.WriteUTF8ResourceString(__w, 48084, 438, true);
                __w.Write(LS.General.PathPrefix());
                base.WriteUTF8ResourceString(__w, 48522, 473, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.Displayname));
                base.WriteUTF8ResourceString(__w, 48995, 295, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.TenantId));
                base.WriteUTF8ResourceString(__w, 49290, 708, true);
                __w.Write(LS.General.PathPrefix());
                base.WriteUTF8ResourceString(__w, 49998, 283, true);
                __w.Write(LS.General.PathPrefix());
                base.WriteUTF8ResourceString(__w, 50281, 275, true);
                __w.Write(LS.General.PathPrefix());
                base.WriteUTF8ResourceString(__w, 50556, 279, true);
                __w.Write(LS.General.PathPrefix());
                base.WriteUTF8ResourceString(__w, 50835, 273, true);
                __w.Write(LS.General.PathPrefix());
                base.WriteUTF8ResourceString(__w, 51108, 277, true);
                __w.Write(LS.General.PathPrefix());
                base.WriteUTF8ResourceString(__w, 51385, 282, true);
                __w.Write(LS.General.PathPrefix());
                base.WriteUTF8ResourceString(__w, 51667, 921, true);
                // Each optional row below is written only when its value is non-empty (strings) or
                // HasValue (nullables). A tenant with no City simply has no City row, and every
                // shown value is HTML-encoded.
                if (!string.IsNullOrEmpty(this.Organization.Country))
                {
                    __w.Write("\n                                            <tr>\n                                                <td align=\"right\" valign=\"top\"><strong>Country:</strong>&nbsp;</td>\n                                                <td align=\"left\" class=\"stippel\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.Country));
                    __w.Write("</td>\n                                            </tr>\n                                        ");
                }
                if (!string.IsNullOrEmpty(this.Organization.CountryName))
                {
                    __w.Write("\n                                            <tr>\n                                                <td align=\"right\" valign=\"top\"><strong>Country Name:</strong>&nbsp;</td>\n                                                <td align=\"left\" class=\"stippel\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.CountryName));
                    __w.Write("</td>\n                                            </tr>\n                                        ");
                }
                if (!string.IsNullOrEmpty(this.Organization.City))
                {
                    __w.Write("\n                                            <tr>\n                                                <td align=\"right\" valign=\"top\"><strong>City:</strong>&nbsp;</td>\n                                                <td align=\"left\" class=\"stippel\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.City));
                    __w.Write("</td>\n                                            </tr>\n                                        ");
                }
                if (this.Organization.PostalCode.HasValue)
                {
                    __w.Write("\n                                            <tr>\n                                                <td align=\"right\" valign=\"top\"><strong>Postal Code:</strong>&nbsp;</td>\n                                                <td align=\"left\" class=\"stippel\">");
                    // PostalCode is a nullable value type, so the object overload of HtmlEncode
                    // formats the boxed number once HasValue has been checked.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.PostalCode));
                    __w.Write("</td>\n                                            </tr>\n                                        ");
                }
                if (!string.IsNullOrEmpty(this.Organization.State))
                {
                    __w.Write("\n                                            <tr>\n                                                <td align=\"right\" valign=\"top\"><strong>State:</strong>&nbsp;</td>\n                                                <td align=\"left\" class=\"stippel\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.State));
                    __w.Write("</td>\n                                            </tr>\n                                        ");
                }
                if (!string.IsNullOrEmpty(this.Organization.Street))
                {
                    __w.Write("\n                                            <tr>\n                                                <td align=\"right\" valign=\"top\"><strong>Street:</strong>&nbsp;</td>\n                                                <td align=\"left\" class=\"stippel\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.Street));
                    __w.Write("</td>\n                                            </tr>\n                                        ");
                }
                if (!string.IsNullOrEmpty(this.Organization.TelephoneNumber))
                {
                    // This row opens with a resource block instead of an inline literal; the value
                    // and closing tags match the other rows.
                    base.WriteUTF8ResourceString(__w, 52588, 256, true);
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.TelephoneNumber));
                    __w.Write("</td>\n                                            </tr>\n                                        ");
                }
                if (this.Organization.DirSyncEnabled.HasValue)
                {
                    __w.Write("\n                                            <tr>\n                                                <td align=\"right\" valign=\"top\"><strong>Directory Sync:</strong>&nbsp;</td>\n                                                <td align=\"left\" class=\"stippel\">");
                    // A null flag skips the row entirely, unlike the domain flags below, where
                    // null turns into "no".
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.DirSyncEnabled.Value ? "Enabled" : "Disabled"));
                    __w.Write("</td>\n                                            </tr>\n                                        ");
                }
                if (this.Organization.CompanyLastDirSyncTime.HasValue)
                {
                    base.WriteUTF8ResourceString(__w, 52844, 259, true);
                    // Formatted with the current user's DateTimeFormat, so the same sync time can
                    // read differently per user; an invalid format string would throw
                    // FormatException here.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.CompanyLastDirSyncTime.Value.ToString(LS.User.Current().DateTimeFormat)));
                    __w.Write("</td>\n                                            </tr>\n                                        ");
                }
                __w.Write("\n                                        <tr>\n                                            <td align=\"right\" valign=\"top\"><strong>Last Scanned:</strong>&nbsp;</td>\n                                            <td align=\"left\" class=\"stippel\">");
                // LastScan is formatted directly with no HasValue check, so this row is written
                // for every organization.
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.LastScan.ToString(LS.User.Current().DateTimeFormat)));
                base.WriteUTF8ResourceString(__w, 53103, 361, true);
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/administrator.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Global Administrators (");
                // The count in the header is written even when it is zero; the table or the "no
                // administrators" message is chosen next.
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.Administrators.Count));
                __w.Write(")\n                        </div>\n                        <div>\n                            ");
                if (this.Organization.Administrators.Count > 0)
                {
                    // The resource block opens the table that the loop fills one row per
                    // administrator; the tbody and table are closed after the loop.
                    base.WriteUTF8ResourceString(__w, 53464, 790, true);
                    int num = 0;
                    foreach (LS.Models.Office365.Office365Administrator administrator in this.Organization.Administrators)
                    {
                        __w.Write("\n                                            <tr ");
                        // The pre-increment numbers the first row 1, so rows 1, 3 and 5 get class
                        // ne and rows 2 and 4 get none, which alternates the row style.
                        if ((++num % 2) != 0)
                        {
                            __w.Write("class=\"ne\"");
                        }
                        __w.Write(">\n                                                <td class=\"lef\">\n                                                    <img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/administrator.png\" width=\"10\" height=\"10\"/>\n                                                </td>\n                                                <td class=\"lef\">\n                                                    ");
                        // A profile link is written only when both Userdomain and Username are
                        // non-empty; otherwise the display name is plain encoded text. The same
                        // two values are URL-encoded into the href query and into the rel value as
                        // u||domain||user.
                        if (!string.IsNullOrEmpty(administrator.Userdomain) && !string.IsNullOrEmpty(administrator.Username))
                        {
                            __w.Write("\n                                                        <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("User.aspx?username=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(administrator.Username));
                            __w.Write("&userdomain=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(administrator.Userdomain));
                            __w.Write("\" class=\"popup\" rel=\"u||");
                            __w.Write(System.Web.HttpUtility.UrlEncode(administrator.Userdomain));
                            __w.Write("||");
                            __w.Write(System.Web.HttpUtility.UrlEncode(administrator.Username));
                            __w.Write("\" style=\"color: #0084B4;\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(administrator.DisplayName));
                            __w.Write("</a>\n                                                    ");
                        }
                        else
                        {
                            __w.Write(System.Web.HttpUtility.HtmlEncode(administrator.DisplayName));
                            __w.Write("\n                                                    ");
                        }
                        __w.Write("\n                                                </td>\n                                                <td class=\"lef\">");
                        // IsLicensed is a plain bool, so it always shows yes or no.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(administrator.IsLicensed ? "yes" : "no"));
                        __w.Write("</td>\n                                                <td class=\"lef\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(administrator.Mail));
                        __w.Write("</td>\n                                                <td width=\"100%\" class=\"lef\">&nbsp;</td>\n                                            </tr>\n                                        ");
                    }
                    __w.Write("\n                                    </tbody>\n                                </table>\n                            ");
                }
                else
                {
                    __w.Write("\n                                <span style=\"padding-left: 5px;\">No global administrators found.</span>\n                            ");
                }
                __w.Write("\n                        </div>\n                        <br/>\n                        \n                        <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\">\n                            <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/domain.gif\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Domains (");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Organization.Domains.Count));
                __w.Write(")\n                        </div>\n                        <div>\n                            ");
                // Same layout as the administrators section: a header count, then either a table
                // or a "No domains found" message.
                if (this.Organization.Domains.Count > 0)
                {
                    // Opens the domain table from the resource block; rows below use the same
                    // odd-row striping as the administrators table.
                    base.WriteUTF8ResourceString(__w, 54254, 1339, true);
                    int num2 = 0;
                    foreach (LS.Models.Office365.Office365Domain domain in this.Organization.Domains)
                    {
                        __w.Write("\n                                            <tr ");
                        if ((++num2 % 2) != 0)
                        {
                            __w.Write("class=\"ne\"");
                        }
                        __w.Write(">\n                                                <td class=\"lef\" style=\"white-space: nowrap;\">\n                                                    <img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/domain.gif\" width=\"10\" height=\"10\"/>\n                                                </td>\n                                                <td class=\"lef\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(domain.DomainName));
                        __w.Write("</td>\n                                                <td class=\"lef\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(domain.AuthenticationType));
                        __w.Write("</td>\n                                                <td class=\"lef\">");
                        // Null and false both render as "no"; only true gives "yes". For example,
                        // IsDefault null shows "no". The local text is reused for each of the five
                        // flags in turn.
                        string text = ((!domain.IsAdminManaged.HasValue || !domain.IsAdminManaged.Value) ? "no" : "yes");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(text));
                        __w.Write("</td>\n                                                <td class=\"lef\">");
                        text = ((!domain.IsDefault.HasValue || !domain.IsDefault.Value) ? "no" : "yes");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(text));
                        __w.Write("</td>\n                                                <td class=\"lef\">");
                        text = ((!domain.IsInitial.HasValue || !domain.IsInitial.Value) ? "no" : "yes");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(text));
                        __w.Write("</td>\n                                                <td class=\"lef\">");
                        text = ((!domain.IsRoot.HasValue || !domain.IsRoot.Value) ? "no" : "yes");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(text));
                        __w.Write("</td>\n                                                <td class=\"lef\">");
                        text = ((!domain.IsVerified.HasValue || !domain.IsVerified.Value) ? "no" : "yes");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(text));
                        __w.Write("</td>\n                                                <td class=\"lef\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(domain.SupportedServices));
                        __w.Write("</td>\n                                                <td width=\"100%\" class=\"lef\">&nbsp;</td>\n                                            </tr>\n                                        ");
                    }
                    __w.Write("\n                                    </tbody>\n                                </table>\n                            ");
                }
                else
                {
                    __w.Write("\n                            <span style=\"padding-left: 5px;\">No domains found.</span>   \n                            ");
                }
                __w.Write("\n                        </div>\n                        <br/>\n                        \n                    ");
                // Keeps only users whose PasswordPolicies equals exactly "DisableStrongPassword",
                // using case-sensitive ordinal string equality; a null policy never matches.
                // ToList evaluates the filter once, so Count and the loop below share one result.
                List<LS.Models.Office365.Office365User> list = this.Organization.Users.Where<LS.Models.Office365.Office365User>(x => x.PasswordPolicies == "DisableStrongPassword").ToList<LS.Models.Office365.Office365User>();
                __w.Write("\n                        <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\">\n                            <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/user.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Users With Strong Password Enforcement Disabled (");
                __w.Write(System.Web.HttpUtility.HtmlEncode(list.Count));
                __w.Write(")\n                        </div>\n                        <div>\n                            ");
                if (list.Count > 0)
                {
                    // Opens the users table; the rows use the same striping and the same link rule
                    // as the administrators.
                    base.WriteUTF8ResourceString(__w, 55593, 698, true);
                    int num3 = 0;
                    foreach (LS.Models.Office365.Office365User user in list)
                    {
                        __w.Write("\n                                            <tr ");
                        if ((++num3 % 2) != 0)
                        {
                            __w.Write("class=\"ne\"");
                        }
                        __w.Write(">\n                                                <td class=\"lef\">\n                                                    <img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/user.png\" width=\"10\" height=\"10\"/>\n                                                </td>\n                                                <td class=\"lef\">\n                                                    ");
                        // Links only when both Userdomain and Username are present, as in the
                        // administrators table; otherwise the display name is plain text.
                        if (!string.IsNullOrEmpty(user.Userdomain) && !string.IsNullOrEmpty(user.Username))
                        {
                            __w.Write("\n                                                        <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("User.aspx?username=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(user.Username));
                            __w.Write("&userdomain=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(user.Userdomain));
                            __w.Write("\" class=\"popup\" rel=\"u||");
                            __w.Write(System.Web.HttpUtility.UrlEncode(user.Userdomain));
                            __w.Write("||");
                            __w.Write(System.Web.HttpUtility.UrlEncode(user.Username));
                            __w.Write("\" style=\"color: #0084B4;\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(user.DisplayName));
                            __w.Write("</a>\n                                                    ");
                        }
                        else
                        {
                            __w.Write(System.Web.HttpUtility.HtmlEncode(user.DisplayName));
                            __w.Write("\n                                                    ");
                        }
                        __w.Write("\n                                                </td>\n                                                <td class=\"lef\" >");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(user.UserPrincipalName));
                        __w.Write("</td>\n                                                <td width=\"100%\" class=\"lef\">&nbsp;</td>\n                                            </tr>\n                                        ");
                    }
                    __w.Write("\n                                    </tbody>\n                                </table>\n                            ");
                }
                else
                {
                    __w.Write("\n                            <span style=\"padding-left: 5px;\">No users with strong password enforcement disabled found.</span>\n                            ");
                }
                // Six panels, organizationdata2 to organizationdata7, start hidden with display
                // none. Each embeds ReportInsert.aspx with a report name in det, the tenant id in
                // @tenantid and a title.
                __w.Write("\n                        </div>\n                        <br/>\n                    </div>\n                    \n                    <div id=\"organizationdata2\" class=\"organizationdata\" style=\"display: none;\">\n                        <iframe src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("ReportInsert.aspx?det=web50Office365TenantGroups&@tenantid=");
                // TenantId is converted with ToString and URL-encoded, so it is safe to embed in
                // the query string whatever its underlying type.
                __w.Write(System.Web.HttpUtility.UrlEncode(this.Organization.TenantId.ToString()));
                __w.Write("&title=Groups\"></iframe>\n                    </div>\n                    \n                    <div id=\"organizationdata3\" class=\"organizationdata\" style=\"display: none;\">\n                        <iframe src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("ReportInsert.aspx?det=web50Office365TenantLicenses&@tenantid=");
                __w.Write(System.Web.HttpUtility.UrlEncode(this.Organization.TenantId.ToString()));
                __w.Write("&title=Licenses\"></iframe>\n                    </div>\n                    \n                    <div id=\"organizationdata4\" class=\"organizationdata\" style=\"display: none;\">\n                        <iframe src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("ReportInsert.aspx?det=web50Office365TenantUsers&@tenantid=");
                __w.Write(System.Web.HttpUtility.UrlEncode(this.Organization.TenantId.ToString()));
                __w.Write("&title=Users\"></iframe>\n                    </div>\n                    \n                    <div id=\"organizationdata5\" class=\"organizationdata\" style=\"display: none;\">\n                        <iframe src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("ReportInsert.aspx?det=web50Office365TenantMailboxes&@tenantid=");
                __w.Write(System.Web.HttpUtility.UrlEncode(this.Organization.TenantId.ToString()));
                __w.Write("&title=Mailboxes\"></iframe>\n                    </div>\n                    \n                    <div id=\"organizationdata6\" class=\"organizationdata\" style=\"display: none;\">\n                        <iframe src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("ReportInsert.aspx?det=web50Office365TenantContacts&@tenantid=");
                __w.Write(System.Web.HttpUtility.UrlEncode(this.Organization.TenantId.ToString()));
                __w.Write("&title=Contacts\"></iframe>\n                    </div>\n                    \n                    <div id=\"organizationdata7\" class=\"organizationdata\" style=\"display: none;\">\n                        <iframe src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("ReportInsert.aspx?det=web50Office365TenantActiveSyncDevices&@tenantid=");
                __w.Write(System.Web.HttpUtility.UrlEncode(this.Organization.TenantId.ToString()));
                // This title literal already carries %20 for its spaces because, unlike the tenant
                // id, it is not passed through UrlEncode.
                __w.Write("&title=Active%20Sync%20Devices\"></iframe>\n                    </div>\n                </td>\n            </tr>\n        </table>\n    ");
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(software_organizationoffice365_aspx __ctrl)
        {
            __ctrl.Title = "";
            // MasterPageFile has to be set during initialization; ASP.NET rejects a change after
            // PreInit, so it cannot move to a later page event.
            __ctrl.MasterPageFile = "~/Software/Software.master";
            this.InitializeCulture();
            // HeadContent and MainContent must match ContentPlaceHolder IDs in the master page
            // chain. Each builder calls the matching __BuildControlContent method when the content
            // is instantiated, and that method only installs a render delegate.
            base.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(__BuildControlContent1)));
            base.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(__BuildControlContent2)));
            System.Web.UI.IParserAccessor accessor = __ctrl;
            // Whitespace literals from outside the content regions, kept as parsed children of the
            // page.
            accessor.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            accessor.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The resource pointer must be set before any render method runs, because every
            // WriteUTF8ResourceString call reads its slices from it.
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            base.AddWrappedFileDependencies(__fileDependencies);
            // Turns on request validation, so reading Request["tenantid"] during rendering throws
            // HttpRequestValidationException when the value looks like markup.
            base.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            return -482960653;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            // Defers entirely to the Page pipeline, which runs FrameworkInitialize, the page
            // lifecycle and rendering.
            base.ProcessRequest(context);
        }
    }
}
