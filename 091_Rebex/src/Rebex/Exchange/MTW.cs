namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class MTW : TPC<AUY>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private GPC baseNode;
		/// <summary>
		/// Gets or sets Notification node.
		/// </summary>
		/// <value>The node.</value>
		private DJW notificationNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="MTW"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public MTW(String name, String ns) : 
				base(name, ns)
		{
			// The nameless base writer emits the shared response content before the notification.
			this.baseNode = GPC.YE(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static MTW YE(String name, String ns)
		{
			MTW node = VE.T<MTW>(ns + "/" + name);
			if (node == null)
			{
				node = new MTW(name, ns);
				VE.J(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void WE(XmlWriter writer, AUY element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(QPC.V(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// The cast selects the base writer's overload for the common response fields.
			this.baseNode.WE(writer, ((HXW)(element)));
			// Notification is written in the messages namespace here, and it is skipped when QY is
			// null.
			if ((element.QY != null))
			{
				this.notificationNode = DJW.YE("Notification", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.notificationNode.WE(writer, element.QY);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
