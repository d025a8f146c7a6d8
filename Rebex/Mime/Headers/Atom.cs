/*
 * A plain header word that adds nothing beyond the Word base.
 */
using System;

using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	[Serializable]
	internal class Atom : Word
	{
		#region Constructors

		public Atom(string source)
			: base(source)
		{
		}

		#endregion
	}
}
