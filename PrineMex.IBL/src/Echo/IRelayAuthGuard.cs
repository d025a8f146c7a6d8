/*
 * Declares a guard for relay calls: check MayCallRelay, then report HandleSuccess or
 * HandleRejection with the EnrolmentCount read before the call.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Echo;

namespace PrineMex.IBL.Echo
{
    public interface IRelayAuthGuard
    {
        bool MayCallRelay();
        int EnrolmentCount { get; }
        void HandleRejection(RelayAuthRejectedException rejection, int enrolmentCountBeforeCall, EchoRelayConfig config, IDbContext context);
        void HandleSuccess(EchoRelayConfig config);
    }
}
