using PrineMex.Domain.Lec.Enums;

namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// A table with the tables that reference it, used to order tables by dependency.
    /// </summary>
    public class TableInfo
    {
        public string Name { get; }
        public List<string> ReferencedBy { get; } = new List<string>();
        public RefType RefType { get; private set; }

        public TableInfo(string name)
        {
            Name = name;
        }

        public void AddRefType(RefType refType)
        {
            RefType |= refType;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
