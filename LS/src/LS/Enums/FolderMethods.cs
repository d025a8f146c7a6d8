/*
 * Builds a physical server path for an LSFolder member by appending its Description attribute text
 * to the application root returned by MapPath("~"). It needs a current HTTP request.
 */
using System.ComponentModel;
using System.Web;

namespace LS.Enums
{
    public static class FolderMethods
    {
        public static string GetPath(this LSFolder value)
        {
            HttpContext context = HttpContext.Current;
            var listItem = value.GetType().GetField(value.ToString())
                   .GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            if (listItem.Length > 0)
            {
                // A root ending in a backslash plus a description starting with one gives two
                // backslashes; Replace collapses them into one.
                return (context.Server.MapPath("~") + listItem[0].Description).Replace("\\\\", "\\");
            }
            return "";
        }
    }
}
