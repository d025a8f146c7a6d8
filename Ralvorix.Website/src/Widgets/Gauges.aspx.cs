using System;
using System.Collections;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Widgets/Gauges.aspx: the helpdesk gauges widget (control 46, state shownGauges/tabId): the share
/// of open tickets without an agent and of those past their SLA, as LS.Widgets.Gauges counts them.
/// </summary>
public partial class Widgets_Gauges : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected HiddenField hfShowGauges;
    protected HiddenField widgetId;
    public double angle;
    public double angleChartTwo;
    public int assigned;
    public int intime;
    public double overtime;
    public double unassigned;
    public ArrayList allGauges = new ArrayList();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The widget the shown gauges belong to: this tab control, unless the edit panel posted it.
        if (widgetId.Value == "")
            widgetId.Value = TabControlID.ToString();
        LS.Widgets.Gauges.Load(sender, e, ref WidgetForm, ref angle, ref angleChartTwo, ref assigned, ref intime, ref overtime, ref unassigned,
            ref allGauges, ref hfShowGauges, ref widgetId);
    }

    /// <summary>Whether a gauge is shown: all without a saved choice, else those hfShowGauges (tabId|gauges) names.</summary>
    public bool Shown(string gauge)
    {
        return hfShowGauges.Value == "showAll" || hfShowGauges.Value.Substring(hfShowGauges.Value.IndexOf('|') + 1).Split(',').Contains(gauge);
    }
}
