/*
 * Builds the page's control tree when the framework initializes it and writes out only the account
 * dialog, and only when the request's action asks for it. FrameworkInitialize calls
 * __BuildControlTree. That method adds the account form with its fifteen fields, then Form2 and
 * seven empty popup forms, storing each in the page field the code-behind reads. It then installs
 * __Render__control1 as the page's render method. Because that delegate replaces the page's
 * default rendering, the other forms are built as children but this page never writes them out.
 */
namespace ASP {
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The rest of the precompiled page whose account dialog is in HelpdeskEmailActions.aspx.AddEmailAccountForm.cs: the control tree with
    /// the forms and fields the code-behind declares, the account dialog (addemailaccountfrm, its fields in the order
    /// its render method takes them) and, for the other forms, empty forms. A GET of the add or edit account action
    /// shows the dialog; the other actions answer
    /// from LS.CF.HelpdeskEmailActions.Load.
    /// </summary>
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : System.Web.SessionState.IRequiresSessionState {

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_helpdeskemail_helpdeskemailactions_aspx() {
            this.AppRelativeVirtualPath = "~/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx";
        }

        /// <summary>
        /// Shared factory for every text field in the dialog; passing true switches the box to
        /// password mode, which is how password and password2 get masked input.
        /// </summary>
        private static TextBox @__TextBox(string id, bool password) {
            TextBox @__ctrl = new TextBox();
            @__ctrl.ID = id;
            if (password) {
                @__ctrl.TextMode = TextBoxMode.Password;
            }
            return @__ctrl;
        }

        private static CheckBox @__CheckBox(string id) {
            CheckBox @__ctrl = new CheckBox();
            @__ctrl.ID = id;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private HtmlForm @__BuildControladdemailaccountfrm() {
            HtmlForm @__ctrl = new HtmlForm();
            // The page field is set before the fields are attached, so this.addemailaccountfrm
            // already refers to this form when the page's render delegate renders it.
            this.addemailaccountfrm = @__ctrl;
            @__ctrl.ID = "addemailaccountfrm";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            // Each field is stored in its page field inside the initializer, so the code-behind
            // and the render method can reach it by name; the loop below then adds them as
            // children in exactly this array order.
            Control[] fields = {
                this.displayname = @__TextBox("displayname", false), this.address = @__TextBox("address", false),
                this.mailserver = @__TextBox("mailserver", false), this.serverport = @__TextBox("serverport", false),
                this.authentication = @__CheckBox("authentication"), this.username = @__TextBox("username", false),
                this.password = @__TextBox("password", true), this.inboxfolders = @__TextBox("inboxfolders", false),
                this.archivefolder = @__TextBox("archivefolder", false), this.ignoredfolder = @__TextBox("ignoredfolder", false),
                this.SMTPserver = @__TextBox("SMTPserver", false), this.SMTPport = @__TextBox("SMTPport", false),
                this.authentication2 = @__CheckBox("authentication2"), this.username2 = @__TextBox("username2", false),
                this.password2 = @__TextBox("password2", true) };
            foreach (Control field in fields) {
                ((IParserAccessor)@__ctrl).AddParsedSubObject(field);
            }
            // With a render delegate set, the form's rendering calls __Renderaddemailaccountfrm
            // instead of writing its children one after another, so field markup appears only
            // where that method writes it.
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.@__Renderaddemailaccountfrm));
            return @__ctrl;
        }

        /// <summary>Form2 is empty: it renders nothing.</summary>
        private void @__RenderForm2(HtmlTextWriter @__w, Control parameterContainer) {
        }

        /// <summary>
        /// Gives every other popup form the same id-plus-class setup as the account dialog; the
        /// caller stores the result in the matching page field.
        /// </summary>
        private HtmlForm @__BuildControlForm(string id) {
            HtmlForm @__ctrl = new HtmlForm();
            @__ctrl.ID = id;
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_helpdeskemail_helpdeskemailactions_aspx @__ctrl) {
            IParserAccessor @__parser = (IParserAccessor)@__ctrl;
            @__parser.AddParsedSubObject(this.@__BuildControladdemailaccountfrm());
            @__parser.AddParsedSubObject(this.@__BuildControlForm2());
            @__parser.AddParsedSubObject(this.addtemplatefrm = this.@__BuildControlForm("addtemplatefrm"));
            @__parser.AddParsedSubObject(this.frmchangetemplatetext = this.@__BuildControlForm("frmchangetemplatetext"));
            @__parser.AddParsedSubObject(this.frmchangetemptt = this.@__BuildControlForm("frmchangetemptt"));
            @__parser.AddParsedSubObject(this.frmAddRule = this.@__BuildControlForm("frmAddRule"));
            @__parser.AddParsedSubObject(this.editrulefrm = this.@__BuildControlForm("editrulefrm"));
            @__parser.AddParsedSubObject(this.autoclosefrm = this.@__BuildControlForm("autoclosefrm"));
            @__parser.AddParsedSubObject(this.autoclosetypesfrm = this.@__BuildControlForm("autoclosetypesfrm"));
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(HtmlTextWriter @__w, Control parameterContainer) {
            // A missing action becomes an empty string, which matches neither case. The test
            // ignores case, so "EditEmailAccount" lowercases to "editemailaccount" and shows the
            // dialog, while any other action writes nothing from here.
            string action = (this.Request["action"] ?? "").ToLowerInvariant();
            if (action == "addemailaccount" || action == "editemailaccount") {
                this.addemailaccountfrm.RenderControl(@__w);
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup runs first and the tree is built right after, so every control and
            // page field exists before later lifecycle stages or the code-behind touch them.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A fixed value, returned the same for every instance of this page type.
            return 1106244291;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
