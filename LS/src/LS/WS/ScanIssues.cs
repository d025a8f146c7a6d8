using System;
using System.Web;
using LS.Models.ViewModels;

namespace LS.WS
{
    /// <summary>Code for Asset/ScanIssues.aspx: the scan issues the scanning service wrote for an asset (tblErrors),
    /// which the asset master counts and the asset list's hover shows.</summary>
    public static class ScanIssues
    {
        public static ScanIssuesViewModel Load()
        {
            HttpRequest request = HttpContext.Current.Request;
            var model = new ScanIssuesViewModel { AssetId = int.Parse(request["assetid"]), IsPopup = request["popup"] == "1" };
            model.Issues = DB.ExecuteDataset("SELECT tblErrors.ErrorType, tsysErrorType.Errorname, tblErrors.ErrorText, tblErrors.Lastchanged " +
                                             "FROM tblErrors LEFT JOIN tsysErrorType ON tsysErrorType.ErrorType = tblErrors.ErrorType " +
                                             "WHERE tblErrors.AssetID = @assetid ORDER BY tblErrors.Lastchanged DESC",
                                             true, DB.NewDBParameter("@assetid", model.AssetId));
            return model;
        }
    }
}
