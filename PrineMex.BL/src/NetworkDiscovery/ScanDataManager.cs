/*
 * Turns an LZ4-compressed protobuf Entity into a Device and hands it to the IT scan data manager.
 * Decompression, parsing and unpacking of the message body share one try block, so a failure in
 * any of them is logged as a warning with the innermost exception message and returned as a failed
 * Result rather than thrown.
 */
using System;
using PrineMex.IBL.NetworkDiscovery;
using PrineMex.IBL.NetworkDiscovery.IT;
using PrineMex.Logging;
using PrineMex.Utilities.Compression;
using PrineMex.Utilities.Exceptions;
using Result = Ralvorix.FluentResults.Result;

namespace PrineMex.BL.NetworkDiscovery
{
    using PrineMex.Utilities.Strings;
    using global::Ralvorix.Discovery.Model.Proto.Hub;
    using global::PrineMex.Utilities;
    using Constants = global::PrineMex.Utilities.Constants;

    public class ScanDataManager : IScanDataManager
    {
        private readonly IScanDataManagerIT scanDataManagerIT;

        public ScanDataManager(IScanDataManagerIT scanDataManagerIt)
        {
            this.scanDataManagerIT = scanDataManagerIt;
        }

        public Result ProcessData(byte[] data, long originalSize, string installationType)
        {
            Device device;
            try
            {
                var decompressedDataArray = LZ4.Decompress(data, originalSize);
                var message = Entity.Parser.ParseFrom(decompressedDataArray);
                device = message.Body.Unpack<Device>();
            }
            catch (Exception e)
            {
                Logger.Warn("Error during unpacking, work around is to send ds-importer to the right machine. Error: {0}".FormatWith(e.GetInnermostExceptionMessage()));
                return Result.Fail("Unable to onboard device");
            }

            // Only the installation type equal to Constants.TargetServerName is handled; any other
            // value throws NotImplementedException after the data has already been unpacked.
            if (installationType == Constants.TargetServerName)
            {
                return scanDataManagerIT.ProcessData(device);
            }

            throw new NotImplementedException();
        }
    }
}
