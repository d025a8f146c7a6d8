/*
 * Carries one monitor's identification data and renders it as flat XML elements. The constructor
 * fills placeholders so each emitted element has a value even when a field was never read.
 */
using Ralvorix.Echo.Client.Tools;
using System;
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class Monitor : IScanResult
	{
		public string Model { get; set; }

		public string PNPDEviceID { get; set; }

		public string SerialNumber { get; set; }

		public string SerialHex { get; set; }

		public string VesaManufacturer { get; set; }

		public string KeyManufacturer { get; set; }

		public DateTime ManufactureDate { get; set; }

		public string DeviceId { get; set; }

		/// <summary>
		/// Model, both serials, manufacturer and DeviceId start as "Undefined", while PNPDEviceID
		/// and KeyManufacturer start empty.
		/// </summary>
		public Monitor()
		{
			Model = "Undefined";
			SerialNumber = "Undefined";
			SerialHex = "Undefined";
			VesaManufacturer = "Undefined";
			ManufactureDate = default(DateTime);
			DeviceId = "Undefined";
			PNPDEviceID = "";
			KeyManufacturer = "";
		}

		public string ToXml()
		{
			// ToXml rewrites the SerialNumber property itself when it trims to empty, so the
			// object still holds "Not Found" after serialization.
			if (MyStrings.Trim(SerialNumber) == "")
			{
				SerialNumber = "Not Found";
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("<MonitorModel value=\"" + MyStrings.XMLEncode(MyStrings.Trim(Model)) + "\"/>");
			stringBuilder.AppendLine("<SerialNumber value=\"" + MyStrings.XMLEncode(MyStrings.Trim(SerialNumber)) + "\"/>");
			stringBuilder.AppendLine("<MonitorManufacturer value=\"" + MyStrings.XMLEncode(MyStrings.Trim(VesaManufacturer)) + "\"/>");
			// Only year and month survive, with the day fixed to 01. A March 2015 date gives
			// 20150301, and the default date gives 00010101.
			stringBuilder.AppendLine("<ManufacturedDate value=\"" + MyStrings.XMLEncode(ManufactureDate.ToString("yyyyMM") + "01") + "\"/>");
			stringBuilder.AppendLine("<PNPDEviceID value=\"" + MyStrings.XMLEncode(MyStrings.Trim(PNPDEviceID)) + "\"/>");
			stringBuilder.AppendLine("<KeyManufacturer value=\"" + MyStrings.XMLEncode(MyStrings.Trim(KeyManufacturer)) + "\"/>");
			stringBuilder.AppendLine("<SerialHex value=\"" + MyStrings.XMLEncode(MyStrings.Trim(SerialHex)) + "\"/>");
			return stringBuilder.ToString();
		}
	}
}
