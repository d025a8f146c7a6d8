/*
 * Caches report definitions from tsysReports, keyed by the ReportQuery text. CreateData hands each
 * DataRow to the row's DataRow constructor, which reads the seven columns and forwards them to the
 * main constructor. The main constructor maps the nullable database values onto nullable enums and
 * trims the title.
 */
#nullable enable
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System;
using System.Data;
namespace PrineMex.BL.DatabaseCache
{
    public class TsysReportsCache : CaseInsensitiveSimpleDataCache<TsysReportsCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT ReportQuery, ExportType, AlertType, Title, Overwrite, SendNow, DateFormat FROM tsysReports", Array.Empty<IDbDataParameter>());
        }
        protected override TsysReportsCachedRow CreateData(DataRow data)
        {
            return new TsysReportsCachedRow(data);
        }
    }
    public class TsysReportsCachedRow : ICachedData<string>
    {
        public TsysReportsCachedRow(string reportQuery, int? exportType, bool? alertType, string title, bool? overwrite, bool? sendNow, string dateFormat)
        {
            Id = reportQuery;
            // Null stays null, true becomes Email and false becomes Directory, which has the value
            // 0 and is also named File.
            AlertType = alertType.HasValue ? (alertType.Value ? AlertTypes.Email : AlertTypes.Directory) : null;
            // The cast keeps null as null and maps 1, 2 and 3 to Excel, Csv and Html. Any other
            // number is kept as an unnamed enum value.
            ExportType = (ExportTypes?)exportType;
            Title = title.Trim();
            Overwrite = overwrite;
            SendNow = sendNow;
            DateFormat = dateFormat;
        }
        /// <summary>
        /// Reads the columns by name, so every column listed in LoadData's query must be present in
        /// the row.
        /// </summary>
        public TsysReportsCachedRow(DataRow row) : this(Utils.FixDbNull<string>(row["ReportQuery"]), Utils.FixDbNullNullableInt(row["ExportType"]), Utils.FixDbNull<bool?>(row["AlertType"]), Utils.FixDbNull<string>(row["Title"]), Utils.FixDbNull<bool?>(row["Overwrite"]), Utils.FixDbNull<bool?>(row["SendNow"]), Utils.FixDbNull<string>(row["DateFormat"]))
        {
        }
        public string Id { get; }
        /// <summary>
        /// Directory = False
        /// Email = True
        /// </summary>
        public AlertTypes? AlertType { get; }
        /// <summary>
        /// Excel = 1
        /// CSV = 2
        /// HTML = 3
        /// </summary>
        public ExportTypes? ExportType { get; }
        public bool? Overwrite { get; }
        public string Title { get; }
        public bool? SendNow { get; }
        public string DateFormat { get; }
        /// <summary>
        /// Directory = False
        /// Email = True
        /// </summary>
        public enum AlertTypes
        {
            Directory = 0,
            Email = 1,
            // The name the report mailing gives the first: the report is saved as a file in a folder.
            File = Directory
        }
        /// <summary>
        /// Excel = 1
        /// CSV = 2
        /// HTML = 3
        /// </summary>
        public enum ExportTypes
        {
            Excel = 1,
            /// <summary>
            /// Csv and Html take the values 2 and 3 by following Excel's explicit 1, and these
            /// match the stored export type numbers.
            /// </summary>
            Csv,
            Html
        }
    }
}
