/*
 * Adapts a plain delegate to a scheduled job; the constructor without an interval passes a zero
 * interval.
 */
using System;

namespace PrineMex.Utilities.Jobs
{
  public class GenericJob : JobDefinition
  {
    private readonly Action _action;

    public GenericJob(string name, Action action) : base(TimeSpan.Zero, name)
    {
      _action = action;
    }

    public GenericJob(string name, Action action, TimeSpan interval) : base(interval, name)
    {
      _action = action;
    }

    /// <summary>
    /// The delegate never sees the result, so its ReturnStatus stays as created.
    /// </summary>
    public override void Execute(JobExecutionResultEventArgs e)
    {
      _action.Invoke();
    }
  }
}
