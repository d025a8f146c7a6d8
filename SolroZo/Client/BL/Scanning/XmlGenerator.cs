/*
 * Serialises a computer scan result for sending: Windows results become a hand-built XML document,
 * while Linux and Mac results are serialised to JSON with Newtonsoft. The Windows document writes
 * a header of machine fields, then a Details element with one section per result list. The generic
 * ToXml builds each section by wrapping every IScanResult fragment in a numbered element. The
 * constructor values shape the output: the version is copied into the header, and the rescan flag
 * decides whether any section content is emitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Linux.Model;
using Ralvorix.Scanning.Mac.Model;
using Newtonsoft.Json;
using ScanCollection = Ralvorix.Echo.Client.BL.Scanning.Model.ScanCollection;
using SerialInfo = Ralvorix.Echo.Client.BL.Scanning.Model.SerialInfo;
using SoftwareInfo = Ralvorix.Echo.Client.BL.Scanning.Model.SoftwareInfo;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    public class XmlGenerator
    {
        /// <summary>
        /// Written into the DalteLorVersion header element of each Windows document.
        /// </summary>
        private readonly string _dalteLorVersion;
        /// <summary>
        /// When false, every Details section comes back empty, and Windows documents carry only the
        /// header fields.
        /// </summary>
        private readonly bool _needFullRescan;

        public XmlGenerator(string dalteLorVersion, bool needFullRescan)
        {
            _dalteLorVersion = dalteLorVersion;
            _needFullRescan = needFullRescan;
        }

        /// <summary>
        /// Dispatches on the runtime type. Any other result type, including null, yields an empty
        /// string.
        /// </summary>
        public string ToXml(IComputerScanResult scanResult)
        {
            if (scanResult is WindowsScanResult windowsScanResult)
                return ToXml(windowsScanResult);

            if (scanResult is LinuxScanResult linuxScanResult)
                return ToXml(linuxScanResult);

            if (scanResult is MacScanResult macScanResult)
                return ToXml(macScanResult);

            return string.Empty;
        }

        private string ToXml(LinuxScanResult linuxScanResult)
        {
            var json = JsonConvert.SerializeObject(linuxScanResult);
            return json;
        }

        private string ToXml(MacScanResult macScanResult)
        {
            var json = JsonConvert.SerializeObject(macScanResult);
            return json;
        }

        private string ToXml(WindowsScanResult windowsScanResult)
        {
            var output = new StringBuilder();
            // BasicScan must be a WindowsScan. Otherwise the as cast gives null, and the first
            // field access below throws NullReferenceException.
            var scan = windowsScanResult.BasicScan as WindowsScan;

            output.AppendLine("<?xml version=\"1.0\"?>");
            output.AppendLine("<RALVORIX>");
            output.AppendLine("<Computer value=\"" + MyStrings.XMLEncode(scan.Computername) + "\"/>");
            output.AppendLine("<Domain value=\"" + MyStrings.XMLEncode(scan.Computerdomain) + "\"/>");
            output.AppendLine("<Userdomain value=\"" + MyStrings.XMLEncode(scan.Userdomain) + "\"/>");
            output.AppendLine("<Username value=\"" + MyStrings.XMLEncode(scan.Username) + "\"/>");
            output.AppendLine("<OScode value=\"" + MyStrings.XMLEncode(scan.OScode) + "\"/>");
            output.AppendLine("<OSVersion value=\"" + scan.OSVersion + "\"/>");
            output.AppendLine("<OSBuildnumber value=\"" + scan.OSBuildnumber + "\"/>");
            output.AppendLine("<SP value=\"" + MyStrings.XMLEncode(scan.WindowsServicepack.ToString()) + "\"/>");
            // The date is taken when the XML is generated, in local time, not from the scan data.
            output.AppendLine("<Date value=\"" + MyStrings.XMLEncode(DateTime.Now.ToString("yyyyMMddHHmmss")) + "\"/>");
            output.AppendLine("<Description value=\"" + MyStrings.XMLEncode(scan.WindowsDescription) + "\"/>");
            // The boolean is written as the digit 1 or 0.
            output.AppendLine("<PartofDomain value=\"" +
                              (scan.PartOfDomain ? MyStrings.XMLEncode("1") : MyStrings.XMLEncode("0")) + "\"/>");
            output.AppendLine("<MacAddress value=\"" + MyStrings.XMLEncode(scan.MacAddress) + "\"/>");
            output.AppendLine("<Manufacturer value=\"" + MyStrings.XMLEncode(scan.Manufacturer) + "\"/>");
            output.AppendLine("<Model value=\"" + MyStrings.XMLEncode(scan.Model) + "\"/>");
            output.AppendLine("<SerialNumber value=\"" + MyStrings.XMLEncode(scan.SerialNumber) + "\"/>");
            // Interpolating an enum writes its member name, so the attribute value is the text
            // Windows, not 0.
            output.AppendLine($"<AssetType value=\"{AssetTypes.Windows}\"/>");
            output.AppendLine("<DalteLorVersion value=\"" + MyStrings.XMLEncode(_dalteLorVersion) + "\"/>");
            output.AppendLine("<ComputerUnique value=\"" + MyStrings.XMLEncode(scan.ComputerUnique) + "\"/>");
            output.AppendLine("<LastknownIP value=\"" + MyStrings.XMLEncode(scan.LastknownIP) + "\"/>");
            output.AppendLine("<Uptime value=\"" + MyStrings.XMLEncode(scan.Uptime) + "\"/>");
            // Fallback is written as 0 in every Windows document.
            output.AppendLine("<Fallback value=\"0\"/>");
            output.AppendLine("<Bias value=\"" + MyStrings.XMLEncode(scan.bias) + "\"/>");
            output.AppendLine("<Details>");

            // Section order is fixed here. A null list, or a generator created without a full
            // rescan, contributes an empty string, so that section is absent.
            output.Append(ToXml(windowsScanResult.SoftwareList, "SOFTWARE"));
            output.Append(ToXml(windowsScanResult.ScanFileInfo, "FILES"));
            output.Append(ToXml(windowsScanResult.RegistryInfo, "REGISTRY"));
            output.Append(ToXml(windowsScanResult.SerialNumbers, "SERIALNUMBER"));
            output.Append(ToXml(windowsScanResult.Monitors, "MONITOR"));
            output.Append(ToXml(windowsScanResult.MappedDrives, "MAPPEDDRIVES"));
            output.Append(ToXml(windowsScanResult.ActiveX, "IEACTIVEX"));
            output.Append(ToXml(windowsScanResult.IeExtensions, "IEEXT"));
            output.Append(ToXml(windowsScanResult.IeBars, "IEBARS"));
            output.Append(ToXml(windowsScanResult.IeBrowserObjectHelpers, "IEBHO"));
            output.Append(ToXml(windowsScanResult.UsersInGroup, "USERSINGROUP"));
            output.Append(ToXml(windowsScanResult.UsbDevices, "USBDEVICES"));
            // These two sections pass false, so their item fragments are joined without the
            // numbered l1, l2 wrappers.
            output.Append(ToXml(windowsScanResult.SharePermissions, "SHAREPERMISSIONS",false));
            output.Append(ToXml(windowsScanResult.SqlServerDatabases, "SQLSERVER",false));


            // WMI sections follow in ascending numeric order of their Section key, each named
            // after the key's enum name. Their order therefore does not depend on the dictionary's
            // enumeration order.
            IOrderedEnumerable<KeyValuePair<Section, List<ScanCollection>>> queryWmiSections =
                windowsScanResult.WmiData.OrderBy(x => (int)x.Key);

            foreach (var collection in queryWmiSections)
            {
                output.Append(ToXml(collection.Value, collection.Key.ToString()));
            }

            output.AppendLine("</Details>");
            output.AppendLine("</RALVORIX>");

            return output.ToString();
        }

        /// <summary>
        /// Writes the opening node tag, then for each item an lN element around its fragment, with
        /// N starting at 1, then the closing tag. For three items the wrappers are l1, l2 and l3.
        /// An empty list yields only the opening and closing tags.
        /// </summary>
        private string ToXml<T>(List<T> collection, string xmlNodeName, bool useCounterBetweenItems = true)
            where T : IScanResult
        {
            // A null list gives an empty string, so the section is left out entirely, not written
            // as an empty element.
            if (collection == null)
                return string.Empty;

            var output = new StringBuilder();
            output.AppendLine("<" + xmlNodeName + ">");

            {
                int counter = 1;
                foreach (T result in collection)
                {
                    if (useCounterBetweenItems)
                        output.AppendLine(string.Format("<l{0}>", counter));
                    output.Append(result.ToXml());
                    if (useCounterBetweenItems)
                        output.AppendLine(string.Format("</l{0}>", counter));
                    counter++;
                }
            }
            output.AppendLine("</" + xmlNodeName + ">");

            var xml = output.ToString();
            // The text is built before this check, so when _needFullRescan is false it is
            // discarded and the section is omitted.
            if (_needFullRescan)
                return xml;
            else
                return string.Empty;
        }

        /// <summary>
        /// Its single member reaches the XML only by name, through the interpolation in the
        /// AssetType header line.
        /// </summary>
        private enum AssetTypes
        {
            Windows = 0
        }
    }
}
