/*
 * Four job states numbered 0 to 3; the default value is FirstJobRun.
 */
using System.Runtime.Versioning;

namespace PrineMex.BL.Jobs;

public enum MetricsJobState
{
	FirstJobRun = 0,
	PollingForFirstRunEnd = 1,
	FirstHoursUsage = 2,
	NormalUsage = 3
}
