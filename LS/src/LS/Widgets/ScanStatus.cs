/*
 * Gathers the figures for a database size and scan queue widget and passes them back through ref
 * parameters. One path handles a SQL Server database: it reads the engine edition and a size cap
 * from the server, then sums per-file usage from sys.database_files. The other path handles a SQL
 * Server Compact .sdf file: it measures the file on disk against a fixed total and also sets the
 * asset-count flag. Both paths turn used space into a bar length on a 0–140 scale, set a red bar
 * colour past a threshold, and raise a warning when 300 MB or less is free.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlServerCe;

namespace LS.Widgets
{
    public static class ScanStatus
    {
        /// <summary>
        /// Callers supply the starting values of every ref argument, and the method only changes
        /// some of them; used is added to rather than reset, so it should start at zero.
        /// </summary>
        public static void Load(object sender, EventArgs e
               , ref bool serverdown
               , ref long totalsize
               , ref long used
               , ref long free
               , ref long barsize
               , ref string barcolor
               , ref DataTable DsScanqueue
               , ref bool assetRecommedation
               , ref bool showSizeWarning)
        {

            // The queue is fetched outside the try block, so a failure here reaches the caller,
            // while failures below are swallowed.
            DsScanqueue = DB.ExecuteObject("web50GetScanQueue");

            // The catch at the end of this block swallows any exception, so the ref values keep
            // whatever had been assigned when the failure happened.
            try
            {


                if ((bool)HttpContext.Current.Application["IsSqlServer"])
                {

                    // The query returns the engine edition and a size cap in GB, chosen by
                    // matching the version text; any edition other than 4 gets -1.
                    DataTable maxsize = DB.ExecuteDataset(@"SELECT d.engine_edition , 
                                                maxsize = CASE WHEN engine_edition = 4 THEN CASE WHEN d.sversion_name LIKE '%2008 R2%' THEN 10 WHEN d.sversion_name LIKE '%2008%' THEN 4 WHEN d.sversion_name LIKE '%2005%' THEN 4 ELSE 10 END ELSE -1 END 
                                                FROM (SELECT sversion_name = SUBSTRING(v.ver, 0, CHARINDEX('-', v.ver) - 1) , engine_edition = SERVERPROPERTY('EngineEdition') , edition = SERVERPROPERTY('Edition') , server_name = SERVERPROPERTY('ServerName') FROM (SELECT ver = @@VERSION) v ) d
                                                ");
                    // sys.database_files reports size in 8 KB pages, so dividing by 128 gives MB;
                    // Available is size minus SpaceUsed, also in MB.
                    DataTable Files = DB.ExecuteDataset(@"SELECT name AS 'File Name' , physical_name AS 'Physical Name' , size/128 AS 'Size',size/128.0 - CAST(FILEPROPERTY(name, 'SpaceUsed') AS int)/128.0 AS 'Available'FROM sys.database_files;");
                    if (maxsize.Rows.Count > 0)
                    {

                        bool usedproperty = false;
                        int _maxsize;

                        // The capped calculation runs only for edition 4 with a positive cap; any
                        // other result leaves usedproperty false and falls through to the plain
                        // usage sum below.
                        if (maxsize.Rows[0]["engine_edition"].ToString() == "4" && int.TryParse(maxsize.Rows[0]["maxsize"].ToString(), out _maxsize) && _maxsize > 0)
                        {
                            // GB to MB, e.g. a cap of 10 gives 10240.
                            totalsize = _maxsize * 1024;

                            foreach (DataRow r in Files.Rows)
                            {

                                used += Convert.ToInt32(r["Size"].ToString());
                                // Each file adds its size minus its truncated free space, e.g.
                                // Size 500 with Available 120.7 adds 380.
                                used = used - Convert.ToInt32(Math.Truncate((decimal)r["Available"])); //size in mb used

                            }
                            free = totalsize - used;
                            if (free <= 300)
                            {
                                showSizeWarning = true;
                            }

                            
                            {
                                // Usage maps onto a 140-unit bar: 5120 MB used of 10240 gives 0.5
                                // × 140 = 70.
                                decimal proc = (used / (decimal)totalsize) * 140;

                                barsize = (long)Math.Truncate(proc);
                                // A minimum length of 1 keeps a nearly empty database visible on
                                // the bar.
                                if (barsize == 0)
                                {
                                    barsize = 1;
                                }
                                // 120 of 140 is about 86 percent full.
                                if (barsize >= 120)
                                {
                                    barcolor = "diskred";
                                }

                                usedproperty = true;

                            }

                        }

                        // Without a cap, only used is computed; totalsize, free, barsize and
                        // barcolor keep their incoming values.
                        if (!usedproperty)
                        {
                            foreach (DataRow r in Files.Rows)
                            {

                                used += Convert.ToInt32(r["Size"].ToString());
                                used = used - Convert.ToInt32(Math.Truncate((decimal)r["Available"])); //size in mb used

                            }

                        }



                    }
                }
                else
                {
                    string path = HttpContext.Current.Application["connectionstring"].ToString();
                    // For a connection string such as "Data Source=|DataDirectory|\x.sdf;...",
                    // this keeps the text after the first '=' and then cuts it just after ".sdf".
                    path = path.Substring(path.IndexOf('=') + 1);
                    path = path.Substring(0, path.IndexOf(".sdf", StringComparison.Ordinal) + 4);
                    // |DataDirectory| resolves to a SQLDATA folder one level above the site root.
                    string replacePath = HttpContext.Current.Server.MapPath("/") + "..\\SQLDATA";
                    path = path.Replace("|DataDirectory|", replacePath);
                    System.IO.FileInfo DBFile = new System.IO.FileInfo(path);

                    totalsize = 4090;
                    // The file length is converted from bytes to whole MB by integer division.
                    used = (DBFile.Length / 1024) / 1024;
                    free = totalsize - used;
                    if (free <= 300)
                    {
                        showSizeWarning = true;
                    }

                    decimal proc = (used / (decimal)totalsize) * 140;
                    barsize = (long)Math.Truncate(proc);
                    if (barsize == 0)
                    {
                        barsize = 1;
                    }
                    // The red threshold here is set on MB used, not on barsize: 3700 MB gives a
                    // bar of 3700 / 4090 × 140 ≈ 126.
                    if (used >= 3700)
                    {
                        barcolor = "diskred";
                    }
                    try
                    {

                        // If the count query fails, its exception is swallowed and
                        // assetRecommedation keeps its incoming value.
                        if ((int)DB.ExecuteScalar("select count(*) from tblassets") >= 1000)
                        {
                            assetRecommedation = true;
                        }

                    }
                    catch { }


                }
            }
            catch { }
        }
    }
}
