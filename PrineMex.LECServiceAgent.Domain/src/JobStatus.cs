/*
 * Pairs a job identifier with a CloudJobs.ProcessState. The constructor sets only the id, so
 * Status holds the enum's default until it is assigned.
 */
namespace PrineMex.LECServiceAgent.Domain
{
    public class JobStatus
    {
        public JobStatus(string jobId)
        {
            JobID = jobId;
        }

        private string _JobID;
        public string JobID
        {
            get { return this._JobID; }
            set { this._JobID = value; }
        }

        private CloudJobs.ProcessState _Status;
        public CloudJobs.ProcessState Status
        {
            get { return this._Status; }
            set { this._Status = value; }
        }
    }
}
