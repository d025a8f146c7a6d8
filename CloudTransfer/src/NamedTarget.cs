/// <summary>
/// A named reference to a target.
/// </summary>
internal sealed class NamedTarget
{
    private readonly string name;

    private readonly Target target;

    public NamedTarget(string name, Target target)
    {
        // The target must be non-null, checked before any field is set; the name is stored as
        // given, null included.
        Guard.NotNull<Target>(target, StringLookup.GetString(-588467060));

        this.name = name;
        this.target = target;
    }

    public string Name
    {
        get { return this.name; }
    }

    public Target GetTarget()
    {
        return target;
    }
}
