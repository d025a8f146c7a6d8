using System.Collections.Generic;

public sealed class ResourceGroup
{
	public string name;

	public List<FileEntry> entries;

	/// <summary>
	/// Both fields start empty, so a new group never has a null name or list.
	/// </summary>
	public ResourceGroup()
	{
		name = string.Empty;
		entries = new List<FileEntry>();
		name = string.Empty;
		entries = new List<FileEntry>();
	}
}
