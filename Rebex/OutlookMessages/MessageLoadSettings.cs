namespace Rebex.OutlookMessages
{
	using IO;


	/// <summary>
	/// Options used when loading a message.
	/// </summary>
	internal class MessageLoadSettings
	{
		private bool delayedLoad;
		private bool preferBodyTextFromRtf;
		private bool preferBodyHtmlFromRtf;
		private bool useTrailingZeroInPropertyLidDisplay;

		/// <summary>
		/// By default, parts load immediately and body text and HTML are preferred from RTF.
		/// </summary>
		internal MessageLoadSettings()
		{
			this.DelayedLoad = false;
			this.PreferBodyTextFromRtf = true;
			this.PreferBodyHtmlFromRtf = true;
			this.UseTrailingZeroInPropertyLidDisplay = false;
		}

		/// <summary>
		/// Indicates whether to load message part streams immediatelly during the message loading or delayed.
		/// </summary>
		public bool DelayedLoad
		{
			get { return delayedLoad; }
			set { delayedLoad = value; }
		}

		public bool PreferBodyTextFromRtf
		{
			get { return preferBodyTextFromRtf; }
			set { this.preferBodyTextFromRtf = value; }
		}

		public bool PreferBodyHtmlFromRtf
		{
			get { return preferBodyHtmlFromRtf; }
			set { this.preferBodyHtmlFromRtf = value; }
		}

		/// <summary>
		/// False unless set explicitly after construction.
		/// </summary>
		internal bool UseTrailingZeroInPropertyLidDisplay
		{
			get { return useTrailingZeroInPropertyLidDisplay; }
			set { this.useTrailingZeroInPropertyLidDisplay = value; }
		}

	}

}
