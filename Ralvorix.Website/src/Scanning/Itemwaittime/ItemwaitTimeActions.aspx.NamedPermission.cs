/*
 * Checks the item-interval config permission first, then passes this request's sender and
 * arguments to ItemwaitTimeActions.Load.
 */
using System;

public partial class Scanning_Itemwaittime_ItemwaitTimeActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ItemIntervalsChangeConfig);

        LS.CF.ItemwaitTimeActions.Load(sender, e);
    }
}
