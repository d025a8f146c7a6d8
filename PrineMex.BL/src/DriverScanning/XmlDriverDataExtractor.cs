/*
 * Builds an XmlDriverData from a scan result document. It takes the first element with one
 * looked-up tag and walks that element's direct children. Each child whose name is one of five
 * looked-up section names goes to a matching handler. Every handler passes the section through
 * ExtractXmlDataToDrivers, which turns each child into a typed object and lets a per-type
 * complement function attach data from a nested node. Results are appended to the lists already
 * held by the shared XmlDriverData, so sections are merged rather than replaced.
 */
using PrineMex.Domain.DriverScanning;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace PrineMex.BL.DriverScanning;

public static partial class XmlDriverDataExtractor
{
    /// <summary>
    /// Section names that are accepted below the root. The same lookups are repeated in the
    /// dispatch chain, so a new section must be added both here and there.
    /// </summary>
    private static readonly List<string> DriverScanningNodeNames =
    [
        StringLookup.bfa(1317043363),
        StringLookup.bfa(1317043356),
        StringLookup.bfa(1317043338),
        StringLookup.bfa(1317043558),
        StringLookup.bfa(1317043544)
    ];

    public static XmlDriverData ExtractDriverDataFromXml(ScanningAsset myScanningAsset, XmlDocument xmlDoc, Dictionary<string, bool> disabledForScanning)
    {
        var driverData = new XmlDriverData();
        // Only the first matching element is used. Its direct children are filtered by exact,
        // case-sensitive name against DriverScanningNodeNames, and any other child is skipped.
        var rootNodes = xmlDoc.GetElementsByTagName(StringLookup.bfa(1317075082))[0].ChildNodes.Cast<XmlNode>().Where(n => DriverScanningNodeNames.Contains(n.Name));
        foreach (var node in rootNodes)
        {
            // The dispatch compares the upper-cased name, so a child reaches a handler only when
            // its upper-cased name equals one of the looked-up strings.
            var nodeName = node.Name.ToUpperInvariant();
            if (nodeName == StringLookup.bfa(1317043363))
            {
                HandleSystemDrivers(myScanningAsset, disabledForScanning, driverData, node);
            }
            else if (nodeName == StringLookup.bfa(1317043356))
            {
                HandlePnpSignedDrivers(myScanningAsset, disabledForScanning, driverData, node);
            }
            else if (nodeName == StringLookup.bfa(1317043338))
            {
                HandlePrinterDrivers(myScanningAsset, disabledForScanning, driverData, node);
            }
            else if (nodeName == StringLookup.bfa(1317043558))
            {
                HandleSystemDriverUni(myScanningAsset, disabledForScanning, driverData, node);
            }
            else if (nodeName == StringLookup.bfa(1317043544))
            {
                HandlePrinterDriverUni(myScanningAsset, disabledForScanning, driverData, node);
            }
        }

        // Lists for sections that are absent from the document stay as XmlDriverData created them.
        return driverData;
    }

    private static void HandlePrinterDriverUni(IScanningAsset myScanningAsset, IReadOnlyDictionary<string, bool> disabledForScanning, XmlDriverData driverData, XmlNode node)
    {
        driverData.PrinterDriverUniList = ExtractXmlDataToDrivers(node, driverData.PrinterDriverUniList, ComplementPrinterDriverUni);
    }

    private static void HandleSystemDriverUni(IScanningAsset myScanningAsset, IReadOnlyDictionary<string, bool> disabledForScanning, XmlDriverData driverData, XmlNode node)
    {
        driverData.SystemDriverUniList = ExtractXmlDataToDrivers(node, driverData.SystemDriverUniList, ComplementSystemDriverUni);
    }

    private static void HandlePrinterDrivers(ScanningAsset myScanningAsset, Dictionary<string, bool> disabledForScanning, XmlDriverData driverData, XmlNode node)
    {
        var printerDevices = ExtractXmlDataToDrivers(node, driverData.PrinterDriverDeviceList, ComplementPrinterDriverDevice);
        driverData.PrinterDriverDeviceList = printerDevices;
    }

    private static void HandlePnpSignedDrivers(IScanningAsset myScanningAsset, IReadOnlyDictionary<string, bool> disabledForScanning, XmlDriverData driverData, XmlNode node)
    {
        var pnpEntities = ExtractXmlDataToDrivers(node, driverData.SystemDriverPnpEntityList, ComplementSystemDriverPnPEntity);
        driverData.SystemDriverPnpEntityList = pnpEntities;
    }

    private static void HandleSystemDrivers(ScanningAsset myScanningAsset, Dictionary<string, bool> disabledForScanning, XmlDriverData driverData, XmlNode node)
    {
        var systemDrivers = ExtractXmlDataToDrivers(node, driverData.SystemDriverList, ComplementSystemDriver);
        driverData.SystemDriverList = systemDrivers;
    }

    /// <summary>
    /// Maps every child of the section to T and calls complementObject with that object and its
    /// node. The results are appended to driverList, and the same list instance is returned. If a
    /// document holds one section twice, with 3 and then 2 children, the list ends with 5 entries.
    /// An empty section returns driverList untouched.
    /// </summary>
    private static List<T> ExtractXmlDataToDrivers<T>(XmlNode node, List<T> driverList, Func<T, XmlNode, T> complementObject)
    {
        var entities = node.ChildNodes.Cast<XmlNode>().Select(n => complementObject(n.ExtractXmlToObject<T>(), n)).ToList();
        if (!entities.Any())
        {
            return driverList;
        }

        driverList.AddRange(entities);
        return driverList;
    }

    /// <summary>
    /// Reads the nested node at the looked-up path beneath the driver's own node and stores it as
    /// the driver's SystemDriverUni. The two complement methods below do the same for their own
    /// types.
    /// </summary>
    private static SystemDriver ComplementSystemDriverUni(SystemDriver driver, XmlNode node)
    {
        driver.SystemDriverUni = node.SelectSingleNode(StringLookup.bfa(1317043516)).ExtractXmlToObject<SystemDriverUni>();
        return driver;
    }

    private static PnpSignedDriver ComplementSystemDriverPnPEntity(PnpSignedDriver driver, XmlNode node)
    {
        driver.PnpSignedDriverUni = node.SelectSingleNode(StringLookup.bfa(1317043516)).ExtractXmlToObject<PnpSignedDriverUni>();
        return driver;
    }

    private static PrinterDriver ComplementPrinterDriverUni(PrinterDriver driver, XmlNode node)
    {
        driver.PrinterDriverUni = node.SelectSingleNode(StringLookup.bfa(1317043516)).ExtractXmlToObject<PrinterDriverUni>();
        return driver;
    }
}
