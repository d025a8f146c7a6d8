/*
 * Provides a base server control that writes only its child output, plus a way to turn a control
 * instance into an HTML string. LsControl.ToString adds the control to a throwaway Page and
 * executes that page against the current request, capturing the output. LsPasswordControl adds one
 * div as its child. During pre-render it fills that div with a password input named after RealName
 * and tags it with Trigger. CreateChildControls must add the div before OnPreRender sets its
 * content.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Web.UI.Design;
using System.Drawing;
using System.IO;
using System.Web;

namespace LS.CustomControls
{
    /// <summary>
    /// Designer markup that is inserted when the control is dropped from the toolbox.
    /// </summary>
    [ToolboxData("<{0}:LsControl runat=\"server\">" +
        "<%-- Test Comment --%>" +
        "<div runat=\"server\"></div>" +
        "<%-- Test Comment 2--%>" +
        "<div></div>" +
        "</{0}:LsControl>"),
    ToolboxBitmap(typeof(System.Web.UI.WebControls.CompositeControl))
    ]

    public class LsControl : CompositeControl
    {
        public int PermissionRole;

        public bool TranslationEnabled;

        /// <summary>
        /// Starts enabled and visible, with PermissionRole set to 1 and translation off.
        /// </summary>
        public LsControl() : base()
        {
            this.Enabled = true;
            this.Visible = true;
            PermissionRole = 1;
            TranslationEnabled = false;
        }
        [
        Category("Appearance"),
        Localizable(true),
        Bindable(true),
        DefaultValue("")
        ]
        public override string ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        public override bool Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }


        /// <summary>
        /// The base Render is skipped, so no outer tag is written around the children.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            this.RenderContents(writer);
        }

        // This method is required for design and debugging functionality.
        // A control that generates child controls needs to implement this method.
        protected override void CreateChildControls()
        {
            // Always call the base method.
            base.CreateChildControls();
        }

        public override string ToString()
        {
            // ToString needs HttpContext.Current, which is null outside a web request, so calling
            // it there throws. Adding this control to the new page puts it in that page's tree.
            Page pageHolder = new Page();
            pageHolder.Controls.Add(this);
            var output = new StringWriter();

            HttpContext.Current.Server.Execute(pageHolder, output, false);

            return output.ToString();
        }
    }

    public class LsPasswordControl : LsControl
    {

        public String RealName;
        public String FakeName;
        public String Trigger;

        /// <summary>
        /// Built once per instance and reused. CreateChildControls adds it to the tree, and
        /// OnPreRender fills it in.
        /// </summary>
        HtmlGenericControl Control = new HtmlGenericControl("div");

        public LsPasswordControl()
            : base()
        {

        }

        /// <summary>
        /// FakeName is stored here but is not used in the markup written below.
        /// </summary>
        public LsPasswordControl(String realName, String fakeName, String trigger)
            : base()
        {
            RealName = realName;
            FakeName = fakeName;
            Trigger = trigger;
        }

        // This method is required for design and debugging functionality.
        // A control that generates child controls needs to implement this method.
        protected override void CreateChildControls()
        {
            // Always call the base method.
            base.CreateChildControls();

            Controls.Add(Control);
        }

        protected override void OnPreRender(EventArgs e)
        {
            Control.Attributes["class"] = "customPasswordControl";
            Control.Attributes["style"] = "position: relative;";
            Control.Attributes["data-trigger"] = Trigger;

            var ieMode = General.GetIEBrowserMode();

            // The placeholder text is translated and HTML-encoded before it is placed in the
            // attribute.
            var placeholder = Tr.Do("Password", Tr.TranslationEncoding.Html);

            // RealName is used as both id and name, so a posted value arrives under the RealName
            // key.
            Control.InnerHtml = "<input type=\"password\" id=\"" + RealName + "\" name=\"" + RealName + "\"" + " class=\"stylish\" placeholder=\"" + placeholder + "\" autocomplete=\"off\" ondrop=\"return false;\"/>";
        }

    }
}
