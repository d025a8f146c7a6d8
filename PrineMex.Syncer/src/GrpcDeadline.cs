/*
 * Gives a gRPC call deadline five minutes after the current UTC time, recomputed on each read.
 */
using System;

namespace PrineMex.Syncer
{
    public static class GrpcDeadline
    {
        private const int BaseCancellationSpanTimeInMinutes = 5;
        public static DateTime Deadline => DateTime.UtcNow.AddMinutes(BaseCancellationSpanTimeInMinutes);
    }
}
