namespace PrineMex.Domain
{
    /// <summary>
    /// A prerequisites check row that a job fills in; once finished it is not run again.
    /// </summary>
    public interface IPrerequisitesCheck
    {
        bool IsFinished();
    }
}
