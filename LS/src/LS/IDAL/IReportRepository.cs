/*
 * Reads reports, singly by query text or as lists, and tests asset membership.
 */
using System.Collections.Generic;
using LS.Models;

namespace LS.IDAL
{
  public interface IReportRepository
  {
    List<Report> GetReportsWithAssets();

    Report GetReport(string reportQuery);

    List<Report> GetReports();

    bool IsAssetIdInReport(int assetId, string reportQuery);
  }
}
