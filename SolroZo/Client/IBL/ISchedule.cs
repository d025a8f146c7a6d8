/*
 * Computes the next run time after a last execution, as DateTime or long, optionally against a
 * supplied now.
 */
using System;

namespace Ralvorix.Echo.Client.IBL
{
	public interface ISchedule
	{
		DateTime GetNextSchedule(DateTime lastExecute);
		DateTime GetNextSchedule(DateTime lastExecute, DateTime now);
		long GetNextSchedule(long lastExecute);
		long GetNextSchedule(long lastExecute, long now);
	}
}
