/*
 * Holds an object's id, ESXiClass and name as public fields, all set by the constructor.
 */
using Virtualization.ESXi;

public sealed class ESXiObjectInfo {
    public string Name;
    public ESXiClass HostClass;
    public long Id;

    public ESXiObjectInfo(long id, ESXiClass hostClass, string name) {
        this.Id = id;
        this.HostClass = hostClass;
        this.Name = name;
    }
}
