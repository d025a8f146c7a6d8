/*
 * Reads per-application settings kept in HttpContext application state.
 */
using System.Configuration;
using System.Web;

namespace LS {
    internal static class App {
        internal static string ConnectionString() {
            // The configured connection string is copied into application state on first use and
            // served from there afterwards.
            if (HttpContext.Current.Application["connectionstring"] == null) {
                HttpContext.Current.Application["connectionstring"] = ConfigurationManager.ConnectionStrings["ralvorix"].ConnectionString;
            }
            return HttpContext.Current.Application["connectionstring"].ToString();
        }

        internal static bool IsSQLServer() {
            return (bool) HttpContext.Current.Application["IsSqlServer"];
        }
    }
}
