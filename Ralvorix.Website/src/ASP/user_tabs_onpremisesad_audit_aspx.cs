/*
 * Renders the HTML fragment for the audit tab of an on-premises Active Directory user. The
 * fragment has a header bar with an icon and an optional last-scan time and, when audit data is
 * present, a table of the account's state, dates and password flags. The page class extends
 * User_Tabs_OnPremisesAd_Audit, which supplies the AdUser and Audit values read during rendering.
 * The constructor stores the page's file dependencies once in static fields, and
 * FrameworkInitialize installs a single render delegate, attaches those dependencies and enables
 * request validation. The __ASP factory class has parameterless creators that each return a new
 * instance of this page or of a sibling tab page.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Implements IHttpHandler so that an instance can serve a request directly; ProcessRequest
    /// passes the work on to the base page pipeline.
    /// </summary>
    public class user_tabs_onpremisesad_audit_aspx : global::User_Tabs_OnPremisesAd_Audit, System.Web.IHttpHandler {

        /// <summary>
        /// Shared by every instance in the application domain; once set to true, later constructors
        /// skip building the dependency list.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped dependency object built by the first constructor; FrameworkInitialize
        /// reuses it for every instance.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public user_tabs_onpremisesad_audit_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/User/Tabs/OnPremisesAd/Audit.aspx";
            if ((user_tabs_onpremisesad_audit_aspx.@__initialized == false)) {
                // The two entries are the page markup and its code-behind source, wrapped together
                // into one dependency object.
                dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/OnPremisesAd/Audit.aspx";
                dependencies[1] = "~/User/Tabs/OnPremisesAd/Audit.aspx.cs";
                user_tabs_onpremisesad_audit_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after __fileDependencies has been assigned, so a later
                // instance that sees true also finds the stored dependencies.
                user_tabs_onpremisesad_audit_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(user_tabs_onpremisesad_audit_aspx @__ctrl) {
            this.InitializeCulture();
            // Replaces normal child rendering with a direct write of markup to the HtmlTextWriter.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the whole tab as one pass of string writes, with fixed markup between encoded
        /// dynamic values. Because each branch below adds or skips whole rows, the outer div and
        /// header are always produced, even when both AdUser and Audit are null.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The data-parent-id and data-id attributes get the constants 1 and 5, passed through
            // HtmlEncode as objects, so they appear as the text "1" and "5".
            @__w.Write("\r\n\r\n<div data-parent-id=\"");
            
            #line 3 "Audit.aspx"
              __w.Write(HttpUtility.HtmlEncode(1));
            
            #line default
            #line hidden
            @__w.Write("\" data-id=\"");
            
            #line 3 "Audit.aspx"
                                 __w.Write(HttpUtility.HtmlEncode(5));
            
            #line default
            #line hidden
            // The icon source is built from three pieces in order: the path prefix, the literal
            // "images/" and the HTML-encoded icon name for the Audit data type.
            @__w.Write("\" class=\"userdataTab\">\r\n    <div class=\"cbar\" style=\"margin-left: 0px; marg" +
                    "in-bottom: 0px; margin-top: -1px;\">\r\n        <img src=\"");
            
            #line 5 "Audit.aspx"
              __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 5 "Audit.aspx"
                                          __w.Write(HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataTypeMethods.GetIcon(LS.Enums.OnPremisesAdUserDataType.Audit)));
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n        " +
                    "Active Directory Audit Information\r\n        <span id=\"lastuserscan\" class" +
                    "=\"lastuserscan\">\r\n            ");
            
            #line 8 "Audit.aspx"
             // Two nested checks guard the last-scan text: the first skips it when no user is
             // loaded, and the second skips it when LastChanged has no value. The lastuserscan
             // span itself is always written and may stay empty.
             if (AdUser != null) { 
            
            #line default
            #line hidden
            
            #line 9 "Audit.aspx"
                 if (AdUser.LastChanged != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                &nbsp;-&nbsp;\r\n                Last scan attempt:&nbsp;");
            
            #line 11 "Audit.aspx"
                                  // The timestamp is formatted with the current user's
                                  // DateTimeFormat pattern and then HTML-encoded before it is
                                  // written.
                                  __w.Write(HttpUtility.HtmlEncode(AdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 12 "Audit.aspx"
                 } 
            
            #line default
            #line hidden
            
            #line 13 "Audit.aspx"
             } 
            
            #line default
            #line hidden
            @__w.Write("\r\n        </span>\r\n    </div>\r\n    ");
            
            #line 16 "Audit.aspx"
     // When Audit is null, the tab shows only the header bar and the whole table is left out.
     if (Audit != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n        <div class=\"inline-block\">\r\n            <table width=\"100%\" border=\"" +
                    "0\" cellpadding=\"2\" cellspacing=\"0\" class=\"tabTable\">\r\n                <tr>" +
                    "\r\n                    <td width=\"95\" align=\"right\" valign=\"top\"><strong" +
                    ">State:</strong>&nbsp;</td>\r\n                    <td align=\"left\" class=\"st" +
                    "ippel\">\r\n                        <a href=\"");
            
            #line 24 "Audit.aspx"
              __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The state link goes to the report page with det, title and @enabled query values.
            // For an enabled account the query ends title=Enabled%20in%20AD&@enabled=1, and for a
            // disabled one title=Disabled%20in%20AD&@enabled=0.
            @__w.Write("Report/report.aspx?det=web50UsersDisabledEnabledInAd&title=");
            
            #line 24 "Audit.aspx"
                                                                                                                   __w.Write(HttpUtility.HtmlEncode(Audit.IsEnabled ? "Enabled" : "Disabled"));
            
            #line default
            #line hidden
            @__w.Write("%20in%20AD&@enabled=");
            
            #line 24 "Audit.aspx"
                                                                                                                                                                            __w.Write(HttpUtility.HtmlEncode(Audit.IsEnabled ? "1" : "0"));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 24 "Audit.aspx"
                                                                                                                                                                                                                      // The link text repeats the same Enabled/Disabled
                                                                                                                                                                                                                      // word as the title value, followed by " in AD".
                                                                                                                                                                                                                      __w.Write(HttpUtility.HtmlEncode(Audit.IsEnabled ? "Enabled" : "Disabled"));
            
            #line default
            #line hidden
            @__w.Write(" in AD</a>\r\n                    </td>\r\n                </tr>\r\n                ");
            
            #line 27 "Audit.aspx"
                 // Each optional row below is written only when its nullable property has a value,
                 // and the rows always appear in this fixed order.
                 if (Audit.ExpirationDate != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"r" +
                    "ight\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Expiration date:" +
                    "</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel" +
                    "\" ");
            
            #line 30 "Audit.aspx"
                       // When the expiration date is already earlier than DateTime.Now, an inline
                       // red colour style is written inside the still-open td tag. For example, a
                       // date of yesterday renders in red, and a date of tomorrow uses the default
                       // colour.
                       if (Audit.ExpirationDate < System.DateTime.Now) { 
            
            #line default
            #line hidden
            @__w.Write("style=\"color: #ff0000;\"");
            
            #line 30 "Audit.aspx"
                                                                                    } 
            
            #line default
            #line hidden
            // The closing ">" of the td tag comes after the optional style, so the style attribute
            // always ends up inside the tag.
            @__w.Write(">");
            
            #line 30 "Audit.aspx"
                                                                                                 __w.Write(HttpUtility.HtmlEncode(Audit.ExpirationDate.Value.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            // The " (GMT)" suffix is fixed text; the date value is only formatted here and its
            // time zone is not changed.
            @__w.Write(" (GMT)</td>\r\n                    </tr>\r\n                ");
            
            #line 32 "Audit.aspx"
                 } 
            
            #line default
            #line hidden
            
            #line 33 "Audit.aspx"
                 if (Audit.LockoutDate != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"r" +
                    "ight\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Lockout date:</str" +
                    "ong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel\">");
            
            #line 35 "Audit.aspx"
                                    // The lockout row has no past-date colouring, unlike the
                                    // expiration rows.
                                    __w.Write(HttpUtility.HtmlEncode(Audit.LockoutDate.Value.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write(" (GMT)</td>\r\n                    </tr>\r\n                ");
            
            #line 37 "Audit.aspx"
                 } 
            
            #line default
            #line hidden
            
            #line 38 "Audit.aspx"
                 if (Audit.LastLogon != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"r" +
                    "ight\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Last logon:</stro" +
                    "ng>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel\">");
            
            #line 40 "Audit.aspx"
                                    // Formatted with the same per-user DateTimeFormat pattern as
                                    // the other date rows.
                                    __w.Write(HttpUtility.HtmlEncode(Audit.LastLogon.Value.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write(" (GMT)</td>\r\n                    </tr>\r\n                ");
            
            #line 42 "Audit.aspx"
                 } 
            
            #line default
            #line hidden
            
            #line 43 "Audit.aspx"
                 if (Audit.PasswordLastSet != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"r" +
                    "ight\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Password last set:" +
                    "</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel" +
                    "\">");
            
            #line 45 "Audit.aspx"
                                    __w.Write(HttpUtility.HtmlEncode(Audit.PasswordLastSet.Value.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write(" (GMT)</td>\r\n                    </tr>\r\n                ");
            
            #line 47 "Audit.aspx"
                 } 
            
            #line default
            #line hidden
            
            #line 48 "Audit.aspx"
                 // The nullable flag is shown as "yes" or "no", and the row is left out when the
                 // flag is unknown.
                 if (Audit.PasswordRequired != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"r" +
                    "ight\" valign=\"top\"><strong>Password required:</strong>&nbsp;</td>\r\n         " +
                    "               <td align=\"left\" class=\"stippel\">");
            
            #line 50 "Audit.aspx"
                                    __w.Write(HttpUtility.HtmlEncode(Audit.PasswordRequired.Value ? "yes" : "no"));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    </tr>\r\n                ");
            
            #line 52 "Audit.aspx"
                 } 
            
            #line default
            #line hidden
            
            #line 53 "Audit.aspx"
                 if (Audit.PasswordNeverExpires != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"r" +
                    "ight\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Password never exp" +
                    "ires:</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"st" +
                    "ippel\">");
            
            #line 55 "Audit.aspx"
                                    __w.Write(HttpUtility.HtmlEncode(Audit.PasswordNeverExpires.Value ? "yes" : "no"));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    </tr>\r\n                ");
            
            #line 57 "Audit.aspx"
                 } 
            
            #line default
            #line hidden
            
            #line 58 "Audit.aspx"
                 // The password expiration row needs an expiration date and a PasswordNeverExpires
                 // value that is not true. For example, if PasswordNeverExpires is true and a date
                 // is stored, no row is shown; if the flag is null and a date is stored, the row
                 // appears.
                 if ((Audit.PasswordNeverExpires == null || Audit.PasswordNeverExpires.Value == false) && Audit.PasswordExpirationDate != null)
                        { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"r" +
                    "ight\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Password expiratio" +
                    "n date:</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=" +
                    "\"stippel\" ");
            
            #line 61 "Audit.aspx"
                       // Same red marking as the account expiration row: a password expiration
                       // date earlier than now is shown in red.
                       if (Audit.PasswordExpirationDate < System.DateTime.Now) { 
            
            #line default
            #line hidden
            @__w.Write("style=\"color: #ff0000;\"");
            
            #line 61 "Audit.aspx"
                                                                                } 
            
            #line default
            #line hidden
            @__w.Write(">");
            
            #line 61 "Audit.aspx"
                                                                                             __w.Write(HttpUtility.HtmlEncode(Audit.PasswordExpirationDate.Value.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write(" (GMT)</td>\r\n                    </tr>\r\n                ");
            
            #line 63 "Audit.aspx"
                 } 
            
            #line default
            #line hidden
            
            #line 64 "Audit.aspx"
                 // The label asks whether the user can change the password, while the property
                 // says whether the user cannot, so the value is inverted when written.
                 if (Audit.UserCannotChangePassword != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"r" +
                    "ight\" valign=\"top\" style=\"white-space: nowrap;\"><strong>User can change pa" +
                    "ssword:</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"s" +
                    "tippel\">");
            
            #line 66 "Audit.aspx"
                                    // A true UserCannotChangePassword prints "no", and false
                                    // prints "yes".
                                    __w.Write(HttpUtility.HtmlEncode(Audit.UserCannotChangePassword.Value ? "no" : "yes"));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    </tr>\r\n                ");
            
            #line 68 "Audit.aspx"
                 } 
            
            #line default
            #line hidden
            
            #line 69 "Audit.aspx"
                 // Shown when a changeable date exists, whether it is in the past or the future.
                 if (Audit.PasswordChangeableDate != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"r" +
                    "ight\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Password changeabl" +
                    "e:</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippe" +
                    "l\">");
            
            #line 71 "Audit.aspx"
                                    __w.Write(HttpUtility.HtmlEncode(Audit.PasswordChangeableDate.Value.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write(" (GMT)</td>\r\n                    </tr>\r\n                ");
            
            #line 73 "Audit.aspx"
                 } 
            
            #line default
            #line hidden
            // Closes the table and the inline-block div; this is written only inside the Audit
            // branch that opened them.
            @__w.Write("\r\n            </table>\r\n        </div>\r\n    ");
            
            #line 76 "Audit.aspx"
     } 
            
            #line default
            #line hidden
            // Closes the outer userdataTab div whether or not the audit table was written.
            @__w.Write("\r\n</div>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(user_tabs_onpremisesad_audit_aspx.@__fileDependencies);
            // Turns on validation of the request's input collections, so values read from them
            // afterwards are checked.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns the same fixed number for every instance of this page type.
            return 1426583158;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Adds nothing of its own; the base page runs the full lifecycle, including
            // FrameworkInitialize and rendering.
            base.ProcessRequest(context);
        }
    }
}
namespace __ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// The private constructor keeps the class from being instantiated; it serves only as a holder
    /// for static creators. Each creator returns a new page instance typed as object.
    /// </summary>
    internal class FastObjectFactory_app_web_w52whnh3 {
        private FastObjectFactory_app_web_w52whnh3() {
        }
        private static object Create_ASP_user_tabs_onpremisesad_audit_aspx() {
            // Returns a new audit tab page; the constructor's one-time dependency setup runs on
            // the first such call.
            return new ASP.user_tabs_onpremisesad_audit_aspx();
        }
        private static object Create_ASP_user_tabs_onpremisesad_extensionattributes_aspx() {
            // The remaining creators follow the same pattern, one for each sibling OnPremisesAd
            // tab page.
            return new ASP.user_tabs_onpremisesad_extensionattributes_aspx();
        }
        private static object Create_ASP_user_tabs_onpremisesad_address_aspx() {
            return new ASP.user_tabs_onpremisesad_address_aspx();
        }
        private static object Create_ASP_user_tabs_onpremisesad_organization_aspx() {
            return new ASP.user_tabs_onpremisesad_organization_aspx();
        }
        private static object Create_ASP_user_tabs_onpremisesad_general_aspx() {
            return new ASP.user_tabs_onpremisesad_general_aspx();
        }
        private static object Create_ASP_user_tabs_onpremisesad_phones_aspx() {
            return new ASP.user_tabs_onpremisesad_phones_aspx();
        }
    }
}
