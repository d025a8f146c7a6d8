using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Deployment;

namespace LS.CF
{
    public static partial class DeploymentActions
    {
        /// <summary>Packages per page of the current packages list (its MaxPackagesPerPage).</summary>
        private const int PackagesPerPage = 25;

        /// <summary>
        /// One page of the deployment packages, sorted by the list's column: 1 is the enabled column,
        /// any other the package name (2); order "desc" sorts descending.
        /// </summary>
        public static List<DeploymentPackage> LoadPackages(int page, int sort, string order)
        {
            string column = sort == 1 ? "Enabled" : "PackageName";
            string direction = string.Equals(order, "desc", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            DataTable packages = DB.ExecuteDataset("SELECT PackageID, PackageName, Enabled FROM tsysPackages ORDER BY " + column + " " + direction + ", PackageID",
                page * PackagesPerPage, PackagesPerPage);

            return packages.Rows.Cast<DataRow>().Select(row => new DeploymentPackage
            {
                PackageId = (int)row["PackageID"],
                PackageName = row["PackageName"].ToString(),
                Enabled = (bool)row["Enabled"]
            }).ToList();
        }

        public static int PackagesCount()
        {
            return Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(PackageID) FROM tsysPackages"));
        }
    }
}
