using System;
using System.Xml;
using System.Collections.Generic;

namespace Rebex.Exchange
{
	/// <summary>
	/// Maps extended-property path elements onto an LDY; anything it does not recognise goes to the
	/// shared FV reader.
	/// </summary>
	internal class XV : BE<PathToExtendedField>
	{
		private FV baseDeserializer;

		public XV(string D) : base(D)
		{
			baseDeserializer = FV.UE(null);
		}

		public static XV UE(string D)
		{
			XV instance;
			instance = ZE.R<XV>(D);
			if (instance == null)
			{
				instance = new XV(D);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, PathToExtendedField target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					bool handled = false;
					string localName;
					if ((localName = reader.LocalName) != null)
					{
						// The name-to-case table is built once, on first use, and kept in IFY.Q
						// for every later call.
						if (IFY.Q == null)
						{
							Dictionary<string, int> dictionary = new Dictionary<string, int>(6);
							dictionary.Add("DistinguishedPropertySetId", 0);
							dictionary.Add("PropertySetId", 1);
							dictionary.Add("PropertyTag", 2);
							dictionary.Add("PropertyName", 3);
							dictionary.Add("PropertyId", 4);
							dictionary.Add("PropertyType", 5);
							IFY.Q = dictionary;
						}
						int index;
						if (IFY.Q.TryGetValue(localName, out index))
						{
							switch (index)
							{
							// C is set only for this element, so it shows that D was read from the
							// XML rather than left at its default.
							case 0:
							{
								string value = reader.ReadContentAsString();
								target.D = EnumText.Parse<DistinguishedPropertySetType>(value);
								target.C = true;
								handled = true;
								break;
							}
							case 1:
								target.O = reader.ReadContentAsString();
								handled = true;
								break;
							case 2:
								target.A = reader.ReadContentAsString();
								handled = true;
								break;
							case 3:
								target.T = reader.ReadContentAsString();
								handled = true;
								break;
							case 4:
								// ReadContentAsInt throws if the content is not an integer; R is
								// set only once J holds a parsed value.
								target.J = reader.ReadContentAsInt();
								target.R = true;
								handled = true;
								break;
							case 5:
							{
								string value2 = reader.ReadContentAsString();
								target.Q = LEC.D(value2);
								handled = true;
								break;
							}
							}
						}
					}
					// Unknown names, and a null LocalName, fall through to the fallback reader.
					if (!handled)
					{
						baseDeserializer.WE(reader, target);
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
}
