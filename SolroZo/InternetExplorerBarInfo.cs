/*
 * Scan result holding one Internet Explorer bar control, written as an XML-encoded Control element
 * followed by MyStrings.VbCrLf.
 */
using Ralvorix.Echo.Client.BL.Scanning.Model;

public class InternetExplorerBarInfo : IScanResult
{
    public string Control { get; set; }

    public string ToXml()
    {
        return "<Control value=\"" + Ralvorix.Echo.Client.Tools.MyStrings.XMLEncode(this.Control) + "\"/>" + Ralvorix.Echo.Client.Tools.MyStrings.VbCrLf();
    }
}
