using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a MailboxFolderNamesRequest with folder names and the mailbox address.
	/// </summary>
	internal class MailboxFolderNamesRequestReader : BE<EIY> {
		FQC fallbackReader;
		JZ emailAddressReader;
		
		public MailboxFolderNamesRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static MailboxFolderNamesRequestReader UE(string elementName) {
			MailboxFolderNamesRequestReader instance = ZE.R<MailboxFolderNamesRequestReader>(elementName);
			if (instance == null)
			{
				instance = new MailboxFolderNamesRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, EIY request)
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
						case "FolderNames":
						{
							// The folder names are collected from a subtree reader, so scanning
							// stops at the end of FolderNames.
							XmlReader subtree = reader.ReadSubtree();
							List<string> folderNames = new List<string>();
							while (JE(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "FolderName":
											// Steps from the FolderName start tag onto its text
											// node so that Value holds the name.
											subtree.Read();
											string folderName = subtree.Value;
											folderNames.Add(folderName);
											break;
									}
								}
								
								AE(subtree);
							}
							// An empty FolderNames element still yields an empty array, not null.
							request.QJ = folderNames.ToArray();
							break;
						}
						case "Mailbox":
							this.emailAddressReader = JZ.UE("Mailbox");
							// The Mailbox subtree is parsed by the shared email address reader,
							// then the outer reader is skipped past the closing tag.
							request.UT = this.emailAddressReader.WE(reader.ReadSubtree());
							TE(reader, "Mailbox");
							break;
						default:
							this.fallbackReader.WE(reader, request);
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
