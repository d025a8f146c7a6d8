namespace PrineMex.IDL.Lec;

public interface IDatabaseSqlRepository : IDatabaseRepository
{
    /// <summary>The database's size and the largest size its files may grow to, in MB.</summary>
    DbSizeInfo GetDbSizeInfo();

    /// <summary>No file of the database has a size limit.</summary>
    bool IsDatabaseUnlimited();
}

/// <summary>The database's current size and its maximum size, in MB (the auto-updater checks the room left for an update).</summary>
public class DbSizeInfo
{
    public decimal CurrentSizeInMb { get; set; }
    public decimal MaxSizeInMb { get; set; }
}
