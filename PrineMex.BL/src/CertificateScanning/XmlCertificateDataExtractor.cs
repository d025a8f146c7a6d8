/*
 * Turns an XML scan result into a list of Certificate objects. It reads the first "certlist" under
 * the first "certificates" element and maps each "item" through XmlUtils. It then adds to each
 * certificate its locations, key usages and enhanced key usages from nested list elements. A list
 * that is absent is skipped, and the result is then an empty list or an unchanged collection.
 */
namespace PrineMex.BL.CertificateScanning;

using System.Collections.Generic;
using System.Linq;
using System.Xml;
using PrineMex.Domain.CertificateScanning;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.Xml;

public static class XmlCertificateDataExtractor
{
	public static List<Certificate> ExtractCertificateDataFromXml(ScanningAsset myScanningAsset, XmlDocument xmlDoc)
	{
		// Expects at least one "certificates" element and reads only its first "certlist" child.
		XmlNode? xmlNode = (from XmlNode xe in xmlDoc.GetElementsByTagName("certificates")[0]!.ChildNodes
			where xe.Name == "certlist"
			select xe).FirstOrDefault();
		if (xmlNode == null)
		{
			return [];
		}

		// Only direct "item" children become certificates, and other sibling elements are ignored.
		return (from XmlNode xe in xmlNode
			where xe.Name == "item"
			select xe).Select((XmlNode xe) => ExtractCertificateFromXmlItem(myScanningAsset, xe)).ToList();
	}

	private static Certificate ExtractCertificateFromXmlItem(ScanningAsset myScanningAsset, XmlNode certificateItem)
	{
		Certificate certificate = XmlUtils.ExtractXmlToObject<Certificate>(certificateItem);
		// When the item has several lists with this name, only the first is read. The same holds
		// for the key usage lists below.
		XmlNode? xmlNode = (from XmlNode xe in certificateItem.ChildNodes
			where xe.Name == "cert_locationlist"
			select xe).FirstOrDefault();
		if (xmlNode != null)
		{
			foreach (XmlNode item3 in from XmlNode xe in xmlNode
				where xe.Name == "location_item"
				select xe)
			{
				CertificateLocation certificateLocation = XmlUtils.ExtractXmlToObject<CertificateLocation>(item3);
				// Every location gets the scanned asset's numeric id.
				certificateLocation.AssetId = myScanningAsset.AssetIdNumeric;
				certificate.Locations.Add(certificateLocation);
			}
		}
		XmlNode? xmlNode2 = (from XmlNode xe in certificateItem.ChildNodes
			where xe.Name == "key_usagelist"
			select xe).FirstOrDefault();
		if (xmlNode2 != null)
		{
			foreach (XmlNode item4 in from XmlNode xe in xmlNode2
				where xe.Name == "key_usageitem"
				select xe)
			{
				certificate.KeyUsages.Add(XmlUtils.ExtractXmlToObject<CertificateKeyUsage>(item4));
			}
		}
		XmlNode? xmlNode3 = (from XmlNode xe in certificateItem.ChildNodes
			where xe.Name == "enhanced_key_usagelist"
			select xe).FirstOrDefault();
		if (xmlNode3 != null)
		{
			foreach (XmlNode item5 in from XmlNode xe in xmlNode3
				where xe.Name == "enhanced_key_usageitem"
				select xe)
			{
				certificate.EnhancedKeyUsages.Add(XmlUtils.ExtractXmlToObject<CertificateEnhancedKeyUsage>(item5));
			}
		}
		return certificate;
	}
}
