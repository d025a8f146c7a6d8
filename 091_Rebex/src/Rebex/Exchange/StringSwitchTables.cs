using System.Collections.Generic;

namespace Rebex.Exchange
{
	/// <summary>
	/// Holds the string-to-case tables of the enum parsers: each parser builds its table on first use.
	/// </summary>
	internal static class StringSwitchTables
	{
		public static Dictionary<string, int> BO;
		public static Dictionary<string, int> EO;
		public static Dictionary<string, int> FO;
		public static Dictionary<string, int> GO;
		public static Dictionary<string, int> HO;
		public static Dictionary<string, int> IO;
		public static Dictionary<string, int> JC;
		public static Dictionary<string, int> JY;
		public static Dictionary<string, int> KO;
		public static Dictionary<string, int> LO;
		public static Dictionary<string, int> MO;
		public static Dictionary<string, int> NO;
		public static Dictionary<string, int> PO;
		public static Dictionary<string, int> Q;
		public static Dictionary<string, int> QC;
		public static Dictionary<string, int> QY;
		public static Dictionary<string, int> SO;
		public static Dictionary<string, int> TC;
		public static Dictionary<string, int> U;
		public static Dictionary<string, int> UO;
		public static Dictionary<string, int> VO;
		public static Dictionary<string, int> VW;
		public static Dictionary<string, int> XO;
		public static Dictionary<string, int> ZO;
	}
}
