/*
 * Holds a region's code, display name and icon as an entity, and Clone gives a separate object for
 * callers that must not share this one.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
	[ComVisible(false)]
	public class AwsRegion : IEntity
	{
		public int Id { get; set; }

		public string Code { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Copies only Id, Code and Name, so Icon and LastChanged keep their default values on the
		/// copy.
		/// </summary>
		public AwsRegion Clone()
		{
			var copy = new AwsRegion
			{
				Id = Id,
				Code = Code,
				Name = Name
			};
			return copy;
		}
		public string Icon { get; set; }
		public DateTime LastChanged { get; set; }
	}
}
