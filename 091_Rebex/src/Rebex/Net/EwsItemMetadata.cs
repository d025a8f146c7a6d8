using System.Collections.Generic;
using System.Runtime.InteropServices;
using Rebex.Exchange;

namespace Rebex.Net
{
	/// <summary>
	/// What Ews.UpdateItem changes on an existing item: the follow-up flag (the MAPI property EwsFlag names,
	/// PidTagFlagStatus). Set to NoFlag, the flag property is removed, as EwsSearchParameter.HasFlag takes
	/// NoFlag for its absence.
	/// </summary>
	[ComVisible(false)]
	public class EwsItemMetadata
	{
		public EwsFlag Flag { get; set; }

		/// <summary>True when there is anything to change.</summary>
		internal bool HasChanges
		{
			get { return Flag != null; }
		}

		/// <summary>The item changes (SetItemField / DeleteItemField) of the UpdateItem request.</summary>
		internal List<PVY> GetItemChanges()
		{
			List<PVY> changes = new List<PVY>();
			if (Flag != null)
			{
				PathToExtendedField path = EwsFlag.GetMapiProperty();
				if (Flag.Status == EwsFlagStatus.NoFlag)
				{
					DZY delete = new DZY();
					delete.D = path;
					changes.Add(delete);
				}
				else
				{
					UDY property = new UDY();
					property.ExtendedFieldURI = EwsFlag.GetMapiProperty();
					property.C = Flag.Status.ConvertToEws();
					TWY message = new TWY();
					message.YW = new UDY[] { property };
					CZY set = new CZY();
					set.D = path;
					set.C = message;
					changes.Add(set);
				}
			}
			return changes;
		}
	}
}
