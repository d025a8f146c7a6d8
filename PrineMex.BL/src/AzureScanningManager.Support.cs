using System.IO;
using System.Runtime.CompilerServices;
using PrineMex.Domain.AzureScanning;
using Ralvorix.EF.Toolkit;

namespace PrineMex.BL;

public partial class AzureScanningManager
{
	/// <summary>
	/// An imported scan's resource groups are saved as a scan's are; the Azure save keeps no time window and no
	/// user-requested path, so the two flags the import passes (as to every scanner) change nothing here.
	/// </summary>
	public void HandleScanResult(List<ResourceGroup> resourceGroups, bool scanFromTimeConstraint, bool scanRequestedByUser)
	{
		using IDbContext context = dbContextFactory.Create();
		SaveResourceGroups(resourceGroups, context);
	}

	internal sealed partial class RollbackEntry
	{
		/// <summary>
		/// True while the detached item is linked again (the save did it); else, once the item has
		/// its id, the link is set through that id and the entry still counts as a fix to apply.
		/// </summary>
		public bool HasValue()
		{
			if (getValue())
			{
				return true;
			}
			if (subItem.Id != 0)
			{
				updateValue(subItem.Id);
			}
			return false;
		}
	}
}

/// <summary>
/// The caller information the context factory is handed (the calling member).
/// </summary>
internal static class LogHelpers
{
	public static string CurrentMethodName([CallerMemberName] string memberName = "") => memberName;
}

/// <summary>
/// The calling class's name, as the context factory's source file argument.
/// </summary>
internal static class LogHelpersPerformance
{
	public static string CurrentClassName([CallerFilePath] string sourceFilePath = "") => Path.GetFileNameWithoutExtension(sourceFilePath);
}
