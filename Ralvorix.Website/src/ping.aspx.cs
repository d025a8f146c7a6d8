/*
 * Code-behind for ping that hands each page load to LS.WS.Ping.Load.
 */
using System;
using System.Security.Permissions;
using LS;
using LS.WS;


public partial class ping : NoViewStatePage
{

	protected void Page_Load(object sender, EventArgs e)
	{
		LS.WS.Ping.Load(sender, e);
	}
}
