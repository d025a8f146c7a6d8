/*
 * Groups permission entries and renders each one inside its own PERMISSIONS element.
 */
using Ralvorix.Echo.Client.Tools;
using System.Collections.Generic;
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class SharePermissionInfo : IScanResult
	{
		public List<PermissionInfo> Permissions { get; set; } = new List<PermissionInfo>();

		public string ToXml()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Permissions starts as an empty list, which yields an empty string. Assigning null
			// instead makes this foreach throw.
			foreach (PermissionInfo permission in Permissions)
			{
				stringBuilder.AppendLine("<PERMISSIONS>");
				stringBuilder.Append(permission.ToXml());
				stringBuilder.AppendLine("</PERMISSIONS>");
			}
			return stringBuilder.ToString();
		}
	}
}
