/*
 * Fills a CreateManagedFolderType. The text of each FolderName under FolderNames is gathered into
 * an array, and Mailbox is parsed by a cached EmailAddressTypeReader over its subtree. Every other
 * element or attribute is delegated to a BaseRequestReader. GetReader returns one instance per
 * element name from XmlReaderCache.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	internal class MailboxFolderNamesRequestReader : XmlObjectReader<CreateManagedFolderType> {
		BaseRequestReader fallbackReader;
		EmailAddressTypeReader emailAddressReader;
		
		public MailboxFolderNamesRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static MailboxFolderNamesRequestReader GetReader(string elementName) {
			MailboxFolderNamesRequestReader instance = XmlReaderCache.Find<MailboxFolderNamesRequestReader>(elementName);
			if (instance == null)
			{
				instance = new MailboxFolderNamesRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, CreateManagedFolderType request)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "FolderNames":
						{
							XmlReader subtree = reader.ReadSubtree();
							List<string> folderNames = new List<string>();
							while (HasSubtreeNodes(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "FolderName":
											// Read moves from the FolderName start tag to its
											// text, whose Value is added. Names keep document
											// order and duplicates are kept; with no FolderName
											// children the array is empty.
											subtree.Read();
											string folderName = subtree.Value;
											folderNames.Add(folderName);
											break;
									}
								}
								
								Advance(subtree);
							}
							request.FolderNames = folderNames.ToArray();
							break;
						}
						case "Mailbox":
							// Fetched from the cache each time a Mailbox element appears; the
							// field keeps no state between reads.
							this.emailAddressReader = EmailAddressTypeReader.GetReader("Mailbox");
							request.Mailbox = this.emailAddressReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Mailbox");
							break;
						default:
							this.fallbackReader.Read(reader, request);
							break;
					}
				}
				
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}
}
