/*
 * Scan result for one USB device, written as three XML elements on separate lines: Name from
 * DeviceKey, then Manufacturer, then DeviceID from DeviceValue. Each value is XML-encoded by
 * MyStrings.XMLEncode.
 */
using Ralvorix.Echo.Client.BL.Scanning.Model;
using System.Text;

public class UsbDevice : IScanResult
{
    public string DeviceKey { get; set; }
    public string DeviceValue { get; set; }
    public string Manufacturer { get; set; }

    public string ToXml()
    {
        StringBuilder returnString = new StringBuilder();
        returnString.AppendLine("<Name value=\"" + Ralvorix.Echo.Client.Tools.MyStrings.XMLEncode(this.DeviceKey) + "\"/>");
        returnString.AppendLine("<Manufacturer value=\"" + Ralvorix.Echo.Client.Tools.MyStrings.XMLEncode(this.Manufacturer) + "\"/>");
        returnString.AppendLine("<DeviceID value=\"" + Ralvorix.Echo.Client.Tools.MyStrings.XMLEncode(this.DeviceValue) + "\"/>");
        return returnString.ToString();
    }
}
