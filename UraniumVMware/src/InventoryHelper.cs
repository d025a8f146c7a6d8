using Microsoft.VisualBasic.CompilerServices;
using VimApi_55;

public sealed class InventoryHelper
{
	public InventoryHelper()
	{
	}

	/// <summary>
	/// Throws BackupException code 3 when the lookup returns null; otherwise logs the found
	/// property and returns the reference.
	/// </summary>
	public static ManagedObjectReference FindByName(string name)
	{
		FileLogger.Log(StringTable.gw(201403310) + name);
		ManagedObjectReference managedObjectReference = Launcher.Session.vo.tu(null, StringTable.gw(201402596), name);
		if (managedObjectReference != null)
		{
			string value = Launcher.Session.vo.asz(managedObjectReference, StringTable.gw(201403299)).ToString();
			FileLogger.Log(StringTable.gw(201403342) + name + StringTable.gw(201406665) + value);
		}
		else
		{
			throw new BackupException(3, name);
		}
		return managedObjectReference;
	}

	/// <summary>
	/// First climbs parents until it reaches the target entity type, and would loop forever if no
	/// ancestor had that type.
	/// </summary>
	public static string GetInventoryPath(ManagedObjectReference entity)
	{
		if (!entity.type.Equals(StringTable.gw(201402420)))
		{
			do
			{
				entity = (ManagedObjectReference)Launcher.Session.vo.asz(entity, StringTable.gw(201405646));
			}
			while (!entity.type.Equals(StringTable.gw(201402420)));
		}
		string path = string.Empty;
		// The root, the entity with no parent, adds no segment, so the path begins below it.
		while (Launcher.Session.vo.asz(entity, StringTable.gw(201405646)) != null)
		{
			// Each step puts one name in front, so names run from top to bottom.
			path = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(StringTable.gw(201406448), Launcher.Session.vo.asz(entity, StringTable.gw(201403331))), path));
			entity = (ManagedObjectReference)Launcher.Session.vo.asz(entity, StringTable.gw(201405646));
		}
		// Trim drops the leading separator; an entity directly under the root gives just its own
		// name.
		return path.Trim('/');
	}
}
