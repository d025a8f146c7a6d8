/*
 * Delegates every page load to FirstRunActions, passing null event arguments.
 */
using System;
using LS.CF;

public partial class FirstRun_FirstRunActions : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        FirstRunActions.Load(sender, null);
    }
}
