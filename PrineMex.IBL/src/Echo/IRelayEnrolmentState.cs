/*
 * Declares shared relay enrolment state: whether the first attempt finished, a time-based claim
 * for triggered enrolment, the enrolment count, an auth-problem flag and one remembered relay
 * message.
 */
using System;

namespace PrineMex.IBL.Echo
{
    public interface IRelayEnrolmentState
    {
        bool FirstAttemptFinished { get; }
        void MarkFirstAttemptFinished();
        bool TryClaimTriggeredEnrolment(DateTime utcNow);
        int EnrolmentCount { get; }
        void MarkEnrolled();
        bool AuthProblemActive { get; }
        void SetAuthProblem();
        void ClearAuthProblem();
        string RememberedRelayMessage { get; }
        void RememberRelayMessage(string message);
    }
}
