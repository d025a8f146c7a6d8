using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	/// <summary>
	/// One "line" in the interactive request prompt.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SshAuthenticationRequestItem
	{
		string _prompt;
		/// <summary>
		/// Stays null until the user sets it. GetResponses sends a null response as an empty
		/// string.
		/// </summary>
		string _response;
		bool _isSecret;

		/// <summary>
		/// The collection passes isSecret as the inverse of the echo flag.
		/// </summary>
		internal SshAuthenticationRequestItem(string prompt, bool isSecret)
		{
			this._prompt = prompt;
			this._isSecret = isSecret;
		}

		/// <summary>
		/// The prompt text to display to the user.
		/// </summary>
		public string Prompt
		{
			get
			{
				return this._prompt;
			}
		}

		/// <summary>
		/// The user's response to the prompt.
		/// </summary>
		public string Response
		{
			get
			{
				return this._response;
			}
			set
			{
				this._response = value;
			}
		}

		/// <summary>
		/// True if the response should not be echoed.
		/// </summary>
		public bool IsSecret
		{
			get
			{
				return this._isSecret;
			}
		}
	}
}
