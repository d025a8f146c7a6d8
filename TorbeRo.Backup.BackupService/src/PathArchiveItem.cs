/// <summary>
/// Archive item that holds only a path: name, path, full path and ToString all return the
/// constructor's string unchanged.
/// </summary>
public class PathArchiveItem : AFileStream 
{
    readonly string FilePath;

    public override string GetName()
    {
        return FilePath;
    }

    public override string GetPath()
    {
        return FilePath;
    }

    public override string GetFullPath()
    {
        return FilePath;
    }

    public PathArchiveItem(string path)
    {
        FilePath = path;
    }

    public override string ToString()
    {
        return GetFullPath();
    }
}
