/*
 * Provides a nested ASP.NET master page for the scanning section: it sits inside ~/main.master,
 * fills that parent's HeadContent and MainContent regions, and offers its own HeadContent and
 * MainContent placeholders to content pages. FrameworkInitialize builds the tree and registers one
 * template builder per parent region. Each builder creates this master's placeholder, fills it
 * from the content page's template, and replaces normal child rendering with a render delegate.
 * The head delegate writes no-cache headers, styles and scripts, then the page's head content. The
 * main delegate writes the left menu, the per-server popups and then the page's main content. Most
 * output forks on IsUiModernizationEnabled(), and both layouts read the scan server table and
 * report counts from the parent master.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq;

using LS;
using LS.CustomControls;
using LS.Enums;
using LS.Utility;

namespace ASP
{
/// <summary>
/// Derives from Scanning_Scanning, which supplies the HeadContent and MainContent fields,
/// IsAssetRadar and url that this class reads and writes. Render-time data comes from Request,
/// Response, the current user's roles and the parent master cast to main, so none of it is settled
/// before rendering begins.
/// </summary>
public class scanning_scanning_master : Scanning_Scanning
{
  /// <summary>
  /// Backing fields for the templates a content page supplies for this master's two regions. The
  /// placeholder builders refill them from ContentTemplates, so a value set earlier through the
  /// Template_ properties can be replaced there.
  /// </summary>
  private ITemplate __Template_HeadContent;
  private ITemplate __Template_MainContent;
  private static bool __initialized;

  /// <summary>
  /// DebuggerNonUserCode makes the debugger step over this constructor by default, and the same
  /// attribute does this for the other members that carry it.
  /// </summary>
  [DebuggerNonUserCode]
  public scanning_scanning_master()
  {
    // Records which .master file this class stands for, as an application-relative path.
    this.AppRelativeVirtualPath = "~/Scanning/Scanning.master";
    if (!scanning_scanning_master.__initialized)
      scanning_scanning_master.__initialized = true;
    // These are the region names a content page may fill, stored in lower case. A content page
    // whose Content control names a region missing from this list is rejected by the framework
    // when the master is applied.
    this.ContentPlaceHolders.Add("headcontent");
    this.ContentPlaceHolders.Add("maincontent");
  }

  /// <summary>
  /// TemplateInstance.Single declares that the template is instantiated at most once, so controls
  /// declared inside it can be reached as members of the page rather than only through FindControl.
  /// </summary>
  [TemplateContainer(typeof(MasterPage))]
  [TemplateInstance(TemplateInstance.Single)]
  public virtual ITemplate Template_HeadContent
  {
    get { return this.__Template_HeadContent; }
    set { this.__Template_HeadContent = value; }
  }

  /// <summary>
  /// Has the same contract as Template_HeadContent, for the main region. __BuildControlMainContent
  /// overwrites the backing field whenever ContentTemplates exists.
  /// </summary>
  [TemplateContainer(typeof(MasterPage))]
  [TemplateInstance(TemplateInstance.Single)]
  public virtual ITemplate Template_MainContent
  {
    get { return this.__Template_MainContent; }
    set { this.__Template_MainContent = value; }
  }

  /// <summary>
  /// Builds the control tree as soon as the framework initialises the instance. This ensures
  /// MasterPageFile and the templates for the parent's regions are set before the parent master is
  /// loaded and applied on top of this one.
  /// </summary>
  protected override void FrameworkInitialize()
  {
    // The base initialisation runs first, and only then are child objects and templates added.
    base.FrameworkInitialize();
    this.__BuildControlTree(this);
  }

  /// <summary>
  /// Wires this master into its parent. It names the parent master, registers a builder for each of
  /// the parent's two regions, and keeps the whitespace found between regions as literal children.
  /// </summary>
  [DebuggerNonUserCode]
  private void __BuildControlTree(scanning_scanning_master __ctrl)
  {
    // Nests this master inside ~/main.master. The two AddContentTemplate calls below fill regions
    // that the parent must declare under the names HeadContent and MainContent.
    __ctrl.MasterPageFile = "~/main.master";
    // Registers __BuildControlContent1 as the builder for the parent's HeadContent region. The
    // framework calls it with a container control when the parent instantiates that region, and
    // only then is this master's own HeadContent placeholder created.
    this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
    // Registers __BuildControlContent2 in the same way for the parent's MainContent region, which
    // holds the menu and this master's MainContent placeholder.
    this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
    IParserAccessor parserAccessor = (IParserAccessor) __ctrl;
    // Only line breaks lie outside the two regions in this master's markup, and they are kept as
    // literal children of the master.
    parserAccessor.AddParsedSubObject((object) new LiteralControl("\r\n"));
    parserAccessor.AddParsedSubObject((object) new LiteralControl("\r\n\r\n"));
  }

  /// <summary>
  /// Creates this master's HeadContent placeholder and stores it in the HeadContent field. It fills
  /// the placeholder with the content page's template or, when the page supplies none, with a
  /// single whitespace literal as default content. It is called only from __BuildControlContent1,
  /// so it runs when the parent instantiates its HeadContent region.
  /// </summary>
  [DebuggerNonUserCode]
  private ContentPlaceHolder __BuildControlHeadContent()
  {
    ContentPlaceHolder contentPlaceHolder;
    // The chained assignment gives the HeadContent field and the returned local the same
    // placeholder, so code using the field later reaches the instance that __BuildControlContent1
    // adds to the container.
    this.HeadContent = contentPlaceHolder = new ContentPlaceHolder();
    contentPlaceHolder.TemplateControl = (TemplateControl) this;
    // HeadContent is the ID under which this region is found, matching the name registered in the
    // constructor.
    contentPlaceHolder.ID = "HeadContent";
    // ContentTemplates holds the page's templates keyed by region name. When it exists but has no
    // HeadContent entry, the lookup reads as null, any template set through the property is
    // dropped, and the default branch below runs.
    if (this.ContentTemplates != null)
      this.__Template_HeadContent = (ITemplate) this.ContentTemplates["HeadContent"];
    // With a template, the page's controls fill the placeholder. Without one, the region holds
    // only a line break and indentation, which keeps the markup written around it well formed.
    if (this.__Template_HeadContent != null)
    {
      this.InstantiateInContentPlaceHolder((Control) contentPlaceHolder, this.__Template_HeadContent);
    }
    else
    {
      // Default content is added as a parsed child, the same way literal markup from the .master
      // file would be added.
      IParserAccessor parserAccessor = (IParserAccessor) contentPlaceHolder;
      LiteralControl literalControl1 = new LiteralControl();
      literalControl1.Text = "\r\n    ";
      LiteralControl literalControl2 = literalControl1;
      parserAccessor.AddParsedSubObject((object) literalControl2);
    }
    return contentPlaceHolder;
  }

  /// <summary>
  /// Builder for the parent's HeadContent region. It adds this master's placeholder as the
  /// container's only child and then hands rendering to __RenderContent1, which depends on that
  /// placeholder being Controls[0].
  /// </summary>
  [DebuggerNonUserCode]
  private void __BuildControlContent1(Control __ctrl)
  {
    ContentPlaceHolder headContent = this.__BuildControlHeadContent();
    ((IParserAccessor) __ctrl).AddParsedSubObject((object) headContent);
    // Once a render delegate is set, the container no longer renders its children on its own.
    // __RenderContent1 writes the surrounding markup and renders the placeholder at the point it
    // chooses.
    __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderContent1));
  }

  /// <summary>
  /// Writes everything this master adds to the page head: anti-caching headers, an optional
  /// navigation stylesheet, inline CSS for the menu, the content area and the spinner, five script
  /// includes, inline jQuery, and finally the content page's own head content. The modern-UI flag
  /// is read again at each branch rather than stored once.
  /// </summary>
  private void __RenderContent1(HtmlTextWriter __w, Control parameterContainer)
  {
    __w.Write("\r\n    ");
    // These three settings ask browsers and proxies not to cache the page. Expires is counted in
    // minutes, so -1 sets an expiry one minute in the past.
    this.Response.CacheControl = "no-cache";
    this.Response.AddHeader("Pragma", "no-cache");
    this.Response.Expires = -1;
    // Only the modern layout loads Navigation.css.aspx. The legacy menu relies on the inline rules
    // written further down instead.
    if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
    {
      __w.Write("\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
      // PathPrefix() comes before nearly every site URL this class writes, including stylesheets,
      // scripts, images and menu links, so all of them resolve from the same base.
      __w.Write(LS.General.PathPrefix());
      __w.Write("css/Navigation.css.aspx?");
      // The HTML-encoded value of GetWebversion(false) becomes the query string. A new value
      // produces a new URL, so a browser does not reuse a copy it cached under the old one.
      __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
      __w.Write("\" />\r\n    ");
    }
    // These base rules apply to both layouts. min-width stops the page from narrowing below
    // 1000px, and the zero margins and padding on html and body let the fixed menu sit flush
    // against the window's left edge.
    __w.Write("\r\n    <style type=\"text/css\">\r\n                body {\r\n             \r\n                font-family: Arial, sans-serif;\r\n                font-size: 12px;\r\n                margin: 1px 0px 20px 0px;\r\n                color: #333333;\r\n                min-width: 1000px;\r\n                padding: 0;\r\n                margin: 0;\r\n        }\r\n        html {\r\n             padding: 0;\r\n             margin: 0;\r\n        }\r\n        ");
    // The fixed-position menu rules apply only to the legacy layout. The menu is 210px wide and
    // full height with its own vertical scroll, and its links are cut at 170px with an ellipsis.
    // The ready handler further down restores the text lost to the ellipsis as a title.
    if (!LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
    {
      __w.Write("\r\n           /* MENU LEFT */\r\n            #navigationLeft {\r\n                position: fixed;\r\n                left: 0px;\r\n                width: 210px;                       /*EDITED*/\r\n\t\t\t    height:100%;\r\n\t\t\t    border-right: 1px solid #B6B6B6;\r\n\t\t\t    background-color: white;\r\n\t\t\t    z-index: 10;\r\n            }\r\n            #navigationLeft a \r\n            {\r\n                width: 170px;\r\n                overflow: hidden;\r\n                text-overflow: ellipsis;\r\n                white-space: nowrap;\r\n                word-break: break-all;\r\n                display: block;\r\n                float: left;\r\n            }\r\n            #navigationLeft {\r\n                overflow-y: auto;\r\n            }\r\n            #navigationLeft a.active{ color: #FF6600;} \r\n        ");
    }
    // #contentSite stays in normal flow, and its left margin, written next, is what keeps it clear
    // of the fixed menu.
    __w.Write("\r\n        \r\n        /* SITE CONTENT */\r\n        #contentSite {\r\n            position: static;\r\n            left: auto;\r\n            top: auto;\r\n            padding: 0px;\r\n            margin: 0px;\r\n                  \r\n            margin-left: ");
    // The content margin must clear the fixed menu. The legacy layout uses 210, the menu width
    // from the rules above. The modern layout uses GetNavigationLeftWidth() + 10, so a width of
    // 200 yields margin-left: 210px. The number passes through HtmlEncode before it is written
    // into the CSS.
    __w.Write(HttpUtility.HtmlEncode((object) (LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() + 10 : 210)));
    // Among these rules, the spinner input keeps a 22px right margin, which leaves room for the
    // 16px-wide up and down buttons positioned absolutely at the right edge, each half the
    // spinner's height.
    __w.Write("px;\r\n            margin-bottom: 10px;\r\n            border-top: none;\r\n            min-height: 575px;\r\n                         /*EDITTED*/\r\n            padding-left: 10px;\r\n            padding-bottom: 10px;\r\n            float: none;\r\n            width: auto;\r\n        }\r\n\r\n       h3{ \r\n    \r\n          \r\n            color: black;          \r\n            font-size: 12px;\r\n            font-weight: bold;\r\n            margin-left: -10px; \r\n\t\t\tpadding-left: 10px;     \r\n            text-align: left;\r\n            width: 100%;\r\n        }\r\n       \r\n\r\n        \r\n        /* PAGE TEST */\r\n        .content \r\n        {\r\n             float: left;\r\n            width: 100%;\r\n        }\r\n\r\n        .yourlicensetable {\r\n            float: left;\r\n        }\r\n\r\n        \r\n        .configcell {\r\n            background-color: white;\r\n           border-bottom: 1px dotted #E1E1E1;\r\n        }\r\n        .configblock {\r\n                width: 100%;\r\n            float: left;\r\n            padding: 0px;\r\n            margin-top: -13px;\r\n            padding-bottom: 10px;\r\n        \r\n}\r\n\r\n.btn img {\r\n    float: left;\r\n}\r\n.showdetails img {\r\n    float: left;\r\n}\r\na.scannow {\r\n    width: 75px;\r\n}\r\n\r\n\r\n\r\n/* UI SPINNER TIME */\r\n\r\n\r\n\r\n.ui-spinner {\r\n    display: inline-block;\r\n    overflow: hidden;\r\n    padding: 0;\r\n    position: relative;\r\n    vertical-align: middle; \r\n}\r\n\r\n.ui-spinner-input {\r\n    background: none repeat scroll 0 0 transparent;\r\n    border: medium none;\r\n    margin: 0.2em 22px 0.2em 0.4em;\r\n    padding: 0;\r\n    vertical-align: middle;\r\n}\r\n.ui-spinner-button {\r\n    cursor: default;\r\n    display: block;\r\n    font-size: 0.5em;\r\n    height: 50%;\r\n    margin: 0;\r\n    overflow: hidden;\r\n    padding: 0;\r\n    position: absolute;\r\n    right: 0;\r\n    text-align: center;\r\n    width: 16px;\r\n    z-index: 100;\r\n}\r\n.ui-spinner a.ui-spinner-button {\r\n    border-bottom: medium none;\r\n    border-right: medium none;\r\n    border-top: medium none;\r\n}\r\n.ui-spinner .ui-icon {\r\n    left: 0;\r\n    margin-top: -8px;\r\n    position: absolute;\r\n    top: 50%;\r\n}\r\n.ui-spinner-up {\r\n    top: 0;\r\n}\r\n.ui-spinner-down {\r\n    bottom: 0;\r\n}\r\nspan.ui-spinner {\r\n    background: none repeat scroll 0 0 transparent;\r\n}\r\n.ui-spinner .ui-icon-triangle-1-s {\r\n    background-position: -65px -16px;\r\n}    \r\n\r\n#actworkscan h5\r\n{\r\n    margin-top: 5px;    \r\n}\r\n\r\n");
    // The legacy popups for scanning targets, asset radar and asset radar logs start hidden and
    // parked at left -999px with fixed positioning. The hover handlers below place and show them.
    // In the modern layout these IDs belong to NavigationPopupControl output instead, so these
    // rules are left out.
    if (!LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
    {
      __w.Write("\r\n#scanningtargetstblleft, #assetradartblleft, #assetradarlogtblleft {\r\n    display: none;\r\n    left: -999px;\r\n    position: fixed;\r\n    border: 1px solid #888;\r\n    border-left: none;\r\n    background-color: #ffffff;\r\n    padding: 5px 5px 0px 0px;\r\n    border-top-right-radius: 5px;\r\n    border-bottom-right-radius: 5px;\r\n    border-bottom-left-radius: 5px;\r\n    box-shadow: 3px 0px 6px #999;\r\n    z-index: 100;\r\n}\r\n");
    }
    // Each script include follows the same prefix and version pattern as the stylesheet. Because
    // they are plain script tags, the files load and run in the order written.
    __w.Write("\r\n</style>\r\n    <script src=\"");
    __w.Write(LS.General.PathPrefix());
    __w.Write("js/globalize.js?");
    __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
    __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
    __w.Write(LS.General.PathPrefix());
    __w.Write("js/jquery.jeditable.js?");
    __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
    __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
    __w.Write(LS.General.PathPrefix());
    __w.Write("js/ConfigTable.js.aspx?");
    __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
    __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
    __w.Write(LS.General.PathPrefix());
    __w.Write("js/jquery.dataTables.Tomextensions.js?");
    __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
    __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
    __w.Write(LS.General.PathPrefix());
    __w.Write("js/JSON2.js?");
    __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
    // The ready handler turns off jQuery's ajax caching, which makes GET requests carry a unique
    // parameter. It keeps .configheader aligned while the window scrolls sideways, and it floats
    // #contentSite left when .configtable is wider than the content area minus 50px. For example,
    // if .configheader starts at left 220 and the window scrolls 50px right, the header moves to
    // 170.
    __w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n\r\n        $(document).ready(function () {\r\n            $.ajaxSetup({ cache: false });\r\n            var confhleft = parseInt($('.configheader').css('left'));\r\n\r\n            $(window).scroll(function () {\r\n                $('.configheader').css({ 'left': confhleft - $(this).scrollLeft() });\r\n            });\r\n\r\n            var w = $(\"#contentSite\").width() - 50;\r\n            var w2 = Math.max($(\".configtable\").width());\r\n            if (w < w2) $(\"#contentSite\").css(\"float\", \"left\"); //panic! let's float...\r\n\r\n            ");
    // In the modern layout, the resize handler written further down is already bound by the time
    // the ready handler runs. Triggering resize here therefore sizes the menu once at load, before
    // the user resizes anything.
    if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
    {
      __w.Write("\r\n                $(window).trigger('resize');\r\n            ");
    }
    else
    {
      // Legacy links are cut with an ellipsis at 170px. Copying each link's text into its title
      // attribute shows the full name on hover.
      __w.Write("\r\n                $('#navigationLeft a').each(function () { $(this).attr('title', $(this).text()); });\r\n            ");
    }
    __w.Write("\r\n        });\r\n\r\n        ");
    // Legacy hover popups, one per menu row class. On mouseover of a row, the popup is fixed
    // beside the row's right edge, with its top taken from the row's page offset minus the scroll
    // offset, because fixed positions are relative to the viewport. If the popup plus a 5px margin
    // would pass the window's right edge, it moves to the row's left and its side decoration div
    // is hidden.
    if (!LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
    {
      // Mouseout only schedules hiding after 100ms, and mouseover on the popup cancels that timer,
      // so the pointer can cross from row to popup. Each popup keeps its own timer on window. The
      // handlers are bound on document, so they also cover rows and popups written later in the
      // main region.
      __w.Write("\r\n            $(document).on('mouseover', '.scanningtargetsmenuleft', function (e) {\r\n                clearTimeout(window.serveroptionstimeout);\r\n                var left = $(this).offset().left + $(this).width();\r\n                var top = $(this).offset().top - 2 - $(window).scrollTop();\r\n                $('#scanningtargetstblleft').hide();\r\n                $('#scanningtargetstblleft').show();\r\n                $('#serverlogstblleft').removeClass(); \r\n                $('#scanningtargetstblleft').css({ 'left': left + 'px', 'top': top + 'px' });\r\n                $('#scanningtargetstblleft div').css('height', ($('#scanningtargetstblleft').height() - 15) + 'px');\r\n                if (left + $('#scanningtargetstblleft').width() + 5 > $(window).width()) {\r\n                    $('#scanningtargetstblleft').css({ 'left': $(this).offset().left - $('#scanningtargetstblleft').width() - 5 + 'px' });\r\n                    $('#scanningtargetstblleft div').hide();\r\n                } else {\r\n                    $('#scanningtargetstblleft div').show();\r\n                }\r\n            });\r\n            $(document).on('mouseout', '.scanningtargetsmenuleft', function (e) {\r\n                window.serveroptionstimeout = setTimeout(function () {\r\n                    $('#scanningtargetstblleft').hide();\r\n                    $('#scanningtargetstblleft').css('left', '-999px;');\r\n                }, 100);\r\n            });\r\n            $(document).on('mouseover', '#scanningtargetstblleft', function (e) {\r\n                clearTimeout(window.serveroptionstimeout);\r\n                $('#scanningtargetstblleft').show();\r\n            });\r\n            $(document).on('mouseout', '#scanningtargetstblleft', function (e) {\r\n                window.serveroptionstimeout = setTimeout(function () {\r\n                    $('#scanningtargetstblleft').hide();\r\n                    $('#scanningtargetstblleft').css('left', '-999px;');\r\n                }, 100);\r\n            });   \r\n\r\n            $(document).on('mouseover', '.assetradarmenuleft', function (e) {\r\n                clearTimeout(window.assetradartimeout);\r\n                var left = $(this).offset().left + $(this).width();\r\n                var top = $(this).offset().top - 2 - $(window).scrollTop();\r\n                $('#assetradartblleft').hide();\r\n                $('#assetradartblleft').show();\r\n                $('#assetradartblleft').removeClass();\r\n                $('#assetradartblleft').css({ 'left': left + 'px', 'top': top + 'px' });\r\n                $('#assetradartblleft div').css('height', ($('#assetradartblleft').height() - 15) + 'px');\r\n                if (left + $('#assetradartblleft').width() + 5 > $(window).width()) {\r\n                    $('#assetradartblleft').css({ 'left': $(this).offset().left - $('#assetradartblleft').width() - 5 + 'px' });\r\n                    $('#assetradartblleft div').hide();\r\n                } else {\r\n                    $('#assetradartblleft div').show();\r\n                }\r\n            });\r\n            $(document).on('mouseout', '.assetradarmenuleft', function (e) {\r\n                window.assetradartimeout = setTimeout(function () {\r\n                    $('#assetradartblleft').hide();\r\n                    $('#assetradartblleft').css('left', '-999px;');\r\n                }, 100);\r\n            });\r\n            $(document).on('mouseover', '#assetradartblleft', function (e) {\r\n                clearTimeout(window.assetradartimeout);\r\n                $('#assetradartblleft').show();\r\n            });\r\n            $(document).on('mouseout', '#assetradartblleft', function (e) {\r\n                window.assetradartimeout = setTimeout(function () {\r\n                    $('#assetradartblleft').hide();\r\n                    $('#assetradartblleft').css('left', '-999px;');\r\n                }, 100);\r\n            });   \r\n\r\n            $(document).on('mouseover', '.assetradarlogmenuleft', function (e) {\r\n                clearTimeout(window.assetradarlogtimeout);\r\n                var left = $(this).offset().left + $(this).width();\r\n                var top = $(this).offset().top - 2 - $(window).scrollTop();\r\n                $('#assetradarlogtblleft').hide();\r\n                $('#assetradarlogtblleft').show();\r\n                $('#assetradarlogtblleft').removeClass();\r\n                $('#assetradarlogtblleft').css({ 'left': left + 'px', 'top': top + 'px' });\r\n                $('#assetradarlogtblleft div').css('height', ($('#assetradarlogtblleft').height() - 15) + 'px');\r\n                if (left + $('#assetradarlogtblleft').width() + 5 > $(window).width()) {\r\n                    $('#assetradarlogtblleft').css({ 'left': $(this).offset().left - $('#assetradarlogtblleft').width() - 5 + 'px' });\r\n                    $('#assetradarlogtblleft div').hide();\r\n                } else {\r\n                    $('#assetradarlogtblleft div').show();\r\n                }\r\n            });\r\n            $(document).on('mouseout', '.assetradarlogmenuleft', function (e) {\r\n                window.assetradarlogtimeout = setTimeout(function () {\r\n                    $('#assetradarlogtblleft').hide();\r\n                    $('#assetradarlogtblleft').css('left', '-999px;');\r\n                }, 100);\r\n            });\r\n            $(document).on('mouseover', '#assetradarlogtblleft', function (e) {\r\n                clearTimeout(window.assetradarlogtimeout);\r\n                $('#assetradarlogtblleft').show();\r\n            });\r\n            $(document).on('mouseout', '#assetradarlogtblleft', function (e) {\r\n                window.assetradarlogtimeout = setTimeout(function () {\r\n                    $('#assetradarlogtblleft').hide();\r\n                    $('#assetradarlogtblleft').css('left', '-999px;');\r\n                }, 100);\r\n            });\r\n        ");
    }
    // Used only in the modern layout: on every resize, the menu height becomes the window height
    // minus GetMenuHeight() minus 16. With a 900px window and a menu height of 50, the menu gets
    // 834px. The server value is written into a JavaScript string and read back with parseInt.
    if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
    {
      __w.Write("\r\n            $(window).resize(function () {\r\n                $('#navigationLeft').css('height', parseInt($(window).height()) - parseInt('");
      __w.Write(HttpUtility.HtmlEncode((object) LS.General.GetMenuHeight()));
      __w.Write("') - 16 + 'px');\r\n            });\r\n        ");
    }
    __w.Write("\r\n    </script>\r\n    ");
    // Controls[0] is the HeadContent placeholder added in __BuildControlContent1. Rendering it
    // last places the page's own head markup after these styles and scripts, so its CSS rules of
    // equal specificity take precedence, and its scripts can use what was included above.
    parameterContainer.Controls[0].RenderControl(__w);
    __w.Write("\r\n    \r\n\r\n    \r\n\r\n");
  }

  /// <summary>
  /// Creates this master's MainContent placeholder, stores it in the MainContent field, and fills
  /// it from the page's MainContent template. Unlike the head region there is no default content,
  /// so a page that supplies no template leaves the placeholder empty.
  /// </summary>
  [DebuggerNonUserCode]
  private ContentPlaceHolder __BuildControlMainContent()
  {
    ContentPlaceHolder contentPlaceHolder;
    this.MainContent = contentPlaceHolder = new ContentPlaceHolder();
    contentPlaceHolder.TemplateControl = (TemplateControl) this;
    contentPlaceHolder.ID = "MainContent";
    // As in the head region, a ContentTemplates dictionary without this key reads as null and
    // replaces any template set through Template_MainContent.
    if (this.ContentTemplates != null)
      this.__Template_MainContent = (ITemplate) this.ContentTemplates["MainContent"];
    if (this.__Template_MainContent != null)
      this.InstantiateInContentPlaceHolder((Control) contentPlaceHolder, this.__Template_MainContent);
    return contentPlaceHolder;
  }

  /// <summary>
  /// Builder for the parent's MainContent region. It adds the placeholder as the only child and
  /// sets __RenderContent2 to write the menu and popups around it.
  /// </summary>
  [DebuggerNonUserCode]
  private void __BuildControlContent2(Control __ctrl)
  {
    ContentPlaceHolder mainContent = this.__BuildControlMainContent();
    ((IParserAccessor) __ctrl).AddParsedSubObject((object) mainContent);
    __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderContent2));
  }

  /// <summary>
  /// Writes the scanning section's body: the #navigationLeft menu, the per-server popups when there
  /// is more than one scan server, and #contentSite wrapping the page's main content. The menu's
  /// sections depend on the UI flag, on whether the URL is a report page, on IsAssetRadar, on the
  /// current user's roles, and on the parent master's ScanServers rows and reportamounts array.
  /// </summary>
  private void __RenderContent2(HtmlTextWriter __w, Control parameterContainer)
  {
    __w.Write("\r\n    \r\n    <div id=\"navigationLeft\">\r\n        ");
    // In the modern branch each section is a NavigationFrameControl written through
    // HtmlTextWriter.Write(object), which emits the object's ToString(). These controls are never
    // added to the control tree, so they take part in no page events or view state.
    if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
    {
      // This is a substring test on the whole URL, query string included. Both layouts use it to
      // add report-only sections when the request is for report.aspx.
      if (this.Request.Url.ToString().Contains("report.aspx"))
      {
        // Asset radar reports get an Actions frame first. Its three links have href # so a click
        // does not navigate, and they are told apart by their IDs. Only the first two carry the
        // clicklink class.
        if (this.IsAssetRadar)
        {
          __w.Write((object) new NavigationFrameControl()
          {
            Text = "Actions",
            Links = (LsControl[]) new NavigationLinkControl[3]
            {
              new NavigationLinkControl()
              {
                ID = "assetRadarAddToQueue",
                CssClass = "clicklink",
                Image = "fullscan.png",
                Text = "Add to scanning queue",
                Link = "#"
              },
              new NavigationLinkControl()
              {
                ID = "assetRadarDelete",
                CssClass = "clicklink",
                Image = "delete16.png",
                Text = "Delete logs",
                Link = "#"
              },
              new NavigationLinkControl()
              {
                ID = "assetRadarDeleteAll",
                Image = "sweep.png",
                Text = "Delete all logs",
                Link = "#"
              }
            }
          });
          __w.Write("\r\n                ");
        }
        // The report options come from Reportaspx.LeftMenuReportOptions, built from url and
        // IsAssetRadar. In the legacy branch the same area is written inline as table rows.
        __w.Write(LS.WS.Reportaspx.LeftMenuReportOptions(this.url, this.IsAssetRadar));
        __w.Write("\r\n            ");
      }
      // The Scanning options frame appears when the user holds either role. Each link inside names
      // the one role it belongs to through its Permission property, so the frame is not limited to
      // users who hold both.
      if (LS.User.Current().IsInRole(Permission.ScanServers) || LS.User.Current().IsInRole(Permission.ScanServerSettings))
      {
        __w.Write((object) new NavigationFrameControl()
        {
          Text = "Scanning options",
          Links = (LsControl[]) new NavigationLinkControl[2]
          {
            new NavigationLinkControl()
            {
              // PopupId is set only when there is more than one scan server. This matches the
              // condition under which a popup with the ID scanningtargetstblleft is written after
              // the menu. With one server or none it is empty, and the link just goes to the
              // targets page.
              ID = "scanningtargets",
              Image = "setup.png",
              Text = "Scanning targets",
              Link = LS.General.PathPrefix() + "Scanning/ScanningMethods/",
              Permission = Permission.ScanServers,
              PopupId = ((main) this.Master).ScanServers.Rows.Count > 1 ? "scanningtargetstblleft" : string.Empty,
              PopupBottomDrop = true
            },
            new NavigationLinkControl()
            {
              ID = "credentials",
              Image = "key.png",
              Text = "Scanning credentials",
              Link = LS.General.PathPrefix() + "Scanning/Credentials/",
              Permission = Permission.ScanServerSettings
            }
          }
        });
        __w.Write("\r\n            ");
      }
      // Data selection is tied to Permission.ScanServerCustomScan through the frame's property,
      // with no IsInRole test around it. The legacy branch wraps the same three links in an
      // explicit role check.
      NavigationFrameControl frameControl1 = new NavigationFrameControl();
      frameControl1.Text = "Data selection";
      frameControl1.Permission = Permission.ScanServerCustomScan;
      NavigationFrameControl frameControl2 = frameControl1;
      NavigationLinkControl[] navigationLinkControlArray1 = new NavigationLinkControl[3];
      NavigationLinkControl linkControl1 = new NavigationLinkControl();
      linkControl1.ID = "customscan";
      linkControl1.Image = "magnifier_zoom_in.png";
      linkControl1.Text = "File & registry scanning";
      linkControl1.Link = LS.General.PathPrefix() + "Scanning/CustomScanning";
      // CypressAttribute carries the value that the legacy markup writes as data-cy, so both
      // layouts expose the same hook for this link.
      linkControl1.CypressAttribute = "scanning-fileandregistryscanning";
      navigationLinkControlArray1[0] = linkControl1;
      NavigationLinkControl[] navigationLinkControlArray2 = navigationLinkControlArray1;
      NavigationLinkControl linkControl2 = new NavigationLinkControl();
      linkControl2.ID = "waittime";
      linkControl2.Image = "lastseen.png";
      linkControl2.Text = "Scanned item interval";
      linkControl2.Link = LS.General.PathPrefix() + "Scanning/Itemwaittime";
      linkControl2.CypressAttribute = "scanning-scannediteminterval";
      navigationLinkControlArray2[1] = linkControl2;
      NavigationLinkControl[] navigationLinkControlArray3 = navigationLinkControlArray1;
      NavigationLinkControl linkControl3 = new NavigationLinkControl();
      linkControl3.ID = "PerformanceScanning";
      linkControl3.Image = "performance.png";
      linkControl3.Text = "Performance scanning";
      linkControl3.Link = LS.General.PathPrefix() + "Scanning/PerformanceScanning";
      linkControl3.CypressAttribute = "scanning-performancescanning";
      navigationLinkControlArray3[2] = linkControl3;
      // The links are attached through frameControl2, which refers to the same object as
      // frameControl1, so the frame written next already has them.
      frameControl2.Links = (LsControl[]) navigationLinkControlArray1;
      __w.Write((object) frameControl1);
      __w.Write("\r\n\r\n            ");
      // Custom OID scanning shares the custom-scan permission with data selection, as in the
      // legacy branch, where both sections sit inside one role check.
      __w.Write((object) new NavigationFrameControl()
      {
        Text = "Custom OID scanning",
        Permission = Permission.ScanServerCustomScan,
        Links = (LsControl[]) new NavigationLinkControl[3]
        {
          new NavigationLinkControl()
          {
            ID = "CustomOidScanning",
            Image = "node-design.png",
            Text = "OID scanning targets",
            Link = LS.General.PathPrefix() + "Scanning/CustomOidScanning/"
          },
          new NavigationLinkControl()
          {
            ID = "MibBrowser",
            Image = "node.png",
            Text = "MIB importer",
            Link = LS.General.PathPrefix() + "Scanning/CustomOidScanning/MibBrowser.aspx/"
          },
          new NavigationLinkControl()
          {
            ID = "OidExplorer",
            Image = "nodes.png",
            Text = "MIB library",
            Link = LS.General.PathPrefix() + "Scanning/CustomOidScanning/OidExplorer.aspx"
          }
        }
      });
      __w.Write("\r\n\r\n            ");
      // The Asset Radar frame is tied to ScanServers. Its settings link and its logs link each
      // open their own server chooser popup, but only when there is more than one scan server.
      NavigationFrameControl frameControl3 = new NavigationFrameControl();
      frameControl3.Text = "Asset Radar";
      frameControl3.Permission = Permission.ScanServers;
      NavigationFrameControl frameControl4 = frameControl3;
      NavigationLinkControl[] navigationLinkControlArray4 = new NavigationLinkControl[2];
      NavigationLinkControl linkControl4 = new NavigationLinkControl();
      linkControl4.ID = "assetradar";
      linkControl4.Image = "magnifier.png";
      linkControl4.Text = "Compatibility & settings";
      linkControl4.Link = LS.General.PathPrefix() + "Scanning/AssetRadar/";
      // With three servers, for example, PopupId is assetradartblleft and hovering offers a
      // chooser. With one server it is empty and the link goes straight to the settings page.
      linkControl4.PopupId = ((main) this.Master).ScanServers.Rows.Count > 1 ? "assetradartblleft" : string.Empty;
      linkControl4.CypressAttribute = "scanning-compatibilityandsettings";
      navigationLinkControlArray4[0] = linkControl4;
      NavigationLinkControl[] navigationLinkControlArray5 = navigationLinkControlArray4;
      NavigationLinkControl linkControl5 = new NavigationLinkControl();
      linkControl5.ID = "assetradarlogs";
      linkControl5.Image = "report.png";
      linkControl5.Text = "Asset Radar logs";
      // With exactly one server, Rows[0] supplies its name for the title and the @server
      // parameter. With none or more than one, the link targets the all-servers report instead. For
      // example, a single server "SRV1" gives
      // det=web50AssetRadarLogForServer&title=Asset+Radar+log+for+server+SRV1+&@server=SRV1.
      linkControl5.Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50AssetRadarLogFor" + (((main) this.Master).ScanServers.Rows.Count != 1 ? "AllServers" : "Server") + "&title=Asset+Radar+log+for+" + (((main) this.Master).ScanServers.Rows.Count != 1 ? "all+servers" : "server+" + HttpUtility.UrlEncode(((main) this.Master).ScanServers.Rows[0]["Servername"].ToString()) + "+") + "&@server=" + (((main) this.Master).ScanServers.Rows.Count != 1 ? "All+Scanservers" : HttpUtility.UrlEncode(((main) this.Master).ScanServers.Rows[0]["Servername"].ToString()));
      // With exactly one server, the link already targets that server's log, so no chooser is
      // needed. With no servers there is also no popup, and the link targets the all-servers log.
      linkControl5.PopupId = ((main) this.Master).ScanServers.Rows.Count > 1 ? "assetradarlogtblleft" : string.Empty;
      linkControl5.CypressAttribute = "scanning-assetradarlogs";
      navigationLinkControlArray5[1] = linkControl5;
      frameControl4.Links = (LsControl[]) navigationLinkControlArray4;
      __w.Write((object) frameControl3);
      __w.Write("\r\n\r\n            ");
      // This relay section is tied to CloudEchoServerManagement, the same permission the legacy
      // branch checks around its version of these links.
      NavigationFrameControl frameControl5 = new NavigationFrameControl();
      frameControl5.Text = "DalteLor";
      frameControl5.Permission = Permission.CloudEchoServerManagement;
      NavigationFrameControl frameControl6 = frameControl5;
      // The array is created with its second slot null. That slot is filled with the relay
      // configuration link a few lines below, before the array is assigned to Links.
      NavigationLinkControl[] navigationLinkControlArray6 = new NavigationLinkControl[2]
      {
        new NavigationLinkControl()
        {
          ID = "echogroups",
          Image = "daltelor16.png",
          Text = "DalteLor scanning",
          Link = LS.General.PathPrefix() + "Scanning/Echo"
        },
        null
      };
      NavigationLinkControl linkControl6 = new NavigationLinkControl();
      linkControl6.ID = "echoremoteconfig";
      linkControl6.Image = "daltelor_gear16.png";
      linkControl6.Text = "Relay configuration";
      linkControl6.Link = LS.General.PathPrefix() + "Scanning/Echo/RelayConfiguration.aspx";
      linkControl6.CypressAttribute = "scanning-cloudrelayconfiguration";
      navigationLinkControlArray6[1] = linkControl6;
      frameControl6.Links = (LsControl[]) navigationLinkControlArray6;
      __w.Write((object) frameControl5);
      __w.Write("\r\n\r\n            ");
      // The Scanning status frame has no permission of its own. Only the queue link carries
      // ScanServers, and the two recent-scan reports are written with no role condition.
      NavigationFrameControl frameControl7 = new NavigationFrameControl();
      frameControl7.Text = "Scanning status";
      NavigationFrameControl frameControl8 = frameControl7;
      NavigationLinkControl[] navigationLinkControlArray7 = new NavigationLinkControl[3];
      NavigationLinkControl linkControl7 = new NavigationLinkControl();
      linkControl7.ID = "scanqueue";
      linkControl7.Image = "queue.png";
      linkControl7.Text = "Scanning queue";
      linkControl7.Link = LS.General.PathPrefix() + "Scanning/ScanningQueue";
      linkControl7.Permission = Permission.ScanServers;
      navigationLinkControlArray7[0] = linkControl7;
      NavigationLinkControl[] navigationLinkControlArray8 = navigationLinkControlArray7;
      NavigationLinkControl linkControl8 = new NavigationLinkControl();
      linkControl8.CssClass = "scannedin7days";
      linkControl8.Image = "report.png";
      linkControl8.Text = "Scanned in last 7 days";
      linkControl8.Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50scannedinlast7days&title=Scanned+in+last+7+days";
      // reportamounts holds report counts in fixed slots: 0 is scanned in the last 7 days, 1 is
      // the last 24 hours, and 2 to 6 are the five scanning-issue reports in menu order. The
      // legacy branch reads the same indexes.
      linkControl8.AmountOfRowsInReport = ((main) this.Master).reportamounts[0];
      linkControl8.CypressAttribute = "scanning-scannedinlastxdays";
      navigationLinkControlArray8[1] = linkControl8;
      NavigationLinkControl[] navigationLinkControlArray9 = navigationLinkControlArray7;
      NavigationLinkControl linkControl9 = new NavigationLinkControl();
      linkControl9.CssClass = "scannedin24hours";
      linkControl9.Image = "report.png";
      linkControl9.Text = "Scanned in last 24 hours";
      linkControl9.Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50scannedinlast24hours&title=Scanned+in+last+24+hours";
      linkControl9.AmountOfRowsInReport = ((main) this.Master).reportamounts[1];
      linkControl9.CypressAttribute = "scanning-scannedinlastxhours";
      navigationLinkControlArray9[2] = linkControl9;
      frameControl8.Links = (LsControl[]) navigationLinkControlArray7;
      __w.Write((object) frameControl7);
      __w.Write("\r\n\r\n            ");
      // Scanning issues lists five report links. Each count comes from reportamounts slots 2 to 6,
      // covering never scanned OS, DNS errors, access denied, offline or firewall issues, and
      // other issues.
      __w.Write((object) new NavigationFrameControl()
      {
        Text = "Scanning issues",
        Links = (LsControl[]) new NavigationLinkControl[5]
        {
          new NavigationLinkControl()
          {
            CssClass = "neverscannedos",
            Image = "bugsmall.png",
            Text = "Never scanned OS",
            Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50neverscannedOS&title=Never+scanned+OS",
            AmountOfRowsInReport = ((main) this.Master).reportamounts[2]
          },
          new NavigationLinkControl()
          {
            CssClass = "dnserrors",
            Image = "bugsmall.png",
            Text = "DNS errors",
            Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50dnserrors&title=DNS+errors",
            AmountOfRowsInReport = ((main) this.Master).reportamounts[3]
          },
          new NavigationLinkControl()
          {
            CssClass = "accessdeniederrors",
            Image = "bugsmall.png",
            Text = "Access denied issues",
            Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50accessdeniederrors&title=Access+denied+issues",
            AmountOfRowsInReport = ((main) this.Master).reportamounts[4]
          },
          new NavigationLinkControl()
          {
            CssClass = "offlineerrors",
            Image = "bugsmall.png",
            Text = "Offline or firewall issues",
            Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50offlineorfirewalled&title=Offline+or+firewall+issues",
            AmountOfRowsInReport = ((main) this.Master).reportamounts[5]
          },
          new NavigationLinkControl()
          {
            CssClass = "otherscanningerrors",
            Image = "bugsmall.png",
            Text = "Other scanning issues",
            Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50otherscanningerrors&title=Other+scanning+issues",
            AmountOfRowsInReport = ((main) this.Master).reportamounts[6]
          }
        }
      });
      __w.Write("\r\n        ");
    }
    else
    {
      // In the legacy branch the menu is one table, #configtable. Each section has a heading row
      // and a nested table of icon and link rows. Headings that follow another section get a top
      // border as a divider.
      __w.Write("\r\n        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" id=\"configtable\">\r\n            ");
      if (this.Request.Url.ToString().Contains("report.aspx"))
      {
        // Asset radar reports get an Actions block with the same three link IDs as the modern
        // frame. The first two links carry clicklink, and all three have href #.
        if (this.IsAssetRadar)
        {
          __w.Write("\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;\">\r\n                                Actions\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>\r\n                                <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n                                    <tr>\r\n                                        <td width=\"16\" align=\"left\">\r\n                                            <img src=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("images/fullscan.png\" border=\"0\" align=\"absbottom\" />\r\n                                        </td>\r\n                                        <td class=\"stippel\">\r\n                                            <a class=\"clicklink\" id=\"assetRadarAddToQueue\" href=\"#\">Add To Scanning Queue</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td width=\"16\" align=\"left\">\r\n                                            <img src=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("images/delete16.png\" border=\"0\" align=\"absbottom\" />\r\n                                        </td>\r\n                                        <td class=\"stippel\">\r\n                                            <a class=\"clicklink\" id=\"assetRadarDelete\" href=\"#\">Delete Logs</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td width=\"16\" align=\"left\">\r\n                                            <img src=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("images/sweep.png\" border=\"0\" align=\"absbottom\" />\r\n                                        </td>\r\n                                        <td class=\"stippel\">\r\n                                            <a id=\"assetRadarDeleteAll\" href=\"#\">Delete All Logs</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n                    ");
        }
        __w.Write("\r\n\r\n                    <tr>\r\n                        <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6; ");
        // Report Options gets a top border only when the Actions block sits above it.
        if (this.IsAssetRadar)
          __w.Write("border-top: 1px solid #b6b6b6;");
        __w.Write("\">\r\n                            Report Options\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n \r\n                                ");
        // The rescan, wake-on-LAN and ping rows apply only to reports that are not asset radar.
        // All three start hidden with display:none, and this method writes nothing that shows
        // them.
        if (!this.IsAssetRadar)
        {
          // Rescan needs DataRemoteControl and a det value other than changes or
          // web50deploymentlogs. The comparison is in lower case, so DET=Changes is excluded too.
          // When det is missing, the row is not written at all.
          if (LS.User.Current().IsInRole(Permission.DataRemoteControl) && this.Request["det"] != null && this.Request["det"].ToLower() != "changes" && this.Request["det"].ToLower() != "web50deploymentlogs")
          {
            __w.Write("\r\n                                        <tr id=\"rescanrow\" style=\"display: none;\">\r\n                                            <td valign=\"middle\" colspan=\"2\" style=\"border-bottom: 1px solid #B6B6B6;\">\r\n                                                <a class=\"clickrescan btn\" style=\"float: left; margin: 5px 3px; width: 110px;\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("rescan.aspx?");
            // url is HTML-attribute-encoded and forms the rest of rescan.aspx's query. The
            // &amp;full=1 after it decodes to &full=1 in the browser, and the link opens in the
            // frame or window named frmrescan.
            __w.Write(HttpUtility.HtmlAttributeEncode(this.url));
            __w.Write("&amp;full=1\" target=\"frmrescan\" data-action=\"rescan\">\r\n                                                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("actions/fullscan.png\" alt=\"\" width=\"12\" height=\"12\" style=\"float: initial;\"/>\r\n                                                    Rescan asset(s)\r\n                                                </a>\r\n                                                &nbsp;\r\n                                            </td>\r\n                                        </tr>\r\n                                    ");
          }
          // Wake on LAN needs DataWakeOnLan and a det value other than web50deploymentlogs, so
          // unlike rescan it is allowed on the changes report. It calls the same rescan.aspx with
          // wol=1 added.
          if (LS.User.Current().IsInRole(Permission.DataWakeOnLan) && this.Request["det"] != null && this.Request["det"].ToLower() != "web50deploymentlogs")
          {
            __w.Write("\r\n                                        <tr id=\"wolrow\" style=\"display: none;\">\r\n                                            <td width=\"16\" align=\"left\">\r\n                                                <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/action.png\" width=\"16\" height=\"16\" />\r\n                                            </td>\r\n                                            <td class=\"stippel\">\r\n                                                <a class=\"clickwol clicklink\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("rescan.aspx?");
            __w.Write(HttpUtility.HtmlAttributeEncode(this.url));
            __w.Write("&amp;full=1&amp;wol=1\"\r\n                                                   target=\"frmrescan\">Wake On Lan Assets</a>\r\n                                            </td>\r\n                                        </tr>\r\n                                    ");
          }
          // The ping row has no role check. Its link runs the pingassets() script function instead
          // of navigating.
          __w.Write("\r\n                                    <tr id=\"pingassetrow\" style=\"display: none;\">\r\n                                        <td width=\"16\" align=\"left\">\r\n                                            <img src=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("actions/tester.png\" width=\"16\" height=\"16\" />\r\n                                        </td>\r\n                                        <td class=\"stippel\">\r\n                                            <a class=\"clicklink\" id=\"pinglink\" href=\"javascript:pingassets()\">Ping Assets </a>\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
        }
        // The three export links are written on every report page, asset radar included. They
        // differ in their export value, with CSV and XML also adding type=2. Each appends the
        // report's url, encoded for an attribute, so the export covers the same report.
        __w.Write("\r\n\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\">\r\n                                        <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n                                    </td>\r\n                                    <td class=\"stippel\">\r\n                                        <a class=\"clicklink exportlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("export.aspx?export=xls&amp;");
        __w.Write(HttpUtility.HtmlAttributeEncode(this.url));
        __w.Write("\" id=\"exportxls\">Export to Excel</a>\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\">\r\n                                        <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n                                    </td>\r\n                                    <td class=\"stippel\">\r\n                                        <a class=\"clicklink exportlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("export.aspx?export=csv&amp;type=2&amp;");
        __w.Write(HttpUtility.HtmlAttributeEncode(this.url));
        __w.Write("\">Export to CSV</a>\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\">\r\n                                        <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n                                    </td>\r\n                                    <td class=\"stippel\">\r\n                                        <a class=\"clicklink exportlink\" href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("export.aspx?export=xml&amp;type=2&amp;");
        __w.Write(HttpUtility.HtmlAttributeEncode(this.url));
        __w.Write("\">Export to XML</a>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n            ");
        // Reports other than asset radar get a hidden Deployment heading and a Deploy package row.
        // Both carry the class deploymentMenu, and the link has href #.
        if (!this.IsAssetRadar)
        {
          __w.Write("\r\n                <tr class=\"deploymentMenu\" style=\"display: none\">\r\n                    <td class=\"tabheader\" style=\"border-top:1px solid #b6b6b6;\">\r\n                        Deployment\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"deploymentMenu\" style=\"display: none\">\r\n                    <td>\r\n                        <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n                            <tr>\r\n                                <td width=\"16\"><img src=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("images/package.png\" width=\"16\" height=\"16\"/></td>\r\n                                <td class=\"stippel\"><a class=\"executeNow clicklink\" href=\"#\">Deploy package</a></td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n            ");
        }
      }
      // The Scanning Options section is written when the user holds either role, and inside it
      // each row checks its own role.
      if (LS.User.Current().IsInRole(Permission.ScanServers) || LS.User.Current().IsInRole(Permission.ScanServerSettings))
      {
        __w.Write("\r\n                        <tr>\r\n                            <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6; ");
        // On report pages the report sections sit above this heading and need the dividing border.
        // On other pages this is the first section and has none.
        if (this.Request.Url.ToString().Contains("report.aspx"))
          __w.Write("border-top:1px solid #b6b6b6;");
        __w.Write("\">\r\n                                Scanning Options\r\n                            </td>\r\n                        </tr> \r\n                        <tr>\r\n                          <td>\r\n                              <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                              ");
        // Rows with the class scanningtargetsmenuleft trigger the hover popup from the head
        // script. The arrow icon is added only when there is more than one scan server, the same
        // condition under which the popup itself is written.
        if (LS.User.Current().IsInRole(Permission.ScanServers))
        {
          __w.Write("\r\n                                 <tr class=\"scanningtargetsmenuleft\">\r\n                                   <td><img src=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("images/setup.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                     <td class=\"stippel\"><a href=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("Scanning/ScanningMethods/\" id=\"scanningtargets\">Scanning Targets</a>");
          if (((main) this.Master).ScanServers.Rows.Count > 1)
          {
            __w.Write("<img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
          }
          __w.Write("</td>\r\n                                 </tr>\r\n                              ");
        }
        if (LS.User.Current().IsInRole(Permission.ScanServerSettings))
        {
          // Scanning Credentials needs ScanServerSettings only, so a user who holds that role but
          // not ScanServers sees this section with just this row.
          __w.Write("\r\n                                 <tr>\r\n                                   <td width=\"16\"><img src=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("images/key.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                     <td class=\"stippel\"><a href=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("Scanning/Credentials/\" id=\"credentials\">Scanning Credentials</a></td>\r\n                                 </tr>\r\n                              ");
        }
        __w.Write("\r\n                              </table>\r\n                          </td>\r\n                        </tr> \r\n                    ");
      }
      // One role check covers both the Data Selection and the Custom OID Scanning sections. Both
      // are written together or not at all.
      if (LS.User.Current().IsInRole(Permission.ScanServerCustomScan))
      {
        __w.Write("\r\n                        <tr>\r\n                            <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                                Data Selection\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                          <td ><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                            <tr>\r\n                               <td width=\"16\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/magnifier_zoom_in.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                               <td class=\"stippel\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/CustomScanning\" id=\"customscan\" data-cy=\"scanning-fileandregistryscanning\">File &amp; Registry Scanning</a></td>\r\n                             </tr>\r\n                             <tr>\r\n                               <td><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/lastseen.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                               <td class=\"stippel\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/Itemwaittime\" id=\"waittime\" data-cy=\"scanning-scannediteminterval\">Scanned Item Interval</a></td>\r\n                             </tr>\r\n                            <tr>\r\n                                <td width=\"16\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/performance.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/PerformanceScanning\" id=\"PerformanceScanning\" data-cy=\"scanning-performancescanning\">Performance Scanning</a></td>\r\n                            </tr>\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                                Custom OID Scanning\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                          <td>\r\n                              <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td width=\"16\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/node-design.png\" width=\"16\" height=\"16\"/></td>\r\n                                    <td class=\"stippel\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/CustomOidScanning/\" id=\"CustomOidScanning\">OID Scanning Targets</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/node.png\" width=\"16\" height=\"16\"/></td>\r\n                                    <td class=\"stippel\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/CustomOidScanning/MibBrowser.aspx\" id=\"MibBrowser\">MIB Importer</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/nodes.png\" width=\"16\" height=\"16\"/></td>\r\n                                    <td class=\"stippel\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/CustomOidScanning/OidExplorer.aspx\" id=\"OidExplorer\">MIB Library</a></td>\r\n                                </tr>\r\n                              </table>\r\n                            </td>\r\n                        </tr>\r\n                    ");
      }
      // The Asset Radar rows carry the classes assetradarmenuleft and assetradarlogmenuleft for
      // the hover popups. Each row gets the arrow icon only when there is more than one scan
      // server.
      if (LS.User.Current().IsInRole(Permission.ScanServers))
      {
        __w.Write("\r\n                            <tr>\r\n                                <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                                    Asset Radar\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>\r\n                                    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                                        <tr class=\"assetradarmenuleft\">\r\n                                            <td><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/magnifier.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                            <td class=\"stippel\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/AssetRadar/\" id=\"assetradar\" data-cy=\"scanning-compatibilityandsettings\">Compatibility &amp; Settings</a>");
        if (((main) this.Master).ScanServers.Rows.Count > 1)
        {
          __w.Write("<img alt=\"\" src=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
        }
        __w.Write("</td>\r\n                                        </tr>\r\n                                        <tr class=\"assetradarlogmenuleft\">\r\n                                            <td><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/report.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                            <td class=\"stippel\"><a id=\"assetradarlogs\" href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/report.aspx?det=web50AssetRadarLogFor");
        // This selects the report variant: the single-server log when there is exactly one scan
        // server, otherwise the all-servers log.
        __w.Write(HttpUtility.HtmlEncode(((main) this.Master).ScanServers.Rows.Count != 1 ? "AllServers" : "Server"));
        __w.Write("&title=Asset+Radar+Log+For+");
        // This has the same rule as the modern link: with exactly one server Rows[0] supplies the
        // name, and otherwise the report covers all of them. The name is URL-encoded because it
        // becomes part of the query string.
        __w.Write(((main) this.Master).ScanServers.Rows.Count != 1 ? "All+Servers" : "Server+" + HttpUtility.UrlEncode(((main) this.Master).ScanServers.Rows[0]["Servername"].ToString()) + "+");
        // For a single server named SRV1, the href ends with @server=SRV1. In every other case it
        // ends with @server=All+Scanservers.
        __w.Write("&@server=");
        __w.Write(((main) this.Master).ScanServers.Rows.Count != 1 ? "All+Scanservers" : HttpUtility.UrlEncode(((main) this.Master).ScanServers.Rows[0]["Servername"].ToString()));
        __w.Write("\" style=\"float:left\" data-cy=\"scanning-assetradarlogs\">Asset Radar Logs</a>");
        if (((main) this.Master).ScanServers.Rows.Count > 1)
        {
          __w.Write("<img alt=\"\" src=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
        }
        __w.Write("</td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n                        ");
      }
      // The DalteLor section needs its own management permission, matching the modern frame.
      if (LS.User.Current().IsInRole(Permission.CloudEchoServerManagement))
      {
        __w.Write("\r\n                            <tr>\r\n                                <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                                    DalteLor\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>\r\n                                    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                                        <tr>\r\n                                            <td width=\"16\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/daltelor16.png\" width=\"16\" height=\"16\"/></td>\r\n                                            <td class=\"stippel\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/Echo\" id=\"echogroups\">DalteLor Scanning</a></td>\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <td width=\"16\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/daltelor_gear16.png\" width=\"16\" height=\"16\"/></td>\r\n                                            <td class=\"stippel\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/Echo/RelayConfiguration.aspx\" id=\"echoremoteconfig\" data-cy=\"scanning-cloudrelayconfiguration\">Relay Configuration</a></td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n                        ");
      }
      // Scanning Status is written for everyone who reaches the menu. Only its queue row needs
      // ScanServers.
      __w.Write("\r\n                        <tr>\r\n                            <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                                Scanning Status\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                          <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                            ");
      if (LS.User.Current().IsInRole(Permission.ScanServers))
      {
        __w.Write("\r\n                            <tr>\r\n                                <td><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/queue.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/ScanningQueue\" id=\"scanqueue\">Scanning Queue</a></td>\r\n                            </tr>\r\n                            ");
      }
      __w.Write("\r\n                           <tr>\r\n                           <td width=\"16\"><img src=\"");
      __w.Write(LS.General.PathPrefix());
      __w.Write("images/report.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                           <td class=\"stippel\">\r\n                            ");
      // A zero count shows a grey span ending in (0) instead of a link, so an empty report is not
      // offered. A nonzero count such as 12 shows a link that reads Scanned in last 7 days (12).
      if (((main) this.Master).reportamounts[0] == 0)
      {
        __w.Write("\r\n                                <span style=\"color: #999;\">Scanned in last 7 days (0)</span>\r\n                            ");
      }
      else
      {
        __w.Write("\r\n                                <a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/report.aspx?det=web50scannedinlast7days&title=Scanned+in+last+7+days\" class=\"scannedin7days\" data-cy=\"scanning-scannedinlastxdays\">Scanned in last 7 days (");
        __w.Write(((main) this.Master).reportamounts[0]);
        __w.Write(")</a>\r\n                            ");
      }
      __w.Write("\r\n                           </td>\r\n                         </tr>\r\n                         <tr>\r\n                           <td width=\"16\"><img src=\"");
      __w.Write(LS.General.PathPrefix());
      __w.Write("images/report.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                           <td class=\"stippel\">\r\n                            ");
      // The 24-hour row follows the same rule using slot 1.
      if (((main) this.Master).reportamounts[1] == 0)
      {
        __w.Write("\r\n                                <span style=\"color: #999;\">Scanned in last 24 hours (0)</span>\r\n                            ");
      }
      else
      {
        __w.Write("\r\n                                <a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/report.aspx?det=web50scannedinlast24hours&title=Scanned+in+last+24+hours\" class=\"scannedin24hours\" data-cy=\"scanning-scannedinlastxhours\">Scanned in last 24 hours (");
        __w.Write(((main) this.Master).reportamounts[1]);
        __w.Write(")</a>\r\n                            ");
      }
      __w.Write("\r\n                           </td>\r\n                         </tr>\r\n                          </table></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                                Scanning Issues\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                          <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                            <tr>\r\n                               <td width=\"16\"><img src=\"");
      __w.Write(LS.General.PathPrefix());
      __w.Write("images/bugsmall.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                               <td class=\"stippel\">\r\n                                ");
      // The issue rows follow the same zero-or-link rule using slots 2 to 6. Their zero case uses
      // the lgr class instead of the inline grey style.
      if (((main) this.Master).reportamounts[2] == 0)
      {
        __w.Write("\r\n                                    <span class=\"lgr\">Never scanned OS (0)</span>\r\n                                ");
      }
      else
      {
        __w.Write("\r\n                                    <a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/report.aspx?det=web50neverscannedOS&title=Never+scanned+OS\" class=\"neverscannedos\">Never scanned OS (");
        __w.Write(((main) this.Master).reportamounts[2]);
        __w.Write(")</a>\r\n                                ");
      }
      __w.Write("\r\n                                </td>\r\n                             </tr>\r\n                             <tr>\r\n                                <td><img src=\"");
      __w.Write(LS.General.PathPrefix());
      __w.Write("images/bugsmall.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\">\r\n                                ");
      if (((main) this.Master).reportamounts[3] == 0)
      {
        __w.Write("\r\n                                    <span class=\"lgr\">DNS errors (0)</span>\r\n                                ");
      }
      else
      {
        __w.Write("\r\n                                    <a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/report.aspx?det=web50dnserrors&title=DNS+errors\" class=\"dnserrors\">DNS errors (");
        __w.Write(((main) this.Master).reportamounts[3]);
        __w.Write(")</a>\r\n                                ");
      }
      __w.Write("\r\n                                </td>\r\n                             </tr>\r\n                             <tr>\r\n                                <td><img src=\"");
      __w.Write(LS.General.PathPrefix());
      __w.Write("images/bugsmall.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\">\r\n                                ");
      if (((main) this.Master).reportamounts[4] == 0)
      {
        __w.Write("\r\n                                    <span class=\"lgr\">Access denied issues (0)</span>\r\n                                ");
      }
      else
      {
        __w.Write("\r\n                                    <a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/report.aspx?det=web50accessdeniederrors&title=Access+denied+issues\" class=\"accessdeniederrors\">Access denied issues (");
        __w.Write(((main) this.Master).reportamounts[4]);
        __w.Write(")</a>\r\n                                ");
      }
      __w.Write("\r\n                                </td>\r\n                             </tr>\r\n                             <tr>\r\n                                <td width=\"16\"><img src=\"");
      __w.Write(LS.General.PathPrefix());
      __w.Write("images/bugsmall.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\">\r\n                                ");
      if (((main) this.Master).reportamounts[5] == 0)
      {
        __w.Write("\r\n                                    <span class=\"lgr\">Offline or firewall issues (0)</span>\r\n                                ");
      }
      else
      {
        __w.Write("\r\n                                    <a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/report.aspx?det=web50offlineorfirewalled&title=Offline+or+firewall+issues\" class=\"offlineerrors\">Offline or firewall issues (");
        __w.Write(((main) this.Master).reportamounts[5]);
        __w.Write(")</a>\r\n                                ");
      }
      __w.Write("\r\n                                </td>\r\n                             </tr>\r\n                             <tr>\r\n                               <td width=\"16\"><img src=\"");
      __w.Write(LS.General.PathPrefix());
      __w.Write("images/bugsmall.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\">\r\n                                ");
      if (((main) this.Master).reportamounts[6] == 0)
      {
        __w.Write("\r\n                                    <span class=\"lgr\">Other scanning issues (0)</span>\r\n                                ");
      }
      else
      {
        __w.Write("\r\n                                    <a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/report.aspx?det=web50otherscanningerrors&title=Other+scanning+issues\" class=\"otherscanningerrors\">Other scanning issues (");
        __w.Write(((main) this.Master).reportamounts[6]);
        __w.Write(")</a>\r\n                                ");
      }
      // The section tables close here, followed by a 62px empty row at the end of #configtable.
      __w.Write("\r\n                                </td>\r\n                             </tr>\r\n                          </table></td>\r\n                        </tr>\r\n                        <tr style=\"height: 62px;\">\r\n                            <td></td>   \r\n                        </tr>\r\n            </table>\r\n            ");
    }
    __w.Write("\r\n        </div>\r\n        \r\n        ");
    // The popups are written only when there is more than one scan server. Their IDs match the
    // PopupId values set in the modern frames and the IDs that the legacy hover script positions.
    if (((main) this.Master).ScanServers.Rows.Count > 1)
    {
      if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
      {
        // The scanning targets popup maps each server name to ScanningMethods/Default.aspx, with
        // the URL-encoded name passed as server. ToDictionary throws if two rows share a
        // Servername or a name is null, so rendering requires unique, present names.
        __w.Write((object) new NavigationPopupControl()
        {
          ID = "scanningtargetstblleft",
          Image = "magnifier.png",
          Links = ((IEnumerable<DataRow>) ((main) this.Master).ScanServers.AsEnumerable()).ToDictionary<DataRow, string, string>((Func<DataRow, string>) (x => x.Field<string>("Servername")), (Func<DataRow, string>) (x => LS.General.PathPrefix() + "Scanning/ScanningMethods/Default.aspx?server=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))))
        });
        __w.Write("\r\n\r\n                ");
        // The asset radar popup puts an All scanservers entry, pointing at the page with no
        // server, ahead of one entry per server. Keys come from the names, so a server named All
        // scanservers would collide with the first entry and ToDictionary would throw.
        NavigationPopupControl navigationPopupControl1 = new NavigationPopupControl();
        navigationPopupControl1.ID = "assetradartblleft";
        navigationPopupControl1.Image = "magnifier.png";
        NavigationPopupControl navigationPopupControl2 = navigationPopupControl1;
        List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
        list.Add(new KeyValuePair<string, string>("All scanservers", LS.General.PathPrefix() + "Scanning/AssetRadar/Default.aspx"));
        navigationPopupControl2.Links = ((IEnumerable<KeyValuePair<string, string>>) list).Concat<KeyValuePair<string, string>>(((IEnumerable<DataRow>) ((main) this.Master).ScanServers.AsEnumerable()).Select<DataRow, KeyValuePair<string, string>>((Func<DataRow, KeyValuePair<string, string>>) (x => new KeyValuePair<string, string>(x.Field<string>("Servername"), LS.General.PathPrefix() + "Scanning/AssetRadar/Default.aspx?server=" + HttpUtility.UrlEncode(x.Field<string>("Servername")))))).ToList<KeyValuePair<string, string>>().ToDictionary<KeyValuePair<string, string>, string, string>((Func<KeyValuePair<string, string>, string>) (x => x.Key), (Func<KeyValuePair<string, string>, string>) (x => x.Value));
        __w.Write((object) navigationPopupControl1);
        __w.Write("\r\n\r\n                ");
        NavigationPopupControl navigationPopupControl3 = new NavigationPopupControl();
        navigationPopupControl3.ID = "assetradarlogtblleft";
        navigationPopupControl3.Image = "report.png";
        NavigationPopupControl navigationPopupControl4 = navigationPopupControl3;
        List<KeyValuePair<string, string>> keyValuePairList = new List<KeyValuePair<string, string>>();
        // The log popup follows the same pattern: the all-servers report comes first, then one
        // report per server whose title and @server both carry the URL-encoded name. For SRV1 that
        // gives title=Asset+Radar%3a+Log+For+Server+SRV1 and @server=SRV1.
        keyValuePairList.Add(new KeyValuePair<string, string>("All scanservers", LS.General.PathPrefix() + "Scanning/report.aspx?det=web50AssetRadarLogForAllServers&title=Asset+Radar%3a+Log+For+All+Servers&@server=All+Scanservers"));
        navigationPopupControl4.Links = ((IEnumerable<KeyValuePair<string, string>>) keyValuePairList).Concat<KeyValuePair<string, string>>(((IEnumerable<DataRow>) ((main) this.Master).ScanServers.AsEnumerable()).Select<DataRow, KeyValuePair<string, string>>((Func<DataRow, KeyValuePair<string, string>>) (x => new KeyValuePair<string, string>(x.Field<string>("Servername"), LS.General.PathPrefix() + "Scanning/report.aspx?det=web50AssetRadarLogForServer&title=Asset+Radar%3a+Log+For+Server+" + HttpUtility.UrlEncode(x.Field<string>("Servername")) + "&@server=" + HttpUtility.UrlEncode(x.Field<string>("Servername")))))).ToList<KeyValuePair<string, string>>().ToDictionary<KeyValuePair<string, string>, string, string>((Func<KeyValuePair<string, string>, string>) (x => x.Key), (Func<KeyValuePair<string, string>, string>) (x => x.Value));
        __w.Write((object) navigationPopupControl3);
        __w.Write("\r\n            ");
      }
      else
      {
        // Each legacy popup is a div holding a decoration div and floated tables. The first child
        // div is the side decoration that the hover script hides when the popup flips to the left.
        __w.Write("\r\n\r\n            <div id=\"scanningtargetstblleft\">\r\n                <div style=\"float: left; border-left: solid 1px #000000; margin-top: 15px; border-bottom-left-radius: 5px;\">&nbsp;</div>\r\n                <table style=\"background-color: #ffffff; float: left; margin-bottom: 5px;\">\r\n                    ");
        int num1 = 0;
        foreach (DataRow dataRow in ((main) this.Master).ScanServers.Rows)
        {
          // Servers are split into columns of seven. Before each row whose counter is a nonzero
          // multiple of 7, the current table is closed and a new floated table opened. With 10
          // servers the first column holds 7 and the second 3.
          if (num1 != 0 && num1 % 7 == 0)
          {
            __w.Write("\r\n                            </table>\r\n                            <table style=\"background-color: #ffffff; float: left; margin-bottom: 5px;\">\r\n                        ");
          }
          __w.Write("\r\n                        <tr>\r\n                            <td>&nbsp;</td>\r\n                            <td width=\"16\"><img src=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("images/magnifier.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                            <td class=\"stippel\"><a href=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("Scanning/ScanningMethods/Default.aspx?server=");
          // The HTML-encoded server name goes into both the server query value and the link text.
          __w.Write(HttpUtility.HtmlEncode(dataRow["Servername"]));
          __w.Write("\">");
          __w.Write(HttpUtility.HtmlEncode(dataRow["Servername"]));
          __w.Write("</a></td>\r\n                        </tr> \r\n                    ");
          ++num1;
        }
        __w.Write("\r\n                </table> \r\n            </div> \r\n\r\n            <div id=\"assetradartblleft\">\r\n                <div style=\"float: left; border-left: solid 1px #000000; margin-top: 15px; border-bottom-left-radius: 5px;\">&nbsp;</div>\r\n                <table style=\"background-color: #ffffff; float: left; margin-bottom: 5px;\">\r\n                    <tr>\r\n                        <td>&nbsp;</td>\r\n                        <td width=\"16\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/magnifier.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                        <td class=\"stippel\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/AssetRadar/Default.aspx\">All Scanservers</a></td>\r\n                    </tr> \r\n                    ");
        // The counter starts at 1 because the All Scanservers row already fills the first slot, so
        // the first column holds that row plus six servers. With 10 servers, the columns hold 7
        // and 4 rows.
        int num2 = 1;
        foreach (DataRow dataRow in ((main) this.Master).ScanServers.Rows)
        {
          if (num2 != 0 && num2 % 7 == 0)
          {
            __w.Write("\r\n                        </table>\r\n                <table style=\"background-color: #ffffff; float: left; margin-bottom: 5px;\">\r\n                    ");
          }
          __w.Write("\r\n                    <tr>\r\n                        <td>&nbsp;</td>\r\n                        <td width=\"16\"><img src=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("images/magnifier.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                        <td class=\"stippel\"><a href=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("Scanning/AssetRadar/Default.aspx?server=");
          __w.Write(HttpUtility.HtmlEncode(dataRow["Servername"]));
          __w.Write("\">");
          __w.Write(HttpUtility.HtmlEncode(dataRow["Servername"]));
          __w.Write("</a></td>\r\n                    </tr> \r\n                    ");
          ++num2;
        }
        __w.Write("\r\n                </table> \r\n            </div>\r\n    \r\n            <div id=\"assetradarlogtblleft\">\r\n                <div style=\"float: left; border-left: solid 1px #000000; margin-top: 15px; border-bottom-left-radius: 5px;\">&nbsp;</div>\r\n                <table style=\"background-color: #ffffff; float: left; margin-bottom: 5px;\">\r\n                    <tr>\r\n                        <td>&nbsp;</td>\r\n                        <td width=\"16\"><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/report.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                        <td class=\"stippel\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("Scanning/report.aspx?det=web50AssetRadarLogForAllServers&title=Asset+Radar%3a+Log+For+All+Servers&@server=All+Scanservers\" style=\"float:left\">All Scanservers</a></td>\r\n                    </tr> \r\n                    ");
        // The log popup uses the same column rule as the asset radar popup, with All Scanservers
        // counted as the first row.
        int num3 = 1;
        foreach (DataRow dataRow in ((main) this.Master).ScanServers.Rows)
        {
          if (num3 != 0 && num3 % 7 == 0)
          {
            __w.Write("\r\n                        </table>\r\n                <table style=\"background-color: #ffffff; float: left; margin-bottom: 5px;\">\r\n                    ");
          }
          __w.Write("\r\n                    <tr>\r\n                        <td>&nbsp;</td>\r\n                        <td width=\"16\"><img src=\"");
          __w.Write(LS.General.PathPrefix());
          __w.Write("images/report.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                        <td class=\"stippel\"><a href=\"");
          __w.Write(LS.General.PathPrefix());
          // Each server's link names the server in its title and in @server, and the report reads
          // @server to select which server's log to show.
          __w.Write("Scanning/report.aspx?det=web50AssetRadarLogForServer&title=Asset+Radar%3a+Log+For+Server+");
          __w.Write(HttpUtility.HtmlEncode(dataRow["Servername"]));
          __w.Write("+&@server=");
          __w.Write(HttpUtility.HtmlEncode(dataRow["Servername"]));
          __w.Write("\" style=\"float:left\">");
          __w.Write(HttpUtility.HtmlEncode(dataRow["Servername"]));
          __w.Write("</a></td>\r\n                    </tr> \r\n                    ");
          ++num3;
        }
        __w.Write("\r\n                </table> \r\n            </div>\r\n            ");
      }
    }
    // #contentSite takes its left margin from the head CSS, so it sits beside the fixed menu
    // rather than under it.
    __w.Write("\r\n\r\n        <div id=\"contentSite\" data-cy=\"scanning-content\">\r\n            ");
    // Controls[0] is the MainContent placeholder from __BuildControlContent2, so the page's main
    // content renders inside #contentSite. The clearing div that follows closes off any floats
    // inside it.
    parameterContainer.Controls[0].RenderControl(__w);
    __w.Write("\r\n         <div class=\"clear\"></div>    \r\n         </div>\r\n\r\n");
  }
}
}
