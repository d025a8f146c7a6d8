namespace PrineMex.IDL.Lec;

public interface IDatabaseSqlRepository : IDatabaseRepository
{
}
