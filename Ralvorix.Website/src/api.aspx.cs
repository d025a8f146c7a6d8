/*
 * Delegates the api request to LS.WS.Api.Load, then abandons the session.
 */
using LS;
using System;

public partial class api : NoViewStatePage
{
	protected void Page_Load(object sender, EventArgs e)
	{
		LS.WS.Api.Load(sender, e);
		Session.Abandon();
	}
}
