namespace ASP {
    
    
    public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// editExistingAwsCredential control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.RadioButton editExistingAwsCredential;
        
        /// <summary>
        /// editNewAwsCredential control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.RadioButton editNewAwsCredential;
        
        /// <summary>
        /// acteditscantargetFrm control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm acteditscantargetFrm;
        
        private global::System.Web.UI.WebControls.RadioButton __BuildControleditExistingAwsCredential() {
            global::System.Web.UI.WebControls.RadioButton radioButton = new global::System.Web.UI.WebControls.RadioButton();
            editExistingAwsCredential = radioButton;
            radioButton.ApplyStyleSheetSkin(this);
            radioButton.ID = "editExistingAwsCredential";
            radioButton.Text = "";
            radioButton.GroupName = "awsCredentials";
            ((global::System.Web.UI.IAttributeAccessor)radioButton).SetAttribute("style", "margin-left: 15px;");
            radioButton.Checked = true;
            return radioButton;
        }
        
        private global::System.Web.UI.WebControls.RadioButton __BuildControleditNewAwsCredential() {
            global::System.Web.UI.WebControls.RadioButton radioButton = new global::System.Web.UI.WebControls.RadioButton();
            editNewAwsCredential = radioButton;
            radioButton.ApplyStyleSheetSkin(this);
            radioButton.ID = "editNewAwsCredential";
            radioButton.Text = "";
            radioButton.GroupName = "awsCredentials";
            ((global::System.Web.UI.IAttributeAccessor)radioButton).SetAttribute("style", "margin-left: 15px;");
            return radioButton;
        }
        
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlacteditscantargetFrm() {
            global::System.Web.UI.HtmlControls.HtmlForm form = new global::System.Web.UI.HtmlControls.HtmlForm();
            acteditscantargetFrm = form;
            form.ID = "acteditscantargetFrm";
            ((global::System.Web.UI.IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            global::System.Web.UI.IParserAccessor parser = form;
            parser.AddParsedSubObject(__BuildControleditExistingAwsCredential());
            parser.AddParsedSubObject(__BuildControleditNewAwsCredential());
            form.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderacteditscantargetFrm));
            return form;
        }
    }
}
