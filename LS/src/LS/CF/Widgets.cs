/*
 * Loads widget settings for a page. Rows of tsysWebcontrols are split by their IsDefault flag into
 * standard and other widgets, and the icon file names come from the site's WidgetsCustom/images
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;

namespace LS.CF
{
	public static class Widgets
	{
		/// <exception cref="T:System.ArgumentNullException"><paramref name="icons"/> is null.</exception>
		public static void Load(ref List<string> icons, ref DataTable standardWidgets, ref DataTable widgets)
		{
			if (icons == null)
			{
				throw new ArgumentNullException("icons");
			}
			// A null IsDefault counts as non-standard, so rows without the flag go into widgets,
			// not standardWidgets.
			widgets = DB.ExecuteDataset("SELECT * FROM tsysWebcontrols WHERE IsDefault=0 OR IsDefault IS Null");
			standardWidgets = DB.ExecuteDataset("SELECT * FROM tsysWebcontrols WHERE IsDefault=1");
			icons = Icons();
		}

		/// <summary>The icon file names in ~/WidgetsCustom/images.</summary>
		internal static List<string> Icons()
		{
			List<string> icons = new List<string>();
			DirectoryInfo directoryInfo = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/WidgetsCustom/images"));
			FileInfo[] files = directoryInfo.GetFiles();
			foreach (FileInfo fileInfo in files)
			{
				// Thumbs.db is dropped by an exact, case-sensitive name match; every other file
				// directly in the folder is listed.
				if (fileInfo.Name != "Thumbs.db")
				{
					icons.Add(fileInfo.Name);
				}
			}
			return icons;
		}
	}
}
