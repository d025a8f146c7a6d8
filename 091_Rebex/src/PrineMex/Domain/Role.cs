namespace PrineMex.Domain
{
    /// <summary>
    /// A web console role.
    /// </summary>
    public class Role
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
