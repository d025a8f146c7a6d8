/*
 * Collects extra protocol output gathered while probing a device: HTTP and HTTPS bodies, headers,
 * response URIs and authentication headers, HTTPS certificate subject and issuers, the SIP
 * response, TTL, and UPnP, DNS-SD and SSDP output. Every field starts as an empty string, so
 * readers can concatenate or check length without null checks unless a caller assigns null.
 */
namespace PrineMex.Utilities.BaseClasses
{
    public class ExtraDebugInfo
    {
        public string CustHTTPBODY = string.Empty;
        public string CustHTTPHEADERS = string.Empty;
        public string CustHTTPRESPONSEURI = string.Empty;
        public string CustHTTPSBODY = string.Empty;
        public string CustHTTPSCertificateIssuers = string.Empty;
        public string CustHTTPSCertificateSubject = string.Empty;
        public string CustHTTPSHEADERS = string.Empty;
        public string CustHTTPSRESPONSEURI = string.Empty;
        public string CustHTTPSWWWAuthenticate = string.Empty;
        public string CustHTTPWWWAuthenticate = string.Empty;
        public string CustSIPResponse = string.Empty;
        public string CustTTL = string.Empty;
        public string CustUPNPOutput = string.Empty;
        public string CustUPNPXml = string.Empty;
        public string CustDNSSDOutput = string.Empty;
        public string CustSSDPOutput = string.Empty;
        public string CustSSDPXML = string.Empty;
        public string CustSSDPDevices = string.Empty;
    }
}
