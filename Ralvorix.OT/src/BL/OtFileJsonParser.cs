/*
 * Deserializes an uploaded scan from JSON with Newtonsoft.Json and accepts it only if it passes a
 * structural check. The scan must have a sensor with a non-blank MAC and at least one asset, and
 * every asset must have a non-blank IP. ParseOtFile never throws: malformed JSON, a failed check
 * or any other exception all come back as null, with the reason written to the debug or error log.
 * IsOtScanValid runs its checks in order and stops at the first failure, so only that first reason
 * is logged.
 */
namespace Ralvorix.OT.BL
{
    using Ralvorix.OT.BL.Interfaces;
    using Ralvorix.OT.Models;
    using PrineMex.Logging;
    using PrineMex.Utilities.ELinq;
    using PrineMex.Utilities.Exceptions;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class OtFileJsonParser : IOtFileJsonParser
    {
        public OtScan ParseOtFile(string otFile)
        {
            try
            {
                // The whole raw file text goes into the debug log, so the log entry grows with the
                // size of the upload.
                Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Debug, $"ParseOtFile: Trying to parse the incoming OT file: {otFile}", LoggingType.Info);
                // The JSON literal null deserializes to a null OtScan, which IsOtScanValid then
                // rejects instead of it causing an exception.
                var otScan = JsonConvert.DeserializeObject<OtScan>(otFile);

                if (IsOtScanValid(otScan))
                {
                    return otScan;
                }
                else
                {
                    Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Debug, "Parsing was successful but content is not a valid OtScan object.", LoggingType.Info);
                    return null;
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Error, $"Error happened in ParseOtFile: { ex.GetInnermostExceptionMessage()}", LoggingType.Info);
                return null;
            }
        }

        internal bool IsOtScanValid(OtScan otScan)
        {
            if (otScan == null)
            {
                Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Debug, "OtScan is null.", LoggingType.Info);
                return false;
            }

            if (!IsSensorValid(otScan?.Sensor))
            {
                return false;
            }

            if (!AreAssetsAvailableAndValid(otScan?.Assets))
            {
                return false;
            }

            return true;
        }

        private static bool IsSensorValid(Sensor sensor)
        {
            if (sensor == null)
            {
                Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Debug, "Sensor is null.", LoggingType.Info);
                return false;
            }

            // IsNullOrWhiteSpace rejects a null, empty or whitespace-only MAC; the MAC format
            // itself is not checked here.
            if (string.IsNullOrWhiteSpace(sensor.Mac))
            {
                Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Debug, "Sensor does not have a MAC Address.", LoggingType.Info);
                return false;
            }

            return true;
        }

        private static bool AreAssetsAvailableAndValid(List<Asset> assets)
        {
            // IsNullOrEmpty comes from the PrineMex ELinq extensions; a null list and an empty
            // list are both rejected.
            if (assets.IsNullOrEmpty())
            {
                Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Debug, "No Assets are available.", LoggingType.Info);
                return false;
            }

            // One asset with a blank IP rejects the whole scan; for example, three assets where
            // one IP is only spaces gives false.
            if (assets.Any(a => string.IsNullOrWhiteSpace(a.IP)))
            {
                Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Debug, "One or more Assets does not have an IP.", LoggingType.Info);
                return false;
            }

            return true;
        }
    }
}
