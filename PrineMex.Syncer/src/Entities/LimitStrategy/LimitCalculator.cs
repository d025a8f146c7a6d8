// The limit calculators ContainerExtension registers and the staged full sync (FullSync/Stages) takes: a calculator
// gives the number of rows of an entity of its context read and streamed at once; LimitCalculator picks the
// calculator of a context, else the regular sync's batch (BasePolicyContextManager.Limit).
namespace PrineMex.Syncer.Entities.LimitStrategy;

internal interface IEntityLimitCalculator
{
    string Context { get; }
    int GetLimit(string entityName);
}

internal class LimitCalculator
{
    internal const int DefaultLimit = 100;
    private readonly IEnumerable<IEntityLimitCalculator> _calculators;

    public LimitCalculator(IEnumerable<IEntityLimitCalculator> calculators)
    {
        _calculators = calculators;
    }

    public int GetLimit(string context, string entityName) =>
        _calculators.FirstOrDefault(c => c.Context == context)?.GetLimit(entityName) ?? DefaultLimit;
}

/// <summary>
/// An Asset root carries its whole tree of child tables; the batch stays the regular sync's.
/// </summary>
internal class AssetLimitCalculator : IEntityLimitCalculator
{
    public string Context => "Asset";
    public int GetLimit(string entityName) => LimitCalculator.DefaultLimit;
}
