using System.Web;

namespace LS.WS
{
    /// <summary>The all-assets page's (Assets.aspx) flags beside the lists of Load.</summary>
    public static partial class Assets
    {
        /// <summary>Credential-free device recognition is running: assets wait in the service's recognition queue.</summary>
        public static bool CdrScanningInProgress()
        {
            return System.Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM SystemRecognitionQueue", true)) > 0;
        }

        /// <summary>The service's last check of the recognition's internet access (recognitionConfiguration) passed.</summary>
        public static bool CdrHasInternetAccess()
        {
            return Utils.FixDbNull<bool>(DB.ExecuteScalar("SELECT TOP 1 HasInternetAccess FROM PrineMex.recognitionConfiguration ORDER BY LastInternetAccessCheck DESC", true));
        }

        /// <summary>Some asset has scan issues (tblErrors).</summary>
        public static bool HasScanningIssues()
        {
            return System.Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblErrors", true)) > 0;
        }

        /// <summary>Some asset came from an SCCM server (tblSccmAsset).</summary>
        public static bool ContainsSccmScans()
        {
            return System.Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblSccmAsset", true)) > 0;
        }

        /// <summary>True the first time the session asks for the named notice (e.g. "CDR-Banner"), false after.</summary>
        public static bool FirstValue(string name)
        {
            var session = HttpContext.Current.Session;
            if (session["firstvalue:" + name] != null) return false;
            session["firstvalue:" + name] = true;
            return true;
        }
    }
}
