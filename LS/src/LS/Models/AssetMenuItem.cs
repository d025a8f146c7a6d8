/*
 * Tree node for a menu: each item has an image, title, link and class name, and it may hold child
 * items of the same type.
 */
using System.Collections.Generic;
using System.Web;

namespace LS.Models
{
    public class AssetMenuItem
    {
        public AssetMenuItem()
        {
            Items = new List<AssetMenuItem>();
        }

        public AssetMenuItem(string image, string title, string link, string classname = "", List<AssetMenuItem> items = null)
        {
            Image = image;
            Title = title;
            Link = link;
            Classname = classname;
            // Neither constructor leaves Items null; a null argument becomes an empty list, so
            // nesting code can add children directly.
            Items = items ?? new List<AssetMenuItem>();
        }
        public string Image { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
        public string Classname { get; set; }
        public List<AssetMenuItem> Items { get; set; }
    }
}
