/*
 * Base for timer-driven jobs. OnExecute has the timer Elapsed handler's signature and takes the
 * timer from the sender. It skips a tick while a run is still going, then runs the subclass's
 * Execute under a lock with the invariant culture, logging start, errors and duration. With
 * TimerStopsWhenJobIsRunning set, the timer is paused for the run and restarted afterwards, so
 * ticks don't pile up behind a slow job.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Timers;
using log4net;

namespace PrineMex.Utilities.Jobs
{
  public abstract class JobDefinition : IJobDefinition
  {
    private static readonly ILog JobLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Name);

    public abstract void Execute(JobExecutionResultEventArgs e);

    private readonly object _lock = new object();
    public bool IsRunning { get; private set; } = false;
    public TimeSpan Interval { get; set; }
    public TimeSpan InitialDelay { get; set; }
    public string JobName { get; }
    public bool TriggerOnStartup { get; set; } = false;
    public bool TimerStopsWhenJobIsRunning { get; }

    protected JobDefinition(TimeSpan interval, string jobName = null, bool timerStopsWhenJobIsRunning = true)
    {
      Interval = interval;
      JobName = jobName ?? GetType().Name;
      TimerStopsWhenJobIsRunning = timerStopsWhenJobIsRunning;
    }

    public void OnExecute(object sender, ElapsedEventArgs e)
    {
      var timer = sender as System.Timers.Timer;

      if (IsRunning)
      {
        JobLogger.Debug("Job " + JobName + " was not started because an other instance is still running");
        return;
      }

      JobLogger.Info(string.Format("Started job " + JobName.PadRight(50)));

      var result = new JobExecutionResultEventArgs();
      // Captured before the run so a change made by Execute can be seen in the finally block. For
      // example, 60 s raised to 300 s sets timer.Interval to 300000 ms, while a change to zero
      // leaves the old interval in place.
      var interval = Interval;
      var sw = Stopwatch.StartNew();
      try
      {
        lock (_lock)
        {
          IsRunning = true;

          Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

          if (TimerStopsWhenJobIsRunning)
            timer?.Stop();

          Execute(result);
        }
      }
      catch (Exception ex)
      {
        JobLogger.Error("Error on execution of job " + JobName, ex);
      }
      finally
      {
        // The job may have changed its Interval or asked never to run again.
        if (timer != null && Interval > TimeSpan.Zero && Interval != interval)
          timer.Interval = Interval.TotalMilliseconds;

        if (result.ReturnStatus == JobReturnStatus.RemoveThisJobAndDoNotRunAgain)
          timer?.Stop();
        else if (TimerStopsWhenJobIsRunning)
          timer?.Start();

        IsRunning = false;
        sw.Stop();
        JobLogger.Info(string.Format($"Ended   job {JobName.PadRight(50)} duration: {sw.ElapsedMilliseconds} ms"));
      }
    }
  }
}
