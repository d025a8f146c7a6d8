/*
 * Builds a server options page in code rather than in markup. InitializeComponent creates
 * checkboxes and text boxes for days and counts, puts them in a form whose children
 * RenderServerOptions writes out in fieldsets, and adds a literal, that form and a result grid
 * form to the page. RenderPage then chooses one output per request from query values: the literal,
 * a table of per-table sizes, the options form with its client script, or the grid. RenderPage
 * finds the page's children by position, so the add order in InitializeComponent and the indices
 * in RenderPage must change together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ralvorix.FeatureToggles;

public partial class configuration_databaseoptions_options_aspx : Configuration_ScanningMethods_Options
{

    /// <summary>
    /// Builds the whole control tree right after base initialization, so the fields exist before
    /// later page stages use them.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        InitializeComponent();
    }


    #region Web Form Designer generated code
    /// <summary>
    /// Turns off view state and event validation for the page. Text boxes get class names such as
    /// digits and required, which the form.validate call in RenderPage's script reads as rules.
    /// Checkboxes given the OR class take part in that script's pairwise disabling and remove
    /// confirmation. Controls are added to the page as litData, frmServerOptions, then the result
    /// form, matching indices 0, 1 and 2 in RenderPage.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();

        litData = new Literal();
        litData.ID = "litData";

        MAKEACTIVE = CreateCheckBox("MAKEACTIVE", "Automatically make non-active assets active when they are rescanned", null);
        NACOMP = CreateCheckBox("NACOMP", "Set computers to non-active if not seen in the last", "OR");
        NACOMPDAYS = CreateTextBox("NACOMPDAYS", "digits required");
        DELCOMP = CreateCheckBox("DELCOMP", "Permanently delete computers not seen in the last", "OR");
        DELCOMPDAYS = CreateTextBox("DELCOMPDAYS", "digits required");
        RMADCOMP = CreateCheckBox("RMADCOMP", "Remove computers not found in on-premises active directory from all tables", "OR");
        NAADCOMP = CreateCheckBox("NAADCOMP", "Set computers to non-active if not found in on-premises Active Directory", "OR");
        RMDICOMP = CreateCheckBox("RMDICOMP", "Remove computers disabled in on-premises active directory from all tables", "OR");
        NADICOMP = CreateCheckBox("NADICOMP", "Set computers to non-active if disabled in active directory", "OR");
        REFRADCOMP = CreateCheckBox("REFRADCOMP", "Refresh on-premises Active Directory computer details (OU,description,... )", null);
        DELSCCMCOMP = CreateCheckBox("DELSCCMCOMP", "Permanently delete SCCM data not scanned by an SCCM scanning target after", null);
        DELSCCMCOMPDAYS = CreateTextBox("DELSCCMCOMPDAYS", "digits required");
        RemoveDisabledAzureAdDevices = CreateCheckBox("RemoveDisabledAzureAdDevices", "Remove devices disabled in Azure Active Directory from all tables", "OR");
        SetDisabledAzureAdDevicesToNonActive = CreateCheckBox("SetDisabledAzureAdDevicesToNonActive", "Set devices to non-active if disabled in Azure Active Directory", "OR");
        SetNotFoundAzureAdDevicesToNonActive = CreateCheckBox("SetNotFoundAzureAdDevicesToNonActive", "Set devices to non-active if not found in Azure Active Directory", "OR");
        RefreshAzureAdDeviceDetails = CreateCheckBox("RefreshAzureAdDeviceDetails", "Refresh Azure Active Directory device details (OU,description,... )", null);
        RefreshAzureAdUserDetails = CreateCheckBox("RefreshAzureAdUserDetails", "Refresh Azure Active Directory user details (Department, telephone,... )", null);
        RemoveNotFoundAzureAdUsers = CreateCheckBox("RemoveNotFoundAzureAdUsers", "Remove Azure Active Directory users not found in active directory", null);
        RemoveDisabledAzureAdUsers = CreateCheckBox("RemoveDisabledAzureAdUsers", "Remove Azure Active Directory users disabled in active directory", null);
        RMADUSER = CreateCheckBox("RMADUSER", "Remove on-premises active directory users not found in active directory", null);
        RMDIUSER = CreateCheckBox("RMDIUSER", "Remove active directory users disabled in active directory", null);
        REFRADUSERS = CreateCheckBox("REFRADUSERS", "Refresh on-premises Active Directory user details (Department, telephone,... )", null);
        DELHIST = CreateCheckBox("DELHIST", "delete history from all history tables after", null);
        DELHISTDAYS = CreateTextBox("DELHISTDAYS", "digits required");
        DELEVENTDAYS = CreateTextBox("DELEVENTDAYS", "digits required");
        DELSYSLOGDAYS = CreateTextBox("DELSYSLOGDAYS", "digits required");
        DELLOGONINFO = CreateTextBox("DELLOGONINFO", "digits required");
        Listenport = CreateTextBox("Listenport", "digits stylish");
        ConcurrentThreads = CreateTextBox("ConcurrentThreads", "digits stylish");
        IPscanThreads = CreateTextBox("IPscanThreads", "digits stylish");

        frmServerOptions = new HtmlForm();
        frmServerOptions.ID = "frmServerOptions";
        Control[] options =
        {
            MAKEACTIVE, NACOMP, NACOMPDAYS, DELCOMP, DELCOMPDAYS, RMADCOMP, NAADCOMP, RMDICOMP, NADICOMP,
            REFRADCOMP, DELSCCMCOMP, DELSCCMCOMPDAYS, RemoveDisabledAzureAdDevices,
            SetDisabledAzureAdDevicesToNonActive, SetNotFoundAzureAdDevicesToNonActive,
            RefreshAzureAdDeviceDetails, RefreshAzureAdUserDetails, RemoveNotFoundAzureAdUsers,
            RemoveDisabledAzureAdUsers, RMADUSER, RMDIUSER, REFRADUSERS, DELHIST, DELHISTDAYS,
            DELEVENTDAYS, DELSYSLOGDAYS, DELLOGONINFO, Listenport, ConcurrentThreads, IPscanThreads
        };
        foreach (Control option in options)
        {
            frmServerOptions.Controls.Add(option);
        }
        frmServerOptions.SetRenderMethodDelegate(RenderServerOptions);

        grdresult = new GridView();
        grdresult.ApplyStyleSheetSkin(this);
        grdresult.ID = "grdresult";
        HtmlForm resultForm = new HtmlForm();
        resultForm.Controls.Add(new LiteralControl("\r\n        "));
        resultForm.Controls.Add(grdresult);
        resultForm.Controls.Add(new LiteralControl("\r\n        "));

        Controls.Add(litData);
        Controls.Add(frmServerOptions);
        Controls.Add(resultForm);
        SetRenderMethodDelegate(RenderPage);
    }
    #endregion

    /// <summary>
    /// Applies the page skin before setting ID and text. A null cssClass leaves the class unset,
    /// which keeps the box out of the client script's .OR handler.
    /// </summary>
    private CheckBox CreateCheckBox(string id, string text, string cssClass)
    {
        CheckBox checkBox = new CheckBox();
        checkBox.ApplyStyleSheetSkin(this);
        checkBox.ID = id;
        if (cssClass != null)
        {
            checkBox.CssClass = cssClass;
        }
        checkBox.Text = text;
        return checkBox;
    }

    /// <summary>
    /// Works like CreateCheckBox but always assigns the class, even when it is null.
    /// </summary>
    private TextBox CreateTextBox(string id, string cssClass)
    {
        TextBox textBox = new TextBox();
        textBox.ApplyStyleSheetSkin(this);
        textBox.ID = id;
        textBox.CssClass = cssClass;
        return textBox;
    }

    /// <summary>
    /// Ends a visual row; every RenderLine and RenderDaysLine call finishes with it.
    /// </summary>
    private static void WriteLineBreak(HtmlTextWriter writer)
    {
        writer.Write("\r\n<br class=\"clear\"/>\r\n");
    }

    /// <summary>
    /// Draws a full-width divider between groups of options; it writes only markup, no controls.
    /// </summary>
    private static void WriteSeparator(HtmlTextWriter writer)
    {
        writer.Write("<div style=\"width: 100%\" class=\"stippel\"></div>\r\n");
    }

    private static void RenderLine(HtmlTextWriter writer, Control control)
    {
        control.RenderControl(writer);
        WriteLineBreak(writer);
    }

    /// <summary>
    /// Writes option, days box and raw suffix inline. For example, NACOMP, NACOMPDAYS and "
    /// &lt;label&gt;days&lt;/label&gt;" give a checkbox, an input and the word days on one row
    /// before the break. The suffix is written unencoded.
    /// </summary>
    private static void RenderDaysLine(HtmlTextWriter writer, Control option, Control days, string suffix)
    {
        option.RenderControl(writer);
        days.RenderControl(writer);
        writer.Write(suffix);
        WriteLineBreak(writer);
    }

    /// <summary>
    /// Set as the form's render delegate, this replaces the default child rendering, so a control
    /// added to frmServerOptions appears only if it is written here. Output is four fieldsets:
    /// assets, users, history and service options.
    /// </summary>
    private void RenderServerOptions(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n<div>\r\n<fieldset>\r\n<legend>Assets</legend>\r\n");
        RenderLine(writer, MAKEACTIVE);
        WriteSeparator(writer);
        RenderDaysLine(writer, NACOMP, NACOMPDAYS, " <label>days</label>");
        RenderDaysLine(writer, DELCOMP, DELCOMPDAYS, " <label>days</label>");
        WriteSeparator(writer);
        WriteSeparator(writer);
        RenderLine(writer, RMADCOMP);
        RenderLine(writer, NAADCOMP);
        WriteSeparator(writer);
        WriteSeparator(writer);
        RenderLine(writer, RMDICOMP);
        RenderLine(writer, NADICOMP);
        WriteSeparator(writer);
        RenderLine(writer, REFRADCOMP);
        WriteSeparator(writer);
        RenderDaysLine(writer, DELSCCMCOMP, DELSCCMCOMPDAYS, "<label> days.</label>");

        // When the toggle is off, the seven directory device and user checkboxes stay in the form
        // but are never written, so the browser has no inputs for them.
        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            WriteSeparator(writer);
            RenderLine(writer, RemoveDisabledAzureAdDevices);
            RenderLine(writer, SetDisabledAzureAdDevicesToNonActive);
            RenderLine(writer, SetNotFoundAzureAdDevicesToNonActive);
            RenderLine(writer, RefreshAzureAdDeviceDetails);
            RenderLine(writer, RefreshAzureAdUserDetails);
            RenderLine(writer, RemoveNotFoundAzureAdUsers);
            RenderLine(writer, RemoveDisabledAzureAdUsers);
        }

        writer.Write("\r\n</fieldset>\r\n<fieldset>\r\n<legend>Users</legend>\r\n");
        RenderLine(writer, RMADUSER);
        RenderLine(writer, RMDIUSER);
        RenderLine(writer, REFRADUSERS);

        writer.Write("\r\n</fieldset>\r\n<fieldset>\r\n<legend>History</legend>\r\n");
        RenderDaysLine(writer, DELHIST, DELHISTDAYS, " <label>days</label>");
        // These three history boxes have no checkbox, so the label, box and suffix are written
        // directly instead of through RenderDaysLine.
        writer.Write("<label>Delete eventlog entries after </label>");
        DELEVENTDAYS.RenderControl(writer);
        writer.Write("<label>days</label>");
        WriteLineBreak(writer);
        writer.Write("<label>Delete serverlog entries after </label>");
        DELSYSLOGDAYS.RenderControl(writer);
        writer.Write("<label>days</label>");
        WriteLineBreak(writer);
        writer.Write("<label>Delete logon information after </label>");
        DELLOGONINFO.RenderControl(writer);
        writer.Write("<label>days</label>");
        WriteLineBreak(writer);

        // In the service fieldset the label comes before each box, unlike the rows above, where
        // the checkbox text labels the row.
        writer.Write("</fieldset>\r\n<fieldset>\r\n<legend>Service options:</legend>\r\n");
        writer.Write("<label>Listen port:</label>\r\n");
        RenderLine(writer, Listenport);
        writer.Write("<label>Computer Threads:</label>\r\n");
        RenderLine(writer, ConcurrentThreads);
        writer.Write("<label>IP Threads:</label>\r\n");
        RenderLine(writer, IPscanThreads);
        writer.Write("</fieldset>\r\n</div>\r\n");
    }

    /// <summary>
    /// Page render delegate. Each request first gets no-cache headers, then at most one of the
    /// page's three children or a generated table.
    /// </summary>
    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        // Returns only the literal at index 0, without the form or the script.
        if (Request["action"] == "assetimports")
        {
            this.Controls[0].RenderControl(writer);
            writer.Write("\r\n");
            return;
        }

        // Returns only a size table fragment; nothing else is rendered for this action.
        if (Request["action"] == "getsizes")
        {
            // The unboxing cast throws if the application entry is missing. When it is true, each
            // DsTableSpace row fills five size columns; otherwise Size supplies only a name and a
            // row count.
            if ((bool)Application["IsSqlServer"] == true)
            {
                writer.Write("\r\n    <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" class=\"configtable\">\r\n    <thead>\r\n  <tr>\r\n    <th>&nbsp;</th>\r\n    <th>Table</th>\r\n    <th>Total Rows</th>\r\n    <th>Reserved (KB)</th>\r\n    <th>Data Size (KB)</th>\r\n    <th>Index Size (KB)</th>\r\n    <th>Unused Size (KB)</th>\r\n  </tr>\r\n  </thead>");
                foreach (DataRow dr in DsTableSpace.Rows)
                {
                    // Each cell value is HTML-encoded, so table names with markup characters show
                    // as text.
                    writer.Write("\r\n  <tr>\r\n    <td><img src=\"../../images/table.png\" width=\"16\" height=\"16\" /></td>\r\n    <td>" + HttpUtility.HtmlEncode(dr["Table Name"]) + "</td>\r\n    <td align=\"right\" style=\"text-align:right\">" + HttpUtility.HtmlEncode(dr["Total Rows"]) + "</td>\r\n    <td align=\"right\" style=\"text-align:right\">" + HttpUtility.HtmlEncode(dr["Reserved KB"]) + "</td>\r\n    <td align=\"right\" style=\"text-align:right\">" + HttpUtility.HtmlEncode(dr["Data Size"]) + "</td>\r\n    <td align=\"right\" style=\"text-align:right\">" + HttpUtility.HtmlEncode(dr["Index Size"]) + "</td>\r\n    <td align=\"right\" style=\"text-align:right\">" + HttpUtility.HtmlEncode(dr["Unused Size"])  + "</td>\r\n  </tr>");
                }
                writer.Write("\r\n</table>\r\n");
            }
            else
            {
                writer.Write("\r\n    <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" class=\"configtable\">\r\n    <thead>\r\n  <tr>\r\n    <th>&nbsp;</th>\r\n    <th>Table</th>\r\n    <th>Total Rows</th>\r\n  </tr>\r\n  </thead>\r\n       ");
                foreach (KeyValuePair<string, long> pair in Size)
                {
                    writer.Write("\r\n           \r\n             <tr>\r\n             <td><img src=\"../../images/table.png\" width=\"16\" height=\"16\" /></td>\r\n             <td>" + HttpUtility.HtmlEncode(pair.Key) + "</td>\r\n             <td>" + HttpUtility.HtmlEncode(pair.Value) + "</td>\r\n             </tr>\r\n           \r\n       ");
                }
                writer.Write("\r\n\r\n</table>\r\n");
            }
            return;
        }
        // Runs on a plain first load only; a request carrying sqltext or DELCOMPDAYS skips it. The
        // serialized form that the script posts includes DELCOMPDAYS, so those save posts get no
        // markup back.
        if ((!this.IsPostBack && Request["sqltext"] == null && Request["DELCOMPDAYS"] == null))
        {
            // On each input change, the script validates the form and posts it serialized to the
            // form's action. Checking an OR box whose id contains RM or DEL first asks for
            // confirmation. checkOrcheckboxes unchecks and disables the other box of each pair.
            writer.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        checkOrcheckboxes();\r\n\r\n        $(\".OR\").change(function (event) {\r\n            var id = event.target.id;\r\n\r\n            if ($(\"#\" + id).prop(\"checked\")  && (id.indexOf(\"RM\") != -1 || id.indexOf(\"DEL\") != -1)) {\r\n                if (confirm(\"Are you sure you want to set this value to remove?\")) checkOrcheckboxes();\r\n                else $(\"#\" + id).prop(\"checked\", false);\r\n            } else {\r\n                checkOrcheckboxes();\r\n            }\r\n\r\n        });\r\n\r\n        var form = $(\"#frmServerOptions\");\r\n        form.validate({ errorLabelContainer: \"#FrmValError\" });\r\n\r\n        $(\"#frmServerOptions input\").change(function () {\r\n            form = $(\"#frmServerOptions\");\r\n            form.validate({ errorLabelContainer: \"#FrmValError\" });\r\n            var isValid = form.valid();\r\n            if (isValid) {// Save Dialog\r\n                $.post($(\"#frmServerOptions\").attr(\"action\"), $(\"#frmServerOptions\").serialize()).fail(function (data) { alert(data.responseText); });\r\n            }\r\n        });\r\n\r\n\r\n\r\n    });\r\n\r\n    function checkOrcheckboxes() {\r\n        $(\"#NACOMP\").prop(\"checked\")  ? Disablechk(\"DELCOMP\") : $(\"#DELCOMP\").prop('disabled', false);\r\n        $(\"#DELCOMP\").prop(\"checked\") ? Disablechk(\"NACOMP\") : $(\"#NACOMP\").prop('disabled', false);\r\n\r\n        $(\"#RMADCOMP\").prop(\"checked\") ? Disablechk(\"NAADCOMP\") : $(\"#NAADCOMP\").prop('disabled', false);\r\n        $(\"#NAADCOMP\").prop(\"checked\") ? Disablechk(\"RMADCOMP\") : $(\"#RMADCOMP\").prop('disabled', false);\r\n\r\n        $(\"#RMDICOMP\").prop(\"checked\") ? Disablechk(\"NADICOMP\") : $(\"#NADICOMP\").prop('disabled', false);\r\n        $(\"#NADICOMP\").prop(\"checked\") ? Disablechk(\"RMDICOMP\") : $(\"#RMDICOMP\").prop('disabled', false); \r\n\r\n        $(\"#RemoveDisabledAzureAdDevices\").prop(\"checked\") ? Disablechk(\"SetDisabledAzureAdDevicesToNonActive\") : $(\"#SetDisabledAzureAdDevicesToNonActive\").prop('disabled', false);\r\n        $(\"#SetDisabledAzureAdDevicesToNonActive\").prop(\"checked\") ? Disablechk(\"RemoveDisabledAzureAdDevices\") : $(\"#RemoveDisabledAzureAdDevices\").prop('disabled', false);\r\n\r\n        $(\"#RemoveNotFoundAzureAdDevices\").prop(\"checked\") ? Disablechk(\"SetNotFoundAzureAdDevicesToNonActive\") : $(\"#SetNotFoundAzureAdDevicesToNonActive\").prop('disabled', false);\r\n        $(\"#SetNotFoundAzureAdDevicesToNonActive\").prop(\"checked\") ? Disablechk(\"RemoveNotFoundAzureAdDevices\") : $(\"#RemoveNotFoundAzureAdDevices\").prop('disabled', false);\r\n        \r\n    }\r\n    \r\n    function Disablechk(id) {\r\n        $(\"#\" + id).prop(\"checked\", false);\r\n        $(\"#\" + id).prop('disabled', true);\r\n    }\r\n\r\n\r\n</script>\r\n\r\n\r\n        ");
                // Index 1 is frmServerOptions, which is rendered through RenderServerOptions.
                this.Controls[1].RenderControl(writer);
                writer.Write("\r\n        \r\n        ");
            }
        else if (Request["sqltext"] != null && grdresult.Rows.Count != 0)
        {
            // The result form is returned only when sqltext is present and the grid has rows;
            // otherwise this request renders nothing here.
            this.Controls[2].RenderControl(writer);
            writer.Write("\r\n        \r\n");
        }
    }
}
