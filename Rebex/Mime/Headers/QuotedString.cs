/*
 * A word whose text is passed through StringHelpers.TrimStringSpaces when it is constructed.
 */
using System;

using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	[Serializable]
	internal class QuotedString : Word
	{
		#region Constructors

		public QuotedString(string source)
			: base( StringHelpers.TrimStringSpaces( source ) )
		{
		}
		#endregion
	}
}
