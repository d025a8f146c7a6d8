using System;
using System.Xml;
using System.Collections.Generic;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a permission set made of a permission list and the unknown entries.
	/// </summary>
	class VCC : BE<TKY>
	{
		private NCC permissionReader;

		#region XmlReader
		public VCC(string ns) : base(ns)
		{
		}

		public static VCC UE(string ns)
		{
			VCC reader = ZE.R<VCC>(ns);
			if (reader == null)
			{
				reader = new VCC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, TKY obj)
		{
			if (OE(dr)) AE(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"Permissions":
						{
							XmlReader sdr = dr.ReadSubtree();
							List<YKY> __Arr_YKY = new List<YKY>();
							// The test for an element uses the outer reader while LocalName comes
							// from the subtree reader. Both point at the same node because the
							// subtree reader wraps the outer one.
							while (JE(sdr))
							{
								if (dr.NodeType == XmlNodeType.Element)
								{
									switch (sdr.LocalName)
									{
										case @"Permission":
										{
											permissionReader = NCC.UE("Permission");
											__Arr_YKY.Add(permissionReader.WE(sdr.ReadSubtree()));
											TE(dr, "Permission");
											break;
										}
									}
								}
								AE(sdr);
							}
							// An empty Permissions element still yields a zero-length array, never
							// null.
							obj.D = __Arr_YKY.ToArray();
							break;
						}
						case @"UnknownEntries":
						{
							XmlReader sdr_A = dr.ReadSubtree();
							List<string> __Arr_string = new List<string>();
							while (JE(sdr_A))
							{
								if (dr.NodeType == XmlNodeType.Element)
								{
									switch (sdr_A.LocalName)
									{
										case @"UnknownEntry":
										{
											// This reads the text node with no empty-element
											// check, so an empty UnknownEntry adds the value of
											// whatever node comes after it.
											sdr_A.Read();
											string _tmp_A_sdr__Rread = sdr_A.Value;
											__Arr_string.Add(_tmp_A_sdr__Rread);
											break;
										}
									}
								}
								AE(sdr_A);
							}
							obj.C = __Arr_string.ToArray();
							break;
						}
					}
				}
				if (YE) AE(dr);
			} while (RE(dr));
		}
		#endregion
	}
}
