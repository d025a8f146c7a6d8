/*
 * Base for header words: stores an unchanging source string, which ToString returns and whose
 * character count is the default Length.
 */
using System;

using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	[Serializable]
	internal abstract class Word
	{
		#region Constructors

		protected Word(string source)
		{
			_contents = source;
		}
		#endregion

		#region Interface

		public override string ToString()
		{
			return _contents;
		}

		public virtual int Length
		{
			get { return _contents.Length; }
		}

		#endregion

		#region Fields

		private readonly string _contents;

		#endregion
	}
}
