/*
 * Pairs a text with an optional color, where null means no color was given.
 */
using System.Drawing;

namespace Ralvorix.PassiveScanning.Domain
{
    public class EntryTextColor
    {
        public EntryTextColor(string t, Color? c)
        {
            Text = t;
            Color = c;
        }

        public string Text { get; set; }
        public Color? Color { get; set; }
    }
}
