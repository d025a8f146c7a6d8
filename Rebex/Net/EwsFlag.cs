using Rebex.Exchange;

namespace Rebex.Net
{
	/// <summary>
	/// Represents flag to follow-up a message.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsFlag
	{
		private EwsFlagStatus _status;

		/// <summary>
		/// Describes the MAPI property used to read or write the follow-up flag status.
		/// </summary>
		internal static PathToExtendedField GetMapiProperty()
		{
			return new PathToExtendedField()
			{
				PropertyTag = PropTag,
				PropertyType = PropType
			};
		}

		/// <summary>
		/// The property tag is written in hexadecimal, as MAPI tags are given.
		/// </summary>
		private const string PropTag = "0x1090";
		private const MapiPropertyTypeType PropType = MapiPropertyTypeType.Integer;

		/// <summary>
		/// Initializes <see cref="EwsFlag"/>.
		/// </summary>
		public EwsFlag(EwsFlagStatus status)
		{
			this.Status = status;
		}

		/// <summary>
		/// Flag status.
		/// </summary>
		public EwsFlagStatus Status
		{
			get { return this._status; }
			private set { this._status = value; }
		}
	}
}
