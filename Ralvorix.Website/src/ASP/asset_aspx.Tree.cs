#pragma warning disable 1591

namespace ASP {
    using System.Data;
    using System.Web;

    /// <summary>
    /// The control tree of asset.aspx (beside the precompiled piece, asset_aspx.cs): the page sits in asset.master and
    /// fills its two placeholders. The detail content (the asset summary) renders the asset's own data beside the
    /// header's, then each table the code-behind loaded (LS.WS.AssetPageActions.Load) that holds rows, with its
    /// columns as the query names them.
    /// </summary>
    public partial class asset_aspx {

        private static readonly string[][] SummaryFields = {
            new[] { "Asset Type", "AssetTypename" }, new[] { "Manufacturer", "Manufacturer" }, new[] { "Model", "Model" },
            new[] { "Serial number", "Serialnumber" }, new[] { "Last user", "Username" }, new[] { "First seen", "Firstseen" },
            new[] { "Last seen", "Lastseen" }
        };

        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            DataTable asset = ((global::assetmaster)(this.Master)).DsAsset;
            if (asset.Rows.Count == 0)
                return;
            DataRow row = asset.Rows[0];
            @__w.Write("\r\n<div id=\"assetsummary\">\r\n<table class=\"assetsummary\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">");
            foreach (string[] field in SummaryFields) {
                string value = asset.Columns.Contains(field[1]) ? SummaryValue(row[field[1]]) : "";
                if (field[1] == "Username" && value != "" && row["Userdomain"].ToString() != "")
                    value = row["Userdomain"] + "\\" + value;
                if (value == "")
                    continue;
                @__w.Write("\r\n<tr>\r\n<td width=\"130\" align=\"right\" valign=\"top\"><strong>" + field[0] + ":</strong>&nbsp;</td>\r\n<td class=\"stippel\">");
                @__w.Write(HttpUtility.HtmlEncode(value));
                @__w.Write("</td>\r\n</tr>");
            }
            @__w.Write("\r\n</table>");
            WriteSummaryTable(@__w, "Asset groups", DsGroups);
            WriteSummaryTable(@__w, "Warranty", DsWarranty);
            WriteSummaryTable(@__w, "Antivirus", DsAntivirus);
            WriteSummaryTable(@__w, "Antivirus software", DsAntivirusSoftware);
            WriteSummaryTable(@__w, "Events", DsEvents);
            WriteSummaryTable(@__w, "VMware host", DsWhichVmwareHost);
            WriteSummaryTable(@__w, "Hyper-V host", DsWhichHyperVHost);
            WriteSummaryTable(@__w, "Hyper-V guests", DsHyperVGuest);
            WriteSummaryTable(@__w, "Volumes", DsSSHvolumes);
            WriteSummaryTable(@__w, "Partitions", DsMacPartition);
            WriteSummaryTable(@__w, "UPS", DsUps);
            @__w.Write("\r\n</div>\r\n");
        }

        private static string SummaryValue(object value) {
            return value is System.DateTime ? ((System.DateTime)value).ToString(LS.User.Current().DateTimeFormat) : value.ToString();
        }

        private static void WriteSummaryTable(System.Web.UI.HtmlTextWriter @__w, string title, DataTable table) {
            if (table == null || table.Rows.Count == 0)
                return;
            @__w.Write("\r\n<div class=\"configbartop\">" + title + "</div>\r\n<table class=\"table-content\" cellpadding=\"0\" cellspacing=\"0\">\r\n<tr>");
            foreach (DataColumn column in table.Columns)
                @__w.Write("<th class=\"table-header\">" + HttpUtility.HtmlEncode(column.ColumnName) + "</th>");
            @__w.Write("</tr>");
            foreach (DataRow row in table.Rows) {
                @__w.Write("\r\n<tr>");
                foreach (DataColumn column in table.Columns)
                    @__w.Write("<td>" + HttpUtility.HtmlEncode(SummaryValue(row[column])) + "</td>");
                @__w.Write("</tr>");
            }
            @__w.Write("\r\n</table>");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(asset_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.asset_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
    }
}
