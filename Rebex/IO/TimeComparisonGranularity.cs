namespace Rebex.IO
{
	/// <summary>
	/// Precision used when comparing the modification times of two files.
	/// </summary>
	public enum TimeComparisonGranularity
	{
		None = 0,
		Seconds = 1,
		TwoSeconds = 2,
		Days = 3,
	}
}
