/*
 * Progress and outcome of one restore verification, sent to callbacks as snapshots: status,
 * location, thumbnail, iteration count, zip path, start time and estimated required space.
 */
using System;
using TorbeRo.Backup.BackupService.RestoreVerification;

public class VerificationResult
{
  public string Name { get; set; }

  public string Location { get; set; }

  public RunStatusEnum Status { get; set; }

  public byte[] Thumbnail { get; set; }

  public string ErrorMessage { get; set; }

  public long IterationCount { get; set; }

  public string ArchivePath { get; set; }

  public DateTime StartTime { get; set; }

  public long RequiredSpace { get; set; }
}
