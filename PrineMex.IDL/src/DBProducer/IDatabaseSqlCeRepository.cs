namespace PrineMex.IDL.DBProducer
{
    public interface IDatabaseSqlCeRepository : IDatabaseRepository
    {
    }
}
