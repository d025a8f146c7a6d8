/*
 * Serves the helpdesk layout stylesheet as an ASP.NET page, not as a static file. During page
 * setup a single render delegate is registered; when the page renders, it sets CSS response
 * headers and writes fixed CSS text. Into that text it splices pixel offsets derived from
 * LS.General.GetMenuHeight(), an image path built from LS.General.PathPrefix(), and alternative
 * rule bodies chosen by the request values "aa" and "agent". The first constructor computes the
 * file dependency list once, in static fields shared by all instances, and FrameworkInitialize
 * attaches that list to every instance.
 */
namespace ASP {
using System;
using System.Diagnostics;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.Instrumentation;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using LS;

/// <summary>
/// Read-only session access lets the page read session data without taking the exclusive session
/// lock that a writable session would need, so stylesheet requests do not wait on other requests
/// from the same session.
/// </summary>
public class css_helpdesk_master_css_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
    
    /// <summary>
    /// Set to true by the first constructor run, so the dependency list below is built only once
    /// per application domain rather than on every request.
    /// </summary>
    private static bool @__initialized;

    /// <summary>
    /// Holds the wrapped dependency list for this page's own virtual path; FrameworkInitialize
    /// passes it to AddWrappedFileDependencies on each instance.
    /// </summary>
    private static object @__fileDependencies;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public css_helpdesk_master_css_aspx() {
        // Set on every instance, unlike the static dependency data, because each page object needs
        // its own virtual path for resolving relative paths.
        this.AppRelativeVirtualPath = "~/css/helpdesk.master.css.aspx";
        // Only the first construction builds the list; later instances reuse the stored object as
        // it is.
        if ((global::ASP.css_helpdesk_master_css_aspx.@__initialized == false)) {
            string[] dependencies;
            dependencies = new string[1];
            dependencies[0] = "~/css/helpdesk.master.css.aspx";
            // Stored as object so it can be passed back unchanged to AddWrappedFileDependencies.
            global::ASP.css_helpdesk_master_css_aspx.@__fileDependencies = ((object)(this.GetWrappedFileDependencies(dependencies)));
            global::ASP.css_helpdesk_master_css_aspx.@__initialized = true;
        }
    }

    /// <summary>
    /// Casts the context profile to DefaultProfile; the cast fails at run time if the configured
    /// profile object is of another type.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Returning false means handlers such as Page_Load are not bound by name; this page defines
    /// none and does all its work in the render delegate.
    /// </summary>
    protected override bool SupportAutoEvents {
        get {
            return false;
        }
    }

    /// <summary>
    /// Casts the application object to the site's global_asax type so page code can reach its
    /// members directly.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// Configures the page before the request lifecycle runs: output encoding, no view state, no
    /// event validation, and culture, then replaces normal child rendering with the single render
    /// delegate.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(global::ASP.css_helpdesk_master_css_aspx @__ctrl) {
        @__ctrl.ResponseEncoding = "utf-8";
        
        // There are no server controls to keep state for, so view state is switched off and no
        // hidden state field is emitted.
        @__ctrl.EnableViewState = false;
        
        @__ctrl.EnableEventValidation = false;
        
        // Runs here, before the render delegate is registered, so the culture is in place before
        // any output is produced.
        this.InitializeCulture();
        // From this point the page's output comes only from __Render__control1; nothing else is
        // rendered.
        @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
    }

    /// <summary>
    /// Writes the whole stylesheet in order. Fixed CSS chunks alternate with computed values, and
    /// the order of the Write calls is the order of the rules in the output. Each splice lands
    /// exactly where the preceding chunk stops mid-declaration (for example after "top: "), so
    /// every chunk boundary must keep its trailing text intact.
    /// </summary>
    private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
          // Marks the response as CSS so browsers apply it as a stylesheet. Response.Expires is in
          // minutes, so 10080 lets clients cache the file for seven days.
          System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css"); Response.Expires = 10080;
          
        @__w.Write("\r\n\r\na {\r\n    border:none;\r\n    outline:none;\r\n}\r\n\r\n\r\n#hdcontent \r\n{\r\n    mar" +
                "gin-top: ");
        
        // Every offset is derived from the same menu height. If GetMenuHeight() returned 30,
        // #hdcontent gets margin-top 94px, #hdMenuLeft top 61px, #MainContent_hdmenubar top 30px
        // and #fastactionsbar top 57px. This keeps the bars stacked below the menu whatever its
        // height is.
        @__w.Write(System.Web.HttpUtility.HtmlEncode((LS.General.GetMenuHeight() + 64)));
        
        @__w.Write("px;\r\n    height: 100%;\r\n    margin-left: 201px;\r\n    overflow: auto;\r\n}\r\n            \r\n" +
                "#hdMenuLeft \r\n{\r\n    border-right: 1px solid #B6B6B6;\r\n    height: 100%;\r\n    left" +
                ": 0;\r\n    position: fixed;\r\n    width: 200px;\r\n    background-color: #ffffff;\r\n    z-" +
                "index: 80;\r\n    top: ");
        
        // Plus 31 places the left menu's top edge below the menu bar; it differs from the content
        // offset of plus 64.
        @__w.Write(System.Web.HttpUtility.HtmlEncode((LS.General.GetMenuHeight() + 31)));
        
        @__w.Write("px;\r\n}\r\n            \r\n#MainContent_hdmenubar\r\n{\r\n    top: ");
        
        // The menu bar itself sits directly at the menu height, with a fixed 25px height set in
        // the chunk that follows.
        @__w.Write(System.Web.HttpUtility.HtmlEncode((LS.General.GetMenuHeight())));
        
        @__w.Write("px;\r\n    height: 25px;\r\n}\r\n\r\n#fastactionsbar \r\n{\r\n    height: 35px; \r\n    width: 10" +
                "0%; \r\n    box-shadow: -1px 1px 2px 0 #CCCCCC;\r\n    *border-bottom: dotted 1px #cccc" +
                "cc;\r\n    position: fixed;\r\n    top: ");
        
        // Plus 27 places the fixed actions bar just under the 25px menu bar.
        @__w.Write(System.Web.HttpUtility.HtmlEncode((LS.General.GetMenuHeight() + 27)));
        
        @__w.Write("px;\r\n    left: 0px;\r\n    z-index: 90;\r\n    background-color: #FFFFFF;\r\n    border-b" +
                "ottom: 1px solid #CCCCCC;\r\n}\r\n#underactionsbar \r\n{\r\n    height: 1px;\r\n    margin-bo" +
                "ttom: 4px;\r\n    width: 100%;\r\n}\r\n#fastactionsbar a.prevbtn, #fastactionsbar a.next" +
                "btn\r\n{\r\n    color: #080808;\r\n}\r\n            \r\n#kbcategoriesleft tr td div \r\n{\r\n    p" +
                "adding: 5px; \r\n}\r\n#ticketactions, #sortbtn, #ticketoptions\r\n{\r\n    cursor: pointer" +
                ";   \r\n}\r\n#ticketactionslist, #sortlist, #ticketoptions ul, #pagealterfollowup ul" +
                "\r\n{\r\n    display: none;  \r\n    list-style: none;\r\n    box-shadow: 0 4px 8px #888888" +
                ";\r\n    background-color: white;\r\n    position: absolute;\r\n    top: 13px;\r\n    *top" +
                ": 23px;\r\n    padding: 0;\r\n    border: solid 1px #b6b6b6; \r\n    border-top: none;\r\n}" +
                "\r\n#ticketoptions ul li ul \r\n{\r\n    *left: 12px; \r\n    *top: 13px;  \r\n}\r\n#ticketact" +
                "ionslist li ul\r\n{  \r\n    list-style: none;\r\n    box-shadow: 0 4px 8px #888888;\r\n   " +
                " background-color: white;\r\n    position: absolute;\r\n    padding: 0;\r\n    border: " +
                "solid 1px #b6b6b6; \r\n    border-top: none;\r\n}\r\n#ticketactionslist li, #ticketoptio" +
                "ns ul li, #pagealterfollowup ul li\r\n{\r\n    padding: 8px 10px; \r\n    margin: 0px 2px" +
                ";  \r\n    white-space: nowrap;\r\n    color: black;\r\n    text-align: left;\r\n    paddi" +
                "ng-right: 30px;\r\n}\r\n\r\n#stateMenu {\r\n    overflow-y: auto;\r\n    max-height: 500px;\r\n" +
                "}\r\n\r\n#sortlist li \r\n{\r\n    padding: 8px 6px; \r\n    white-space: nowrap;\r\n    colo" +
                "r: black;\r\n    text-align: left;\r\n}\r\n            \r\n#addfollowup ul li \r\n{\r\n    width:" +
                " 160px;   \r\n}\r\n#ticketoptions ul li A:hover, #singlefollowup ul li:hover\r\n{\r\n    text" +
                "-decoration: none;\r\n}\r\n#flagoptions li \r\n{\r\n    width: 80px;   \r\n}\r\n#ticketactions" +
                "list li img, #sortlist liimg, #ticketoptions ul li img, #pagealterfollowup ul li im" +
                "g\r\n{\r\n    margin-right: 5px;   \r\n}\r\n#ticketactionslist li img, #ticketactionslist" +
                " li span, #sortlist li span, #sortlist li img, #ticketoptions ul li img, #ticketopt" +
                "ions ul li span, #pagealterfollowup ul li span, #pagealterfollowup ul li img\r\n{\r\n    " +
                "max-width: 185px;\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n}\r\n#ticketact" +
                "ionslist li:hover, #sortlist li:hover, #ticketoptions ul li:hover, #pagealterfollow" +
                "up ul li:hover\r\n{\r\n        background-color: whitesmoke;   \r\n}\r\n#ticketactionslis" +
                "t li:active:not(.arrowmenu), #sortlist li:active, #ticketoptions ul li:active:not(" +
                ".arrowmenu)\r\n{\r\n    color: black;\r\n    background-color: #aaa;   \r\n}\r\n.menubar {\r\n   " +
                " position: fixed;\r\n    ");
        
        // Request[] looks the key up in the query string, form, cookies and server variables; a
        // missing key gives null, which is not equal to "1", so the else branch is taken.
        if (Request["aa"] == "1") {
            
            // With aa=1 the fixed menubar is opaque white and 41px tall; otherwise it has no
            // background image and is 23px tall. Both variants keep z-index 90, and the shared
            // "left: 0px" and closing brace follow after the branch.
            @__w.Write("\r\n        background-color: #ffffff;\r\n        z-index: 90;\r\n        height: 41p" +
                    "x;\r\n    ");
            
        }
        else {
            
            @__w.Write("\r\n        z-index: 90;\r\n        background-image: none;\r\n        height: 23px" +
                    ";\r\n    ");
            
        }
        
        // Closes the .menubar rule begun before the branch and opens .newmessagesdiv, whose
        // offsets depend on the same "aa" test.
        @__w.Write("\r\n\r\n    left: 0px;\r\n}\r\n                 \r\n.newmessagesdiv\r\n{\r\n    position: absolu" +
                "te;\r\n    ");
        
        // The position of the new-messages badge follows the menubar height chosen above: right
        // -8px and top 10px with aa=1, right -5px and top 18px otherwise.
        if (Request["aa"] == "1") {
            
            @__w.Write("\r\n        right: -8px;\r\n        top: 10px;\r\n    ");
            
        }
        else {
            
            @__w.Write("\r\n        right: -5px;\r\n        top: 18px;  \r\n    ");
            
        }
        
        // The verbatim string doubles its quotes, so "" in the text becomes a single quote
        // character in the output.
        @__w.Write(@"
}
            
a.disabled {
    color: grey;             
}
a.disabled:hover {
    color: grey;
    text-decoration: none;
    cursor: auto;
}
            
#sortlist {
    padding-left: 5px;    
}
            
#sortlist li 
{
    padding-left: 20px;
}
#sortlist li.active
{
    background-image:url('");
        
        // Written raw inside url('...') and joined directly before "images/hand.png"; a prefix of
        // "../" yields url('../images/hand.png'), so the prefix must carry its own trailing
        // separator.
        @__w.Write(LS.General.PathPrefix());
        
        @__w.Write(@"images/hand.png');
    background-repeat:no-repeat;
    background-position:left center;
}
#configtable #kbsearchbtnleft:hover 
{
    color: #333;
    text-decoration: none;
}
.ui-timepicker-rtl dl dd { margin: 0 65px 10px 10px; }
            
#hdtitle:hover 
{
    text-decoration: none;   
}

/* default left menu filters */
            
.filtercategory {
    background: whitesmoke;
    padding: 3px 7px;
    border-radius: 3px;
    margin: 3px 5px 5px 10px;
    border: 1px solid rgb(213, 213, 213);
}
            
#hdMenuLeft dt
{
    font-weight: bold;
    cursor: pointer;
}
#hdMenuLeft dd
{
    margin-left: 5px;
    margin-bottom: 15px;
    -webkit-user-select: none; /* Chrome/Safari */        
    -moz-user-select: none; /* Firefox */
    -ms-user-select: none; /* IE10+ */
}
#hdMenuLeft dd ul 
{
    padding: 0px;
    list-style: none;   
}
#ticketfilters dd ul
{
    margin: 0;
}
#ticketfilters dd ul#agentfilters, #ticketfilters dd ul#clientfilters 
{
    margin-left: 2px;
    margin-bottom: 5px;
}
#hdMenuLeft dd label {
    display: block;
    margin-bottom: 5px;
    font-weight: bold;
}
#hdMenuLeft dd input {
    vertical-align: bottom;
    top: -1px;
    *overflow: hidden;
}
#ticketfilters input[type='text'] {
    font-size: 11px; 
}

#selectcustomfilter span
{
	");
        
        // With agent=1 the span gets a pointer cursor; with any other value, or none, the rule
        // body is left empty.
        if (Request["agent"] == "1") {
            
            @__w.Write("\r\n\t\tcursor: pointer;\r\n\t");
            
        }
        
        @__w.Write(@"
}

#selectcustomfilter > div
{
    position: absolute; 
    top: 26px; 
    left: 291px; 
    ");
        
        // When agent is not "1", including when it is absent, a second left declaration follows
        // left: 291px; the later one wins, so the dropdown moves to 164px.
        if (Request["agent"] != "1") {
            
            @__w.Write("left: 164px;");
            
        }
        
        @__w.Write(@"
    background-color: white; 
    padding: 5px;
    border-radius: 0px 0px 5px 5px;
    box-shadow: 0 4px 8px #888888;
    border: solid 1px #b6b6b6; 
    border-top: none;
}

");
        
        // For the same non-agent case a separate rule with !important repeats the 164px offset, so
        // it still applies when another rule for the same selector sets left later.
        if (Request["agent"] != "1") {
            
            @__w.Write(@"
	#selectcustomfilter > div
	{
		left: 164px !important;
	}
");
            
        }
        
        // The rest of the output is fixed text with no request-dependent parts.
        @__w.Write(@"
            
#selectcustomfilter > div ul li
{
    padding: 5px;
    color: #000000;
    cursor: pointer;
    text-align: left;
    word-wrap: normal;
    white-space: nowrap;
}
            
#selectcustomfilter > div ul li:hover
{
    background-color: whitesmoke;
}

#agentslist, #clientslist
{
    list-style: none;
    font-size: 11px;
    border: solid 1px lightgrey;
    border-top: none;
    width: 110px;
    display: none;
    position: absolute;
    background-color: white;
    overflow-y: auto;
    z-index: 100;
    left: 0px;
    overflow: hidden;  
}
#agentslist li, #clientslist li
{
    margin-left: 3px;
    cursor: pointer;
    word-wrap: break-word;
    display: none;
    margin-top: 1px;
}
#statusfilters > li, #priorityfilters > li {
    margin-bottom: 6px;
}
#statusfilters
{
    margin-top:10px;
}
#statusfilters tr
{
    height:26px;
}
#tickettabs 
{
    float: left;
    width: 9999px;
    list-style: none;
    margin: 0px;
    padding: 0px;
}
#tickettabs li 
{
    float: left;
}
            
#tickettabs div.selectedtab a:hover
{
    text-decoration: none;   
}
#tickettabs li div.notselectedtab > a > img, a.selecttab > img {
    padding-right: 3px;
}
            
#relatedkb
{
    padding: 0px;
    list-style: none;   
    margin-top: 0px;
    overflow-x: hidden;
    overflow-y: auto;
    height: 150px;
    width: 151px;
    margin-top: 10px;
    margin-left: 0px;
    margin-top: 164px;
    position: fixed;
    top: 0;
    left: 0;
}
#relatedkb li
{
    border-bottom: solid 1px #ddd; 
    height: 28px;
    padding: 5px;
    width: 141px;
    overflow: hidden;
    text-overflow: ellipsis;
    white-space: normal;
    font-size: 11px;
    cursor: pointer;
                
    -ms-word-break: break-all;
    word-break: break-all;
    word-break: break-word;
    -webkit-hyphens: auto;
    -moz-hyphens: auto;
    hyphens: auto;  
}
#relatedkb li:hover
{
    background-color: #F5F5F5;
}
#relatedkb li a
{
    height: 28px;
    width: 100px;
    text-overflow: ""..."";
    word-wrap: break-word;
    white-space: pre;
    float: left;
}
#relatedkb li div
{
    float: left;
    width: 22px;
}
#relatedkb li a:hover
{
    color: black;
}
#relatedkb li span
{
    float: left;
}
            
a 
{
    cursor: pointer;   
}

          
#ticketoptions ul li a
{
    color: black;
}
pre { overflow: auto; width: 850px; white-space: pre-wrap; }
            
#sendmessage:hover, #savenewticket:hover 
{
    box-shadow: 0px 0px 1px #DEDEDE inset,1px 1px 3px rgb(116, 116, 116);  
}
#sendmessage:active, #savenewticket:active 
{
    box-shadow: 1px 1px 1px #333 inset;   
}
            
.menuleftevent
{
    word-wrap: break-word;
    white-space: nowrap !important;
    overflow: hidden;    
}
            
.filterselectall 
{
    float: right;
    display: none;
    margin-right: 3px;
    font-size: 10px;
    *margin-top: -10px;
    *float: none;
    *margin-left: 10px;
}
#selectcustomfilter ul li 
{
    position: relative;   
}
#selectcustomfilter ul li a 
{
    -moz-border-bottom-colors: none;
    -moz-border-left-colors: none;
    -moz-border-right-colors: none;
    -moz-border-top-colors: none;
    background-color: #f5f5f5;
    background-image: -moz-linear-gradient(center top , #ffffff, #e6e6e6);
    background-repeat: repeat-x;
    border-color: #cccccc #cccccc #bbbbbb;
    border-image: none;
    border-radius: 4px;
    border-style: solid;
    border-width: 1px;
    box-shadow: 0 1px 0 rgba(255, 255, 255, 0.2) inset, 0 1px 2px rgba(0, 0, 0, 0.05);
    color: #333333;
    display: inline-block;
    font-size: 12px;
    margin-bottom: 0;
    outline: medium none !important;
    text-align: center;
    text-shadow: 0 1px 1px rgba(255, 255, 255, 0.75);
    vertical-align: middle;
    position: absolute;
    right: 0px;
    top: 2px;
    line-height: 10px;
    padding: 2px 5px 1px;
}
#selectcustomfilter ul li a:focus {
    outline: medium none !important;
    outline: thin dotted #333333;
    outline-offset: -2px;
}
#selectcustomfilter ul li a:hover, #selectcustomfilter ul li a:active, #selectcustomfilter ul li a.active, #selectcustomfilter ul li a.disabled, #selectcustomfilter ul li a[disabled] {
    -moz-transition: background-position 0.1s linear 0s;
    background-color: #E6E6E6;
    background-position: 0 -15px;
    color: #333333;
    text-decoration: none;
}
#selectcustomfilter ul li a.active, #selectcustomfilter ul li a:active {
    background-color: #E6E6E6;
    background-image: none;
    box-shadow: 0 2px 4px rgba(0, 0, 0, 0.15) inset, 0 1px 2px rgba(0, 0, 0, 0.05);
    outline: 0 none;
}
            
.errTooltip {
    color: tomato;
    border: none;
    font-size: 13px;
    font-weight: bold;
    box-shadow: 1px 1px 3px rgb(148, 148, 148);
    border-radius: 3px;
}
            
.filtercatfilled {
    position: absolute;
    left: -13px;
    top: -13px;
}
#filtersdiv {
    box-shadow: inset 0 20px 20px -25px #ccc;
}
#tickettabs.ui-sortable li.filtertab a:first-child img {
    cursor: move;
}
            
.multiselect
{
    border: 1px solid #CFCFCF;
    border-radius: 3px;
    width: 252px;
    border-spacing: 0px;
    display: inline-table;
    box-shadow: 1px 1px 2px rgb(175, 175, 175);
}
            
.multiselect td
{
    padding: 2px 3px;
    cursor: pointer;
}
            
.multiselect .checked
{
    background: #D5E4FF;
}
#hddashboardtabdiv {
    z-index: 95;
    border: 0 none;
    border-radius: 5px;
    line-height: 16px;
    outline: 0 none;
    overflow: hidden;
    padding: 8px;
    position: absolute;
    top: 0px;
    left: 0px;
    background-color: #181818;
}
#hddashboardtabdiv > div:nth-child(1) {
    zoom: 1;
	position: absolute;
	top: 0px;
	left: 0px;
	z-index: 95;
	filter: alpha(opacity=50);
    opacity: 0.6;
}
#hddashboardtabdiv > div:nth-child(2) {
    float: left;
    z-index: 96;
    position: relative;
    background-color: white;
}
#tickettabs li > div {
    float: left;
}
#tickettabs .selectedtab, #tickettabs .notselectedtab {
    height:18px;
}
#hdMenuLeft > table > tbody > tr {
    height: 29px;
}
.agentstatusicon {
    position: absolute;
    top: 24px;
    left: 23px;
    border: solid 1px #ffffff;
    border-radius: 50px;
    background-color: #ffffff;
    border-radius: 20px;
}
.agentassignedcount {
    background-color: #aaa;
    position: absolute;
    right: 7px;
    top: 7px;
    border-radius: 3px;
    padding: 2px;
    font-size: 12px;
    color: white;
    height: 14px;
}
.customfield .dropdown-menu li a {
    max-width: 350px;
    overflow: hidden;
    text-overflow: ellipsis;
}
");
    }

    /// <summary>
    /// Called by the page framework before the lifecycle events run; the base call must come first,
    /// then the control tree is built, and only then are the static dependencies attached.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.@__BuildControlTree(this);
        // Relies on the constructor having filled __fileDependencies, which it always does before
        // any instance reaches this method.
        this.AddWrappedFileDependencies(global::ASP.css_helpdesk_master_css_aspx.@__fileDependencies);
    }

    /// <summary>
    /// Returns a fixed constant, so every instance of this page type reports the same value.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetTypeHashCode() {
        return -1665821364;
    }

    /// <summary>
    /// Passes the whole request to Page.ProcessRequest, which runs the lifecycle, including
    /// FrameworkInitialize and rendering through the registered delegate.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override void ProcessRequest(System.Web.HttpContext context) {
        base.ProcessRequest(context);
    }
}
}
