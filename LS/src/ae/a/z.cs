/*
 * Keeps only the top byte of an int and clears its low 24 bits.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace ae.a
{
	internal static class z
	{
		public static int fDaqs8vv7zXPoj6FtwvT7T(int a)
		{
			return a & (-16777216);
		}
	}
}
