namespace Rebex.Net
{
	/// <summary>
	/// Base of the flagged and unflagged variants (FlaggedVariant, UnflaggedVariant): it keeps which of the two it is,
	/// all its subclasses tell of it.
	/// </summary>
	internal abstract class FlagVariant
	{
		private readonly bool flagged;

		protected FlagVariant(bool flagged)
		{
			this.flagged = flagged;
		}

		/// <summary>
		/// True for the flagged variant.
		/// </summary>
		public bool IsFlagged
		{
			get { return flagged; }
		}
	}
}
