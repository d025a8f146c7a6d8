using System.CodeDom.Compiler;

namespace Virtualization.HyperV
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface UraniumServiceClientCallback
    {
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://Uranium_Remote_Service/UraniumServiceClient/NotifyStatus")]
        void NotifyStatus(string message);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://Uranium_Remote_Service/UraniumServiceClient/NotifyAlert")]
        void NotifyAlert(string message);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://Uranium_Remote_Service/UraniumServiceClient/NotifyError")]
        void NotifyError(string message);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://Uranium_Remote_Service/UraniumServiceClient/NotifyEvent")]
        void NotifyEvent(CommonLogic.Const.ServiceEvent myEvent, string idString, string errorText, float progress);
    }
}
