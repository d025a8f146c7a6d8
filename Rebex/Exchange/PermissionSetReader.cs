using System;
using System.Xml;
using System.Collections.Generic;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a permission set made of a permission list and the unknown entries.
	/// </summary>
	class PermissionSetReader : XmlObjectReader<PermissionSet>
	{
		private PermissionReader permissionReader;

		#region XmlReader
		public PermissionSetReader(string ns) : base(ns)
		{
		}

		public static PermissionSetReader GetReader(string ns)
		{
			PermissionSetReader reader = XmlReaderCache.Find<PermissionSetReader>(ns);
			if (reader == null)
			{
				reader = new PermissionSetReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, PermissionSet obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"Permissions":
						{
							XmlReader sdr = dr.ReadSubtree();
							List<Permission> __Arr_YKY = new List<Permission>();
							// The test for an element uses the outer reader while LocalName comes
							// from the subtree reader. Both point at the same node because the
							// subtree reader wraps the outer one.
							while (HasSubtreeNodes(sdr))
							{
								if (dr.NodeType == XmlNodeType.Element)
								{
									switch (sdr.LocalName)
									{
										case @"Permission":
										{
											permissionReader = PermissionReader.GetReader("Permission");
											__Arr_YKY.Add(permissionReader.Read(sdr.ReadSubtree()));
											SkipToEndElement(dr, "Permission");
											break;
										}
									}
								}
								Advance(sdr);
							}
							// An empty Permissions element still yields a zero-length array, never
							// null.
							obj.Permissions = __Arr_YKY.ToArray();
							break;
						}
						case @"UnknownEntries":
						{
							XmlReader sdr_A = dr.ReadSubtree();
							List<string> __Arr_string = new List<string>();
							while (HasSubtreeNodes(sdr_A))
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
								Advance(sdr_A);
							}
							obj.UnknownEntries = __Arr_string.ToArray();
							break;
						}
					}
				}
				if (NeedsAdvance) Advance(dr);
			} while (HasMoreNodes(dr));
		}
		#endregion
	}
}
