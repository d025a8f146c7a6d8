/*
 * Page without view state that checks website access, then lets the scan service set its three
 * status fields by reference.
 */
using System;
using LS;

public partial class Firstrun_FirstRunScan : NoViewStatePage
{
    public bool Inprogress;
    public int Placeinqueue;
    public bool Serverdown;

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        LS.WS.FirstRunScan.Load(sender, e, ref Inprogress, ref Placeinqueue, ref Serverdown);
    }
}
