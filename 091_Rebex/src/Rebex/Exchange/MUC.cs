using System;
using System.Globalization;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a request for reminders, which may carry a time window, an item limit and a reminder
	/// type.
	/// </summary>
	internal class MUC : Rebex.Exchange.BE<Rebex.Exchange.NPY> // GetRemindersRequest
	{
		private Rebex.Exchange.FQC baseSerializer;

		public MUC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.MUC UE(string name)
		{
			Rebex.Exchange.MUC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.MUC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.MUC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.NPY request)
		{
			if (base.OE(reader))
			{
				base.AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "BeginTime")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Convert.ToDateTime uses the invariant culture, and VA marks that a
							// begin time was supplied.
							request.SA = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
							request.VA = true;
						}
					}
					else if (localName == "EndTime")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							request.ZA = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
							request.HA = true;
						}
					}
					else if (localName == "MaxItems")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Text that is not an integer throws FormatException; a value outside
							// the Int32 range throws OverflowException.
							request.PA = Convert.ToInt32(value);
							// IA separates an explicit limit from the default of 0.
							request.IA = true;
						}
					}
					else if (localName == "ReminderType")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// GetRemindersTypeReminderTypeParser.Parse maps the text to the reminder type, and FA records that a type
							// was given.
							request.BA = GetRemindersTypeReminderTypeParser.Parse(value);
							request.FA = true;
						}
					}
					else
					{
						this.baseSerializer.WE(reader, request);
					}
				}
				if (YE)
				{
					base.AE(reader);
				}
				if (!base.RE(reader))
				{
					break;
				}
			}
		}
	}
}
