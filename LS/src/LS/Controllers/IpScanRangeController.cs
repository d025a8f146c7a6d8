/*
 * Thin front for DAL.IpScanRangeRepository: each method passes its arguments straight to the
 * repository method of the same name and returns its result.
 */
using System;

namespace LS.Controllers
{
    public class IpScanRangeController
    {
        private readonly DAL.IpScanRangeRepository _ipScanRangeRepository;

        public IpScanRangeController(DAL.IpScanRangeRepository ipScanRangeRepository)
        {
            // A null repository is rejected at construction with an ArgumentException, so the
            // methods never call through a null field.
            _ipScanRangeRepository = ipScanRangeRepository ?? throw new ArgumentException("ipScanRangeRepository");
        }

        public string GetIpScanRange(int iprangeId)
        {
            return _ipScanRangeRepository.GetIpScanRange(iprangeId);
        }

        public bool GetIpRangeExists(string ipStart, string ipEnd, string serverName)
        {
            return _ipScanRangeRepository.GetIpRangeExists(ipStart, ipEnd, serverName);
        }
    }
}
