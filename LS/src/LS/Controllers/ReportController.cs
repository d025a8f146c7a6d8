/*
 * Passes report queries through to an IReportRepository, using the SQL Server implementation when
 * none is supplied. Each method returns the repository's result unchanged.
 */
using LS.IDAL;
using System;
using System.Collections.Generic;

namespace LS.Controllers
{
    public class ReportController
    {
        private readonly IReportRepository _reportRepo;

        public ReportController()
        {
            _reportRepo = new LS.DAL.ReportRepositorySqlServer();
        }

        public ReportController(IReportRepository reportRepo)
        {
            // Rejecting a null repository at construction means the methods never need to check
            // it.
            _reportRepo = reportRepo ?? throw new ArgumentException();
        }

        public List<Models.Report> GetReportsWithAssets()
        {
            return _reportRepo.GetReportsWithAssets();
        }

        public Models.Report GetReport(string reportQuery)
        {
            return _reportRepo.GetReport(reportQuery);
        }

        public List<Models.Report> GetReports()
        {
            return _reportRepo.GetReports();
        }

        public bool IsAssetIdInReport(int assetId, string reportQuery)
        {
            return _reportRepo.IsAssetIdInReport(assetId, reportQuery);
        }
    }
}
