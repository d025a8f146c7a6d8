/// <summary>
/// Pairs a path with a description. Both start as empty strings, and the two-argument constructor
/// then overwrites them with its arguments, null included.
/// </summary>
public sealed class FileEntry {
    public string Path;
    public string Description;

    // Methods
    public FileEntry() {
        this.Path = string.Empty;
        this.Description = string.Empty;
        this.Path = string.Empty;
        this.Description = string.Empty;
    }

    public FileEntry(string path, string description) {
        this.Path = string.Empty;
        this.Description = string.Empty;
        this.Path = path;
        this.Description = description;
    }
}
