/*
 * Maps a SyndicationFeed into the application's RSS Feed model. It first copies the feed-level
 * fields, then adds one Item per entry in feed order. For each entry it also fills Content from
 * the first extension element named "encoded", if there is one.
 */
using System.Linq;
using System.Xml;
using LS.Models.RSS;

namespace LS.Extensions
{
    public static class XmlTextReaderExtensions
    {
        public static Feed MapRssFeed(this XmlTextReader xmlTextReader, System.ServiceModel.Syndication.SyndicationFeed syndicationFeed)
        {
            // A missing title, description or link becomes an empty string. Taking .DateTime keeps
            // the clock time but drops the UTC offset.
            var result = new Feed
            {
                Title = syndicationFeed.Title?.Text ?? string.Empty,
                Created = syndicationFeed.LastUpdatedTime.DateTime,
                Description = syndicationFeed.Description?.Text ?? string.Empty,
                Url = syndicationFeed.Links.FirstOrDefault()?.Uri.ToString() ?? string.Empty,
                Generator = syndicationFeed.Generator
            };

            foreach (var item in syndicationFeed.Items)
            {
                // Unlike the feed Url, an entry with no links leaves its Url null.
                var output = new Item
                {
                    Title = item.Title?.Text ?? string.Empty,
                    PublishDate = item.PublishDate.DateTime,
                    Description = item.Summary?.Text ?? string.Empty,
                    Url = item.Links.FirstOrDefault()?.Uri.ToString()
                };

                foreach (var extension in item.ElementExtensions)
                {
                    // Only the local name is compared, so an "encoded" element in any namespace,
                    // such as content:encoded, matches.
                    if (extension.GetObject<System.Xml.Linq.XElement>().Name.LocalName == "encoded")
                    {
                        output.Content = extension.GetObject<System.Xml.Linq.XElement>().Value;
                        // The break stops at the first match, so later "encoded" extensions are
                        // ignored.
                        break;
                    }

                }
                result.Items.Add(output);
            }
            return result;
        }
    }
}
