// The tests call the BL's internal steps (e.g. AwsScanningJob.ValidateRegionCredentials, which the job runs behind
// its licence check).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Enterprise.Tests")]
