/*
 * Renders an Office 365 user's details page as raw HTML by overriding Render, writing every
 * element straight to the HtmlTextWriter. Render first checks the cached license, then requires
 * Office365UserData, and then calls six section renderers in a fixed order: user information,
 * organization and domain, mailboxes, groups, licenses and assigned plans. The user, domain and
 * single-mailbox sections walk an object's public properties by reflection in name order, skip
 * empty values, and label each row by splitting the property name. The list sections share small
 * row and cell helpers. Every section reads the same Office365UserData object.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.Models.Office365;

public partial class UserOffice365 : PageController
{
    private const string OrganizationHeaderMarkup = "";
    private const string OrganizationTableMarkup = "";
    private const string DomainTableMarkup = "";
    private const string DomainColumnBreakMarkup = "";
    private const string MailboxListHeaderMarkup = "";
    private const string GroupListHeaderMarkup = "";
    private const string LicenseListHeaderMarkup = "";
    private const string AssignedPlanListHeaderMarkup = "";

    /// <summary>
    /// Closes the current inner table and its cell, then opens a new top-aligned cell holding a
    /// fresh inner table. Property lists write it to begin a new column.
    /// </summary>
    private const string ColumnBreakMarkup =
        "\n                </table>\n            </td>\n            <td valign=\"top\" class=\"stipleft\">\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\n";

    /// <summary>
    /// Property names left out of the generic user listing. Groups, Licenses, AssignedPlans,
    /// Domain, Mailboxes and Organization get their own sections below, and the manager user name
    /// and domain are used only to build the manager link.
    /// </summary>
    private static readonly string[] HiddenUserProperties =
    {
        "UserId", "Groups", "Licenses", "AssignedPlans", "Domain", "Mailboxes",
        "Organization", "ManagerUserdomain", "ManagerUsername", "OrganizationId"
    };

    /// <summary>
    /// Render never calls base.Render, so the page's output is only what is written here. Without
    /// feature access, the FeatureError page is executed with a feature id in its query string, and
    /// nothing else is written.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        if (!((LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License)).HasAccessToFeatures())
        {
            Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + 18);
            return;
        }

        // Every section renderer dereferences Office365UserData without a check of its own, so
        // this guard must come before them.
        if (Office365UserData == null)
        {
            writer.Write("\n    Office 365 user data missing.\n");
            return;
        }

        // Sections appear on the page in exactly this call order.
        RenderUserInformation(writer);
        RenderOrganizationAndDomain(writer);
        RenderMailboxes(writer);
        RenderGroups(writer);
        RenderLicenses(writer);
        RenderAssignedPlans(writer);
    }

    /// <summary>
    /// Sorts alphabetically by property name, which fixes the row order within each reflected
    /// section and decides which properties fall into each ten-row column.
    /// </summary>
    private static List<PropertyInfo> GetSortedProperties(object item)
    {
        return item.GetType().GetProperties().OrderBy(x => x.Name).ToList();
    }

    /// <summary>
    /// Callers filter out null values first, so the later (bool)value cast works for both types: a
    /// boxed bool? that has a value unboxes as a plain bool.
    /// </summary>
    private static bool IsBoolean(PropertyInfo property)
    {
        return property.PropertyType == typeof(bool?) || property.PropertyType == typeof(bool);
    }

    /// <summary>
    /// The returned string ends inside an open img src attribute, right after the path prefix. The
    /// caller's next write must therefore start with the image path and then close the tag.
    /// </summary>
    private static string CbarHeader()
    {
        return "\n<div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img src=\"" + LS.General.PathPrefix();
    }

    private static void WriteIcon(HtmlTextWriter writer, string image)
    {
        writer.Write("\n<img alt=\"\" src=\"" + LS.General.PathPrefix() + image + "\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;\n");
    }

    /// <summary>
    /// Odd rows get class "ne", giving alternating row styles. Callers pass ++row starting from 0,
    /// so rows 1, 3, 5 are marked and rows 2, 4 are not.
    /// </summary>
    private static void WriteRowStart(HtmlTextWriter writer, int row, string image)
    {
        writer.Write("\n<tr ");
        if (row % 2 != 0)
        {
            writer.Write("class=\"ne\"");
        }
        // Every list row starts with a 10x10 icon cell before its data cells.
        writer.Write(">\n<td class=\"lef\" style=\"white-space: nowrap;\"><img alt=\"\" src=\"" + LS.General.PathPrefix() + image + "\" width=\"10\" height=\"10\"/></td>");
    }

    /// <summary>
    /// The value is HTML-encoded from its string form, so a null value becomes an empty cell.
    /// </summary>
    private static void WriteCell(HtmlTextWriter writer, object value)
    {
        writer.Write("\n<td class=\"lef\" style=\"white-space: nowrap;\">" + HttpUtility.HtmlEncode(value) + "</td>");
    }

    private static void WriteNumberCell(HtmlTextWriter writer, object value)
    {
        writer.Write("\n<td class=\"lef\" style=\"white-space: nowrap; text-align: right;\">" + HttpUtility.HtmlEncode(value) + "</td>");
    }

    /// <summary>
    /// The same encoded address serves as both the mailto target and the visible link text.
    /// </summary>
    private static void WriteMailCell(HtmlTextWriter writer, string mail)
    {
        writer.Write("\n<td class=\"lef\" style=\"white-space: nowrap;\"><a href=\"mailto:" + HttpUtility.HtmlEncode(mail) + "\">" + HttpUtility.HtmlEncode(mail) + "</a></td>");
    }

    private static void WriteRowEnd(HtmlTextWriter writer)
    {
        // A final full-width empty cell takes up the leftover width, so the data columns stay as
        // narrow as their content.
        writer.Write("\n<td width=\"100%\" class=\"lef\">&nbsp;</td>\n</tr>\n");
    }

    /// <summary>
    /// The label goes in unencoded and the value must already be encoded, so callers pass
    /// HtmlEncode output as encodedValue.
    /// </summary>
    private static void WriteOrganizationRow(HtmlTextWriter writer, string label, string encodedValue)
    {
        writer.Write("\n<tr>\n<td align=\"right\" valign=\"top\"><strong>" + label + ":</strong>&nbsp;</td>\n<td align=\"left\" class=\"stippel\">" + encodedValue + "</td>\n</tr>\n");
    }

    private void RenderUserInformation(HtmlTextWriter writer)
    {
        // Counts only the rows actually written. Skipped properties do not advance it, so each
        // column holds ten visible rows.
        int column = 0;
        writer.Write("\n<div class=\"cbar\" style=\"margin: -1px 0px 0px 0px;\"><img src=\"" + LS.General.PathPrefix() + "images/user.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;User Information</div>\n");
        writer.Write("\n<table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\n<tr>\n<td valign=\"top\">\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\n");

        foreach (PropertyInfo property in GetSortedProperties(Office365UserData))
        {
            object value = property.GetValue(Office365UserData, null);
            string name = property.Name;

            // Properties that are null, have an empty string form, or are in the hidden list
            // produce no row and are not counted.
            if (value == null || string.IsNullOrEmpty(value.ToString()) || HiddenUserProperties.Contains(name))
                continue;
            // When a manager display name exists, that row already shows the manager, so the UPN
            // row is dropped. If the display name is empty, it is filtered out above and the UPN
            // row is shown instead. Either way, at most one "Manager" row appears.
            if (name == "ManagerUpn" && !string.IsNullOrEmpty(Office365UserData.ManagerDisplayName))
                continue;
            // The administrator flag is shown only when it is true.
            if (name == "IsGlobalAdministrator" && !(bool)value)
                continue;

            // The name is shortened before the label is built, so the label comes from
            // "RefreshTokensValidFrom".
            if (name == "RefreshTokensValidFromDateTime")
            {
                name = "RefreshTokensValidFrom";
            }

            // The break is written before the 1st, 11th, 21st visible row, and so on. For example,
            // 23 visible properties give columns of 10, 10 and 3 rows.
            if (column++ % 10 == 0)
            {
                writer.Write(ColumnBreakMarkup);
            }

            // Both manager properties share the label "Manager". Every other label is the property
            // name split by LS.Strings.CamelCaseSplit.
            string label = name == "ManagerUpn" || name == "ManagerDisplayName" ? "Manager" : LS.Strings.CamelCaseSplit(name);
            writer.Write("\n<tr>\n<td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\n<strong>" + HttpUtility.HtmlEncode(label) + ":</strong>&nbsp;\n</td>\n");
            writer.Write("<td align=\"left\" class=\"stippel\" style=\"");
            // Only the distinguished name may wrap, capped at 400px. All other values stay on one
            // line.
            writer.Write(name == "DistinguishedName" ? "white-space: normal; max-width: 400px; word-wrap: break-word;" : "white-space: nowrap;");
            writer.Write("\">\n");

            // The status icon is written before the value text. A disabled strong-password policy
            // gets an error icon, and only an enabled account gets a check icon.
            if (name == "IsGlobalAdministrator")
            {
                WriteIcon(writer, "images/administrator.png");
            }
            else if (name == "PasswordPolicies" && value.ToString() == "DisableStrongPassword")
            {
                WriteIcon(writer, "images/sign_error.png");
            }
            else if (name == "AccountEnabled" && (bool)value)
            {
                WriteIcon(writer, "images/check-circle.png");
            }

            // Booleans print as "yes" or "no", and dates use the current user's DateTimeFormat.
            // These type checks come before the name-based cases, so the type wins.
            if (IsBoolean(property))
            {
                writer.Write(HttpUtility.HtmlEncode((bool)value ? "yes" : "no"));
            }
            else if (property.PropertyType == typeof(DateTime?) || property.PropertyType == typeof(DateTime))
            {
                writer.Write(HttpUtility.HtmlEncode(((DateTime)value).ToString(LS.User.Current().DateTimeFormat)));
            }
            else if (name == "Mail")
            {
                writer.Write("\n<a href=\"mailto:" + HttpUtility.HtmlEncode(value) + "\">" + HttpUtility.HtmlEncode(value) + "</a>\n");
            }
            else if (name == "Department")
            {
                // Links to a department report. The tenant id goes in as a query parameter, or as
                // an empty string when the user has no Organization.
                writer.Write("\n<a href=\"" + LS.General.PathPrefix() + "Report/report.aspx?det=web50Office365Department&title=Office365%20Department:%20"
                    + HttpUtility.UrlEncode(value.ToString())
                    + "&@tenantid=" + HttpUtility.UrlEncode(Office365UserData.Organization != null ? Office365UserData.Organization.TenantId.ToString() : "")
                    + "&@department=" + HttpUtility.UrlEncode(value.ToString())
                    + "\" title=\"" + HttpUtility.HtmlEncode(value) + "\">" + HttpUtility.HtmlEncode(value) + "</a>\n");
            }
            else if (name == "ManagerDisplayName")
            {
                // A link to the manager's user page is built only when both the manager domain and
                // user name are present. Otherwise the display name appears as plain encoded text.
                if (!string.IsNullOrEmpty(Office365UserData.ManagerUserdomain) && !string.IsNullOrEmpty(Office365UserData.ManagerUsername))
                {
                    writer.Write("\n<a href=\"" + LS.General.PathPrefix() + "User.aspx?username=" + HttpUtility.UrlEncode(Office365UserData.ManagerUsername)
                        + "&userdomain=" + HttpUtility.UrlEncode(Office365UserData.ManagerUserdomain)
                        + "\" class=\"popup\" rel=\"u||" + HttpUtility.UrlEncode(Office365UserData.ManagerUserdomain)
                        + "||" + HttpUtility.UrlEncode(Office365UserData.ManagerUsername)
                        + "\" style=\"color: #0084B4;\">" + HttpUtility.HtmlEncode(Office365UserData.ManagerDisplayName) + "</a>\n");
                }
                else
                {
                    writer.Write(HttpUtility.HtmlEncode(Office365UserData.ManagerDisplayName));
                }
            }
            else
            {
                writer.Write(HttpUtility.HtmlEncode(value));
            }

            writer.Write("\n</td>\n</tr>\n");
        }

        writer.Write("\n</table>\n</td>\n</tr>\n</table>\n<br/>\n");
    }

    private void RenderOrganizationAndDomain(HtmlTextWriter writer)
    {
        // With neither an organization nor a domain, the whole two-cell block is left out.
        if (Office365UserData.Organization == null && Office365UserData.Domain == null)
            return;

        // Puts the organization and the domain side by side in two cells of one row. Each cell is
        // written even when its content is absent, which keeps the layout fixed.
        writer.Write("\n<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\n<tr>\n<td valign=\"top\">\n");

        var organization = Office365UserData.Organization;
        if (organization != null)
        {
            writer.Write(CbarHeader());
            writer.Write(OrganizationHeaderMarkup);
            // Adds the organization page address with the tenant id URL-encoded, then writes the
            // encoded display name as the header text.
            writer.Write(LS.General.PathPrefix() + "Software/OrganizationOffice365.aspx?tenantid=" + HttpUtility.UrlEncode(organization.TenantId.ToString()) + "\">");
            writer.Write(HttpUtility.HtmlEncode(organization.Displayname));
            writer.Write(OrganizationTableMarkup);
            writer.Write(HttpUtility.HtmlEncode(organization.TenantId));
            writer.Write("</td>\n</tr>\n");

            // Optional fields get a row only when set: strings when non-empty, nullable values
            // when HasValue.
            if (!string.IsNullOrEmpty(organization.Country))
                WriteOrganizationRow(writer, "Country", HttpUtility.HtmlEncode(organization.Country));
            if (!string.IsNullOrEmpty(organization.CountryName))
                WriteOrganizationRow(writer, "Country Name", HttpUtility.HtmlEncode(organization.CountryName));
            if (!string.IsNullOrEmpty(organization.City))
                WriteOrganizationRow(writer, "City", HttpUtility.HtmlEncode(organization.City));
            if (organization.PostalCode.HasValue)
                WriteOrganizationRow(writer, "Postal Code", HttpUtility.HtmlEncode(organization.PostalCode));
            if (!string.IsNullOrEmpty(organization.State))
                WriteOrganizationRow(writer, "State", HttpUtility.HtmlEncode(organization.State));
            if (!string.IsNullOrEmpty(organization.Street))
                WriteOrganizationRow(writer, "Street", HttpUtility.HtmlEncode(organization.Street));
            if (!string.IsNullOrEmpty(organization.TelephoneNumber))
                WriteOrganizationRow(writer, "Telephone Number", HttpUtility.HtmlEncode(organization.TelephoneNumber));
            if (organization.DirSyncEnabled.HasValue)
                WriteOrganizationRow(writer, "Directory Sync", HttpUtility.HtmlEncode(organization.DirSyncEnabled.Value ? "Enabled" : "Disabled"));
            if (organization.CompanyLastDirSyncTime.HasValue)
                WriteOrganizationRow(writer, "Last Directory Sync", HttpUtility.HtmlEncode(organization.CompanyLastDirSyncTime.Value.ToString(LS.User.Current().DateTimeFormat)));

            // Last Scanned is always written, because LastScan is formatted directly with no
            // HasValue check.
            WriteOrganizationRow(writer, "Last Scanned", HttpUtility.HtmlEncode(organization.LastScan.ToString(LS.User.Current().DateTimeFormat)));
            writer.Write("\n</table>\n<br/>\n");
        }

        writer.Write("\n</td>\n<td valign=\"top\">\n");

        // Walks the domain's properties the same way as the user section, skipping the id fields
        // and breaking to a new column every ten visible rows.
        if (Office365UserData.Domain != null)
        {
            int column = 0;
            writer.Write(CbarHeader());
            writer.Write("images/domain.gif\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Domain</div>\n");
            writer.Write(DomainTableMarkup);

            foreach (PropertyInfo property in GetSortedProperties(Office365UserData.Domain))
            {
                object value = property.GetValue(Office365UserData.Domain, null);
                string name = property.Name;

                if (value == null || string.IsNullOrEmpty(value.ToString()) || name == "OrganizationId" || name == "DomainId")
                    continue;

                if (column++ % 10 == 0)
                {
                    writer.Write(DomainColumnBreakMarkup);
                }

                writer.Write("\n<tr>\n<td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>" + HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(name)) + ":</strong>&nbsp;</td>\n");
                writer.Write("<td align=\"left\" class=\"stippel\" style=\"white-space: nowrap;\">\n");
                if (IsBoolean(property))
                {
                    writer.Write(HttpUtility.HtmlEncode((bool)value ? "yes" : "no"));
                }
                else
                {
                    writer.Write(HttpUtility.HtmlEncode(value));
                }
                writer.Write("\n</td>\n</tr>\n");
            }

            writer.Write("\n</table>\n</td>\n</tr>\n</table>\n<br/>\n");
        }

        writer.Write("\n</td>\n</tr>\n</table>\n");
    }

    private void RenderMailboxes(HtmlTextWriter writer)
    {
        // Writes nothing when there are no mailboxes.
        if (Office365UserData.Mailboxes.Count <= 0)
            return;

        writer.Write(CbarHeader());
        writer.Write("images/mail.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Mailbox");
        // Turns the heading into "Mailboxes" when there is more than one.
        writer.Write(HttpUtility.HtmlEncode(Office365UserData.Mailboxes.Count > 1 ? "es" : ""));
        writer.Write("</div>\n");

        // A single mailbox is shown as a reflected property table. Two or more are shown as a list
        // with one row per mailbox.
        if (Office365UserData.Mailboxes.Count == 1)
        {
            int column = 0;
            object mailbox = Office365UserData.Mailboxes[0];
            writer.Write("\n<table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\n<tr>\n<td valign=\"top\">\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\n");

            foreach (PropertyInfo property in GetSortedProperties(mailbox))
            {
                object value = property.GetValue(mailbox, null);
                string name = property.Name;

                // Ids and the user principal name are skipped here, as is any empty value.
                if (value == null || string.IsNullOrEmpty(value.ToString()) || name == "OrganizationId" || name == "MailboxId" || name == "UserPrincipalName")
                    continue;

                if (column++ % 10 == 0)
                {
                    writer.Write(ColumnBreakMarkup);
                }

                writer.Write("\n<tr>\n<td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>" + HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(name)) + ":</strong>&nbsp;</td>\n");
                writer.Write("<td align=\"left\" class=\"stippel\" style=\"white-space: nowrap;\">\n");
                if (IsBoolean(property))
                {
                    writer.Write(HttpUtility.HtmlEncode((bool)value ? "yes" : "no"));
                }
                else if (name == "PrimaryEmail")
                {
                    writer.Write("\n<a href=\"mailto:" + HttpUtility.HtmlEncode(value.ToString()) + "\">" + HttpUtility.HtmlEncode(value.ToString()) + "</a>\n");
                }
                else
                {
                    writer.Write(HttpUtility.HtmlEncode(value));
                }
                writer.Write("\n</td>\n</tr>\n");
            }

            writer.Write("\n</table>\n</td>\n</tr>\n</table>\n");
        }
        else
        {
            writer.Write(MailboxListHeaderMarkup);
            int row = 0;
            // With three mailboxes, for example, rows 1 and 3 get the alternate style and row 2
            // does not.
            foreach (Office365Mailbox mailbox in Office365UserData.Mailboxes)
            {
                WriteRowStart(writer, ++row, "images/globe-green.png");
                WriteCell(writer, mailbox.DisplayName);
                WriteCell(writer, mailbox.Alias);
                WriteMailCell(writer, mailbox.PrimaryEmail);
                WriteCell(writer, mailbox.EmailAddresses);
                WriteCell(writer, mailbox.RecipientType);
                WriteCell(writer, mailbox.RecipientTypeDetails);
                WriteRowEnd(writer);
            }
            writer.Write("\n</tbody>\n</table>\n</div>\n");
        }

        writer.Write("\n<br/>\n");
    }

    private void RenderGroups(HtmlTextWriter writer)
    {
        if (Office365UserData.Groups.Count <= 0)
            return;

        writer.Write(CbarHeader());
        writer.Write(GroupListHeaderMarkup);
        int row = 0;
        foreach (Office365Group group in Office365UserData.Groups)
        {
            WriteRowStart(writer, ++row, "images/adgroup.png");
            // Each group name links to a group report keyed by GroupId, with the display name
            // URL-encoded into the title parameter.
            writer.Write("\n<td class=\"lef\" style=\"white-space: nowrap;\">\n<a href=\"" + LS.General.PathPrefix()
                + "Report/report.aspx?det=web50Office365Group&title=Office365%20Group:%20" + HttpUtility.UrlEncode(group.DisplayName)
                + "&@groupid=" + HttpUtility.UrlEncode(group.GroupId.ToString())
                + "\" title=\"" + HttpUtility.HtmlEncode(group.DisplayName) + "\">" + HttpUtility.HtmlEncode(group.DisplayName) + "</a>\n</td>");
            WriteCell(writer, group.Description);
            WriteCell(writer, group.GroupType);
            WriteMailCell(writer, group.Mail);
            WriteCell(writer, group.MailNickname);
            WriteCell(writer, group.ProxyAddresses);
            WriteRowEnd(writer);
        }
        writer.Write("\n</tbody>\n</table>\n</div>\n<br/>\n");
    }

    private void RenderLicenses(HtmlTextWriter writer)
    {
        if (Office365UserData.Licenses.Count <= 0)
            return;

        writer.Write(CbarHeader());
        writer.Write(LicenseListHeaderMarkup);
        int row = 0;
        foreach (Office365License license in Office365UserData.Licenses)
        {
            WriteRowStart(writer, ++row, "images/licensesm.gif");
            // Each license name links to a report of users holding that license, keyed by
            // LicenseId.
            writer.Write("\n<td class=\"lef\" style=\"white-space: nowrap;\">\n<a href=\"" + LS.General.PathPrefix()
                + "Report/report.aspx?det=web50Office365LicenseUsers&title=Office365%20Users%20With%20License:%20" + HttpUtility.UrlEncode(license.DisplayName)
                + "&@id=" + HttpUtility.HtmlEncode(license.LicenseId)
                + "\" title=\"" + HttpUtility.HtmlEncode(license.DisplayName) + "\">" + HttpUtility.HtmlEncode(license.DisplayName) + "</a>\n</td>");
            WriteCell(writer, license.SkuPartNumber);
            WriteCell(writer, license.CapabilityStatus);
            // Unit counts are right-aligned through WriteNumberCell. Text columns use WriteCell.
            WriteNumberCell(writer, license.ConsumedUnits);
            WriteNumberCell(writer, license.PrepaidUnitsEnabled);
            WriteNumberCell(writer, license.PrepaidUnitsSuspended);
            WriteNumberCell(writer, license.PrepaidUnitsWarning);
            WriteCell(writer, license.AppliesTo);
            WriteRowEnd(writer);
        }
        writer.Write("\n</tbody>\n</table>\n</div>\n<br/>\n");
    }

    private void RenderAssignedPlans(HtmlTextWriter writer)
    {
        if (Office365UserData.AssignedPlans.Count <= 0)
            return;

        writer.Write(CbarHeader());
        writer.Write(AssignedPlanListHeaderMarkup);
        int row = 0;
        foreach (Office365AssignedPlan plan in Office365UserData.AssignedPlans)
        {
            WriteRowStart(writer, ++row, "images/licensesm.gif");
            WriteCell(writer, plan.Service);
            WriteCell(writer, plan.CapabilityStatus);
            // The timestamp is formatted with the current user's DateTimeFormat before WriteCell
            // encodes it.
            WriteCell(writer, plan.AssignedTimeStamp.ToString(LS.User.Current().DateTimeFormat));
            WriteRowEnd(writer);
        }
        writer.Write("\n</tbody>\n</table>\n</div>\n<br/>\n");
    }
}
