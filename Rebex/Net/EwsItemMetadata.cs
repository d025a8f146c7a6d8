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
		internal List<ItemChangeDescriptionType> GetItemChanges()
		{
			List<ItemChangeDescriptionType> changes = new List<ItemChangeDescriptionType>();
			if (Flag != null)
			{
				PathToExtendedField path = EwsFlag.GetMapiProperty();
				if (Flag.Status == EwsFlagStatus.NoFlag)
				{
					DeleteItemFieldType delete = new DeleteItemFieldType();
					delete.Path = path;
					changes.Add(delete);
				}
				else
				{
					ExtendedProperty property = new ExtendedProperty();
					property.ExtendedFieldURI = EwsFlag.GetMapiProperty();
					property.C = Flag.Status.ConvertToEws();
					Message message = new Message();
					message.ExtendedProperties = new ExtendedProperty[] { property };
					SetItemFieldType set = new SetItemFieldType();
					set.Path = path;
					set.Item = message;
					changes.Add(set);
				}
			}
			return changes;
		}
	}
}
