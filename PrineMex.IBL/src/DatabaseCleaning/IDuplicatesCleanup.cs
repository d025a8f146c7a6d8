/*
 * Declares a cleanup contract whose single method takes no input and returns an int.
 */
namespace PrineMex.IBL.DatabaseCleaning
{
    public interface IDuplicatesCleanup
    {
        int CleanUp();
    }
}
