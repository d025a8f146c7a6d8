/*
 * Checks that the current user has the Configuration permission, then fills the icon list and the
 * two widget tables through LS.CF.Widgets.Load. Two public helpers take the file name from a path
 * and split a flags value into categories.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS;
using LS.Enums;

public partial class configuration_Widgets_Default : NoViewStatePage
{
    public DataTable StandardWidgets;
    public DataTable Widgets;
    public List<string> Icons = new List<string>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Configuration);

        LS.CF.Widgets.Load(ref Icons, ref StandardWidgets, ref Widgets);
    }

    public string getFileName(string path)
    {
        // A path with no slash comes back whole, and a trailing slash gives an empty name.
        var fileNameArr = path.Split('/');
        return fileNameArr.Last();
    }

    public List<WidgetCategory> GetWidgetCategories(int flaggedEnumValue)
    {
        WidgetCategory widgetCategoryFlagged = (WidgetCategory)flaggedEnumValue;
        List<WidgetCategory> categories = new List<WidgetCategory>();

        foreach(WidgetCategory item in Enum.GetValues(typeof(WidgetCategory)).Cast<WidgetCategory>())
        {
            // For example, 5 yields the members valued 1 and 4; a zero-valued member always
            // matches HasFlag.
            if(widgetCategoryFlagged.HasFlag(item))
            {
                categories.Add(item);
            }
        }
        return categories;
    }
}
