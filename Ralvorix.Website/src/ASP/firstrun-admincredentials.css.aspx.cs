/*
 * Serves the stylesheet for an administrator-credentials dialog through an ASP.NET page. The
 * constructor records the virtual path and, when the static flag is still unset, builds the file
 * dependencies that every instance then shares. FrameworkInitialize disables view state and event
 * validation, attaches those dependencies and makes RenderStylesheet the only renderer.
 * RenderStylesheet marks the response as CSS with a week-long expiry. It writes fixed rules for an
 * overlay, modal, fieldsets, buttons, error text and password-requirement list items. The two
 * list-item image URLs are built by placing LS.General.PathPrefix() before the image path.
 */
#pragma warning disable 1591

using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace ASP
{
    
    
    public class css_firstrun_admincredentials_css_aspx : Page, IReadOnlySessionState, IRequiresSessionState, IHttpHandler
    {
        
        private const string VirtualPath = "~/css/firstrun-admincredentials.css.aspx";

        /// <summary>
        /// Static, so the check in the constructor builds dependencies only while it is still
        /// false.
        /// </summary>
        private static bool initialized;

        /// <summary>
        /// Must hold a value before FrameworkInitialize runs, because that method passes it to
        /// AddWrappedFileDependencies.
        /// </summary>
        private static object fileDependencies;

        public css_firstrun_admincredentials_css_aspx()
        {
            // Set before the dependency lookup so the page knows its own location during the rest
            // of its setup.
            this.AppRelativeVirtualPath = VirtualPath;
            if (!initialized)
            {
                fileDependencies = this.GetWrappedFileDependencies(new string[] { VirtualPath });
                initialized = true;
            }
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // The cast throws InvalidCastException if the context's profile is another type.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// SupportAutoEvents property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected override global::System.Boolean SupportAutoEvents
        {
            get
            {
                // No handler is bound by name; all output is produced by the render delegate.
                return false;
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application object is not global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// The order matters: base setup first, then page settings, then the render delegate, so
        /// the page has no control tree to render and emits only the stylesheet.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            this.SetRenderMethodDelegate(new RenderMethod(this.RenderStylesheet));
            this.AddWrappedFileDependencies(fileDependencies);
        }

        public override int GetTypeHashCode()
        {
            // A constant returned for this page type on every call.
            return -1252864441;
        }

        public override void ProcessRequest(HttpContext context)
        {
            // Adds nothing to the base handling; the framework's page lifecycle calls
            // FrameworkInitialize and then the render delegate.
            base.ProcessRequest(context);
        }

        private void RenderStylesheet(HtmlTextWriter writer, Control container)
        {
            // Without this header the page's default HTML content type would be sent.
            HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
            // Minutes, so 10080 keeps the stylesheet cached on the client for seven days.
            this.Response.Expires = 10080;

            // The overlay's background is declared twice: a browser that cannot parse the second
            // value keeps the first, and one that can uses the later value. The literal ends
            // inside url(' so the next write supplies the start of the path.
            writer.Write("\r\n\r\n#builtInCredentialsOverlay {\r\n    /* For Internet Explorer*/\r\n    background: rgb(127, 127, 127);\r\n    background: rgb(0,0,0,0.7);\r\n    position: fixed;\r\n    top: 0;\r\n    left: 0;\r\n    height: 100%;\r\n    width: 100%;\r\n    display: flex;\r\n    align-items: center;\r\n    justify-content: center;\r\n    z-index: 999999;\r\n    color: #555555;\r\n    font-weight: 200;\r\n    line-height: normal;\r\n    font-size: 16px;\r\n}\r\n\r\n#builtInCredentialsModal {\r\n    background: #f4f4f4;\r\n    border-radius: 4px;\r\n    width: 830px;\r\n    height: 715px;\r\n    font-family: 'Segoe UI', Tahoma, Geneva, Verdana, sans-serif;\r\n    padding: 30px;\r\n    box-sizing: border-box;\r\n    position: relative;\r\n}\r\n\r\n    #builtInCredentialsModal input,\r\n    #builtInCredentialsModal textarea {\r\n        outline: 0;\r\n    }\r\n\r\n.builtInCredentialsHeader {\r\n    display: flex;\r\n    justify-content: center;\r\n}\r\n\r\n    .builtInCredentialsHeader span {\r\n        font-size: 24px;\r\n        font-weight: normal;\r\n    }\r\n\r\n#builtInCredentialsModal_screen1 fieldset {\r\n    border: 1px solid #d5d7d7;\r\n    border-radius: 4px;\r\n    width: 100%;\r\n    font-size: 0.8em;\r\n    padding: 15px;\r\n}\r\n\r\n#builtInCredentialsModal_screen2 fieldset,\r\n#btnAdminCredentialSubmitKey_update fieldset {\r\n    border: 1px solid #d5d7d7;\r\n    border-radius: 4px;\r\n    font-size: 0.8em;\r\n    padding: 0px;\r\n}\r\n\r\n#builtInCredentialsOverlay fieldset legend {\r\n    width: auto;\r\n    margin-left: auto;\r\n    margin-right: auto;\r\n}\r\n\r\n#builtInCredentialsOverlay fieldset > span,\r\n#footerContainer_screen1 span {\r\n    text-align: center;\r\n    display: block;\r\n}\r\n\r\n#builtInCredentialsOverlay fieldset input:not([type=\"checkbox\"]),\r\n#builtInCredentialsOverlay fieldset .orangeBtn,\r\n#btnAdminCredentialSubmitKey,\r\n#btnAdminCredentialSubmitKey_update {\r\n    display: block;\r\n    margin: 15px auto;\r\n    text-align: center;\r\n    width: 50%;\r\n}\r\n\r\n#btnContinue {\r\n    display: block;\r\n    margin: 15px auto;\r\n    height: 30px;\r\n    text-align: center;\r\n    width: 50%;\r\n}\r\n\r\n.stylishbuiltInCredentialsOverlay {\r\n    border: 1px solid rgb(175, 175, 175);\r\n    border-radius: 4px;\r\n    padding: 2px 7px;\r\n    box-sizing: border-box;\r\n}\r\n\r\n::placeholder {\r\n    color: #d5d7d7;\r\n    opacity: 1; /* Firefox */\r\n}\r\n\r\n:-ms-input-placeholder { /* Internet Explorer 10-11 */\r\n    color: #d5d7d7;\r\n}\r\n\r\n::-ms-input-placeholder { /* Microsoft Edge */\r\n    color: #d5d7d7;\r\n}\r\n\r\n#submitKey_update fieldset {\r\n    margin-top: 50px;\r\n    margin-bottom: 10px;\r\n    background-color: #ffffff;\r\n}\r\n\r\n#btnAdminCredentialSubmitKey,\r\n#btnAdminCredentialSubmitKey_update {\r\n    margin-top: 15px;\r\n}\r\n\r\n.orangeBtn {\r\n    background-color: #ff8a00;\r\n    color: #ffffff;\r\n    border-color: #ff8a00;\r\n    cursor: pointer;\r\n    display: inline-block;\r\n    padding: 8px 20px;\r\n    line-height: 14px;\r\n    border: solid 2px #F4F4F4 !important;\r\n}\r\n\r\n    .orangeBtn:hover {\r\n        background: #ff9911;\r\n        transition: all .5s;\r\n        text-decoration: none;\r\n    }\r\n\r\n.disabledBtn {\r\n    background: #ffad4d;\r\n    border-color: #ffb55d;\r\n}\r\n\r\n.invalidInput {\r\n    border: 1px solid #ff937f;\r\n    box-shadow: 1px 1px 2px rgb(249, 161, 161);\r\n}\r\n\r\n.errorBlock {\r\n    color: #ff0000;\r\n    text-align: center;\r\n    height: 18px;\r\n    width: 100%;\r\n    font-weight: 300;\r\n}\r\n\r\n#adminAccountUsername, #adminAccountPassword, #winUsername {\r\n    border-radius: 4px;\r\n    width: 250px;\r\n    padding: 3px;\r\n    margin-top: 5px;\r\n    position: relative;\r\n}\r\n\r\n#showPasswordButton {\r\n    margin-left: -40px;\r\n    font-size: 10px;\r\n    font-weight: bold;\r\n    cursor: pointer;\r\n    position: relative;\r\n}\r\n\r\n#passwordError, #usernameError, #winUsernameError, #globalAdminCredsError {\r\n    font-weight: 400;\r\n    color: #ff0000;\r\n}\r\n#winUsernameError {\r\n    display: inline-block;\r\n    max-width: 390px;\r\n}\r\n\r\n#globalAdminCredsError {\r\n    max-height: 45px;\r\n    float: left;\r\n    overflow: hidden;\r\n    margin-top: -5px;\r\n}\r\n\r\n.titles {\r\n    font-weight: 500;\r\n    color: #555555 !important;\r\n}\r\n\r\n.inputError {\r\n    border-color: #ff0000;\r\n    color:#ff0000;\r\n}\r\n\r\n#reqUppercaseImg, #reqLowercaseImg, #reqNumberImg, #reqLengthImg {\r\n    width: 16px;\r\n    height: 16px;\r\n    margin-right: 5px;\r\n}\r\n\r\n.adminCredentialDiv {\r\n    text-align: left; \r\n    color: #808080;\r\n    width: 100%\r\n}\r\n\r\nli.reqError {\r\n    list-style-image: url('");
            // Whatever PathPrefix returns is placed directly before "images/…": a prefix of
            // "/app/" gives url('/app/images/cross-circle.png'). It is written without encoding,
            // unlike the numeric values in the other stylesheets.
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/cross-circle.png');\r\n    color: #ff0000;\r\n}\r\n\r\nli.reqOk {\r\n    list-style-image: url('");
            // Same prefix for the second list-item image, so both icons resolve under one base.
            writer.Write(LS.General.PathPrefix());
            // Closes the url(' opened by the previous literal and the reqOk rule, then ends the
            // output with an hr rule.
            writer.Write("images/check-circle.png');\r\n    color: #008000;\r\n}\r\n\r\nhr {\r\n    color: #eeeeee;\r\n}");
        }
    }
}

#pragma warning restore 1591
