using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads PhoneNumberAttributedValue (PhoneNumberAttributedValue): the elements and attributes PhoneNumberAttributedValueXmlWriter writes.
	/// </summary>
	internal class PhoneNumberAttributedValueReader : XmlObjectReader<PhoneNumberAttributedValue>
	{
		public PhoneNumberAttributedValueReader(string name) : base(name)
		{
		}

		public static PhoneNumberAttributedValueReader GetReader(string name)
		{
			PhoneNumberAttributedValueReader instance = XmlReaderCache.Find<PhoneNumberAttributedValueReader>(name);
			if (instance == null)
			{
				instance = new PhoneNumberAttributedValueReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, PhoneNumberAttributedValue target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							target.Value = PersonaPhoneNumberReader.GetReader("Value").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Value");
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.Attributions = items.ToArray();
								SkipToEndElement(reader, "Attributions");
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads StringArrayAttributedValue (StringArrayAttributedValue): the elements and attributes StringArrayAttributedValueXmlWriter writes.
	/// </summary>
	internal class StringArrayAttributedValueReader : XmlObjectReader<StringArrayAttributedValue>
	{
		public StringArrayAttributedValueReader(string name) : base(name)
		{
		}

		public static StringArrayAttributedValueReader GetReader(string name)
		{
			StringArrayAttributedValueReader instance = XmlReaderCache.Find<StringArrayAttributedValueReader>(name);
			if (instance == null)
			{
				instance = new StringArrayAttributedValueReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, StringArrayAttributedValue target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Values":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Value" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.Values = items.ToArray();
								SkipToEndElement(reader, "Values");
							}
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.Attributions = items.ToArray();
								SkipToEndElement(reader, "Attributions");
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads ConversationActionType (ConversationAction): the elements and attributes ConversationActionSerializer writes.
	/// </summary>
	internal class ConversationActionReader : XmlObjectReader<ConversationActionType>
	{
		public ConversationActionReader(string name) : base(name)
		{
		}

		public static ConversationActionReader GetReader(string name)
		{
			ConversationActionReader instance = XmlReaderCache.Find<ConversationActionReader>(name);
			if (instance == null)
			{
				instance = new ConversationActionReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, ConversationActionType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Action":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Action = text;
							}
							break;
						case "ConversationLastSyncTime":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.ConversationLastSyncTime = text;
								target.ConversationLastSyncTimeSpecified = true;
							}
							break;
						case "ProcessRightAway":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.ProcessRightAway = text;
								target.ProcessRightAwaySpecified = true;
							}
							break;
						case "EnableAlwaysDelete":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.EnableAlwaysDelete = text;
								target.EnableAlwaysDeleteSpecified = true;
							}
							break;
						case "IsRead":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.IsRead = text;
								target.IsReadSpecified = true;
							}
							break;
						case "DeleteType":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.DeleteType = text;
								target.DeleteTypeSpecified = true;
							}
							break;
						case "RetentionPolicyType":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.RetentionPolicyType = text;
								target.RetentionPolicyTypeSpecified = true;
							}
							break;
						case "RetentionPolicyTagId":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.RetentionPolicyTagId = text;
							}
							break;
						case "SuppressReadReceipts":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.SuppressReadReceipts = text;
								target.SuppressReadReceiptsSpecified = true;
							}
							break;
						case "ConversationId":
							target.ConversationId = ItemIdReader.GetReader("ConversationId").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ConversationId");
							break;
						case "ContextFolderId":
							target.ContextFolderId = TargetFolderIdReader.GetReader("ContextFolderId").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ContextFolderId");
							break;
						case "DestinationFolderId":
							target.DestinationFolderId = TargetFolderIdReader.GetReader("DestinationFolderId").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DestinationFolderId");
							break;
						case "Flag":
							target.Flag = FlagReader.GetReader("Flag").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Flag");
							break;
						case "Categories":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "String" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.Categories = items.ToArray();
								SkipToEndElement(reader, "Categories");
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads Attribution (Attribution): the elements and attributes AttributionXmlWriter writes.
	/// </summary>
	internal class AttributionReader : XmlObjectReader<Attribution>
	{
		public AttributionReader(string name) : base(name)
		{
		}

		public static AttributionReader GetReader(string name)
		{
			AttributionReader instance = XmlReaderCache.Find<AttributionReader>(name);
			if (instance == null)
			{
				instance = new AttributionReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Attribution target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Id":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Id = text;
							}
							break;
						case "DisplayName":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.DisplayName = text;
							}
							break;
						case "IsWritable":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.IsWritable = text;
								target.IsWritableSpecified = true;
							}
							break;
						case "IsQuickContact":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.IsQuickContact = text;
								target.IsQuickContactSpecified = true;
							}
							break;
						case "IsHidden":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.IsHidden = text;
								target.IsHiddenSpecified = true;
							}
							break;
						case "SourceId":
							target.SourceId = ItemIdReader.GetReader("SourceId").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "SourceId");
							break;
						case "FolderId":
							target.FolderId = FolderIdReader.GetReader("FolderId").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "FolderId");
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads StringAttributedValue (StringAttributedValue): the elements and attributes StringAttributedValueXmlWriter writes.
	/// </summary>
	internal class StringAttributedValueReader : XmlObjectReader<StringAttributedValue>
	{
		public StringAttributedValueReader(string name) : base(name)
		{
		}

		public static StringAttributedValueReader GetReader(string name)
		{
			StringAttributedValueReader instance = XmlReaderCache.Find<StringAttributedValueReader>(name);
			if (instance == null)
			{
				instance = new StringAttributedValueReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, StringAttributedValue target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Value = text;
							}
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.Attributions = items.ToArray();
								SkipToEndElement(reader, "Attributions");
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads BodyContentAttributedValue: the elements and attributes BodyContentAttributedValueXmlWriter writes.
	/// </summary>
	internal class BodyContentAttributedValueReader : XmlObjectReader<BodyContentAttributedValue>
	{
		public BodyContentAttributedValueReader(string name) : base(name)
		{
		}

		public static BodyContentAttributedValueReader GetReader(string name)
		{
			BodyContentAttributedValueReader instance = XmlReaderCache.Find<BodyContentAttributedValueReader>(name);
			if (instance == null)
			{
				instance = new BodyContentAttributedValueReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, BodyContentAttributedValue target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							target.Value = BodyContentReader.GetReader("Value").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Value");
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.Attributions = items.ToArray();
								SkipToEndElement(reader, "Attributions");
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads ExtendedPropertyAttributedValue (ExtendedPropertyAttributedValue): the elements and attributes ExtendedPropertyAttributedValueXmlWriter writes.
	/// </summary>
	internal class ExtendedPropertyAttributedValueReader : XmlObjectReader<ExtendedPropertyAttributedValue>
	{
		public ExtendedPropertyAttributedValueReader(string name) : base(name)
		{
		}

		public static ExtendedPropertyAttributedValueReader GetReader(string name)
		{
			ExtendedPropertyAttributedValueReader instance = XmlReaderCache.Find<ExtendedPropertyAttributedValueReader>(name);
			if (instance == null)
			{
				instance = new ExtendedPropertyAttributedValueReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, ExtendedPropertyAttributedValue target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							target.Value = ExtendedPropertyReader.GetReader("Value").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Value");
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.Attributions = items.ToArray();
								SkipToEndElement(reader, "Attributions");
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads PersonaPhoneNumber (PhoneNumber): the elements and attributes PersonaPhoneNumberXmlWriter writes.
	/// </summary>
	internal class PersonaPhoneNumberReader : XmlObjectReader<PersonaPhoneNumber>
	{
		public PersonaPhoneNumberReader(string name) : base(name)
		{
		}

		public static PersonaPhoneNumberReader GetReader(string name)
		{
			PersonaPhoneNumberReader instance = XmlReaderCache.Find<PersonaPhoneNumberReader>(name);
			if (instance == null)
			{
				instance = new PersonaPhoneNumberReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, PersonaPhoneNumber target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Number":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Number = text;
							}
							break;
						case "Type":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Type = text;
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads EmailAddressAttributedValue (EmailAddressAttributedValue): the elements and attributes EmailAddressAttributedValueXmlWriter writes.
	/// </summary>
	internal class EmailAddressAttributedValueReader : XmlObjectReader<EmailAddressAttributedValue>
	{
		public EmailAddressAttributedValueReader(string name) : base(name)
		{
		}

		public static EmailAddressAttributedValueReader GetReader(string name)
		{
			EmailAddressAttributedValueReader instance = XmlReaderCache.Find<EmailAddressAttributedValueReader>(name);
			if (instance == null)
			{
				instance = new EmailAddressAttributedValueReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, EmailAddressAttributedValue target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							target.Value = EmailAddressTypeReader.GetReader("Value").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Value");
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.Attributions = items.ToArray();
								SkipToEndElement(reader, "Attributions");
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads PostalAddressAttributedValue (PostalAddressAttributedValue): the elements and attributes PostalAddressAttributedValueXmlWriter writes.
	/// </summary>
	internal class PostalAddressAttributedValueReader : XmlObjectReader<PostalAddressAttributedValue>
	{
		public PostalAddressAttributedValueReader(string name) : base(name)
		{
		}

		public static PostalAddressAttributedValueReader GetReader(string name)
		{
			PostalAddressAttributedValueReader instance = XmlReaderCache.Find<PostalAddressAttributedValueReader>(name);
			if (instance == null)
			{
				instance = new PostalAddressAttributedValueReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, PostalAddressAttributedValue target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							target.Value = PostalAddressReader.GetReader("Value").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Value");
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.Attributions = items.ToArray();
								SkipToEndElement(reader, "Attributions");
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads PersonaPostalAddress (PostalAddress): the elements and attributes PostalAddressXmlWriter writes.
	/// </summary>
	internal class PostalAddressReader : XmlObjectReader<PersonaPostalAddress>
	{
		public PostalAddressReader(string name) : base(name)
		{
		}

		public static PostalAddressReader GetReader(string name)
		{
			PostalAddressReader instance = XmlReaderCache.Find<PostalAddressReader>(name);
			if (instance == null)
			{
				instance = new PostalAddressReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, PersonaPostalAddress target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Street":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Street = text;
							}
							break;
						case "City":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.City = text;
							}
							break;
						case "State":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.State = text;
							}
							break;
						case "Country":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Country = text;
							}
							break;
						case "PostalCode":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.PostalCode = text;
							}
							break;
						case "PostOfficeBox":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.PostOfficeBox = text;
							}
							break;
						case "Type":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Type = text;
							}
							break;
						case "Latitude":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Latitude = text;
								target.LatitudeSpecified = true;
							}
							break;
						case "Longitude":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Longitude = text;
								target.LongitudeSpecified = true;
							}
							break;
						case "Accuracy":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Accuracy = text;
								target.AccuracySpecified = true;
							}
							break;
						case "Altitude":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Altitude = text;
								target.AltitudeSpecified = true;
							}
							break;
						case "AltitudeAccuracy":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.AltitudeAccuracy = text;
								target.AltitudeAccuracySpecified = true;
							}
							break;
						case "FormattedAddress":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.FormattedAddress = text;
							}
							break;
						case "LocationUri":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.LocationUri = text;
							}
							break;
						case "LocationSource":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.LocationSource = text;
								target.LocationSourceSpecified = true;
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads BodyContent (Value): the elements and attributes BodyContentValueWriter writes.
	/// </summary>
	internal class BodyContentReader : XmlObjectReader<BodyContent>
	{
		public BodyContentReader(string name) : base(name)
		{
		}

		public static BodyContentReader GetReader(string name)
		{
			BodyContentReader instance = XmlReaderCache.Find<BodyContentReader>(name);
			if (instance == null)
			{
				instance = new BodyContentReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, BodyContent target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Value = text;
							}
							break;
						case "BodyType":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.BodyType = text;
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

}
