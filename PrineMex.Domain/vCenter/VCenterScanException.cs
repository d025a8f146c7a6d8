/*
 * Signals a vCenter scan failure, with factories that prefix the message by stage:
 * FailedToScan("timeout") gives the message "FailedToScan: timeout".
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class VCenterScanException : ApplicationException
    {
        public VCenterScanException(
            string message) : base(message)
        {
        }

        /// <summary>
        /// Prepends "FailedToConnect: " to the given text and keeps the text unchanged after it.
        /// </summary>
        public static VCenterScanException FailedToConnect(string exMessage)
        {
            return new VCenterScanException("FailedToConnect: " + exMessage);
        }

        public static VCenterScanException FailedToScan(
            string exMessage)
        {
            return new VCenterScanException("FailedToScan: " + exMessage);
        }
    }
}
