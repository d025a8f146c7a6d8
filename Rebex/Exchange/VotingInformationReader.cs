using System;
using System.Xml;
using System.Collections;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads voting data: the list of options and the chosen response.
	/// </summary>
	internal class VotingInformationReader : XmlObjectReader<VotingInformation> {
		private  VotingOptionDataReader optionParser;
		// Constructor

		public VotingInformationReader(string name) : base(name) {
		}
		
		// Static factory method

		public static VotingInformationReader GetReader(string name) {
			VotingInformationReader parser = XmlReaderCache.Find<VotingInformationReader>(name);
			if (parser == null) {
				parser = new VotingInformationReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, VotingInformation target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "UserOptions":

						System.Xml.XmlReader subtree = reader.ReadSubtree();
						// Collects each VotingOptionData read by VotingOptionDataReader; an empty UserOptions yields a
						// zero-length array, not null.
						ArrayList options = new ArrayList();
						while (HasSubtreeNodes(subtree)) {
						    if(reader.NodeType == XmlNodeType.Element) {
					        switch (subtree.LocalName) {
						    case "VotingOptionData":
						        optionParser = VotingOptionDataReader.GetReader("VotingOptionData");
						                          // Each option is read from its own subtree so VotingOptionDataReader
						                          // cannot run past the option's end.
						                          options.Add(optionParser.Read(subtree.ReadSubtree()));
                                SkipToEndElement(reader, "VotingOptionData");
							        break;
						        }
						    }	
						    Advance(subtree);
						}
						target.UserOptions =(VotingOptionData[]) options.ToArray(typeof(VotingOptionData));					
						break;
					// The response is the plain text of the element; empty leaves it null.
					case "VotingResponse":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.VotingResponse = reader.Value;
						}
						break;

					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
