using System;
using System.Collections.Generic;

namespace LS.Models.RSS
{
    /// <summary>An RSS/Atom feed as the RSS widget sends it to the page (as JSON).</summary>
    public class Feed
    {
        public string Title { get; set; }
        public DateTime Created { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
        public string Generator { get; set; }
        public List<Item> Items { get; set; } = new List<Item>();
    }

    /// <summary>One entry of a feed.</summary>
    public class Item
    {
        public string Title { get; set; }
        public DateTime PublishDate { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
        public string Content { get; set; }
    }
}
