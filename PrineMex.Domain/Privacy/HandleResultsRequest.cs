/*
 * Bundles basic metrics and a list of advanced metrics query results together with an Installstate
 * Guid in one request.
 */
namespace PrineMex.Domain.Privacy
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class HandleResultsRequest
    {
        public Guid Installstate { get; set; }

        public BasicMetrics BasicMetrics { get; set; }

        public List<AdvancedMetricsQueryResult> AdvancedMetrics { get; set; }
    }
}
