using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads one folder permission entry. Elements it does not name go to the shared base reader
	/// built in the constructor, so that reader fills the fields common to all permission entries.
	/// </summary>
	class PermissionReader : XmlObjectReader<Permission>
	{
		private BasePermissionReader baseReader;

		#region XmlReader
		public PermissionReader(string ns) : base(ns)
		{
			this.baseReader = BasePermissionReader.GetReader(null);
		}

		public static PermissionReader GetReader(string ns)
		{
			PermissionReader reader = XmlReaderCache.Find<PermissionReader>(ns);
			if (reader == null)
			{
				reader = new PermissionReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, Permission obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"ReadItems":
						{
							// An empty element leaves both the value and its presence flag
							// untouched, so the flag stays false.
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_A_dr__Rread = dr.Value;
							obj.ReadItems = PermissionReadAccessTypeParser.Parse(_tmp_A_dr__Rread);
							// The presence flag tells callers that the value was read, which a
							// default enum value alone could not show.
							obj.ReadItemsSpecified = true;
							break;
						}
						case @"PermissionLevel":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_B_dr__Rread = dr.Value;
							obj.PermissionLevel = PermissionLevelTypeParser.Parse(_tmp_B_dr__Rread);
							break;
						}
						default:
						{
							baseReader.Read(dr, obj);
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
