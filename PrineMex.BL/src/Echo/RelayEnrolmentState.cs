using PrineMex.IBL.Echo;
using System;
using System.Threading;

namespace PrineMex.BL.Echo
{
    /// <summary>
    /// The shared state of this scan server's enrollment with its Relay. The enrollment counter
    /// lets a caller notice that somebody else enrolled while one of its own requests was
    /// still failing.
    /// </summary>
    public class RelayEnrolmentState : IRelayEnrolmentState
    {
        /// <summary>How long a triggered re-enrollment holds back the next one.</summary>
        private static readonly TimeSpan minimumTriggerGap = TimeSpan.FromMinutes(15);

        private readonly object syncRoot = new object();
        /// <summary>
        /// Null until the first triggered re-enrolment, so the first claim always succeeds.
        /// </summary>
        private DateTime? lastTriggeredEnrolment;
        private int enrolmentCount;
        private volatile bool firstAttemptFinished;
        private volatile bool authProblemActive;
        private volatile string? rememberedRelayMessage;

        public bool FirstAttemptFinished => firstAttemptFinished;

        public void MarkFirstAttemptFinished()
        {
            firstAttemptFinished = true;
        }

        public bool TryClaimTriggeredEnrolment(DateTime utcNow)
        {
            lock (syncRoot)
            {
                // Example: a claim at 10:00 blocks claims until 10:15; a claim at exactly 10:15
                // succeeds.
                if (lastTriggeredEnrolment.HasValue && utcNow - lastTriggeredEnrolment.Value < minimumTriggerGap)
                {
                    return false;
                }
                // Only a successful claim moves the timestamp, so refused claims do not extend the
                // gap.
                lastTriggeredEnrolment = utcNow;
                return true;
            }
        }

        public int EnrolmentCount => Volatile.Read(ref enrolmentCount);

        public void MarkEnrolled()
        {
            // Interlocked, since several managers share this state and may enrol at the same time.
            Interlocked.Increment(ref enrolmentCount);
        }

        public bool AuthProblemActive => authProblemActive;

        public void SetAuthProblem()
        {
            authProblemActive = true;
        }

        public void ClearAuthProblem()
        {
            authProblemActive = false;
        }

        public string? RememberedRelayMessage => rememberedRelayMessage;

        public void RememberRelayMessage(string? message)
        {
            rememberedRelayMessage = message;
        }
    }
}
