using System;

/// <summary>Code-behind of Reportjson.aspx: the report pages' table data (see LS.WS.ReportJson).</summary>
public partial class Reportjson : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.ReportJson.Load(sender, e);
    }
}
