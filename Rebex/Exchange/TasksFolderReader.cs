using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a type with no fields of its own. Every element goes to the folder reader defined in
	/// FolderReader.
	/// </summary>
	class TasksFolderReader : XmlObjectReader<TasksFolder>
	{
		private FolderReader baseReader;

		#region XmlReader
		public TasksFolderReader(string ns) : base(ns)
		{
			this.baseReader = FolderReader.GetReader(null);
		}

		public static TasksFolderReader GetReader(string ns)
		{
			TasksFolderReader reader = XmlReaderCache.Find<TasksFolderReader>(ns);
			if (reader == null)
			{
				reader = new TasksFolderReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, TasksFolder obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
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
