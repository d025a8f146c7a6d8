namespace LS.CF {
    using System;
    using System.Web;
    using System.Text;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq;
    using LS.Exceptions;
    using System.Data.SqlServerCe;

    public static class AuthorActions {
        public static void Load(object sender, EventArgs e) {
            var action = HttpContext.Current.Request["action"];
            switch (action) {
                case "getsoftware":
                    GetSoftware();
                    break;
                case "savesoftware":
                    SaveSoftware();
                    break;
                case "toggleapproved":
                    ToggleApproved();
                    break;
            }
        }

        private static void ToggleApproved() {
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext oContext = HttpContext.Current;
            int _SoftID = int.Parse(oContext.Request["rowid"]);
            var status = 1;
            if(oContext.Request["val"] == "deny") status = 2;
            if(oContext.Request["val"] == "neutral") status = 0;
            DB.ExecuteNonQuery("UPDATE tblSoftwareUni SET Approved="+status+" WHERE SoftID=@SoftID", new System.Data.IDbDataParameter[]{DB.NewDBParameter("@SoftID", _SoftID)});
            page.Response.Write(JSONHelper.ToJSON(GetApproved(status.ToString())));
        }

        private static void SaveSoftware() {
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext oContext = HttpContext.Current;
            int _SoftID = int.Parse(oContext.Request["rowid"]);
            string _SoftwarePublisher = oContext.Request["SoftwarePublisher"] ?? oContext.Request["value"];
            string _softwareName = oContext.Request["softwareName"] ?? oContext.Request["value"];
            DB.ExecuteNonQuery("UPDATE tblSoftwareUni SET SoftwarePublisher=@SoftwarePublisher,softwareName=@softwareName WHERE SoftID=@SoftID",
                new System.Data.IDbDataParameter[]{
                    DB.NewDBParameter("@SoftID", _SoftID),
                    DB.NewDBParameter("@SoftwarePublisher", _SoftwarePublisher),
                    DB.NewDBParameter("@softwareName", _softwareName)});
            page.Response.Write(oContext.Server.HtmlEncode(oContext.Request["value"]));
        }

        private static void GetSoftware() {
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext oContext = HttpContext.Current;
            int _echo = int.Parse(oContext.Request.Params["sEcho"]);
            int _pageSize = int.Parse(oContext.Request.Params["iDisplayLength"]);
            int _startRecord = int.Parse(oContext.Request.Params["iDisplayStart"]);
            string _searchText = "%" + oContext.Request.Params["sSearch"] + "%";
            string _softwareName = "%" + oContext.Request["sSearch_1"] + "%";
            string _SoftwarePublisher = "%" + oContext.Request["sSearch_2"] + "%";
            string _sortColumn = "softwareName";
            string _sortDirection = oContext.Request["sSortDir_0"];
            string _appWhere = "";

            switch (oContext.Request["iSortCol_0"]) {
                case "0": _sortColumn = "OSType"; break;
                case "1": _sortColumn = "softwareName"; break;
                case "2": _sortColumn = "SoftwarePublisher"; break;
                case "4": _sortColumn = "Approved"; break;
                case "3": _sortColumn = "total"; break;
                default:
                    _sortColumn = "softwareName"; break;
            }


            switch (oContext.Request["sSearch_4"]) {
                case "approved":
                    _appWhere = " (Approved=1) AND ";
                    break;
                case "denied":
                    _appWhere = " (Approved=2) AND ";
                    break;
                case "neutral":
                    _appWhere = " (Approved=0) AND ";
                    break;
            }

            var sbXML = new StringBuilder();
            sbXML.Clear();
            string _where = "";
            _where += _appWhere;
            _where += "((softwareName LIKE @p1) OR (SoftwarePublisher LIKE @p1)) AND softwareName LIKE @softwareName AND SoftwarePublisher LIKE @SoftwarePublisher ";

            if (oContext.Request["save"] == "approve" || oContext.Request["save"] == "deny" || oContext.Request["save"] == "unrate") {
                var approvestatus = 0;
                if (oContext.Request["save"] == "approve") approvestatus = 1;
                if (oContext.Request["save"] == "deny") approvestatus = 2;
                if (oContext.Request["save"] == "unrate") approvestatus = 0;
                DB.ExecuteNonQuery("UPDATE tblSoftwareUni SET Approved=@Approved WHERE " + _where,
                    new System.Data.IDbDataParameter[]{
                    DB.NewDBParameter("@p1", _searchText),
                    DB.NewDBParameter("@softwareName", _softwareName),
                    DB.NewDBParameter("@SoftwarePublisher", _SoftwarePublisher),
                    DB.NewDBParameter("@Approved", approvestatus)});
            }
            

            var sql = @"SELECT tblSoftwareUni.SoftID, tblSoftwareUni.softwareName, tblSoftwareUni.SoftwarePublisher, tblSoftwareUni.Approved, tblSoftwareUni.OSType, tblSoftwareUni.Added, 
                        COUNT(tblSoftware.softID) AS total FROM tblSoftwareUni 
                        INNER JOIN tblSoftware ON tblSoftwareUni.SoftID = tblSoftware.softID 
                        INNER JOIN tblAssetCustom ON tblSoftware.AssetID = tblAssetCustom.AssetID 
                        WHERE " + _where + " AND tblAssetCustom.State = 1";                        
            sql += "GROUP BY tblSoftwareUni.SoftID, tblSoftwareUni.softwareName, tblSoftwareUni.SoftwarePublisher, tblSoftwareUni.Approved, tblSoftwareUni.OSType, tblSoftwareUni.Added ";
            sql += _sortDirection == "desc" ? " ORDER BY " + _sortColumn + " DESC" : " ORDER BY " + _sortColumn + " ASC";

            DataTable otable;
            if (_pageSize == -1) {
                otable = DB.ExecuteDataset(sql,
                new System.Data.IDbDataParameter[]{
                        DB.NewDBParameter("@p1", _searchText),
                        DB.NewDBParameter("@softwareName", _softwareName),
                        DB.NewDBParameter("@SoftwarePublisher", _SoftwarePublisher)});

            } else {
                otable = DB.ExecuteDataset(sql, _startRecord, _pageSize,
                new System.Data.IDbDataParameter[]{
                        DB.NewDBParameter("@p1", _searchText),
                        DB.NewDBParameter("@softwareName", _softwareName),
                        DB.NewDBParameter("@SoftwarePublisher", _SoftwarePublisher)});
            }

            var _available = DB.ExecuteDataset(sql, new System.Data.IDbDataParameter[]{
                    DB.NewDBParameter("@p1", _searchText),
                    DB.NewDBParameter("@softwareName", _softwareName),
                    DB.NewDBParameter("@SoftwarePublisher", _SoftwarePublisher)}).Rows.Count;



            sbXML.Clear();
            var sJSONResponse = string.Empty;
            int _displayed = _available;
            int _total = _available;

            foreach (DataRow oRow in otable.Rows) {
                string _softwarename = oRow["Softwarename"].ToString();
                string _Rooturl = oContext.Request.Url.GetLeftPart(UriPartial.Authority) + oContext.Request.ApplicationPath;
                if (_Rooturl.Substring(_Rooturl.Length-1) != "/") {
                    _Rooturl += "/";
                }
                sbXML.Append("{");
                sbXML.Append("\"DT_RowId\":\"" + oRow["SoftID"] + "\",");

                sbXML.Append("\"0\":\"" + GetType(oRow["OSType"].ToString()) + "\",");
                sbXML.Append(string.Format("\"1\":{0},", JSONHelper.ToJSON("<a href='" + _Rooturl + "Report/report.aspx?det=Web50FindsoftwareFull&title=Software:" + HttpUtility.UrlEncode(_softwarename) + "&@soft=" + HttpUtility.UrlEncode(_softwarename) + "'target='_blank'>" + oContext.Server.HtmlEncode(_softwarename) + "</a>")));
                sbXML.Append(string.Format("\"2\":{0},", JSONHelper.ToJSON(oContext.Server.HtmlEncode(oRow["SoftwarePublisher"].ToString()))));
                sbXML.Append("\"3\":\"" + oRow["total"].ToString() + "\",");

                sbXML.Append("\"4\":\"" + GetApproved(oRow["Approved"].ToString()) + "\"");
                sbXML.Append("},");

            }
            sJSONResponse = sbXML.ToString();

            if (sJSONResponse.Length > 1)
                sJSONResponse = sJSONResponse.Remove(sJSONResponse.Length - 1);

            sbXML.Clear();

            sbXML.Append("{");
            sbXML.Append("\"sEcho\": ");
            sbXML.Append(_echo);
            sbXML.Append(",");
            sbXML.Append("\"iTotalRecords\": ");
            sbXML.Append(_total);
            sbXML.Append(",");
            sbXML.Append("\"iTotalDisplayRecords\": ");
            sbXML.Append(_displayed);
            sbXML.Append(",");
            sbXML.Append("\"aaData\": [");
            sbXML.Append(sJSONResponse);
            sbXML.Append("]}");

            sJSONResponse = sbXML.ToString();

            page.Response.Clear();
            page.Response.Write(sJSONResponse);
        }

        internal static string GetType(string type) {
            switch (type) {
                case "1": return "<img src='" + General.PathPrefix() + "images/Windows16.png' title='Windows'/>";
                case "2": return "<img src='" + General.PathPrefix() + "images/SNMP16.png' title='SNMP'/>";
                case "3": return "<img src='" + General.PathPrefix() + "images/SSH16.png' title='SSH'/>";
                case "4": return "<img src='" + General.PathPrefix() + "images/VMware16.png' title='VMware'/>";
                default: return "<span style='color: rgb(255, 0, 0);'>error</span>";
            }
        }

        internal static string GetApproved(string type) {
            switch (type) {
                case "0": return "<a href='AuthorActions.aspx?action=toggleapproved' rel='accept' class='approvedaction'><img src='" + General.PathPrefix() + "images/neutral.png' title='New'/></a>";
                case "2": return "<a href='AuthorActions.aspx?action=toggleapproved' rel='neutral' class='approvedaction'><img src='" + General.PathPrefix() + "images/nok.png' title='Not approved'/></a>";
                case "1": return "<a href='AuthorActions.aspx?action=toggleapproved' rel='deny' class='approvedaction'><img src='" + General.PathPrefix() + "images/ok.png' title='Approved'/></a>";
                default: return "<a href='AuthorActions.aspx?action=toggleapproved' class='approvedaction'><span style='color: rgb(255, 0, 0);'>error</span>";
            }
        }
    }

}
