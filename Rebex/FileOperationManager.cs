using System;
using System.Text;
using System.Text.RegularExpressions;
using Rebex.IO;

namespace Rebex
{
	/// <summary>
	/// Manager of one file operation over a path mask (its orders are FileOperationOrder, the managers' list FileOperationManagerList).
	/// Z matches a local path against the mask.
	/// </summary>
	internal class FileOperationManager
	{
		private static readonly char[] Separators = new char[] { '/', '\\' };

		private readonly string m_mask;

		public FileOperationManager(string mask)
		{
			m_mask = mask;
		}

		/// <summary>
		/// The path mask of the operation.
		/// </summary>
		public string Mask
		{
			get { return m_mask; }
		}

		/// <summary>
		/// Matches path against the mask: as a file or a directory the whole path must match; a directory to
		/// traverse must match the mask's leading segments, so that its content may match.
		/// </summary>
		public bool Matches(string path, char[] wildcards, FileSetMatchMode mode)
		{
			string[] maskParts = m_mask.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
			string[] pathParts = path.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
			if (mode == FileSetMatchMode.TraverseDirectory)
			{
				if (pathParts.Length >= maskParts.Length)
				{
					return false;
				}
			}
			else if (pathParts.Length != maskParts.Length)
			{
				return false;
			}
			for (int i = 0; i < pathParts.Length; i++)
			{
				if (!Regex.IsMatch(pathParts[i], ToPattern(maskParts[i], wildcards)))
				{
					return false;
				}
			}
			return true;
		}

		private static string ToPattern(string mask, char[] wildcards)
		{
			StringBuilder pattern = new StringBuilder("^");
			foreach (char c in mask)
			{
				if (Array.IndexOf(wildcards, c) < 0)
				{
					pattern.Append(Regex.Escape(c.ToString()));
				}
				else
				{
					pattern.Append(c == '?' ? "." : ".*");
				}
			}
			return pattern.Append('$').ToString();
		}
	}
}
