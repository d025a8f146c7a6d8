using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a move-item request by wrapping the shared move/copy body in this serializer's own
    /// element.
    /// </summary>
    internal class MoveItemRequestSerializer : TPC<VBY>
    {
        private MoveCopyItemRequestSerializer moveCopySerializer;

        public MoveItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // The shared serializer is obtained with a null name, so it writes only the content
            // and never a second wrapper.
            this.moveCopySerializer = MoveCopyItemRequestSerializer.GetInstance(null, xmlNamespace);
        }

        public static MoveItemRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            MoveItemRequestSerializer serializer = VE.T<MoveItemRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new MoveItemRequestSerializer(elementName, xmlNamespace);
                VE.J(serializer);
            }
            return serializer;
        }

        /// <summary>
        /// The cast needs the request to be an SBY; any other type throws InvalidCastException.
        /// </summary>
        public override void WE(XmlWriter writer, VBY request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(QPC.V(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.moveCopySerializer.WE(writer, (SBY)request);
            if (base.ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
