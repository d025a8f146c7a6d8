/// <summary>
/// Implementations return a text description; the update_info flag is passed to them.
/// </summary>
public interface IBuildResult
{
    string Describe(bool update_info);
}
