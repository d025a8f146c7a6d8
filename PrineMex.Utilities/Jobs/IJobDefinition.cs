using System.Timers;

namespace PrineMex.Utilities.Jobs
{
    public interface IJobDefinition
    {
        bool IsRunning { get; }
        TimeSpan Interval { get; set; }
        TimeSpan InitialDelay { get; set; }
        string JobName { get; }
        bool TriggerOnStartup { get; set; }
        bool TimerStopsWhenJobIsRunning { get; }
        void Execute(JobExecutionResultEventArgs e);
        void OnExecute(object sender, ElapsedEventArgs e);
    }
}
