/// <summary>
/// Mutable holder for four strings with no validation, where nulls are accepted. The entry key is
/// reached through get and set methods and the three names through properties. The four-argument
/// constructor assigns through those same members, and the parameterless constructor leaves every
/// field null.
/// </summary>
public sealed class DriveEntry
{
    private string entryKey;
    private string driveNameValue;
    private string secondaryName;
    private string tertiaryName;

    public DriveEntry()
    {
    }

    public DriveEntry(string entryKey, string driveName, string secondaryName, string tertiaryName)
    {
        this.SetEntryKey(entryKey);
        this.driveName = driveName;
        this.SecondaryName = secondaryName;
        this.TertiaryName = tertiaryName;
    }

    public string GetEntryKey()
    {
        return this.entryKey;
    }

    public void SetEntryKey(string value)
    {
        this.entryKey = value;
    }

    public string driveName
    {
        get
        {
            return this.driveNameValue;
        }
        set
        {
            this.driveNameValue = value;
        }
    }

    public string SecondaryName
    {
        get
        {
            return this.secondaryName;
        }
        set
        {
            this.secondaryName = value;
        }
    }

    public string TertiaryName
    {
        get
        {
            return this.tertiaryName;
        }
        set
        {
            this.tertiaryName = value;
        }
    }
}
