/*
 * Represents one Internet Explorer extension reported by a scan and renders its nine properties as
 * self-closing XML elements in a fixed order. Each value is passed through MyStrings.Trim and then
 * XMLEncode before it goes into the value attribute.
 */
using System.Text;
using Ralvorix.Echo.Client.Tools;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class InternetExplorerExtensionInfo : IScanResult
    {
        public string Control { get; set; }
        public string ButtonText { get; set; }
        public string ClsId { get; set; }
        public string DefaultVisible { get; set; }
        public string Exec { get; set; }
        public string Hoticon { get; set; }
        public string Icon { get; set; }
        public string Menutext { get; set; }
        public string Tooltip { get; set; }

        /// <summary>
        /// Some tag names differ from the property names, such as Buttontext, CLSID and Menutext.
        /// The XML therefore depends on these literal tags, not on the C# names: renaming a
        /// property leaves the output unchanged, but editing a tag changes what the receiver reads.
        /// The result has no root element, because the caller supplies the wrapping.
        /// </summary>
        public string ToXml()
        {
            var output = new StringBuilder();
            output.AppendLine("<Control value=\"" + MyStrings.Trim(Control).XMLEncode() + "\"/>");
            output.AppendLine("<Buttontext value=\"" + MyStrings.Trim(ButtonText).XMLEncode() + "\"/>");
            output.AppendLine("<CLSID value=\"" + MyStrings.Trim(ClsId).XMLEncode() + "\"/>");
            output.AppendLine("<DefaultVisible value=\"" + MyStrings.Trim(DefaultVisible).XMLEncode() + "\"/>");
            output.AppendLine("<Exec value=\"" + MyStrings.Trim(Exec).XMLEncode() + "\"/>");
            output.AppendLine("<Hoticon value=\"" + MyStrings.Trim(Hoticon).XMLEncode() + "\"/>");
            output.AppendLine("<Icon value=\"" + MyStrings.Trim(Icon).XMLEncode() + "\"/>");
            output.AppendLine("<Menutext value=\"" + MyStrings.Trim(Menutext).XMLEncode() + "\"/>");
            output.AppendLine("<Tooltip value=\"" + MyStrings.Trim(Tooltip).XMLEncode() + "\"/>");
            return output.ToString();
        }
    }
}
