namespace PrineMex.IDL.DBProducer
{
    public interface IDatabaseSqlRepository : IDatabaseRepository
    {
    }
}
