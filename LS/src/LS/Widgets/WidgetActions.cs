/*
 * Serves widget requests. Load dispatches on the request's "action" value, and only "readRSSFeed"
 * is handled. ReadRSSFeed accepts only absolute http or https URLs whose resolved addresses are
 * not host or link addresses. It parses the feed and writes it as JSON, and any failure writes an
 * empty feed instead. Getreporttotals runs the total query of each report on a report page.
 */
using LS.Controllers;
using LS.DAL;
using LS.Models;
using LS.Models.RSS;
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.ServiceModel.Syndication;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml;
using LS;
using Newtonsoft.Json;
using LS.Extensions;

namespace LS.Widgets
{
    public static class WidgetActions
    {
        /// <summary>
        /// A missing or unrecognised action writes nothing to the response.
        /// </summary>
        public static void Load()
        {
            HttpContext request = HttpContext.Current;
            if (request.Request["action"] != null)
            {
                string action = request.Request["action"];
                switch (action)
                {
                    case "readRSSFeed":
                        ReadRSSFeed(request.Request["url"]);
                        break;
                }
            }
        }

        /// <summary>
        /// Each report's total is computed only for the effect of the call; the result and retMsg
        /// are not read here.
        /// </summary>
        internal static void Getreporttotals(int pageId)
        {
            ReportPageController rpController = new ReportPageController();
            var reportPageReports = rpController.GetReportPageReportsByPageId(pageId);
            foreach (var homepageWidget in reportPageReports)
            {
                string retMsg;
                DB.GetReportTotal(homepageWidget.HomepageQuery, out retMsg, 0);
            }
        }


        // Loopback, link-local, unspecified and multicast addresses: this host's own services
        // and the link's metadata endpoints. Intranet (private) addresses stay allowed.
        private static bool IsHostOrLinkAddress(IPAddress address)
        {
            if (address.IsIPv4MappedToIPv6) address = address.MapToIPv4();
            if (IPAddress.IsLoopback(address) || address.IsIPv6LinkLocal || address.IsIPv6Multicast || address.Equals(IPAddress.IPv6Any)) return true;
            byte[] b = address.GetAddressBytes();
            // Any other IPv6 address has passed the checks above and is allowed.
            if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                return false;
            return b[0] == 0 || (b[0] == 169 && b[1] == 254) || b[0] >= 224;
        }

        public static void ReadRSSFeed(string url)
        {
            HttpContext request = HttpContext.Current;

           
            
                try
                {
                    // ServicePointManager settings apply to the whole application domain, not just
                    // this request.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                                                           | SecurityProtocolType.Tls11
                                                           | SecurityProtocolType.Tls12;

                    Uri feedUri;
                    if (!Uri.TryCreate(url, UriKind.Absolute, out feedUri)
                        || (feedUri.Scheme != Uri.UriSchemeHttp && feedUri.Scheme != Uri.UriSchemeHttps))
                        throw new ArgumentException("Feed URL must be an absolute http or https address.");

                    // One matching address rejects the URL; a DNS failure throws and ends in the
                    // empty-feed branch.
                    foreach (IPAddress address in Dns.GetHostAddresses(feedUri.DnsSafeHost))
                        if (IsHostOrLinkAddress(address))
                            throw new ArgumentException("Feed URL must not point to this host or its link.");

                    // DTDs in the fetched document are ignored rather than processed.
                    XmlTextReader xmlTextReader = new XmlTextReader(feedUri.AbsoluteUri);
                    xmlTextReader.DtdProcessing = DtdProcessing.Ignore;
                    SyndicationFeed syndicationFeed = SyndicationFeed.Load(xmlTextReader);
                    var feed = xmlTextReader.MapRssFeed(syndicationFeed);
                        request.Response.Write(JsonConvert.SerializeObject(feed));
                    
                }
                catch 
                {
                    // Every exception, including the validation errors above, produces an empty
                    // Feed with an empty item list, so the client always receives the same JSON
                    // shape and no error text.
                    var emptyFeed = new Feed
                    {
                        Items = new List<Item>()
                    };
                    request.Response.Write(JsonConvert.SerializeObject(emptyFeed));
                }
            
        }
    }
}
