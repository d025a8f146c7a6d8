/*
 * Looks up scan servers through a ScanServerRepository, either the one passed in or a new one. The
 * name-list overload filters the repository's list in memory, not in the query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LS.DAL;
using LS.Models;

namespace LS.Controllers
{
    public partial class ScanServerController
    {
        private readonly  ScanServerRepository _scanServerRepository;

        public ScanServerController(ScanServerRepository scanServerRepository)
        {
            _scanServerRepository = scanServerRepository;
        }

        public ScanServerController()
        {
            _scanServerRepository = new ScanServerRepository();
        }

        internal ScanServer GetScanServer(string scanServer)
        {
            return _scanServerRepository.GetScanServer(scanServer);
        }

        internal List<ScanServer> GetScanServers(List<string> serverNames)
        {
            // An empty name list returns the unfiltered GetScanServers(0) result. Otherwise names
            // must match exactly, case included, and any name with no matching server is simply
            // absent from the result.
            return serverNames.Count > 0 ? _scanServerRepository.GetScanServers(0).Where(x => serverNames.Contains(x.ServerName)).ToList() : _scanServerRepository.GetScanServers(0);
        }

        public List<ScanServer> GetScanServers(int top = 0)
        {
            return _scanServerRepository.GetScanServers(top);
        }
    }
}
