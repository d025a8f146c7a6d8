using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Whether a value is written as a child element or as an attribute of the current element.
	/// </summary>
	internal enum XmlValueKind
	{
		Element,
		Attribute,
	}

	/// <summary>
	/// Namespace prefixes declared on the SOAP envelope (see SoapEnvelopeWriter.WriteEnvelope): "m" for messages, "t" for types.
	/// </summary>
	internal static class XmlNamespacePrefixes
	{
		public static string GetPrefix(string xmlNamespace)
		{
			switch (xmlNamespace)
			{
				case "http://schemas.microsoft.com/exchange/services/2006/messages":
					return "m";
				case "http://schemas.microsoft.com/exchange/services/2006/types":
					return "t";
				case "http://schemas.xmlsoap.org/soap/envelope/":
					return "soap";
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// Writes simple values (strings, numbers, flags, dates, enums, binary) as an element or an
	/// attribute in the form the EWS schema types use. A null value writes nothing.
	/// </summary>
	internal static class ValueWriter
	{
		public static string ToXmlText(object value)
		{
			switch (value)
			{
				case null:
					return null;
				case string text:
					return text;
				case bool flag:
					return flag ? "true" : "false";
				case DateTime date:
					// Written as local time with the machine's UTC offset.
					return XmlConvert.ToString(date, XmlDateTimeSerializationMode.Local);
				case DateTimeOffset offset:
					return XmlConvert.ToString(offset);
				case TimeSpan span:
					return XmlConvert.ToString(span);
				case byte[] data:
					// An empty array is left out like a null one.
					return data.Length == 0 ? null : Convert.ToBase64String(data);
				case double number:
					return XmlConvert.ToString(number);
				case float number:
					return XmlConvert.ToString(number);
				case decimal number:
					return XmlConvert.ToString(number);
				case Enum item:
					return EnumText(item);
				case IFormattable formattable:
					return formattable.ToString(null, CultureInfo.InvariantCulture);
				default:
					return value.ToString();
			}
		}

		/// <summary>
		/// The schema name of an enumeration value as its writer in EnumValueWriter spells it (item:Subject for
		/// UnindexedFieldURIType.itemSubject ...); for an enumeration it has no writer for, the member name, flag
		/// combinations as xs:list values (names separated by single spaces).
		/// </summary>
		private static string EnumText(Enum value)
		{
			var text = new System.Text.StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
				EnumValueWriter.WriteEnum(writer, value);
			return text.Length > 0 ? text.ToString() : value.ToString().Replace(", ", " ");
		}

		public static void Write(XmlWriter writer, object value, string name, string xmlNamespace, XmlValueKind kind)
		{
			string text = ToXmlText(value);
			if (text == null)
				return;
			if (kind == XmlValueKind.Attribute)
				// EWS attributes (Id, ChangeKey, ...) are unqualified.
				writer.WriteAttributeString(name, text);
			else
				writer.WriteElementString(XmlNamespacePrefixes.GetPrefix(xmlNamespace), name, xmlNamespace, text);
		}

		/// <summary>
		/// Writes the value as the text content of the element that is open.
		/// </summary>
		public static void WriteContent(XmlWriter writer, object value)
		{
			string text = ToXmlText(value);
			if (text != null)
				writer.WriteString(text);
		}
	}

	/// <summary>
	/// Untyped writer: writes a value of its type under ElementName in XmlNamespace. A null
	/// ElementName writes only the content, for a caller that has already opened the element.
	/// </summary>
	internal abstract class XmlObjectWriter
	{
		private readonly string elementName;
		private readonly string xmlNamespace;

		protected XmlObjectWriter(string elementName, string xmlNamespace)
		{
			this.elementName = elementName;
			this.xmlNamespace = xmlNamespace;
		}

		public string ElementName
		{
			get { return elementName; }
		}

		public string XmlNamespace
		{
			get { return xmlNamespace; }
		}

		/// <summary>
		/// Writes the value through the typed Write(XmlWriter, T) of the writer class whose T fits
		/// the value's type (the most derived one).
		/// </summary>
		public virtual void WriteObject(XmlWriter writer, object value)
		{
			System.Reflection.MethodInfo best = null;
			Type bestType = null;
			foreach (System.Reflection.MethodInfo method in GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
			{
				// Typed writes are named Write, in XmlObjectWriter<T> subclasses and in writers on XmlObjectWriter itself.
				if (method.Name != "Write")
					continue;
				System.Reflection.ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length != 2 || parameters[0].ParameterType != typeof(XmlWriter) || parameters[1].ParameterType == typeof(object))
					continue;
				Type type = parameters[1].ParameterType;
				if ((value == null ? !type.IsValueType : type.IsInstanceOfType(value)) && (bestType == null || bestType.IsAssignableFrom(type)))
				{
					best = method;
					bestType = type;
				}
			}
			if (best == null)
				throw new ArgumentException(string.Format("{0} cannot write a value of type {1}.", GetType().Name, value == null ? "null" : value.GetType().FullName), "value");
			best.Invoke(this, new object[] { writer, value });
		}
	}

	internal abstract class XmlObjectWriter<T> : XmlObjectWriter
	{
		protected XmlObjectWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public abstract void Write(XmlWriter writer, T value);

		public override void WriteObject(XmlWriter writer, object value)
		{
			Write(writer, (T)value);
		}
	}

	/// <summary>
	/// Cache of writers: one instance per writer class and "namespace/elementName".
	/// </summary>
	internal static class XmlWriterCache
	{
		private static readonly Dictionary<(Type, string), XmlObjectWriter> writers = new Dictionary<(Type, string), XmlObjectWriter>();

		public static T Find<T>(string key) where T : XmlObjectWriter
		{
			lock (writers)
			{
				XmlObjectWriter writer;
				writers.TryGetValue((typeof(T), key), out writer);
				return (T)writer;
			}
		}

		public static void Add(XmlObjectWriter writer)
		{
			lock (writers)
			{
				writers[(writer.GetType(), writer.XmlNamespace + "/" + writer.ElementName)] = writer;
			}
		}
	}

	/// <summary>
	/// Cache of readers: one instance per reader class and element name.
	/// </summary>
	internal static class XmlReaderCache
	{
		private static readonly Dictionary<(Type, string), XmlObjectReader> readers = new Dictionary<(Type, string), XmlObjectReader>();

		public static T Find<T>(string name) where T : XmlObjectReader
		{
			lock (readers)
			{
				XmlObjectReader reader;
				readers.TryGetValue((typeof(T), name), out reader);
				return (T)reader;
			}
		}

		public static void Add(XmlObjectReader reader)
		{
			lock (readers)
			{
				readers[(reader.GetType(), reader.Name)] = reader;
			}
		}
	}

	/// <summary>
	/// Reader base. A reader with an element name walks all nodes of the (sub)tree it is given:
	/// elements, their attributes and text, in document order. A reader without a name reads the
	/// part of a derived type that its type adds, one node at a time for the derived reader's loop.
	/// </summary>
	internal abstract class XmlObjectReader
	{
		private readonly string name;

		protected XmlObjectReader(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// True when the loop must step to the next node itself; a nameless reader leaves that to
		/// the loop of the reader that called it.
		/// </summary>
		protected internal bool NeedsAdvance
		{
			get { return name != null; }
		}

		/// <summary>
		/// Reads the element the reader is on (or the whole tree of a fresh reader) into a new value.
		/// </summary>
		public virtual object ReadObject(XmlReader reader)
		{
			throw new InvalidOperationException(GetType().Name + " reads no value of its own.");
		}

		/// <summary>
		/// True for a fresh reader that is not on a node yet.
		/// </summary>
		protected internal bool IsAtStart(XmlReader reader)
		{
			return reader.ReadState == ReadState.Initial;
		}

		/// <summary>
		/// Steps to the next node, passing through the attributes of an element before its content. A fresh reader
		/// goes on to the attributes of its root element, so the root is not read as one of its own children (the
		/// FieldURI attribute of a FieldURI element, PathToUnindexedFieldReader).
		/// </summary>
		protected internal void Advance(XmlReader reader)
		{
			if (reader.ReadState == ReadState.Initial)
			{
				reader.Read();
				if (reader.NodeType == XmlNodeType.Element)
					reader.MoveToFirstAttribute();
				return;
			}
			if (reader.NodeType == XmlNodeType.Attribute)
			{
				if (reader.MoveToNextAttribute())
					return;
				reader.MoveToElement();
			}
			else if (reader.NodeType == XmlNodeType.Element && reader.MoveToFirstAttribute())
			{
				return;
			}
			reader.Read();
		}

		/// <summary>
		/// True while there are nodes left for this reader's loop.
		/// </summary>
		protected internal bool HasMoreNodes(XmlReader reader)
		{
			return name != null && reader.ReadState == ReadState.Interactive;
		}

		/// <summary>
		/// Loop test for reading a list from a subtree reader: steps a fresh reader onto its first
		/// node and is true while nodes remain.
		/// </summary>
		protected internal bool HasSubtreeNodes(XmlReader reader)
		{
			if (reader.ReadState == ReadState.Initial)
				reader.Read();
			return reader.ReadState == ReadState.Interactive;
		}

		/// <summary>
		/// Moves past the element called name when a sub-reader has read it from a subtree, so the
		/// loop goes on with the next sibling.
		/// </summary>
		protected internal void SkipToEndElement(XmlReader reader, string name)
		{
			if (reader.NodeType == XmlNodeType.Attribute)
				reader.MoveToElement();
			if (reader.NodeType == XmlNodeType.Element && reader.LocalName == name && !reader.IsEmptyElement)
			{
				int depth = reader.Depth;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
						break;
				}
			}
		}
	}
}
