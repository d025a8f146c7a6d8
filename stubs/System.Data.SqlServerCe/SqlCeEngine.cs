// Stand-in for System.Data.SqlServerCe.SqlCeEngine, the maintenance side of SQL Server Compact (036's DbHelper calls
// it). Like SqlCeConnection.Open in this stand-in, each call fails the way the real provider fails without its engine.
namespace System.Data.SqlServerCe
{
    public enum RepairOption { DeleteCorruptedRows, RecoverCorruptedRows, RecoverAllOrFail, RecoverAllPossibleRows }

    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine(string connectionString)
        {
            LocalConnectionString = connectionString;
        }

        public string LocalConnectionString { get; set; }

        public void Compact(string connectionString) => Fail();
        public void Shrink() => Fail();
        public bool Verify() { Fail(); return false; }
        public void Repair(string connectionString, RepairOption options) => Fail();
        public void Dispose() { }

        private static void Fail()
        {
            new SqlCeConnection(null).Open();
        }
    }
}
