using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request that has no fields of its own, so only the element name is output.
	/// </summary>
	internal class QNW : TPC<EZY>
	{
		private TNW baseWriter;
		public QNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = TNW.YE(null, xmlNamespace);
		}
		public static QNW YE(string elementName, string xmlNamespace)
		{
			QNW instance = VE.T<QNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new QNW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}
		public override void WE(XmlWriter writer, EZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			// The base writer adds nothing, so a named instance writes an empty element.
			baseWriter.WE(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
