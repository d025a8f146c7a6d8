/*
 * Serialized asset group states; only EnumMember-marked values are serialized, so a new member
 * needs the attribute too.
 */
using System.Runtime.Serialization;

namespace Ralvorix.Echo.Server.Domain.Model
{
	[DataContract]
	public enum AssetGroupStatus
	{
		[EnumMember]
		Disabled,
		[EnumMember]
		Enabled,
		[EnumMember]
		Deleted
	}
}
