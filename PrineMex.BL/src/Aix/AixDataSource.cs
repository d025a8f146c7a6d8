/*
 * Reads AIX vital product data from a remote host over an SSH session and turns the command's text
 * output into a list of entries. The public GetVitalProductData wraps the line parser and logs any
 * exception against the scanning asset instead of throwing. The parser walks the output line by
 * line, starting a new entry at each header line and filling the current entry from recognised
 * field lines through ParseValue.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain.Aix;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.Aix;
using PrineMex.Logging;
using Rebex.Net;

namespace PrineMex.BL.Aix
{
    public partial class AixDataSource : IAixDataSource
    {
        #region Fields

        /// <summary>
        /// Open SSH session that the vital product data command is run on; the class does not
        /// dispose it.
        /// </summary>
        private readonly Ssh _sshSession;
        /// <summary>
        /// Asset that every log entry from this class is recorded against.
        /// </summary>
        private readonly IScanningAsset _scanningAsset;

        #endregion

        #region Ctors
        
        public AixDataSource(Ssh ssh, IScanningAsset scanningAsset)
        {
            _sshSession = ssh;
            _scanningAsset = scanningAsset;
        }

        #endregion

        #region IAixDataSource implementation
        /// <summary>
        /// Never throws: any failure is logged and an empty list is returned, so callers cannot
        /// tell a failed scan from a host with no entries.
        /// </summary>
        public List<AixVitalProductData> GetVitalProductData()
        {
            try
            {
                return GetVitalProductData_Internal();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.AixVpd, LogLevel.Error, _scanningAsset, e);
            }

            return new List<AixVitalProductData>();
        }

        #endregion

        #region Private methods
        private List<AixVitalProductData> GetVitalProductData_Internal()
        {
            Logger.LogSection(LogSection.AixVpd, LogLevel.Scanning, _scanningAsset, $"LSDETERMINE: Starting AIX vital product data gathering");
            AixVitalProductData currentAixVitalProductData = null;
            List<AixVitalProductData> aixVitalProductDataEntries = new List<AixVitalProductData>();
            // The whole output is read at once; splitting on '\n' and trimming each line also
            // removes a trailing '\r'.
            string vpdCommand = _sshSession.RunCommand(GetVitalProductDataCommand);

            foreach (string line in vpdCommand.Split('\n'))
            {
                string lineTrimmed = line.Trim();
                if (string.IsNullOrEmpty(lineTrimmed)) continue;
                if (lineTrimmed.Contains(SkippableStringAixVitalProductDataCrap)) continue;
                
                // A header line closes the entry being built and starts a new one, so field lines
                // always apply to the most recent header.
                if (lineTrimmed.Contains(SysPlannar))
                {
                    if (currentAixVitalProductData != null)
                        aixVitalProductDataEntries.Add(currentAixVitalProductData);
                    // Trim(':') strips colons from both ends of the header, so "sys0:" becomes the
                    // name "sys0".
                    currentAixVitalProductData = new AixVitalProductData {Name = lineTrimmed.Trim(':')};
                }
                else if (lineTrimmed.StartsWith(RecordName, StringComparison.OrdinalIgnoreCase))
                    currentAixVitalProductData.RecordName = ParseValue(lineTrimmed);
                else if (lineTrimmed.StartsWith(FlagField, StringComparison.OrdinalIgnoreCase))
                    currentAixVitalProductData.FlagField = ParseValue(lineTrimmed);
                else if (lineTrimmed.StartsWith(LocationCode, StringComparison.OrdinalIgnoreCase))
                    currentAixVitalProductData.LocationCode = ParseValue(lineTrimmed);
                else if (lineTrimmed.StartsWith(SerialNumber, StringComparison.OrdinalIgnoreCase))
                    currentAixVitalProductData.SerialNumber = ParseValue(lineTrimmed);
                else if (lineTrimmed.StartsWith(FruNumber, StringComparison.OrdinalIgnoreCase))
                    currentAixVitalProductData.FruNumber = ParseValue(lineTrimmed);
                else if (lineTrimmed.StartsWith(PartNumber, StringComparison.OrdinalIgnoreCase))
                    currentAixVitalProductData.PartNumber = ParseValue(lineTrimmed);
                else if (lineTrimmed.StartsWith(CustomerCardIdNumber, StringComparison.OrdinalIgnoreCase))
                    currentAixVitalProductData.CustomerCardIdNumber = ParseValue(lineTrimmed);
                else if (lineTrimmed.StartsWith(Version, StringComparison.OrdinalIgnoreCase))
                    currentAixVitalProductData.Version = ParseValue(lineTrimmed);
                else if (lineTrimmed.StartsWith(Size, StringComparison.OrdinalIgnoreCase))
                    if (int.TryParse(ParseValue(lineTrimmed), out var size))
                        currentAixVitalProductData.SizeInMb = size;
            }

            // The last entry has no header after it, so it is added here.
            if (currentAixVitalProductData != null)
                aixVitalProductDataEntries.Add(currentAixVitalProductData);

            Logger.LogSection(LogSection.AixVpd, LogLevel.Scanning, _scanningAsset, $"LSDETERMINE: Scanning AIX Vital Product Data found {aixVitalProductDataEntries.Count} entries");
            return aixVitalProductDataEntries;
        }

        /// <summary>
        /// Takes the text after the first DotEqual marker, or after the first ':' if there is none,
        /// then strips leading dots and whitespace; for example "Size:..512" gives "512". Returns
        /// null when neither separator is present.
        /// </summary>
        private static string ParseValue(string line)
        {
            int findDotEqual = line.IndexOf(DotEqual);
            if (findDotEqual < 0)
                findDotEqual = line.IndexOf(':');
            if (findDotEqual < 0)
                return null;
            
            return line.Substring(findDotEqual + 1).TrimStart('.').Trim();
        }
        
        #endregion

    }
}
