/*
 * Orders strings case-insensitively under the thread's current culture, comparing the values
 * LS.General.GetAssetID returns instead of the raw strings.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;

internal class AssetuniqueComparer : IComparer<string>
{
	private StringComparer _s = StringComparer.Create(Thread.CurrentThread.CurrentCulture, true);

	public AssetuniqueComparer()
	{
	}

	public int Compare(string x, string y)
	{
		x = LS.General.GetAssetID(x);
		y = LS.General.GetAssetID(y);
		return this._s.Compare(x, y);
	}
}
