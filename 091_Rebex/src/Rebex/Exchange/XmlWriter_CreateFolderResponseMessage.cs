using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a CreateFolder response message in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for CreateFolder response documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_CreateFolderResponseMessage : XmlWriter<CreateFolderResponseMessage>
	{
		/// <summary>
		/// These writers are fetched again for every folder, so the fields only keep the last
		/// instance used.
		/// </summary>
		private XmlWriter_ResponseMessage responseMessageWriter;
		private XmlWriter_FindFolderResponse_CalendarFolder calendarFolderWriter;
		private XmlWriter_FindFolderResponse_ContactsFolder contactsFolderWriter;
		private XmlWriter_FindFolderResponse_Folder foldersFolderWriter;
		private XmlWriter_FindFolderResponse_SearchFolder searchFolderWriter;
		private XmlWriter_FindFolderResponse_TasksFolder tasksFolderWriter;
		public XmlWriter_CreateFolderResponseMessage(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// The base response writer is created with a null element name, so its fields land
			// inside this message element instead of a nested one.
			responseMessageWriter = XmlWriter_ResponseMessage.GetInstance(null, xmlNamespace);
		}

		public static XmlWriter_CreateFolderResponseMessage GetInstance(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_CreateFolderResponseMessage instance = serializers.Get<XmlWriter_CreateFolderResponseMessage>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_CreateFolderResponseMessage(elementName, xmlNamespace);
				serializers.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for CreateFolder response documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void WriteObject(System.Xml.XmlWriter writer, Rebex.Exchange.CreateFolderResponseMessage value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlTools.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The base response content is written first, ahead of Folders, so it keeps that
			// position in the output.
			responseMessageWriter.WriteObject(writer, value);
			if (value.Folders != null)
			{
				// The wrapper is in the messages namespace, while each folder inside it is in the
				// types namespace.
				writer.WriteStartElement("m", "Folders", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (Rebex.Exchange.BaseFolder baseValue in value.Folders)
				{
					// An exact type match is used, so derived folder types are dropped without
					// error, and the order of the checks does not change the result.
					if (baseValue.GetType() == typeof(Rebex.Exchange.Folder))
					{
						foldersFolderWriter = XmlWriter_FindFolderResponse_Folder.GetInstance("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
						foldersFolderWriter.WriteObject(writer, (Rebex.Exchange.Folder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(Rebex.Exchange.SearchFolder))
					{
						searchFolderWriter = XmlWriter_FindFolderResponse_SearchFolder.GetInstance("SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						searchFolderWriter.WriteObject(writer, (Rebex.Exchange.SearchFolder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(Rebex.Exchange.TasksFolder))
					{
						tasksFolderWriter = XmlWriter_FindFolderResponse_TasksFolder.GetInstance("TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						tasksFolderWriter.WriteObject(writer, (Rebex.Exchange.TasksFolder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(Rebex.Exchange.ContactsFolder))
					{
						contactsFolderWriter = XmlWriter_FindFolderResponse_ContactsFolder.GetInstance("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						contactsFolderWriter.WriteObject(writer, (Rebex.Exchange.ContactsFolder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(Rebex.Exchange.CalendarFolder))
					{
						calendarFolderWriter = XmlWriter_FindFolderResponse_CalendarFolder.GetInstance("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						calendarFolderWriter.WriteObject(writer, (Rebex.Exchange.CalendarFolder)baseValue);
						continue;
					}
				}
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
