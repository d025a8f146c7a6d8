using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads OCY (PhoneNumberAttributedValue): the elements and attributes XBC writes.
	/// </summary>
	internal class EZ : XmlObjectReader<OCY>
	{
		public EZ(string name) : base(name)
		{
		}

		public static EZ GetReader(string name)
		{
			EZ instance = XmlReaderCache.Find<EZ>(name);
			if (instance == null)
			{
				instance = new EZ(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, OCY target)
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
							target.Value = RZ.GetReader("Value").Read(reader.ReadSubtree());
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
	/// Reads RCY (StringArrayAttributedValue): the elements and attributes WFC writes.
	/// </summary>
	internal class HZ : XmlObjectReader<RCY>
	{
		public HZ(string name) : base(name)
		{
		}

		public static HZ GetReader(string name)
		{
			HZ instance = XmlReaderCache.Find<HZ>(name);
			if (instance == null)
			{
				instance = new HZ(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, RCY target)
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
	/// Reads KVY (ConversationAction): the elements and attributes ConversationActionSerializer writes.
	/// </summary>
	internal class IRC : XmlObjectReader<KVY>
	{
		public IRC(string name) : base(name)
		{
		}

		public static IRC GetReader(string name)
		{
			IRC instance = XmlReaderCache.Find<IRC>(name);
			if (instance == null)
			{
				instance = new IRC(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, KVY target)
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
							target.ContextFolderId = XX.GetReader("ContextFolderId").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ContextFolderId");
							break;
						case "DestinationFolderId":
							target.DestinationFolderId = XX.GetReader("DestinationFolderId").Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DestinationFolderId");
							break;
						case "Flag":
							target.Flag = XB.GetReader("Flag").Read(reader.ReadSubtree());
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
	/// Reads WCY (Attribution): the elements and attributes BBC writes.
	/// </summary>
	internal class LZ : XmlObjectReader<WCY>
	{
		public LZ(string name) : base(name)
		{
		}

		public static LZ GetReader(string name)
		{
			LZ instance = XmlReaderCache.Find<LZ>(name);
			if (instance == null)
			{
				instance = new LZ(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, WCY target)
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
	/// Reads YCY (StringAttributedValue): the elements and attributes FBC writes.
	/// </summary>
	internal class NZ : XmlObjectReader<YCY>
	{
		public NZ(string name) : base(name)
		{
		}

		public static NZ GetReader(string name)
		{
			NZ instance = XmlReaderCache.Find<NZ>(name);
			if (instance == null)
			{
				instance = new NZ(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, YCY target)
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
	internal class OZ : XmlObjectReader<BodyContentAttributedValue>
	{
		public OZ(string name) : base(name)
		{
		}

		public static OZ GetReader(string name)
		{
			OZ instance = XmlReaderCache.Find<OZ>(name);
			if (instance == null)
			{
				instance = new OZ(name);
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
							target.Value = PDYReader.GetReader("Value").Read(reader.ReadSubtree());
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
	/// Reads QCY (ExtendedPropertyAttributedValue): the elements and attributes YFC writes.
	/// </summary>
	internal class PZ : XmlObjectReader<QCY>
	{
		public PZ(string name) : base(name)
		{
		}

		public static PZ GetReader(string name)
		{
			PZ instance = XmlReaderCache.Find<PZ>(name);
			if (instance == null)
			{
				instance = new PZ(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, QCY target)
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
							target.Value = BV.GetReader("Value").Read(reader.ReadSubtree());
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
	/// Reads FDY (PhoneNumber): the elements and attributes VBC writes.
	/// </summary>
	internal class RZ : XmlObjectReader<FDY>
	{
		public RZ(string name) : base(name)
		{
		}

		public static RZ GetReader(string name)
		{
			RZ instance = XmlReaderCache.Find<RZ>(name);
			if (instance == null)
			{
				instance = new RZ(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, FDY target)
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
	/// Reads ACY (EmailAddressAttributedValue): the elements and attributes MBC writes.
	/// </summary>
	internal class SZ : XmlObjectReader<ACY>
	{
		public SZ(string name) : base(name)
		{
		}

		public static SZ GetReader(string name)
		{
			SZ instance = XmlReaderCache.Find<SZ>(name);
			if (instance == null)
			{
				instance = new SZ(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, ACY target)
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
							target.Value = JZ.GetReader("Value").Read(reader.ReadSubtree());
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
	/// Reads TCY (PostalAddressAttributedValue): the elements and attributes DFC writes.
	/// </summary>
	internal class VZ : XmlObjectReader<TCY>
	{
		public VZ(string name) : base(name)
		{
		}

		public static VZ GetReader(string name)
		{
			VZ instance = XmlReaderCache.Find<VZ>(name);
			if (instance == null)
			{
				instance = new VZ(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, TCY target)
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
							target.Value = ZZ.GetReader("Value").Read(reader.ReadSubtree());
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
	/// Reads JCY (PostalAddress): the elements and attributes CFC writes.
	/// </summary>
	internal class ZZ : XmlObjectReader<JCY>
	{
		public ZZ(string name) : base(name)
		{
		}

		public static ZZ GetReader(string name)
		{
			ZZ instance = XmlReaderCache.Find<ZZ>(name);
			if (instance == null)
			{
				instance = new ZZ(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, JCY target)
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
	/// Reads PDY (Value): the elements and attributes NBC writes.
	/// </summary>
	internal class PDYReader : XmlObjectReader<PDY>
	{
		public PDYReader(string name) : base(name)
		{
		}

		public static PDYReader GetReader(string name)
		{
			PDYReader instance = XmlReaderCache.Find<PDYReader>(name);
			if (instance == null)
			{
				instance = new PDYReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, PDY target)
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
