using System;
using System.Globalization;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a request for reminders, which may carry a time window, an item limit and a reminder
	/// type.
	/// </summary>
	internal class GetRemindersRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.GetRemindersType> // GetRemindersRequest
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		public GetRemindersRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.GetRemindersRequestReader GetReader(string name)
		{
			Rebex.Exchange.GetRemindersRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.GetRemindersRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.GetRemindersRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.GetRemindersType request)
		{
			if (base.IsAtStart(reader))
			{
				base.Advance(reader);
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
							request.BeginTime = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
							request.BeginTimeSpecified = true;
						}
					}
					else if (localName == "EndTime")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							request.EndTime = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
							request.EndTimeSpecified = true;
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
							request.MaxItems = Convert.ToInt32(value);
							// IA separates an explicit limit from the default of 0.
							request.MaxItemsSpecified = true;
						}
					}
					else if (localName == "ReminderType")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// GetRemindersTypeReminderTypeParser.Parse maps the text to the reminder type, and ReminderTypeSpecified records that a type
							// was given.
							request.ReminderType = GetRemindersTypeReminderTypeParser.Parse(value);
							request.ReminderTypeSpecified = true;
						}
					}
					else
					{
						this.baseSerializer.Read(reader, request);
					}
				}
				if (NeedsAdvance)
				{
					base.Advance(reader);
				}
				if (!base.HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
}
