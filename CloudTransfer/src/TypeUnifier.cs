/// <summary>
/// Narrows successive types to one. The first call stores its type. An equal type changes nothing.
/// Otherwise the stored type becomes the common type from ProviderLookup.grs, and if there is none,
/// a ResolutionException naming both types is thrown.
/// </summary>
internal sealed class TypeUnifier
{
    private IDataContainer unifiedType;

    internal TypeUnifier()
    {
    }

    internal void Unify(IDataContainer type)
    {
        if (this.unifiedType == null)
        {
            this.unifiedType = type;
        }
        if (TypeEquality.eod(this.unifiedType, type))
        {
            return;
        }
        INamed common = ProviderLookup.grs(this.unifiedType, type);
        if (common == null)
        {
            throw new ResolutionException(ErrorMessages2.kig(ProviderLookup.gsk(type), ProviderLookup.gsk(this.unifiedType)));
        }
        this.unifiedType = (IDataContainer) common;
    }
}
