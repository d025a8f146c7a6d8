namespace ASP {
    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    #line 3 "login.aspx"

#line default
#line hidden








/// <summary>
/// Page class for the sign-in form. It renders the head, the custom header, notice and footer, the
/// form and the loading panels. Every control is created in the builder methods below, and the
/// render methods find each child only by its position.
/// </summary>
public class login_aspx : global::login, System.Web.IHttpHandler {
        
        #line 1 "login.aspx"

private static bool __initialized;

private static object __stringResource;

private static object __fileDependencies;

[System.Diagnostics.DebuggerNonUserCode()]
public login_aspx() {
this.AppRelativeVirtualPath = "~/login.aspx";
// One-time setup that all instances share, kept in static fields. The flag is not locked, so two
// first requests can both run this block; each one stores the same values.
if ((login_aspx.__initialized == false)) {
login_aspx.__stringResource = this.ReadStringResource();

    string[] dependencies = new string[2];
    dependencies[0] = "~/login.aspx";
    // The page is rebuilt when either the markup or its code-behind file changes.
    dependencies[1] = "~/login.aspx.cs";
    login_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);

    login_aspx.__initialized = true;
}


}

[System.Diagnostics.DebuggerNonUserCode()]
private System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control3() {
        System.Web.UI.HtmlControls.HtmlTitle __ctrl;
        
        __ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
        

        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

        
// This fixed title text is the first child of the head. __Render__control2 finds it as
// Controls[0].
@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Ralvorix - Login"));

        return __ctrl;
    }
#line 1

[System.Diagnostics.DebuggerNonUserCode()]
private System.Web.UI.HtmlControls.HtmlMeta __BuildControlmaster_xuaCompatibleMeta() {
        System.Web.UI.HtmlControls.HtmlMeta __ctrl;
        
        __ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
        // The field is kept so that code-behind can change this meta tag's content at run time.
        this.@master_xuaCompatibleMeta = __ctrl;

        
        __ctrl.ID = "master_xuaCompatibleMeta";
        

        System.Web.UI.IAttributeAccessor __attrAccessor = ((System.Web.UI.IAttributeAccessor)(__ctrl));

        
__attrAccessor.SetAttribute("http-equiv", "X-UA-Compatible");

        
        __ctrl.Name = "master_xuaCompatibleMeta";
        

        // Tells older Internet Explorer to use its newest engine, and Chrome Frame where it is
        // installed.
        __ctrl.Content = "IE=edge,chrome=1";

        return __ctrl;
    }

[System.Diagnostics.DebuggerNonUserCode()]
private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control4() {
        System.Web.UI.HtmlControls.HtmlMeta __ctrl;
        
        __ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
        

        System.Web.UI.IAttributeAccessor __attrAccessor = ((System.Web.UI.IAttributeAccessor)(__ctrl));

        
__attrAccessor.SetAttribute("http-equiv", "Content-Type");

        
        __ctrl.Content = "text/html; charset=utf-8";

        return __ctrl;
    }

/// <summary>
/// Builds the head. Its children are added in the order title, X-UA-Compatible meta, Content-Type
/// meta, and __Render__control2 reads them back as Controls[0], [1] and [2]. Reordering, inserting
/// or removing a child shifts those indexes.
/// </summary>
[System.Diagnostics.DebuggerNonUserCode()]
private System.Web.UI.HtmlControls.HtmlHead __BuildControl__control2() {
        System.Web.UI.HtmlControls.HtmlHead __ctrl;
        
        __ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
        

        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

        System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.@__BuildControl__control3();

        
@__parser.AddParsedSubObject(@__ctrl1);

        System.Web.UI.HtmlControls.HtmlMeta @__ctrl2 = this.@__BuildControlmaster_xuaCompatibleMeta();

        
@__parser.AddParsedSubObject(@__ctrl2);

        System.Web.UI.HtmlControls.HtmlMeta @__ctrl3 = this.@__BuildControl__control4();

        
@__parser.AddParsedSubObject(@__ctrl3);

        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control2));

        return __ctrl;
    }

private void __Render__control2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

        
        #line 20 "login.aspx"
// The title is written first, then the two meta tags. The order must match the AddParsedSubObject
// calls in __BuildControl__control2.
parameterContainer.Controls[0].RenderControl(__w);

        
        #line default
        #line hidden

        
        #line 21 "login.aspx"

parameterContainer.Controls[1].RenderControl(__w);

        
        #line default
        #line hidden

        
        #line 22 "login.aspx"

parameterContainer.Controls[2].RenderControl(__w);

        
        #line default
        #line hidden
__w.Write("\r\n    <link rel=\"shortcut icon\" href=\"");

        
        #line 24 "login.aspx"
__w.Write(this.ResolveUrl("~/favicon.ico"));

        
        #line default
        #line hidden
__w.Write("\" type=\"image/x-icon\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");

        
        #line 25 "login.aspx"
// The web version is added as a query string so browsers fetch the file again after an upgrade
// instead of keeping an old copy.
__w.Write(this.ResolveUrl("~/css/style.aspx?" + LS.General.GetWebversion(false)));

        
        #line default
        #line hidden
__w.Write("\" />\r\n    <script src=\"");

        
        #line 26 "login.aspx"
__w.Write(this.ResolveUrl("~/js/jquery-1.9.1.min.js?" + LS.General.GetWebversion(false)));

        
        #line default
        #line hidden
__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");

        
        #line 27 "login.aspx"
// PathPrefix is put directly in front of a relative path, so it is expected to end with a slash.
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
__w.Write("js/jquery.browser.min.js?");

        
        #line 27 "login.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

        
        #line default
        #line hidden
__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");

        
        #line 28 "login.aspx"
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
__w.Write("js/CustomControls.js?");

        
        #line 28 "login.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

        
        #line default
        #line hidden
__w.Write("\" type=\"text/javascript\"></script>\r\n    <style type=\"text/css\">\r\n        body \r\n        {\r\n            background-color: #6D6D6D;\r\n            color: #000000;\r\n            position: relative;\r\n        }\r\n        #logintopbar {\r\n            height: ");

        
        #line 37 "login.aspx"
// Every customlayout entry used here must exist. A missing key makes the ToString and cast calls
// below throw, and the whole page fails to render.
__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));

        
        #line default
        #line hidden
__w.Write("px;\r\n            position: fixed;\r\n            top: 0px;\r\n            left: 0px;\r\n            width: 100%;\r\n            background: ");

        
        #line 41 "login.aspx"
 // An image name that is not empty wins over the header colour. The (int) and (bool) casts further
 // down also need these entries to hold boxed values of exactly those types.
 if(customlayout["loginheaderimg"].ToString() != "") { 

        
        #line default
        #line hidden
__w.Write(" url(");

        
        #line 42 "login.aspx"
 __w.Write(LS.General.PathPrefix()); 

        
        #line default
        #line hidden
__w.Write("customdata/");

        
        #line 43 "login.aspx"
 // The file name is URL-encoded so it stays one path segment under customdata/.
 __w.Write(HttpUtility.UrlEncode(customlayout["loginheaderimg"].ToString())); 

        
        #line default
        #line hidden
__w.Write(") repeat");

        
        #line 45 "login.aspx"
 } else { 

        
        #line default
        #line hidden

        
        #line 46 "login.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheadercolor"]));

        
        #line default
        #line hidden

        
        #line 47 "login.aspx"
}

        
        #line default
        #line hidden
__w.Write(";\r\n        }\r\n        #logintopbar .hidem {\r\n            margin: 0 auto;\r\n            text-align: center;\r\n            width: auto;\r\n        }\r\n        #loginmessagecover {\r\n\r\n            position: fixed;\r\n            width: 100%;\r\n            ");

        
        #line 58 "login.aspx"
 // Position "2" pins the notice above the footer. Any other value pins it below the header.
 if(customlayout["loginmessageposition"].ToString() == "2") { 

        
        #line default
        #line hidden
__w.Write("\r\n                bottom: ");

        
        #line 59 "login.aspx"
// This is an unboxing cast, so the entry must be a boxed int; a string or long throws
// InvalidCastException. Example: a footer height of 40 gives bottom: 55px.
__w.Write(15 + (int)customlayout["loginfooterheight"]);

        
        #line default
        #line hidden
__w.Write("px;    \r\n            ");

        
        #line 60 "login.aspx"
} else { 

        
        #line default
        #line hidden
__w.Write("\r\n                top: ");

        
        #line 61 "login.aspx"
// Same rule as above, using the header height. Example: a header height of 60 gives top: 75px.
__w.Write(15 + (int)customlayout["loginheaderheight"]);

        
        #line default
        #line hidden
__w.Write("px; \r\n            ");

        
        #line 62 "login.aspx"
 } 

        
        #line default
        #line hidden
__w.Write("\r\n            left: 50%;\r\n            margin-left: -");

        
        #line 64 "login.aspx"
// This negative margin centres the 1000px-wide notice box. The offset is 450 on secure connections
// and 510 otherwise.
__w.Write(System.Web.HttpUtility.HtmlEncode((object)(Request.IsSecureConnection ? 450:510)));

        
        #line default
        #line hidden
__w.Write("px;\r\n            min-height: 30px;\r\n            padding-left: 48px;\r\n            background: url('");

        
        #line 67 "login.aspx"
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
__w.Write("images/everror.png') left top no-repeat transparent;\r\n            margin-top: 15px;\r\n            height: ");

        
        #line 69 "login.aspx"
// The notice box is 46px high when the admin row is shown and 100px when it is not.
__w.Write(adminlogin ? 46 : 100);

        
        #line default
        #line hidden
__w.Write("px;\r\n            width: 1000px;\r\n        }\r\n        #footer {\r\n            background: ");

        
        #line 73 "login.aspx"

            // Same choice as the header: an image wins over the colour. The footer image is
            // URL-encoded for the same reason.
            if(customlayout["loginfooterimg"].ToString() != "") { 
                __w.Write("url(" + LS.General.PathPrefix() + "customdata/" + HttpUtility.UrlEncode(customlayout["loginfooterimg"].ToString()) + ") repeat");
            } else {
                __w.Write(HttpUtility.HtmlEncode(customlayout["loginfootercolor"]));
            }
            
        
        #line default
        #line hidden
__w.Write(";\r\n            background-repeat: repeat-x;\r\n            color: ");

        
        #line 79 "login.aspx"
__w.Write(HttpUtility.HtmlEncode(customlayout["loginfootertextcolor"]));

        
        #line default
        #line hidden
__w.Write(";\r\n            height: ");

        
        #line 80 "login.aspx"
__w.Write(HttpUtility.HtmlEncode(customlayout["loginfooterheight"]));

        
        #line default
        #line hidden
__w.Write("px;\r\n            line-height: ");

        
        #line 81 "login.aspx"
// Line height equals the footer height, so one line of footer text sits vertically centred.
__w.Write(HttpUtility.HtmlEncode(customlayout["loginfooterheight"]));

        
        #line default
        #line hidden
__w.Write("px;\r\n            text-align: center;\r\n            width: 100%;\r\n            overflow: hidden;    \r\n            position: fixed;\r\n            left: 0; bottom: 0;\r\n        }\r\n\t\t#footer .hidem {\r\n\t\t\tmargin: 0 auto;\r\n\t\t\ttext-align: center;\r\n\t\t\twidth: auto;\r\n\t\t}\r\n        #loginmessage {\r\n            color: ");

        
        #line 92 "login.aspx"
__w.Write(HttpUtility.HtmlEncode(customlayout["loginmessagecolor"]));

        
        #line default
        #line hidden
__w.Write(";\r\n            background-color: #fff;\r\n            border: 1px solid #555;\r\n            box-shadow: #333333 0px 2px 7px;\r\n            border-radius: 5px;\r\n            text-align: center;\r\n        }\r\n        #NameTextBox {\r\n            background: url('");

        
        #line 99 "login.aspx"
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
__w.Write("images/user_login.png') 10px center no-repeat #ffffff;\r\n        }\r\n        #PasswordInput, #PasswordTextBox {\r\n            background: url('");

        
        #line 102 "login.aspx"
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
__w.Write("images/user_password.png') 10px center no-repeat #ffffff;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function() {\r\n            ");


        // A stored login error replaces the first item of the validation summary. The text is
        // escaped for a JavaScript string and then HTML-encoded.
        if(this.Session["loginerror"] != null && this.Session["loginerror"].ToString() != "")
        {
            __w.Write("\r\n                $('#ValidationSummary1 ul li').html('" + System.Web.HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(this.Session["loginerror"].ToString())) + "');\r\n            ");
        }

        // On a postback the status table, spinner and loading panel are shown and both inputs
        // become read-only while sign-in continues.
        if(IsPostBack) {
            
        
        #line default
        #line hidden
__w.Write("\r\n            $('#logininfotbl, #loginimg, #loginloading').show();\r\n            $('#NameTextBox').attr('readonly', 'readonly');\r\n            $('#PasswordInput').attr('readonly', 'readonly');\r\n            ");

        
        #line 119 "login.aspx"

        }

        
        #line default
        #line hidden
__w.Write("\r\n            $(window).trigger('resize');\r\n            ");


            // Without ref=1, every .loginform whose parent is not body is replaced by a
            // session-error link. This catches the sign-in form when it has been loaded inside
            // another page's content. The link adds ref=1, so the check does not fire again.
            if(Request["ref"] == null || Request["ref"].ToString() != "1")
            {
        
        #line default
        #line hidden
__w.Write("\r\n                $('.loginform').each(function() {\r\n                    if (!$(this).parent().is('body')) {\r\n                        $(this).html('A session error occurred. Click <a href=\"");

        
        #line 126 "login.aspx"
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
__w.Write("login.aspx?ref=1\">here</a> to go to the login page.');\r\n                    }\r\n                });\r\n            ");

        
        #line 128 "login.aspx"

            }

        
        #line default
        #line hidden
// The default-user button shows the loading state and submits the form with the name box
// read-only.
__w.Write("\r\n            $('#NameTextBox').focus();\r\n\r\n            $('#defaultuser').click(function() {\r\n                $('#loginform #logintbl, #loginimg, #loginloading').show();\r\n                $('#NameTextBox').attr('readonly', 'readonly');\r\n                $('#loginform').submit();\r\n            });\r\n    \r\n            ");

        
        #line 138 "login.aspx"
 if(!indomain) { 

        
        #line default
        #line hidden
__w.Write("\r\n            var user = $('#NameTextBox').val().split('\\\\');\r\n            if(user.length > 1 && user[0] != '.') $('#NameTextBox').val('");

        
        #line 140 "login.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(thisdomain)));

        
        #line default
        #line hidden
__w.Write("\\\\' + user[1]);\r\n            ");

        
        #line 141 "login.aspx"
 } 

        
        #line default
        #line hidden
// If the host name differs from this domain, the lookup domain is the host name for a name
// containing '@' and the typed prefix otherwise. If they are equal, it is always this domain.
__w.Write("\r\n            var thisdomain = ('");

        
        #line 142 "login.aspx"
__w.Write(HttpUtility.JavaScriptStringEncode(hostname));

        
        #line default
        #line hidden
__w.Write("' != '");

        
        #line 142 "login.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(thisdomain));

        
        #line default
        #line hidden
__w.Write("') ? (user[0].indexOf('@') > 0 ? '");

        
        #line 142 "login.aspx"
__w.Write(HttpUtility.JavaScriptStringEncode(hostname));

        
        #line default
        #line hidden
__w.Write("' : user[0]) : '");

        
        #line 142 "login.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(thisdomain));

        
        #line default
        #line hidden
// A name containing '@' after its first character sends an empty user name. Otherwise the part
// after the backslash is used, or the whole entry when there is no backslash.
__w.Write("');\r\n            var username = user[0].indexOf('@') > 0 ? '' : (user.length > 1 ? user[1] : user[0]);\r\n            $.post('");

        
        #line 144 "login.aspx"
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
// The name loses its first '@' before it is escaped. Every users > user element in the reply fills
// in the picture, domain and name, and moves focus to the password field.
__w.Write("api/users.aspx?username=' + escape( username.replace('@','') ) + '&domain=' + escape(thisd" +
"omain), function(data) {\r\n                $(data).find('users > user').each(function() {\r\n   " +
"                 $('#userpicbox').attr('src', '");

        
        #line 146 "login.aspx"
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
__w.Write("handlers/image.ashx?thumb=75&loginuserpicbox=' + $(this).find('userpic').text()).show();\r" +
"\n                    $('#userdomain').html( $(this).find('domain').text() );\r\n                    " +
"$('#NameTextBox').val( $(this).find('username').text() );\r\n                    $('#PasswordIn" +
"put').focus();\r\n                });\r\n            });\r\n        });\r\n    </script>\r\n");

    }

/// <summary>
/// Builds the 75x75 user picture shown above the form. It is filled in from the users lookup, and
/// its size matches the thumb=75 request.
/// </summary>
[System.Diagnostics.DebuggerNonUserCode()]
private System.Web.UI.WebControls.Image __BuildControluserpicbox() {
        System.Web.UI.WebControls.Image __ctrl;
        
        __ctrl = new System.Web.UI.WebControls.Image();
        this.@userpicbox = __ctrl;
        
        __ctrl.ApplyStyleSheetSkin(this);
        

        __ctrl.ID = "userpicbox";
        

        System.Web.UI.IAttributeAccessor __attrAccessor = ((System.Web.UI.IAttributeAccessor)(__ctrl));

        
__attrAccessor.SetAttribute("alt", "");

        
        __ctrl.Width = new System.Web.UI.WebControls.Unit(75D, System.Web.UI.WebControls.UnitType.Pixel);
        

        __ctrl.Height = new System.Web.UI.WebControls.Unit(75D, System.Web.UI.WebControls.UnitType.Pixel);

        return __ctrl;
    }

[System.Diagnostics.DebuggerNonUserCode()]
private System.Web.UI.WebControls.TextBox __BuildControlNameTextBox() {
        System.Web.UI.WebControls.TextBox __ctrl;
        
        __ctrl = new System.Web.UI.WebControls.TextBox();
        this.@NameTextBox = __ctrl;
        
        __ctrl.ApplyStyleSheetSkin(this);
        
        __ctrl.ID = "NameTextBox";
        

        __ctrl.AutoCompleteType = System.Web.UI.WebControls.AutoCompleteType.None;

        System.Web.UI.IAttributeAccessor __attrAccessor = ((System.Web.UI.IAttributeAccessor)(__ctrl));

        
// Both AutoCompleteType.None and an explicit autocomplete="off" are set, so the browser is asked
// not to suggest earlier user names.
__attrAccessor.SetAttribute("autocomplete", "off");

        
        __ctrl.Width = new System.Web.UI.WebControls.Unit(100D, System.Web.UI.WebControls.UnitType.Percentage);
        

        System.Web.UI.IAttributeAccessor __attrAccessor1 = ((System.Web.UI.IAttributeAccessor)(__ctrl));

        
__attrAccessor1.SetAttribute("class", "required");

        return __ctrl;
    }

[System.Diagnostics.DebuggerNonUserCode()]
private System.Web.UI.WebControls.RequiredFieldValidator __BuildControlRequiredFieldValidator1() {
        System.Web.UI.WebControls.RequiredFieldValidator __ctrl;
        
        __ctrl = new System.Web.UI.WebControls.RequiredFieldValidator();
        this.@RequiredFieldValidator1 = __ctrl;
        
        __ctrl.ApplyStyleSheetSkin(this);
        

        __ctrl.ID = "RequiredFieldValidator1";

        // With Display set to None the error appears only in ValidationSummary1, not next to the
        // field.
        __ctrl.Display = System.Web.UI.WebControls.ValidatorDisplay.None;

        
        __ctrl.ControlToValidate = "NameTextBox";

        return __ctrl;
    }

/// <summary>
/// Builds the password control. The names RealName, FakeName and Trigger are IDs that
/// CustomControls.js and the CSS rules above rely on, so renaming any of them breaks the wiring.
/// </summary>
[System.Diagnostics.DebuggerNonUserCode()]
private LS.CustomControls.LsPasswordControl __BuildControlpasswordControl() {
        LS.CustomControls.LsPasswordControl __ctrl;
        
        __ctrl = new LS.CustomControls.LsPasswordControl();
        this.@passwordControl = __ctrl;
        
        ((System.Web.UI.Control)(__ctrl)).ApplyStyleSheetSkin(this);
        

        ((System.Web.UI.Control)(__ctrl)).ID = "passwordControl";
        

        __ctrl.RealName = "PasswordTextBox";
        

        __ctrl.FakeName = "PasswordInput";
        

        // The password control is tied to LoginButton by its ID string, so renaming the button
        // needs a matching change here.
        __ctrl.Trigger = "LoginButton";

        return __ctrl;
    }

[System.Diagnostics.DebuggerNonUserCode()]
private System.Web.UI.WebControls.Button __BuildControlLoginButton() {
        System.Web.UI.WebControls.Button __ctrl;
        
        __ctrl = new System.Web.UI.WebControls.Button();
        this.@LoginButton = __ctrl;
        
        __ctrl.ApplyStyleSheetSkin(this);
        
        System.Web.UI.IAttributeAccessor __attrAccessor = ((System.Web.UI.IAttributeAccessor)(__ctrl));

        
__attrAccessor.SetAttribute("class", "btn");

        
        __ctrl.ID = "LoginButton";

        // Logging in runs RequiredFieldValidator1, so an empty user name is stopped before
        // LoginButton_OnClick is called.
        __ctrl.CausesValidation = true;

        __ctrl.Click += new System.EventHandler(this.@LoginButton_OnClick);

        return __ctrl;
    }

[System.Diagnostics.DebuggerNonUserCode()]
private System.Web.UI.WebControls.Button __BuildControldefaultuser() {
        System.Web.UI.WebControls.Button __ctrl;
        
        __ctrl = new System.Web.UI.WebControls.Button();
        this.@defaultuser = __ctrl;
        
        __ctrl.ApplyStyleSheetSkin(this);
        
        System.Web.UI.IAttributeAccessor __attrAccessor = ((System.Web.UI.IAttributeAccessor)(__ctrl));

        
__attrAccessor.SetAttribute("class", "btn");

        
        System.Web.UI.IAttributeAccessor __attrAccessor1 = ((System.Web.UI.IAttributeAccessor)(__ctrl));

        
__attrAccessor1.SetAttribute("href", "#");

        
        __ctrl.ID = "defaultuser";

        // The default-user button skips validation, so it can submit even when the name box is
        // empty.
        __ctrl.CausesValidation = false;

        __ctrl.Click += new System.EventHandler(this.@defaultuser_OnClick);

        return __ctrl;
    }

[System.Diagnostics.DebuggerNonUserCode()]
private System.Web.UI.WebControls.CustomValidator __BuildControlCustomValidator1() {
        System.Web.UI.WebControls.CustomValidator __ctrl;
        
        __ctrl = new System.Web.UI.WebControls.CustomValidator();
        this.@CustomValidator1 = __ctrl;
        
        __ctrl.ApplyStyleSheetSkin(this);
        

        __ctrl.ID = "CustomValidator1";

        // This validator has no ControlToValidate. Its message reaches the user only through the
        // summary.
        __ctrl.Display = System.Web.UI.WebControls.ValidatorDisplay.None;

        return __ctrl;
    }

[System.Diagnostics.DebuggerNonUserCode()]
private System.Web.UI.WebControls.ValidationSummary __BuildControlValidationSummary1() {
        System.Web.UI.WebControls.ValidationSummary __ctrl;
        
        __ctrl = new System.Web.UI.WebControls.ValidationSummary();
        this.@ValidationSummary1 = __ctrl;
        
        __ctrl.ApplyStyleSheetSkin(this);
        

        __ctrl.ID = "ValidationSummary1";

        return __ctrl;
    }

/// <summary>
/// Builds the form. Its children are added in this order: picture, name box, required validator,
/// password control, login button, default-user button, custom validator and summary.
/// __Renderloginform finds them as Controls[0] through [7], so this order and those indexes must
/// change together.
/// </summary>
[System.Diagnostics.DebuggerNonUserCode()]
private System.Web.UI.HtmlControls.HtmlForm __BuildControlloginform() {
        System.Web.UI.HtmlControls.HtmlForm __ctrl;
        
        __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        this.@loginform = __ctrl;
        
        __ctrl.ID = "loginform";
        

        System.Web.UI.IAttributeAccessor __attrAccessor = ((System.Web.UI.IAttributeAccessor)(__ctrl));

        
__attrAccessor.SetAttribute("class", "loginform");

        
        System.Web.UI.IAttributeAccessor __attrAccessor1 = ((System.Web.UI.IAttributeAccessor)(__ctrl));

        
__attrAccessor1.SetAttribute("autocomplete", "off");

        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

        System.Web.UI.WebControls.Image @__ctrl1 = this.@__BuildControluserpicbox();

        
@__parser.AddParsedSubObject(@__ctrl1);

        System.Web.UI.WebControls.TextBox @__ctrl2 = this.@__BuildControlNameTextBox();

        
@__parser.AddParsedSubObject(@__ctrl2);

        System.Web.UI.WebControls.RequiredFieldValidator @__ctrl3 = this.@__BuildControlRequiredFieldValidator1();

        
@__parser.AddParsedSubObject(@__ctrl3);

        LS.CustomControls.LsPasswordControl @__ctrl4 = this.@__BuildControlpasswordControl();

        
@__parser.AddParsedSubObject(@__ctrl4);

        System.Web.UI.WebControls.Button @__ctrl5 = this.@__BuildControlLoginButton();

        
@__parser.AddParsedSubObject(@__ctrl5);

        System.Web.UI.WebControls.Button @__ctrl6 = this.@__BuildControldefaultuser();

        
@__parser.AddParsedSubObject(@__ctrl6);

        System.Web.UI.WebControls.CustomValidator @__ctrl7 = this.@__BuildControlCustomValidator1();

        
@__parser.AddParsedSubObject(@__ctrl7);

        System.Web.UI.WebControls.ValidationSummary @__ctrl8 = this.@__BuildControlValidationSummary1();

        
@__parser.AddParsedSubObject(@__ctrl8);

        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderloginform));

        return __ctrl;
    }

private void __Renderloginform(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

        
        #line 166 "login.aspx"
__w.Write("\r\n        <div id=\"loginfirstelement\">\r\n            <div id=\"logincontent\">\r\n   " +
"             ");

        
        #line 168 "login.aspx"
__w.Write("<div id=\"userpicboxcontainer\">\r\n");

        
        #line default
        #line hidden
__w.Write("                    ");

        
        #line 169 "login.aspx"
parameterContainer.Controls[0].RenderControl(__w);

        
        #line default
        #line hidden
__w.Write("\r\n                </div>\r\n                <table cellpadding=\"2\" cellspacing=\"2\" id=" +
"\"logintbl\">\r\n                    <tr>\r\n                        <td col" +
"span=\"2\">");

        
        #line 175 "login.aspx"
parameterContainer.Controls[1].RenderControl(__w);

        
        #line default
        #line hidden
__w.Write("</td>\r\n                        <td>");

        
        #line 176 "login.aspx"
parameterContainer.Controls[2].RenderControl(__w);

        
        #line default
        #line hidden
__w.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                        " +
"<td colspan=\"2\">\r\n                            ");

        
        #line 179 "login.aspx"
parameterContainer.Controls[3].RenderControl(__w);

        
        #line default
        #line hidden
__w.Write("\r\n                        </td>\r\n                        <td>&nbsp;</td>\r\n             " +
"       </tr>\r\n                    ");

        
        #line 182 "login.aspx"
 // On a plain HTTP connection a warning row is shown instead of allowing sign-in. The status table
 // further down is rendered only on secure connections.
 if(!Request.IsSecureConnection) { 

        
        #line default
        #line hidden
__w.Write("\r\n                    <tr>\r\n                        <td colspan=\"2\" style=\"backgro" +
"und-color: #F8F8F8; color: blue; padding: 2px; width: 200px;\" align=\"center\"><h" +
"3 style=\"margin: 5px 0px 5px 0px; padding-top: 5px; border: none;\">");

        
        #line 184 "login.aspx"
__w.Write(LS.Tr.Do("NOTICE",LS.Tr.TranslationEncoding.HtmlEncoded));

        
        #line default
        #line hidden
__w.Write("!</h3><div style=\"background: #fffff1; padding: 1px 0px 3px; color: #000000; clear: b" +
"oth;\">");

        
        #line 184 "login.aspx"
__w.Write(LS.Tr.Do("You are no longer on a secure connection. For security reasons you will therefore not be able to sign in.",LS.Tr.TranslationEncoding.HtmlEncoded));

        
        #line default
        #line hidden
__w.Write("</div></td>\r\n                    </tr>\r\n                    ");

        
        #line 186 "login.aspx"
 } 

        
        #line default
        #line hidden
__w.Write("\r\n                    <tr>\r\n                        <td colspan=\"2\">\r\n             " +
"               <div style=\"margin-top: 15px; margin-bottom: 10px;\">\r\n            " +
"                    <span>");

        
        #line 191 "login.aspx"
__w.Write(LS.Tr.Do("Domain", LS.Tr.TranslationEncoding.HtmlEncoded));

        
        #line default
        #line hidden
__w.Write(":</span>\r\n                                <span id=\"userdomain\">");

        
        #line 192 "login.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(thisdomain));

        
        #line default
        #line hidden
__w.Write("</span>");

        
        #line 192 "login.aspx"

            // The switch-domain link is always rendered and is hidden when the user is outside the
            // domain. This keeps the element available to script in both cases.
            if(indomain) {
                
        
        #line default
        #line hidden
__w.Write("\r\n                                <a id=\"switchdomainbtn\" href=\"javascript:void(0);\">");

        
        #line 194 "login.aspx"
__w.Write(LS.Tr.Do("Switch domain",LS.Tr.TranslationEncoding.HtmlEncoded));

        
        #line default
        #line hidden
__w.Write("</a>\r\n                            ");

        
        #line 195 "login.aspx"

            } else {
                
        
        #line default
        #line hidden
__w.Write("\r\n                                <a id=\"switchdomainbtn\" style=\"display: none;\" href=\"j" +
"avascript:void(0);\">");

        
        #line 197 "login.aspx"
__w.Write(LS.Tr.Do("Switch domain",LS.Tr.TranslationEncoding.HtmlEncoded));

        
        #line default
        #line hidden
__w.Write("</a>\r\n                            ");

        
        #line 198 "login.aspx"
 } 

        
        #line default
        #line hidden
__w.Write("\r\n                            <a id=\"currentdomainbtn\" style=\"");

        
        #line 199 "login.aspx"
 if(!indomain) __w.Write("display: none;"); 

        
        #line default
        #line hidden
__w.Write("\" href=\"javascript:void(0);\">");

        
        #line 199 "login.aspx"
__w.Write(LS.Tr.Do("Current domain", LS.Tr.TranslationEncoding.HtmlEncoded));

        
        #line default
        #line hidden
__w.Write("</a>\r\n                            ");

        
        #line 200 "login.aspx"
// Controls[4] is the login button, placed inside the domain row.
parameterContainer.Controls[4].RenderControl(__w);

        
        #line default
        #line hidden
__w.Write("\r\n                            </div> \r\n                        </td>\r\n                " +
"    </tr>\r\n                    ");

        
        #line 204 "login.aspx"
 if(adminlogin)
                      { 

        
        #line default
        #line hidden
__w.Write("\r\n                        <tr>\r\n                            <td colspan=\"2\">\r\n " +
"                               <div>\r\n                                    <span>" +
"");

        
        #line 208 "login.aspx"
__w.Write(LS.Tr.Do("Virtual admin", LS.Tr.TranslationEncoding.HtmlEncoded));

        
        #line default
        #line hidden
__w.Write(":</span>\r\n                                    <span id=\"virtualadmin\">");

        
        #line 209 "login.aspx"
// The session value must be a Base64 string of UTF-8 bytes. If it is null or not valid Base64,
// decoding throws and the page fails.
__w.Write(System.Web.HttpUtility.HtmlEncode(System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String((string)(Session["virtual_admin"])))));

        
        #line default
        #line hidden
__w.Write("</span>");

        
        #line 209 "login.aspx"

                                        // The string comparison is exact, so "localhost" must
                                        // match its case and the host name is compared in upper
                                        // case. In that local case the switch-admin link is hidden
                                        // and adminloginstatus posts 0; otherwise it posts 1.
                                        if(thisdomain == "localhost" || thisdomain == LS.General.GetHostname().ToUpper())
                                        {
                                          
        
        #line default
        #line hidden
__w.Write("\r\n                                            <a id=\"switchadminbtn\" style=\"display: non" +
"e;\" href=\"javascript:void(0);\">");

        
        #line 211 "login.aspx"
__w.Write(LS.Tr.Do("Switch admin", LS.Tr.TranslationEncoding.HtmlEncoded));

        
        #line default
        #line hidden
__w.Write(@"</a>
                                            <input type=""hidden"" name=""adminloginstatus"" id=""adminloginstatus"" value=""0"" />
                                        ");

        
        #line 213 "login.aspx"

                                        }
                                        else
                                        {
                                          
        
        #line default
        #line hidden
__w.Write("\r\n                                            <a id=\"switchadminbtn\" href=\"javascript:vo" +
"id(0);\">");

        
        #line 215 "login.aspx"
__w.Write(LS.Tr.Do("Switch admin", LS.Tr.TranslationEncoding.HtmlEncoded));

        
        #line default
        #line hidden
__w.Write("</a>\r\n                                            <input type=\"hidden\" name=\"adminloginst" +
"atus\" id=\"adminloginstatus\" value=\"1\" />\r\n                                        ");

        
        #line 217 "login.aspx"

                                        }

                                        
        #line default
        #line hidden
__w.Write("\r\n                                        ");

        
        #line 219 "login.aspx"
// Controls[5] is the default-user button, rendered only inside the admin row.
parameterContainer.Controls[5].RenderControl(__w);

        
        #line default
        #line hidden
__w.Write("\r\n                                </div> \r\n                            </td>\r\n " +
"                       </tr>\r\n                    ");

        
        #line 223 "login.aspx"
 } 

        
        #line default
        #line hidden
__w.Write("\r\n                    <tr>\r\n                        <td>\r\n                            " +
"");

        
        #line 226 "login.aspx"
// Controls[6] and [7] are the custom validator and the summary, so login errors appear at the
// bottom of the table.
parameterContainer.Controls[6].RenderControl(__w);

        
        #line default
        #line hidden
__w.Write("\r\n                            <div style=\"width: 210px; line-height: 14px;\">");

        
        #line 227 "login.aspx"
parameterContainer.Controls[7].RenderControl(__w);

        
        #line default
        #line hidden
__w.Write("</div>\r\n                        </td>\r\n                        <td>&nbsp;</td> \r\n        " +
"            </tr>\r\n                </table>\r\n            </div>\r\n        </div>\r\n " +
"   ");

    }

/// <summary>
/// Builds the page tree. Response encoding is set to UTF-8 to match the Content-Type meta. View
/// state is off, so control values are not restored from view state on a postback.
/// </summary>
[System.Diagnostics.DebuggerNonUserCode()]
private void __BuildControlTree(login_aspx __ctrl) {

    __ctrl.ResponseEncoding = "utf-8";

    __ctrl.EnableViewState = false;

    // Culture is set before any control is built, so translated text uses the request's language.
    this.InitializeCulture();

    System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControl__control2();

    System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

    
// The head is child 0 and the form is child 1 of the page; __Render__control1 uses exactly these
// indexes.
__parser.AddParsedSubObject(@__ctrl1);

    System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.@__BuildControlloginform();

    
__parser.AddParsedSubObject(@__ctrl2);

    __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
}

private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

    
    #line 102 "login.aspx"
__w.Write("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org" +
"/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xh" +
"tml\" style=\"height: 100%;\">\r\n");

    
    #line 106 "login.aspx"
parameterContainer.Controls[0].RenderControl(__w);

    
    #line default
    #line hidden
__w.Write("\r\n<body>\r\n    ");

    
    #line 108 "login.aspx"
 // The header, notice and footer flags must be boxed bools, or the cast throws.
 if((bool)customlayout["showloginheader"]) { 
        
    
    #line default
    #line hidden
__w.Write("\r\n        <div class=\"topbar\" id=\"logintopbar\">\r\n            <div class=\"hidem\">\r\n              " +
"  <a href=\"");

    
    #line 110 "login.aspx"
__w.Write(LS.General.PathPrefix());

    
    #line default
    #line hidden
__w.Write("Default.aspx\">\r\n                    <img border=\"0\" style=\"padding-left:0px;padding" +
"-top:0px;\" height=\"");

    
    #line 111 "login.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));

    
    #line default
    #line hidden
__w.Write("\" alt=\"\" src=\"");

    
    #line 111 "login.aspx"
__w.Write(LS.General.PathPrefix());

    
    #line default
    #line hidden
__w.Write("customdata/");

    
    #line 111 "login.aspx"
__w.Write(HttpUtility.UrlEncode(customlayout["loginlogo"].ToString()));

    
    #line default
    #line hidden
__w.Write("\">\r\n                </a>\r\n            </div>\r\n        </div>\r\n    ");

    
    #line 115 "login.aspx"
 } 

    
    #line default
    #line hidden

    
    #line 116 "login.aspx"
 if((bool)customlayout["showloginmessage"]) { 
        
    
    #line default
    #line hidden
__w.Write("\r\n        <div id=\"loginmessagecover\">\r\n            <div id=\"innerLoginMessageCover\">\r\n       " +
"         <div id=\"loginmessage\">\r\n                    ");

    
    #line 119 "login.aspx"
// The notice and footer text are written as stored, without encoding, so any markup they contain
// is rendered as HTML.
__w.Write(customlayout["loginmessage"]);

    
    #line default
    #line hidden
__w.Write("\r\n                </div>\r\n            </div>    \r\n        </div>\r\n    ");

    
    #line 122 "login.aspx"
 } 

    
    #line default
    #line hidden

    
    #line 123 "login.aspx"
 if((bool)customlayout["showloginfooter"]) { 
        
    
    #line default
    #line hidden
__w.Write("\r\n        <div id=\"footer\">\r\n            <div>\r\n                <div id=\"footertext\">\r\n       " +
"             ");

    
    #line 126 "login.aspx"
__w.Write(customlayout["loginfootertext"]);

    
    #line default
    #line hidden
__w.Write("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    ");

    
    #line 129 "login.aspx"
 } 

    
    #line default
    #line hidden

    
    #line 130 "login.aspx"
parameterContainer.Controls[1].RenderControl(__w);

    
    #line default
    #line hidden
__w.Write("\r\n");

    
    #line 131 "login.aspx"
 if(Request.IsSecureConnection) {
        
    
    #line default
    #line hidden
__w.Write("<table class=\"loginstatus\" width=\"100%\" border=\"0\" id=\"logininfotbl\" style=\"displa" +
"y:none;\">\r\n        <tr>\r\n            <td height=\"30\" valign=\"middle\">\r\n            <" +
"center>\r\n                ");

    
    #line 135 "login.aspx"
__w.Write(LS.Tr.Do("Retrieving license info",LS.Tr.TranslationEncoding.HtmlEncoded));

    
    #line default
    #line hidden
__w.Write("\r\n                <span class=\"padding-right: 10pxsearchstatus\"></span>\r\n              " +
"  <img id=\"loginimg\" class=\"searchstatus\" height=\"10px\" alt=\"\" src=\"");

    
    #line 137 "login.aspx"
__w.Write(LS.General.PathPrefix());

    
    #line default
    #line hidden
__w.Write("img/spinner.gif\"/>\r\n            </center>\r\n            </td>\r\n        </tr>\r\n      " +
"  </table>\r\n    ");

    
    #line 141 "login.aspx"
 } 

    
    #line default
    #line hidden
__w.Write("\r\n    \r\n    <div id=\"loginloading\" style=\"display: none;\">\r\n        <center>\r\n    " +
"        <img alt=\"\" src=\"");

    
    #line 145 "login.aspx"
__w.Write(LS.General.PathPrefix());

    
    #line default
    #line hidden
__w.Write("img/spinner.gif\"/>\r\n            <br/>\r\n            <p>");

    
    #line 147 "login.aspx"
__w.Write(LS.Tr.Do("Initiating, please stand by", LS.Tr.TranslationEncoding.JavaScriptEncoded));

    
    #line default
    #line hidden
__w.Write("...</p>\r\n        </center>\r\n    </div>\r\n</body>\r\n</html>\r\n");

}

    [System.Diagnostics.DebuggerNonUserCode()]
protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        // The string resource pointer is set before the tree is built, because the render methods
        // read their literal text from it.
        this.SetStringResourcePointer(login_aspx.@__stringResource, 0);
        this.@__BuildControlTree(this);
        this.AddWrappedFileDependencies(login_aspx.@__fileDependencies);
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    public override int GetTypeHashCode() {
        // A fixed hash that identifies this page type.
        return 1128833401;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    public override void ProcessRequest(System.Web.HttpContext context) {
        base.ProcessRequest(context);
    }
}


#if REPORTJSON_COPY // the same page class as 073's reportjson_aspx.cs, which is built (the fuller copy: it also turns request validation off)
/// <summary>
/// Report data page. The code shown here only turns off caching; the response body comes from the
/// Reportjson base class.
/// </summary>
public class reportjson_aspx : global::Reportjson, System.Web.IHttpHandler {
        
        #line 1 "Reportjson.aspx"

private static bool __initialized;

private static object __stringResource;

private static object __fileDependencies;

[System.Diagnostics.DebuggerNonUserCode()]
public reportjson_aspx() {
this.AppRelativeVirtualPath = "~/Reportjson.aspx";
if ((reportjson_aspx.__initialized == false)) {
reportjson_aspx.__stringResource = this.ReadStringResource();

    string[] dependencies = new string[2];
    dependencies[0] = "~/Reportjson.aspx";
    dependencies[1] = "~/Reportjson.aspx.cs";
    reportjson_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);

    reportjson_aspx.__initialized = true;
}


}

[System.Diagnostics.DebuggerNonUserCode()]
private void __BuildControlTree(reportjson_aspx __ctrl) {

    __ctrl.ResponseEncoding = "utf-8";

    __ctrl.EnableViewState = false;

    // Event validation is turned off for this page, so posted values are not checked against the
    // controls that were rendered.
    __ctrl.EnableEventValidation = false;

    this.InitializeCulture();

    __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
}

private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

    
    #line 1 "Reportjson.aspx"
 
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1; 

    
    #line default
    #line hidden
}

    [System.Diagnostics.DebuggerNonUserCode()]
protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.SetStringResourcePointer(reportjson_aspx.@__stringResource, 0);
        this.@__BuildControlTree(this);
        this.AddWrappedFileDependencies(reportjson_aspx.@__fileDependencies);
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    public override int GetTypeHashCode() {
        // A fixed hash that identifies this page type.
        return 5381;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    public override void ProcessRequest(System.Web.HttpContext context) {
        base.ProcessRequest(context);
    }
}
#endif
}
