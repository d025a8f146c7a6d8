namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// Makes a fresh, empty field map for one record of a table that can repeat.
    /// </summary>
    public delegate SMBiosItem SMBiosItemCreator();
}
