using System;
using VimApi_55;

/// <summary>
/// Every reference and string starts non-null, so callers can read the values without null checks
/// before they are filled.
/// </summary>
public sealed class VmReferences
{
    public ManagedObjectReference ParentRef;
    public string ParentRefValue;
    public ManagedObjectReference HostRef;
    public string HostRefValue;
    public ManagedObjectReference DatastoreRef;
    public string DatastoreRefValue;
    public string Description;
    public string Uuid;
    public string InstanceUuid;
    public string Guid;
    public string Annotation;

    public VmReferences()
    {
        ParentRef = new ManagedObjectReference();
        ParentRefValue = String.Empty;
        HostRef = new ManagedObjectReference();
        HostRefValue = String.Empty;
        DatastoreRef = new ManagedObjectReference();
        DatastoreRefValue = String.Empty;
        Description = String.Empty;
        Uuid = String.Empty;
        InstanceUuid = String.Empty;
        Guid = String.Empty;
        Annotation = String.Empty;
    }
}
