/// <summary>
/// Declares two Execute forms: a parameterless one returning CommandParameter, and one taking
/// string arguments and returning int.
/// </summary>
public interface ICommandRunner
{
    CommandParameter Execute();
    int Execute(string[] args);
}
