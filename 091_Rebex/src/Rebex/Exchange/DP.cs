using System;
using System.Xml;
using System.Collections;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads voting data: the list of options and the chosen response.
	/// </summary>
	internal class DP : BE<NWY> {
		private  CP optionParser;
		// Constructor

		public DP(string name) : base(name) {
		}
		
		// Static factory method

		public static DP UE(string name) {
			DP parser = (DP)ZE.R<DP>(name);
			if (parser == null) {
				parser = new DP(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, NWY target) {

			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "UserOptions":

						System.Xml.XmlReader subtree = reader.ReadSubtree();
						// Collects each VotingOptionData read by CP; an empty UserOptions yields a
						// zero-length array, not null.
						ArrayList options = new ArrayList();
						while (JE(subtree)) {
						    if(reader.NodeType == XmlNodeType.Element) {
					        switch (subtree.LocalName) {
						    case "VotingOptionData":
						        optionParser = CP.UE("VotingOptionData");
						                          // Each option is read from its own subtree so CP
						                          // cannot run past the option's end.
						                          options.Add(optionParser.WE(subtree.ReadSubtree()));
                                TE(reader, "VotingOptionData");
							        break;
						        }
						    }	
						    AE(subtree);
						}
						target.D =(EWY[]) options.ToArray(typeof(EWY));					
						break;
					// The response is the plain text of the element; empty leaves it null.
					case "VotingResponse":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.C = reader.Value;
						}
						break;

					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
