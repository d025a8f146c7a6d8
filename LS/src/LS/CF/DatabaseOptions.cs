using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace LS.CF
{
    /// <summary>
    /// configuration/DatabaseOptions/Options.aspx (007's precompiled page on its code-behind
    /// Configuration_ScanningMethods_Options): the server options form (Serveroptions), the database's table sizes,
    /// the asset import of the database page and its log shrinking setting.
    /// </summary>
    public static class DatabaseOptions
    {
        /// <summary>Session key of the rows of the uploaded CSV (header row first) that the database page's import
        /// validates and imports.</summary>
        public const string ImportSessionKey = "assetimports";

        public static void LoadServerOptions(ref string servername)
        {
            Serveroptions.Load(ref servername);
        }

        /// <summary>Per table: its rows and its reserved, data, index and unused sizes in KB (SQL Server's catalog).</summary>
        public static DataTable TableSpace()
        {
            return DB.ExecuteDataset(@"SELECT t.name AS [Table Name], MAX(CASE WHEN i.index_id < 2 THEN p.rows ELSE 0 END) AS [Total Rows],
                SUM(a.total_pages) * 8 AS [Reserved KB], SUM(CASE WHEN i.index_id < 2 THEN a.data_pages ELSE 0 END) * 8 AS [Data Size],
                SUM(CASE WHEN i.index_id < 2 THEN 0 ELSE a.used_pages END) * 8 AS [Index Size], SUM(a.total_pages - a.used_pages) * 8 AS [Unused Size]
                FROM sys.tables t INNER JOIN sys.indexes i ON i.object_id = t.object_id
                INNER JOIN sys.partitions p ON p.object_id = i.object_id AND p.index_id = i.index_id
                INNER JOIN sys.allocation_units a ON a.container_id = p.partition_id
                GROUP BY t.name ORDER BY t.name");
        }

        /// <summary>Per table, its row count (the databases without SQL Server's catalog).</summary>
        public static Dictionary<string, long> TableRows()
        {
            var sizes = new Dictionary<string, long>();
            foreach (DataRow table in DB.ExecuteDataset("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'TABLE' ORDER BY TABLE_NAME").Rows)
            {
                string name = table["TABLE_NAME"].ToString();
                sizes[name] = Convert.ToInt64(DB.ExecuteScalar("SELECT COUNT(*) FROM [" + name.Replace("]", "]]") + "]"));
            }
            return sizes;
        }

        /// <summary>The asset import's answer: type "validate" checks the uploaded rows, "import" adds them.</summary>
        public static string AssetImport(string type)
        {
            var data = HttpContext.Current.Session[ImportSessionKey] as List<string[]>;
            if (data == null)
                return "[lost: no uploaded asset file]";
            return type == "import" ? AssetImports.Import(data) : AssetImports.Validate(data);
        }

        /// <summary>The database page's "shrink log files" box: DoNotShrinkLogFiles is its inverse.</summary>
        public static void SaveShrinkLog(bool shrink)
        {
            DB.ExecuteNonQuery("UPDATE tsysConfig SET DoNotShrinkLogFiles = @dont", DB.NewDBParameter("@dont", !shrink));
        }
    }
}
