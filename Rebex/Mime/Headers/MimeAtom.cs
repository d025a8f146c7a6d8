/*
 * Produces trimmed words, and Phrase joins two adjacent MimeAtom words without a space.
 */
using System;

using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	[Serializable]
	internal class MimeAtom : Atom
	{
		#region Constructors

		private MimeAtom(string source)
			: base(source)
		{
		}
		#endregion

		internal static Word Mimeize(Word w)
		{
			string orig = w.ToString();
			string str = StringHelpers.TrimStringSpaces(orig);
			// Text that trimming leaves unchanged returns the same instance and keeps its original
			// type.
			if ( orig == str )
				return w;
			return new MimeAtom( str );
		}
	}
}
