namespace PrineMex.LECServiceAgent.Domain.CloudJobs
{
	public enum ProcessState
	{
		/// <summary>
		/// DOWN is the zero value, so an unset ProcessState reads as DOWN.
		/// </summary>
		DOWN,
		UP,
		DEGRADED,
		// The states the cloud jobs save (stored by name in the job status table).
		INFO,
		FAIL,
		Error,
		Active,
		Completed,
		Idle
	}
}
