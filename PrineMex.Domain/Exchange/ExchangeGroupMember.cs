using System.Runtime.InteropServices;

namespace PrineMex.Domain.Exchange
{
    [ComVisible(false)]
    public class ExchangeGroupMember
    {
        public int Id { get; set; }
        public int GroupId { get; set; }
        public int? UserId { get; set; }
        public int? ChildGroupId { get; set; }
    }
}
