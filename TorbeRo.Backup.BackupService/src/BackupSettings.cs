/*
 * Carries a backup plan's request and retention options as plain settable properties, so one
 * object can be passed wherever either the BackupRequest or the RetentionPolicy contract is
 * expected.
 */
using System;

public class BackupSettings : BackupRequest, RetentionPolicy
{
	public bool RetentionUseDefaultSettings { get; set; }
	public bool RetentionDeleteLastVersion { get; set; }
	public System.TimeSpan RetentionDelay { get; set; }
	public System.TimeSpan RetentionTime { get; set; }
	public int RetentionNumberOfVersions { get; set; }
	public bool UseBackupDate { get; set; }
	public string CustomPath { get; set; }
	public bool DeleteCloudVersionIfDeletedLocally { get; set; }
	public bool HideDeleteFilesWarning { get; set; }
	public int DeleteIfDeletedLocallyAfter { get; set; }
	public bool IsPathBelongsToPlan(string path, bool dir = true)
	{
		return true;
	}
}
