using System.Collections.Generic;

namespace LS.CF
{
	/// <summary>
	/// Backs the add-widget popup of configuration/Widgets: the icon choices are the files in
	/// ~/WidgetsCustom/images.
	/// </summary>
	public static class WidgetActions
	{
		public static void Load(ref List<string> icons)
		{
			icons = Widgets.Icons();
		}
	}
}
