using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// Scanning/Credentials/credentialsactions.aspx, the credentials page's dialogs (028's object factory creates it),
    /// on 028's code-behind, one dialog a request (?action=): the edit form (frmEditCredentials, on the Credentials row
    /// the code-behind loads), the add form (addcredfrm, with the
    /// ScanSSHLink password toggle) and the import form (importForm with FileText, posting to a hidden iframe). Each form
    /// posts back to its own address; LS.CF.Credentialsactions.Load saves and answers JSON. The fields are the ones Load
    /// reads (Savecred, Addcred, ImportCredentials). The other actions (delcred, delMapping, ...) write their answer from
    /// Load alone.
    /// </summary>
    public class scanning_credentials_credentialsactions_aspx : global::configuration_Credentials_credentialsactions, IHttpHandler
    {
        public scanning_credentials_credentialsactions_aspx()
        {
            this.AppRelativeVirtualPath = "~/Scanning/Credentials/credentialsactions.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }

        private void __BuildControlTree(scanning_credentials_credentialsactions_aspx __ctrl)
        {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(this.__BuildControlfrmEditCredentials());
            __parser.AddParsedSubObject(this.__BuildControladdcredfrm());
            __parser.AddParsedSubObject(this.__BuildControlimportForm());
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
        }

        private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\n\n");
            if (!IsPostBack && Request.QueryString["action"] == "editcred" && Credentials != null && Credentials.Rows.Count > 0) {
                __w.Write("\n");
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write("\n");
            } else if (!IsPostBack && Request["action"] == "addcred") {
                __w.Write("\n");
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("\n");
            } else if (!IsPostBack && Request["action"] == "loadimportcredentials") {
                __w.Write("\n");
                parameterContainer.Controls[2].RenderControl(__w);
                __w.Write("\n");
            }
            __w.Write("\n");
        }

        private HtmlForm __BuildControlfrmEditCredentials()
        {
            HtmlForm __ctrl = new HtmlForm();
            this.frmEditCredentials = __ctrl;
            __ctrl.ID = "frmEditCredentials";
            __ctrl.Attributes["class"] = "frmConfigPopup";
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderfrmEditCredentials));
            return __ctrl;
        }

        private void __RenderfrmEditCredentials(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\n    ");
            var cred = Credentials.Rows[0];
            int credType = Convert.ToInt32(cred["Credtype"]);
            int flags = cred["Flags"] == DBNull.Value ? 0 : Convert.ToInt32(cred["Flags"]);
            __w.Write("\n    <input type=\"hidden\" name=\"credtype\" value=\"");
            __w.Write(credType);
            __w.Write("\" />\n    <input type=\"hidden\" name=\"global\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(Request["global"]));
            __w.Write("\" />\n    <table>\n        <tr><td>Type</td><td id=\"labelType\">");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.CredentialTypeMethods.GetDescription((LS.Enums.CredentialType)credType)));
            __w.Write("</td></tr>\n        ");
            if (Request["global"] != "1") {
                __w.Write("\n        <tr><td>Name</td><td><input type=\"text\" id=\"name\" name=\"name\" maxlength=\"100\" style=\"width: 270px;\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(cred["Credname"]));
                __w.Write("\" class=\"required\" /></td></tr>\n        ");
            }
            __w.Write("\n        ");
            if (credType != (int)LS.Enums.CredentialType.SNMP) {
                __w.Write("\n        <tr><td>Login</td><td><input type=\"text\" id=\"login\" name=\"login\" maxlength=\"500\" style=\"width: 270px;\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(cred["Username"]));
                __w.Write("\" /></td></tr>\n        ");
            }
            __w.Write("\n        <tr><td>");
            __w.Write(credType == (int)LS.Enums.CredentialType.SNMP ? "Community string" : "Password");
            __w.Write("</td>\n            <td><input type=\"password\" id=\"password\" name=\"password\" maxlength=\"500\" style=\"width: 270px;\" value=\"*****\" /></td></tr>\n        ");
            if (credType == (int)LS.Enums.CredentialType.SNMP) {
                __w.Write("\n        <tr><td></td><td><label><input type=\"checkbox\" name=\"usesnmp1\" ");
                __w.Write(flags != 2 ? "checked=\"checked\"" : "");
                __w.Write(" /> SNMP v1</label>\n            <label><input type=\"checkbox\" name=\"usesnmp2\" ");
                __w.Write(flags != 1 ? "checked=\"checked\"" : "");
                __w.Write(" /> SNMP v2</label></td></tr>\n        ");
            } else if (credType == (int)LS.Enums.CredentialType.SNMPv3) {
                __w.Write("\n        <tr><td>Authentication</td><td><select id=\"authtype\" name=\"authtype\">\n            ");
                foreach (var auth in new[] { new[] { "0", "None" }, new[] { "1", "MD5" }, new[] { "2", "SHA" } }) {
                    __w.Write("\n            <option value=\"");
                    __w.Write(auth[0]);
                    __w.Write("\" ");
                    __w.Write((flags & 15).ToString() == auth[0] ? "selected=\"selected\"" : "");
                    __w.Write(">");
                    __w.Write(auth[1]);
                    __w.Write("</option>\n            ");
                }
                __w.Write("</select></td></tr>\n        <tr><td>Privacy</td><td><select id=\"privacytype\" name=\"privacytype\">\n            ");
                for (int privacy = 0; privacy <= 96; privacy += 16) {
                    __w.Write("\n            <option value=\"");
                    __w.Write(privacy);
                    __w.Write("\" ");
                    __w.Write((flags & 240) == privacy ? "selected=\"selected\"" : "");
                    __w.Write(">");
                    __w.Write(privacy == 0 ? "None" : "[lost: privacy protocol " + privacy / 16 + "]");
                    __w.Write("</option>\n            ");
                }
                __w.Write("</select></td></tr>\n        <tr><td>Encryption key</td><td><input type=\"password\" id=\"password2\" name=\"password2\" style=\"width: 270px;\" value=\"*****\" /></td></tr>\n        ");
            } else if (credType == (int)LS.Enums.CredentialType.SSHCertificate) {
                __w.Write("\n        <tr><td>Private key</td><td><textarea id=\"SSHKey\" name=\"SSHKey\" rows=\"6\" style=\"width: 270px;\">*****</textarea></td></tr>\n        <tr><td>Sudo password</td><td><input type=\"password\" id=\"passwordsudo\" name=\"passwordsudo\" style=\"width: 270px;\" value=\"*****\" /></td></tr>\n        ");
            } else if (credType == (int)LS.Enums.CredentialType.Azure) {
                __w.Write("\n        <tr><td>Application ID</td><td><input type=\"text\" id=\"appId\" name=\"appId\" style=\"width: 270px;\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(cred["AzureApplicationID"]));
                __w.Write("\" /></td></tr>\n        ");
            } else if (credType == (int)LS.Enums.CredentialType.Intune) {
                __w.Write("\n        <tr><td>Application ID</td><td><input type=\"text\" id=\"intuneAppId\" name=\"intuneAppId\" style=\"width: 270px;\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(cred["IntuneApplicationID"]));
                __w.Write("\" /></td></tr>\n        ");
            }
            __w.Write("\n    </table>\n    <span class=\"verror\"></span>\n    <input type=\"submit\" value=\"Save\" />\n");
        }

        private HtmlForm __BuildControladdcredfrm()
        {
            HtmlForm __ctrl = new HtmlForm();
            this.addcredfrm = __ctrl;
            __ctrl.ID = "addcredfrm";
            __ctrl.Method = "post";
            __ctrl.Attributes["class"] = "frmConfigPopup";
            ((IParserAccessor)__ctrl).AddParsedSubObject(this.__BuildControlScanSSHLink());
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Renderaddcredfrm));
            return __ctrl;
        }

        private CheckBox __BuildControlScanSSHLink()
        {
            CheckBox __ctrl = new CheckBox();
            this.ScanSSHLink = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "ScanSSHLink";
            __ctrl.CssClass = "togglePasswordMode";
            __ctrl.Text = "Show password";
            return __ctrl;
        }

        private void __Renderaddcredfrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\n    <table>\n        <tr><td>Type</td><td><select id=\"type\" name=\"type\">\n            ");
            foreach (var type in typeof(LS.Enums.CredentialType).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                                     .Where(f => f.IsDefined(typeof(System.ComponentModel.DescriptionAttribute), false))
                                     .Select(f => (LS.Enums.CredentialType)f.GetValue(null)).Distinct()) {
                __w.Write("\n            <option value=\"");
                __w.Write((int)type);
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(LS.Enums.CredentialTypeMethods.GetDescription(type)));
                __w.Write("</option>\n            ");
            }
            __w.Write(@"</select></td></tr>
        <tr><td>Name</td><td><input type=""text"" id=""name"" name=""name"" maxlength=""100"" style=""width: 270px;"" class=""required"" /></td></tr>
        <tr><td>Login</td><td><input type=""text"" id=""login"" name=""login"" maxlength=""500"" style=""width: 270px;"" /></td></tr>
        <tr><td>Password</td><td><input type=""password"" id=""password1"" name=""password"" maxlength=""500"" style=""width: 270px;"" /></td></tr>
        <tr><td></td><td>");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write(@"</td></tr>
        <tr><td>Encryption key (SNMP v3)</td><td><input type=""password"" id=""password2"" name=""password2"" style=""width: 270px;"" /></td></tr>
        <tr><td>Authentication (SNMP v3)</td><td><select id=""authtype"" name=""authtype""><option value=""0"">None</option><option value=""1"">MD5</option><option value=""2"">SHA</option></select></td></tr>
        <tr><td>Privacy (SNMP v3)</td><td><select id=""privacytype"" name=""privacytype""><option value=""0"">None</option>
            ");
            for (int privacy = 1; privacy <= 6; privacy++) {
                __w.Write("<option value=\"");
                __w.Write(privacy);
                __w.Write("\">[lost: privacy protocol ");
                __w.Write(privacy);
                __w.Write("]</option>");
            }
            __w.Write(@"</select></td></tr>
        <tr><td>SNMP (V1/V2)</td><td><label><input type=""checkbox"" name=""usesnmp1"" checked=""checked"" /> SNMP v1</label>
            <label><input type=""checkbox"" name=""usesnmp2"" checked=""checked"" /> SNMP v2</label></td></tr>
        <tr><td>Private key (SSH)</td><td><textarea id=""sshKey"" name=""sshKey"" rows=""6"" style=""width: 270px;""></textarea></td></tr>
        <tr><td>Sudo password (SSH)</td><td><input type=""password"" id=""passwordsudo"" name=""passwordsudo"" style=""width: 270px;"" /></td></tr>
        <tr><td>Application ID (Azure)</td><td><input type=""text"" id=""appId"" name=""appId"" style=""width: 270px;"" /></td></tr>
        <tr><td>Application ID (Intune)</td><td><input type=""text"" id=""intuneAppId"" name=""intuneAppId"" style=""width: 270px;"" /></td></tr>
    </table>
    <span class=""verror""></span>
    <input type=""submit"" value=""Add"" />
");
        }

        private HtmlForm __BuildControlimportForm()
        {
            HtmlForm __ctrl = new HtmlForm();
            this.importForm = __ctrl;
            __ctrl.ID = "importForm";
            __ctrl.Action = "credentialsactions.aspx?action=importcredentials";
            __ctrl.Method = "post";
            __ctrl.Enctype = "multipart/form-data";
            __ctrl.Target = "upload_target";
            IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(new LiteralControl("\n    <div>\n        <label>Import File (CSV)</label>\n        "));
            __parser.AddParsedSubObject(this.__BuildControlFileText());
            __parser.AddParsedSubObject(new LiteralControl("\n        <iframe id=\"upload_target\" name=\"upload_target\" style=\"width: 0; height: 0; border: 0px solid #fff;\"></iframe>\n        <input type=\"submit\" value=\"Import\" />\n    </div>\n"));
            return __ctrl;
        }

        private FileUpload __BuildControlFileText()
        {
            FileUpload __ctrl = new FileUpload();
            this.FileText = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "FileText";
            __ctrl.Attributes["accept"] = ".csv";
            return __ctrl;
        }
    }
}
