/*
 * Event arguments carrying an error and the cloud configuration it relates to. Either may be null
 * and neither can change after construction, so handlers must null-check both.
 */
#nullable enable
using System;
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL.StatusReporters
{
    public class RegularErrorReportArgs : EventArgs
    {
        private readonly Exception? _error;
        private readonly CloudConfiguration? _cloudConfiguration;

        public RegularErrorReportArgs(Exception? error, CloudConfiguration? cloudConfiguration)
        {
            _error = error;
            _cloudConfiguration = cloudConfiguration;
        }

        public Exception? Error => _error;

        public CloudConfiguration? CloudConfiguration => _cloudConfiguration;
    }
}
