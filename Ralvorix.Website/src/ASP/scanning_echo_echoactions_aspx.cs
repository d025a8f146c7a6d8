/*
 * Answers popup requests for DalteLor groups by rendering one fragment chosen by the "action"
 * request value. FrameworkInitialize builds six HtmlForm children in a fixed order and replaces
 * normal page rendering with RenderPage. RenderPage then renders a single child picked by its
 * index, or writes group markup itself, so the build order and those indexes must stay in step.
 * Group data comes from the base class's ViewModel, and the request values "groupid" and "groupId"
 * select which group is excluded from replacement lists. Like the other page, static resources are
 * loaded once in the constructor and attached in FrameworkInitialize.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;
using LS.Models;

namespace ASP
{
    /// <summary>
    /// Handler that answers AJAX popup requests for DalteLor groups. Each request selects a single
    /// fragment through the "action" query value, and the other forms are built but not rendered.
    /// </summary>
    public class scanning_echo_echoactions_aspx : global::Scanning_Echo_EchoActions, System.Web.SessionState.IRequiresSessionState, IHttpHandler
    {
        /// <summary>
        /// Static flag shared by all instances, so loading runs only on the first construction.
        /// </summary>
        private static bool initialized;
        /// <summary>
        /// String resource shared by every instance and attached in FrameworkInitialize for the
        /// WriteUTF8ResourceString calls.
        /// </summary>
        private static object stringResource;
        /// <summary>
        /// Dependency list read once and added to every instance.
        /// </summary>
        private static object fileDependencies;
        // The popup forms of the markup.
        protected HtmlForm frmselectgroupurls, frmdeleteasset, Form1, delgrpfrm, delgrpfrm2, Form2;

        public scanning_echo_echoactions_aspx()
        {
            AppRelativeVirtualPath = "~/Scanning/Echo/EchoActions.aspx";
            if (!initialized)
            {
                stringResource = ReadStringResource();
                // Two entries: the markup file and its code file.
                string[] dependencies = new string[2];
                dependencies[0] = "~/Scanning/Echo/EchoActions.aspx";
                dependencies[1] = "~/Scanning/Echo/EchoActions.aspx.cs";
                fileDependencies = GetWrappedFileDependencies(dependencies);
                initialized = true;
            }
        }

        /// <summary>
        /// Multipart forms get post and multipart/form-data; otherwise Method and Enctype keep the
        /// HtmlForm defaults. Every form built here gets the frmConfigPopup class.
        /// </summary>
        private static HtmlForm CreatePopupForm(string id, bool multipart)
        {
            HtmlForm form = new HtmlForm();
            form.ID = id;
            if (multipart)
            {
                form.Method = "post";
                form.Enctype = "multipart/form-data";
            }
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            return form;
        }

        /// <summary>
        /// Stores the form in its field so the base class can reach it. A render delegate draws its
        /// content from ViewModel.Urls at render time rather than at build time.
        /// </summary>
        private HtmlForm BuildSelectGroupUrlsForm()
        {
            HtmlForm form = CreatePopupForm("frmselectgroupurls", true);
            frmselectgroupurls = form;
            form.SetRenderMethodDelegate(RenderSelectGroupUrlsForm);
            return form;
        }

        private void RenderSelectGroupUrlsForm(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n        ");
            // An empty Urls list produces only the italic notice instead of the table.
            if (ViewModel.Urls.Count > 0)
            {
                writer.Write("\n            <table id=\"addurltogrouptbl\">\n                ");
                foreach (ScanServer url in ViewModel.Urls)
                {
                    // Encoded once and reused for data-id, id, label target, title and text. The
                    // label's for matches the checkbox id, for example "selecturlsrv1" for server
                    // "srv1", so clicking the name toggles the box.
                    string serverName = HttpUtility.HtmlEncode(url.ServerName);
                    writer.Write("\n                    <tr>\n                        <td>\n                            <input type=\"checkbox\" data-id=\"");
                    writer.Write(serverName);
                    writer.Write("\" id=\"selecturl");
                    writer.Write(serverName);
                    writer.Write("\"/>\n                        </td>\n                        <td>\n                            <label for=\"selecturl");
                    writer.Write(serverName);
                    writer.Write("\" title=\"");
                    writer.Write(serverName);
                    writer.Write("\">");
                    writer.Write(serverName);
                    writer.Write("</label>\n                        </td>\n                    </tr>\n                ");
                }
                writer.Write("\n            </table>\n            ");
            }
            else
            {
                writer.Write(" \n                <span style=\"font-style: italic\">No extra scanservers available.</span>\n            ");
            }
            // Written in both branches, so the selectedexistingurls field is always part of the
            // form.
            writer.Write(" \n        <input type=\"hidden\" id=\"selectedexistingurls\" name=\"selectedexistingurls\"/>\n    ");
        }

        /// <summary>
        /// Static forms use a single LiteralControl because their markup does not depend on data.
        /// </summary>
        private HtmlForm BuildDeleteAssetForm()
        {
            HtmlForm form = CreatePopupForm("frmdeleteasset", true);
            frmdeleteasset = form;
            IParserAccessor parser = form;
            parser.AddParsedSubObject(new LiteralControl("\n        <table>\n            <tr>\n                <td colspan=\"2\">\n                    This will delete the echo asset.\n                </td>\n            </tr>\n        </table>\n    "));
            return form;
        }

        private HtmlForm BuildAddGroupForm()
        {
            HtmlForm form = CreatePopupForm("Form1", true);
            Form1 = form;
            IParserAccessor parser = form;
            parser.AddParsedSubObject(new LiteralControl("\n    <label style=\"margin-right: 15px;\">Group name</label>\n    <input type=\"text\" name=\"echogroupname\" style=\"width: 250px;\" class=\"nospecialsigns\"/>\n"));
            return form;
        }

        private HtmlForm BuildDeleteEmptyGroupForm()
        {
            // Not multipart, so this confirmation form keeps the default method and encoding, and
            // it posts an empty newgroupid.
            HtmlForm form = CreatePopupForm("delgrpfrm", false);
            delgrpfrm = form;
            IParserAccessor parser = form;
            parser.AddParsedSubObject(new LiteralControl("\n            Are you sure you want to delete this group?\n            <input type=\"hidden\" name=\"newgroupid\" id=\"newgroupid\" value=\"\"/>\n        "));
            return form;
        }

        private HtmlForm BuildDeleteGroupWithAssetsForm()
        {
            HtmlForm form = CreatePopupForm("delgrpfrm2", false);
            delgrpfrm2 = form;
            form.SetRenderMethodDelegate(RenderDeleteGroupWithAssetsForm);
            return form;
        }

        /// <summary>
        /// Lists every group except the one named by the "groupid" request value as radio buttons.
        /// They share the name newgroupid, so only one replacement can be chosen. The request value
        /// is parsed on each pass, so a missing or malformed value makes Guid.Parse throw.
        /// </summary>
        private void RenderDeleteGroupWithAssetsForm(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n            <p style=\"font-style: italic\">Select a replacement group for the DalteLor assets in this group</p>\n            <table id=\"othergroupselection\">\n                <tbody>\n                    ");
            foreach (DalteLorGroup group in ViewModel.Groups)
            {
                if (group.DalteLorGroupID == Guid.Parse(Request["groupid"]))
                {
                    continue;
                }

                // The encoded id serves as the radio id suffix, its value and the label target.
                string groupId = HttpUtility.HtmlEncode(group.DalteLorGroupID);
                writer.Write("\n                        <tr>\n                            <td>\n                                <input type=\"radio\" name=\"newgroupid\" id=\"newgrp");
                writer.Write(groupId);
                writer.Write("\" value=\"");
                writer.Write(groupId);
                writer.Write("\"/>\n                            </td>\n                            <td>\n                                <label for=\"newgrp");
                writer.Write(groupId);
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(group.Name));
                writer.Write("</label>\n                            </td>\n                        </tr>\n                    ");
            }
            writer.Write("\n                </tbody>\n            </table>\n        ");
        }

        /// <summary>
        /// Built without CreatePopupForm, so this form has no frmConfigPopup class and no multipart
        /// settings.
        /// </summary>
        private HtmlForm BuildMoveToGroupForm()
        {
            HtmlForm form = new HtmlForm();
            Form2 = form;
            form.ID = "Form2";
            form.SetRenderMethodDelegate(RenderMoveToGroupForm);
            return form;
        }

        private void RenderMoveToGroupForm(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n            ");
            // A missing groupId falls back to the empty Guid. Every group is then kept unless one
            // has the empty Guid as its id.
            string groupIdText = Request["groupId"] ?? Guid.Empty.ToString();
            Guid groupId = Guid.Parse(groupIdText);
            List<DalteLorGroup> otherGroups = ViewModel.Groups.Where(x => x.DalteLorGroupID != groupId).ToList();
            // With no other group, the inline script removes the dialog's OK button and the early
            // return leaves out the select.
            if (otherGroups.Count == 0)
            {
                writer.Write("\n                <script>\n                    $(\"#dialogOK\").remove();\n                </script>\n                <span>There are no other groups to move these assets to.</span>\n            ");
                return;
            }

            writer.Write("\n                <select id=\"targetGroupId\" name=\"targetGroupId\" style=\"width: 200px;\">\n                    ");
            foreach (DalteLorGroup group in otherGroups)
            {
                writer.Write("\n                                <option value=\"");
                // The Guid value is written directly, not HTML-encoded.
                writer.Write(group.DalteLorGroupID);
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(group.Name));
                writer.Write("</option>\n                            ");
            }
            writer.Write("\n                </select>\n            ");
        }

        /// <summary>
        /// The children are added at indexes 0 to 5 in this order, and RenderPage uses those
        /// indexes. Setting a render delegate on the page means the children are not rendered
        /// automatically; RenderPage decides which one appears.
        /// </summary>
        private void BuildControlTree(scanning_echo_echoactions_aspx page)
        {
            InitializeCulture();
            IParserAccessor parser = page;
            parser.AddParsedSubObject(BuildSelectGroupUrlsForm());
            parser.AddParsedSubObject(BuildDeleteAssetForm());
            parser.AddParsedSubObject(BuildAddGroupForm());
            parser.AddParsedSubObject(BuildDeleteEmptyGroupForm());
            parser.AddParsedSubObject(BuildDeleteGroupWithAssetsForm());
            parser.AddParsedSubObject(BuildMoveToGroupForm());
            page.SetRenderMethodDelegate(RenderPage);
        }

        private void RenderPage(HtmlTextWriter writer, Control container)
        {
            // Three headers turn off caching, so every popup request rebuilds its fragment instead
            // of reusing a cached copy.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

            string action = Request["action"];

            // Every branch requires !IsPostBack, so a postback writes nothing here. GroupInfo sits
            // outside the else-if chain, but because "action" holds a single value, at most one
            // branch runs.
            if (!IsPostBack && action == "GroupInfo")
            {
                RenderGroupInfo(writer);
            }

            if (!IsPostBack && action == "GroupAssets")
            {
                writer.Write("\n    <div class=\"echoGroupPanel\" data-groupid=\"");
                writer.Write(HttpUtility.HtmlEncode(ViewModel.Group.DalteLorGroupID));
                writer.Write("\">\n        ");
                if (ViewModel.Group.Default)
                {
                    writer.Write("\n            <div class=\"infoBlock\" style=\"margin-bottom: 10px;\"><img src=\"");
                    writer.Write(General.PathPrefix());
                    writer.Write("images/lightbulb_new.png\" alt=\"info\"/><span>All new DalteLor assets will be put into the default group.</span></div>\n        ");
                }
                // The assets list is produced by EchoAssets.aspx in the same request, for this
                // group with fixed sort and order values.
                Server.Execute(General.PathPrefix() + "Scanning/Echo/EchoAssets.aspx?groupid=" + ViewModel.Group.DalteLorGroupID + "&sort=2&order=ASC");
                writer.Write("\n    </div>\n");
            }
            else if (!IsPostBack && action == "AddGroupUrls")
            {
                // The script is split into two stored segments around the license check, which
                // chooses the body written between them.
                WriteUTF8ResourceString(writer, 23014, 266, true);
                if (!License.HasAccessToFeatures())
                {
                    writer.Write("\n            CustomAlert(\"This feature is disabled for your license type.\", \"Warning\", \"warning\");\n            ");
                }
                else
                {
                    writer.Write(" return true; ");
                }
                WriteUTF8ResourceString(writer, 23280, 457, true);
                // Index 0 is frmselectgroupurls.
                container.Controls[0].RenderControl(writer);
                writer.Write("\n");
            }
            else if (!IsPostBack && action == "DeleteAsset")
            {
                container.Controls[1].RenderControl(writer);
                writer.Write("\n");
            }
            else if (!IsPostBack && action == "AddGroup")
            {
                container.Controls[2].RenderControl(writer);
                writer.Write("\n");
            }

            if (!IsPostBack && action == "DeleteGroup")
            {
                // A group with no assets gets a plain Yes/No confirmation using form 3. Otherwise
                // form 4 asks for a replacement group, and its script preselects the first radio.
                // Both cases return early.
                if (ViewModel.GroupAssets.Count == 0)
                {
                    writer.Write("\n        <script type=\"text/javascript\">\n            $(document).ready(function () {\n                $('#dialogOK span').html('Yes');\n                $('#dialogCancel span').html('No');\n            });\n        </script>\n        ");
                    container.Controls[3].RenderControl(writer);
                    writer.Write("\n    ");
                    return;
                }
                writer.Write("\n        <script type=\"text/javascript\">\n            $(document).ready(function () {\n                $('#othergroupselection tbody tr:first-child input').prop('checked', true);\n            });\n        </script>\n        ");
                container.Controls[4].RenderControl(writer);
                writer.Write("\n    ");
                return;
            }

            // MoveToGroup also needs feature access; without it nothing is written.
            if (!IsPostBack && action == "MoveToGroup" && License.HasAccessToFeatures())
            {
                container.Controls[5].RenderControl(writer);
                writer.Write("\n");
            }
        }

        /// <summary>
        /// Writes the group settings panel: the enabled toggle, the schedule picker and, when there
        /// are several scan servers, the sortable URL list.
        /// </summary>
        private void RenderGroupInfo(HtmlTextWriter writer)
        {
            string groupId = HttpUtility.HtmlEncode(ViewModel.Group.DalteLorGroupID);

            writer.Write("\n    <script type=\"text/javascript\">\n        $(document).ready(function () {\n            makeUrlsSortable();\n        });\n    </script>\n    <div class=\"echoGroupPanel\" data-groupid=\"");
            writer.Write(groupId);
            writer.Write("\">\n        <div class=\"echoGroupContent\">\n            <table class=\"echoGroupTable\">\n                ");
            // The default group gets no Enabled checkbox.
            if (!ViewModel.Group.Default)
            {
                writer.Write("\n                    <tr>\n                        <td style=\"width: 100px;\">\n                            <label for=\"enableGroup");
                writer.Write(groupId);
                writer.Write("\">Enabled:</label>\n                        </td>\n                        <td>\n                            <input type=\"checkbox\" class=\"enableGroup\" id=\"enableGroup");
                writer.Write(groupId);
                writer.Write("\" data-groupid=\"");
                writer.Write(groupId);
                writer.Write("\" ");
                // Checked only when the group's status is Enabled; any other state leaves it
                // unchecked.
                if (ViewModel.Group.Status == DalteLorGroupState.Enabled)
                {
                    writer.Write("checked=\"checked\"");
                }
                writer.Write(">\n                        </td>\n                    </tr>\n                    \n                    ");
            }
            writer.Write("\n                <tr>\n                    <td colspan=\"3\">\n                        <div class=\"infoBlock\">\n                            <table><tr><td><img src=\"");
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 21485, 450, true);
            writer.Write(groupId);
            // The "None selected" option with value 0 comes before the schedule rows.
            writer.Write("\">\n                            <option value=\"0\">None selected...</option>\n                            ");
            foreach (DataRow schedule in ViewModel.Schedules.Rows)
            {
                writer.Write("\n                                <option value=\"");
                writer.Write(HttpUtility.HtmlEncode(schedule["ScheduleID"]));
                writer.Write("\" ");
                // The DBNull check runs first, so a null ScheduleID never reaches the int cast and
                // never counts as selected.
                if (schedule["ScheduleID"] != DBNull.Value && ViewModel.Group.ScheduleID == (int)schedule["ScheduleID"])
                {
                    writer.Write("selected");
                }
                writer.Write(">\n                                ");
                writer.Write(HttpUtility.HtmlEncode(schedule["ScheduleName"]));
                writer.Write("\n                                </option>               \n                            ");
            }
            writer.Write("\n                        </select>\n                    </td>\n                    <td>\n                        <a href=\"/deployment/deploymentSchedules.aspx\">Adjust schedules</a>\n                    </td>\n                </tr>\n                ");
            // With zero or one scan server row, the URL list and its hidden field are left out
            // entirely.
            if (ViewModel.Scanservers.Rows.Count > 1)
            {
                writer.Write("\n                    <tr>\n                        <td colspan=\"3\">\n                            <div class=\"infoBlock\" style=\"margin-top: 10px;\">\n                                <table><tr><td><img src=\"");
                writer.Write(General.PathPrefix());
                WriteUTF8ResourceString(writer, 21935, 781, true);
                writer.Write(General.PathPrefix());
                WriteUTF8ResourceString(writer, 22716, 298, true);
                foreach (DalteLorGroupUrl url in ViewModel.Group.Urls)
                {
                    string serverName = HttpUtility.HtmlEncode(url.ServerName);
                    writer.Write("\n                                    <li data-id=\"");
                    writer.Write(serverName);
                    writer.Write("\" class=\"draggable\" style=\"padding: 2px 0;\">\n                                        <img alt=\"drag\" src=\"");
                    writer.Write(General.PathPrefix());
                    writer.Write("images/drag.png\" style=\"vertical-align: middle\" width=\"12\" height=\"12\"/>\n                                        <span class=\"addgroupurl\" title=\"");
                    writer.Write(serverName);
                    writer.Write("\" style=\"vertical-align: middle\">");
                    writer.Write(serverName);
                    writer.Write("</span>\n                                        ");
                    // Entries whose ServerName equals the first URL's name get no delete link.
                    // Example: A, B, C gives links for B and C only. Urls[0] is read only inside
                    // the loop, so an empty list is never indexed.
                    if (url.ServerName != ViewModel.Group.Urls[0].ServerName)
                    {
                        writer.Write("<a href=\"#\" class=\"delgroupurl\"><img alt=\"\" width=\"10\" height=\"10\" src=\"");
                        writer.Write(General.PathPrefix());
                        writer.Write("images/delete.png\" style=\"vertical-align: middle; margin-top: -1px;\"/></a>");
                    }
                    writer.Write("\n                                    </li>\n                                ");
                }
                writer.Write("\n                            </ul>\n                            <input type=\"hidden\" id=\"selectedgroupurls\" name=\"selectedgroupurls\"/>\n                        </td>\n                    </tr>\n                ");
            }
            writer.Write("\n            </table>\n        </div>\n    </div>\n");
        }

        /// <summary>
        /// The resource pointer is set before BuildControlTree, whose render delegates later read
        /// stored segments. ValidateInput comes last and applies to request values read afterward.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(stringResource, 0);
            BuildControlTree(this);
            AddWrappedFileDependencies(fileDependencies);
            Request.ValidateInput();
        }
    }
}
