/*
 * One field of an entity schema, mapping a cloud name to an on-prem column; child-entity
 * properties have no on-prem name and use Ref for the child entity. IsArray and AutoResolve turn
 * null into false, while Required stays nullable.
 */
namespace PrineMex.Syncer.Schema;

public class Property
{
    public Property(string type, string onPremName, string cloudName, string refRel, int? limit, bool? required, bool? isArray, bool? autoResolve = false)
    {
        Type = type;
        OnPremName = onPremName;
        CloudName = cloudName;
        Ref = refRel;
        Limit = limit;
        Required = required;
        IsArray = isArray == true;
        AutoResolve = autoResolve == true;
    }

    public string Type { get; }
    public string OnPremName { get; }
    public string CloudName { get; }
    public string Ref { get; }
    public int? Limit { get; }
    public bool? Required { get; }
    public bool IsArray { get; }
    public bool AutoResolve { get; }

    public override string ToString()
    {
        // Example: CloudName "Name" with OnPremName "name" returns "name"; differing names give
        // "Name (col_name)".
        if(string.Equals(CloudName, OnPremName, StringComparison.InvariantCultureIgnoreCase))
            return OnPremName;
        
        return $"{CloudName} ({OnPremName})";
    }
}
