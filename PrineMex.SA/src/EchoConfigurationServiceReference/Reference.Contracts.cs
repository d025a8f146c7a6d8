// The data contracts that the service reference names but that its generated Reference.cs lacks:
// the two status enums of the server's model and the fault details of its operations.
namespace PrineMex.SA.EchoConfigurationServiceReference
{
    [System.Runtime.Serialization.DataContractAttribute(Name = "AssetStatus", Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Enum")]
    public enum AssetStatus
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enabled = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 2,
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "AssetGroupStatus", Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    public enum AssetGroupStatus
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enabled = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 2,
    }

    // Fault details: the agent reads fault details from the raw message (RelayAuthFaults), so
    // these only declare the contracts.
    [System.Runtime.Serialization.DataContractAttribute(Name = "RelayAccessDeniedFault", Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.IService")]
    public partial class RelayAccessDeniedFault
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "UnrecognisedFault", Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.IService")]
    public partial class UnrecognisedFault
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "RelayAuthRejectedFault", Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.IService")]
    public partial class RelayAuthRejectedFault
    {
    }
}
