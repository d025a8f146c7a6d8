using System;
using System.Collections.Generic;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder shape (FolderResponseShapeType): BaseShape and the AdditionalProperties paths,
	/// the elements ANW writes.
	/// </summary>
	internal class BQC : BE<UZY>
	{
		public BQC(string elementName) : base(elementName)
		{
		}

		public static BQC UE(string elementName)
		{
			BQC parser = ZE.R<BQC>(elementName);
			if (parser == null)
			{
				parser = new BQC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, UZY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "BaseShape":
							target.D = DefaultShapeNamesTypeParser.Parse(reader.ReadElementContentAsString());
							break;
						case "AdditionalProperties":
							target.C = ReadPaths(this, reader);
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}

		/// <summary>
		/// Reads the property paths of an AdditionalProperties element (IndexedFieldURI, ExtendedFieldURI, FieldURI).
		/// </summary>
		internal static GDY[] ReadPaths(HE owner, XmlReader reader)
		{
			XmlReader subtreeReader = reader.ReadSubtree();
			List<GDY> paths = new List<GDY>();
			while (owner.JE(subtreeReader))
			{
				if (subtreeReader.NodeType == XmlNodeType.Element)
				{
					switch (subtreeReader.LocalName)
					{
						case "IndexedFieldURI":
							paths.Add(DZ.UE("IndexedFieldURI").WE(subtreeReader.ReadSubtree()));
							break;
						case "ExtendedFieldURI":
							paths.Add(XV.UE("ExtendedFieldURI").WE(subtreeReader.ReadSubtree()));
							break;
						case "FieldURI":
							paths.Add(CZ.UE("FieldURI").WE(subtreeReader.ReadSubtree()));
							break;
					}
				}
				owner.AE(subtreeReader);
			}
			owner.TE(reader, "AdditionalProperties");
			return paths.ToArray();
		}
	}

	/// <summary>
	/// Reads an item shape (ItemResponseShapeType), the elements BLW writes; each optional value sets its flag.
	/// </summary>
	internal class LQC : BE<WZY>
	{
		public LQC(string elementName) : base(elementName)
		{
		}

		public static LQC UE(string elementName)
		{
			LQC parser = ZE.R<LQC>(elementName);
			if (parser == null)
			{
				parser = new LQC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, WZY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "BaseShape":
							target.D = DefaultShapeNamesTypeParser.Parse(reader.ReadElementContentAsString());
							break;
						case "IncludeMimeContent":
							target.C = XmlConvert.ToBoolean(reader.ReadElementContentAsString());
							target.O = true;
							break;
						case "BodyType":
							target.A = BodyTypeResponseTypeParser.Parse(reader.ReadElementContentAsString());
							target.T = true;
							break;
						case "UniqueBodyType":
							target.J = BodyTypeResponseTypeParser.Parse(reader.ReadElementContentAsString());
							target.R = true;
							break;
						case "NormalizedBodyType":
							target.Q = BodyTypeResponseTypeParser.Parse(reader.ReadElementContentAsString());
							target.U = true;
							break;
						case "FilterHtmlContent":
							target.L = XmlConvert.ToBoolean(reader.ReadElementContentAsString());
							target.N = true;
							break;
						case "ConvertHtmlCodePageToUTF8":
							target.V = XmlConvert.ToBoolean(reader.ReadElementContentAsString());
							target.Z = true;
							break;
						case "InlineImageUrlTemplate":
							target.I = reader.ReadElementContentAsString();
							break;
						case "BlockExternalImages":
							target.B = XmlConvert.ToBoolean(reader.ReadElementContentAsString());
							target.M = true;
							break;
						case "AddBlankTargetToLinks":
							target.DC = XmlConvert.ToBoolean(reader.ReadElementContentAsString());
							target.WC = true;
							break;
						case "MaximumBodySize":
							target.YC = XmlConvert.ToInt32(reader.ReadElementContentAsString());
							target.OC = true;
							break;
						case "AdditionalProperties":
							target.AC = BQC.ReadPaths(this, reader);
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}
}
