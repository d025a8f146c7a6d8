/*
 * Holds the prompts of one interactive authentication request as a read-only list, built from
 * parallel prompt and echo arrays, and gathers the user's answers back in the same order.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	/// <summary>
	/// A collection of prompts that need to be
	/// displayed to a user.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SshAuthenticationRequestItemCollection : ReadOnlyCollection<SshAuthenticationRequestItem>
	{
		internal SshAuthenticationRequestItemCollection()
			: base(new System.Collections.Generic.List<SshAuthenticationRequestItem>())
		{
		}

		/// <summary>
		/// The arrays are paired by index. A null array throws ArgumentNullException, unequal
		/// lengths throw ArgumentException, and empty arrays give an empty collection.
		/// </summary>
		internal SshAuthenticationRequestItemCollection(string[] prompt, bool[] echo)
			: this()
		{
			if (prompt == null)
				throw new ArgumentNullException("prompt", "Collection cannot be null.");

			if (echo == null)
				throw new ArgumentNullException("echo", "Collection cannot be null.");

			if (prompt.Length != echo.Length)
				throw new ArgumentException("Prompt and echo arrays must be of same size.");

			for (int i = 0; i < prompt.Length; i++)
			{
				// Echo is inverted into IsSecret; for example, prompt "Password:" with echo false
				// becomes an item with IsSecret true.
				this.Add(new SshAuthenticationRequestItem(prompt[i], !echo[i]));
			}
		}

		internal void Add(SshAuthenticationRequestItem item)
		{
			// Items is the wrapped List, which accepts additions that the public read-only surface
			// rejects.
			this.Items.Add(item);
		}

		/// <summary>
		/// An array of all responses.
		/// </summary>
		internal string[] GetResponses()
		{
			string[] responses = new string[this.Count];
			for (int i = 0; i < this.Count; ++i)
			{
				// An unanswered prompt becomes an empty string, so the result has one non-null
				// entry per prompt.
				if (this[i].Response == null)
				{
					responses[i] = string.Empty;
				}
				else
				{
					responses[i] = this[i].Response;
				}
			}

			return responses;
		}
	}
}
