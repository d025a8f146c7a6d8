/*
 * Reports backup plan status in one of two modes. With a plan id, it prints that plan's id, name,
 * last result and errors, and also prints a serialized status when output is formatted. With
 * formatted output and no id, it streams status. OnStatusChanged keeps only the latest CopyStatus
 * per plan in StatusByPlan, and OutputTimer calls OnTimer every interval seconds to print and
 * clear that buffer. A lock file allows only one streaming instance. Releasing the lock stops the
 * timer and ends RunCommand's wait loop. Every serialized status gets its error list appended as a
 * JSON or XML errors collection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Base.CommandLine;
using Newtonsoft.Json.Linq;
using Formatting = Newtonsoft.Json.Formatting;

/// <summary>
/// Command that reports the status of backup plans.
/// </summary>
public class PlanStatusCommand : CommandBase
{
	/// <summary>
	/// Holds the polling period in whole seconds. When absent or unparsable, DefaultInterval is
	/// used.
	/// </summary>
	CommandParameter _paramInterval;
	CommandParameter _paramPlanId;
	CommandParameter _paramCurrentStatus;
	/// <summary>
	/// Keeps RunCommand's streaming loop alive. It is set in RunCommand and cleared only by
	/// OnLockReleased.
	/// </summary>
	bool _isRunning;
	const int DefaultInterval = 5;
	OutputTimer _outputTimer;

	/// <summary>
	/// Maps each plan id to its latest status only. Two updates for one plan within an interval
	/// produce one output line, showing the later status.
	/// </summary>
	public ConcurrentDictionary<Guid, CopyStatus> StatusByPlan = new ConcurrentDictionary<Guid, CopyStatus>();
	/// <summary>
	/// Held for a whole OnTimer tick, so that ticks never overlap.
	/// </summary>
	private readonly object _timerLock = new object();
	/// <summary>
	/// Guards the snapshot-and-clear in OnTimer against concurrent OnStatusChanged writes, so no
	/// update falls between the copy and the Clear.
	/// </summary>
	private readonly object _statusLock = new object();

	/// <summary>
	/// Get command parameters
	/// </summary>
	public override CommandParameter GetParameter()
	{
		return new CommandParameter(StringTable.Text25(), StringTable.PlanStatusDescription());
	}

	/// <summary>
	/// Fill Parameters collection.
	/// </summary>
	protected override void PrepareRun()
	{
		_paramInterval = new CommandParameter(StringTable.LoadString414(), StringTable.IntervalDescription());
		_paramInterval.Switches().Add(StringTable.IntervalSwitch());
		ParameterList().Add(_paramInterval);
		InitializeCommonParameters();
		_paramPlanId = new CommandParameter(StringTable.Text127(), StringTable.PlanIdDescription());
		ParameterList().Add(_paramPlanId);
		_paramCurrentStatus = new CommandParameter(StringTable.Text242(), StringTable.CurrentStatusDescription());
		_paramCurrentStatus.Switches().Add(StringTable.Text244());
		ParameterList().Add(_paramCurrentStatus);
		base.PrepareRun();
	}

	protected override string GetCommandName
	{
		get
		{
			return StringTable.PlanStatusCommandName();
		}
	}

	/// <summary>
	/// Run the command.
	/// </summary>
	protected override void RunCommand()
	{
		_isRunning = true;
		ConsoleMode.SetEnabled(true);
		// An existing lock file means another instance holds the lock. This run only warns, writes
		// the final error output and returns.
		if (File.Exists(LockFile.GetPath()))
		{
			ConsoleWriter.WriteWarning(string.Format(StringTable.StatusAlreadyRunning()));
			WriteFinalOutput();
			return;
		}
		// The handler is registered before Acquire, so losing the lock later can stop this
		// instance's timer and loop.
		LockFile.SetReleasedHandler(OnLockReleased);
		LockFile.Acquire();
		// Streaming mode runs only when output is formatted and no plan id is given. If neither is
		// true, the command does nothing after taking the lock.
		if (OutputSettings.IsFormatted && !_paramPlanId.IsFilled())
		{
			PlanManager.AddStatusChangedHandler(OnStatusChanged);
			PlanManager.AddPlanChangedHandler(OnPlanChanged);
			IList<BasePlan> plans = PlanManager.GetPlans();
			CommandOutput.ToOutputContentType(OutputSettings.IsJson, OutputType.StdOut);
			// Current-status switch: prints each plan's existing status once before streaming.
			// Plans with no status are skipped.
			if (_paramCurrentStatus.IsFilled())
			{
				foreach (BasePlan plan in plans)
				{
					if (plan.Status != null)
					{
						OutputSettings.OutputText = Serialize((PlanStatus)plan.Status);
						CommandOutput.ToOutput(OutputSettings.OutputText, OutputSettings.IsJson, OutputType.StdOut);
					}
				}
			}
			int interval = DefaultInterval;
			if (_paramInterval.IsFilled())
			{
				try
				{
					// A non-numeric value prints an error and leaves the default of 5 seconds. For
					// example, "abc" streams every 5 seconds.
					interval = int.Parse(_paramInterval.GetString());
				}
				catch (Exception ex)
				{
					ConsoleWriter.WriteError(string.Format(StringTable.InvalidIntervalFormat(), ex));
				}
			}
			// A zero start delay makes the first tick fire immediately, then one tick fires every
			// interval seconds.
			Connection.StartDelaySeconds = 0;
			Connection.IntervalSeconds = interval;
			Connection.Start();
			// Blocks this thread while the timer thread prints. The loop exits only after
			// OnLockReleased clears _isRunning, checked about once per second.
			while (_isRunning)
			{
				Thread.Sleep(1000);
			}
			return;
		}
		if (_paramPlanId.IsFilled())
		{
			// The Guid constructor throws on a malformed id, and this method does not catch it.
			Guid planId = new Guid(_paramPlanId.GetString());
			BasePlan plan = PlanManager.GetPlans().FirstOrDefault(p => p.ID.Equals(planId));
			if (plan == null)
			{
				WriteLine2(StringTable.StatusSeparator());
				WriteLineFormat(StringTable.PlanNotFoundFormat(), planId);
				ConsoleWriter.WriteMessage(string.Format(StringTable.PlanNotFoundFormat(), planId));
				Finish(false);
				return;
			}
			PlanStatus status = (PlanStatus)plan.Status;
			// A plan with no status gets a placeholder status in N/A mode, so formatted output
			// still has something to serialize.
			if (status == null)
			{
				status = new PlanStatus(plan.ID);
				status.SetModeNA();
			}
			if (OutputSettings.IsFormatted)
			{
				OutputSettings.OutputText = Serialize(status);
				CommandOutput.ToOutput(OutputSettings.OutputText, OutputSettings.IsJson, OutputType.StdOut);
			}
			WriteLine2(StringTable.StatusSeparator());
			WriteLineFormat(StringTable.PlanIdFormat(), plan.ID);
			WriteLineFormat(StringTable.PlanNameFormat(), plan.Name);
			// The console line says there is no status when the plan has none, even though the
			// serialized output above used the N/A placeholder.
			WriteLineFormat(StringTable.LastResultFormat(), plan.Status == null ? (object)StringTable.NoStatusText() : plan.Status.LastRunResult);
			if (plan.Status != null && plan.Status.Errors != null && plan.Status.Errors.Count > 0)
			{
				WriteLine2(StringTable.ErrorsHeader());
				foreach (BaseError error in plan.Status.Errors)
				{
					WriteLine2(error.GetFullSpecification());
				}
			}
		}
	}

	/// <summary>
	/// Stops further ticks before clearing _isRunning, so no status output follows the warning and
	/// final output.
	/// </summary>
	void OnLockReleased(object sender, EventArgs e)
	{
		Connection.Stop();
		ConsoleWriter.WriteWarning(string.Format(StringTable.StatusAlreadyRunning()));
		WriteFinalOutput();
		_isRunning = false;
	}

	void WriteFinalOutput()
	{
		// Writes only when output is formatted. It sets the shared error output's result text,
		// serializes it, prints it, then clears it.
		if (OutputSettings.IsFormatted)
		{
			OutputSettings.ErrorOutput.Result = StringTable.Text98();
			OutputSettings.OutputText = OutputSerializer<ErrorOutputObject>.GetString(OutputSettings.ErrorOutput, OutputSettings.IsJson);
			CommandOutput.ToOutput(OutputSettings.OutputText, OutputSettings.IsJson, OutputType.StdOut);
			OutputSettings.ErrorOutput.Clear();
		}
	}

	/// <summary>
	/// Ignores deletions and events without a plan. For every other plan change it asks the plan to
	/// refresh its status.
	/// </summary>
	void OnPlanChanged(object sender, PlanEventArgs e)
	{
		lock (_statusLock)
		{
			if (e == null)
			{
				return;
			}
			if (e.GetPlan() == null)
			{
				return;
			}
			if (e.GetAction() == EnumPlanAction.Delete)
			{
				return;
			}
			e.GetPlan().RefreshStatus();
		}
	}

	void OnStatusChanged(object sender, CopyStatusEventArgs e)
	{
		lock (_statusLock)
		{
			CopyStatus status = e.GetStatus();
			Guid planId = e.GetPlan().ID;
			// Replaces any status already buffered for this plan with the new one.
			StatusByPlan.AddOrUpdate(planId, status, (id, oldStatus) => status);
		}
	}

	/// <summary>
	/// Hides the base member of the same name. It creates the timer on first access, bound to
	/// OnTimer and not yet started.
	/// </summary>
	public new OutputTimer Connection
	{
		get
		{
			return _outputTimer ?? (_outputTimer = new OutputTimer(OnTimer));
		}
	}

	void OnTimer(object state)
	{
		// A tick that arrives while the previous one is still printing returns at once. The
		// buffered statuses stay for the next tick.
		if (!Monitor.TryEnter(_timerLock))
		{
			return;
		}
		try
		{
			ConcurrentDictionary<Guid, CopyStatus> statuses = null;
			lock (_statusLock)
			{
				// Takes a copy and empties the buffer under one lock. Statuses that arrive while
				// the copy is printed go into the next batch.
				statuses = new ConcurrentDictionary<Guid, CopyStatus>(StatusByPlan);
				StatusByPlan.Clear();
			}
			foreach (KeyValuePair<Guid, CopyStatus> pair in statuses)
			{
				OutputSettings.OutputText = Serialize(pair.Value);
				CommandOutput.ToOutput(OutputSettings.OutputText, OutputSettings.IsJson, OutputType.StdOut);
			}
		}
		finally
		{
			Monitor.Exit(_timerLock);
		}
	}

	string Serialize(PlanStatus status)
	{
		string text = OutputSerializer<PlanStatus>.GetString(status, OutputSettings.IsJson);
		return AddErrors(text, status.Errors);
	}

	string Serialize(CopyStatus status)
	{
		string text = OutputSerializer<CopyStatus>.GetString(status, OutputSettings.IsJson);
		return AddErrors(text, status.Errors);
	}

	/// <summary>
	/// Returns the serialized text unchanged when the error list is null or empty.
	/// </summary>
	string AddErrors(string text, ErrorList errors)
	{
		string result = text;
		if (errors != null && errors.Count > 0)
		{
			result = OutputSettings.IsJson ? AddJsonErrors(text, errors) : AddXmlErrors(text, errors);
		}
		return result;
	}

	string AddJsonErrors(string text, ErrorList errors)
	{
		// Removes any existing error and errors properties first, so the rebuilt ones are the only
		// copies.
		JObject root = JObject.Parse(text);
		root.Remove(StringTable.ErrorElementName());
		root.Remove(StringTable.ErrorsElementName());
		JArray errorArray = new JArray();
		for (int i = 0; i < errors.Count; i++)
		{
			BaseError error = errors[i];
			JObject item = new JObject();
			item.Add(new JProperty(StringTable.TypeElementName(), error.GetErrorTypeStringByPriority()));
			// The code property is left out for codes 0 and 9999.
			if (error.CodeInt != 0 && error.CodeInt != 9999)
			{
				item.Add(new JProperty(StringTable.CodeElementName(), error.CodeInt));
			}
			item.Add(new JProperty(StringTable.CaptionElementName(), error.CaptionError));
			item.Add(new JProperty(StringTable.DescriptionElementName(), error.GetDescription().Replace(StringTable.StatusSeparator(), StringTable.Text200())));
			// The first error is also added as a single error property on the root. It is a copy
			// of the item with its description swapped for a message property holding the same
			// text. For example, three errors give an errors array of three plus one error object.
			if (i == 0)
			{
				JObject firstError = new JObject(item);
				firstError.Remove(StringTable.DescriptionElementName());
				firstError.Add(new JProperty(StringTable.MessageElementName(), error.GetDescription().Replace(StringTable.StatusSeparator(), StringTable.Text200())));
				root.Add(new JProperty(StringTable.ErrorElementName(), firstError));
			}
			errorArray.Add(item);
		}
		root.Add(StringTable.ErrorsElementName(), errorArray);
		return root.ToString(Formatting.None);
	}

	string AddXmlErrors(string text, ErrorList errors)
	{
		XmlDocument document = new XmlDocument();
		// With no resolver, loading the document fetches no external DTDs or entities.
		document.XmlResolver = null;
		document.LoadXml(text);
		// Uses the first element in the document whose tag matches the root name.
		XmlElement root = document.GetElementsByTagName(StringTable.RootElementName())[0] as XmlElement;
		XmlElement errorNode = root[StringTable.ErrorElementName()];
		if (errorNode != null)
		{
			root.RemoveChild(errorNode);
		}
		XmlNodeList nodes = root.GetElementsByTagName(StringTable.ErrorsElementName());
		// Matches all descendants with that name, and removes the node only when there is exactly
		// one.
		if (nodes.Count == 1)
		{
			root.RemoveChild(nodes[0]);
		}
		XmlElement errorsElement = document.CreateElement(StringTable.ErrorsElementName());
		for (int i = 0; i < errors.Count; i++)
		{
			BaseError error = errors[i];
			XmlElement errorElement = document.CreateElement(StringTable.ErrorElementName());
			XmlElement typeElement = document.CreateElement(StringTable.TypeElementName());
			typeElement.InnerText = error.GetErrorTypeStringByPriority();
			errorElement.AppendChild(typeElement);
			if (error.CodeInt != 0 && error.CodeInt != 9999)
			{
				XmlElement codeElement = document.CreateElement(StringTable.CodeElementName());
				codeElement.InnerText = error.CodeInt.ToString();
				errorElement.AppendChild(codeElement);
			}
			XmlElement captionElement = document.CreateElement(StringTable.CaptionElementName());
			captionElement.InnerText = error.CaptionError;
			errorElement.AppendChild(captionElement);
			XmlElement descriptionElement = document.CreateElement(StringTable.DescriptionElementName());
			descriptionElement.InnerText = error.GetDescription().Replace(StringTable.StatusSeparator(), StringTable.Text200());
			errorElement.AppendChild(descriptionElement);
			if (i == 0)
			{
				XmlNode firstError = errorElement.CloneNode(true);
				// The description was the last child appended, so removing LastChild drops it
				// before the message element takes its place.
				firstError.RemoveChild(firstError.LastChild);
				XmlElement messageElement = document.CreateElement(StringTable.MessageElementName());
				messageElement.InnerText = error.GetDescription().Replace(StringTable.StatusSeparator(), StringTable.Text200());
				firstError.AppendChild(messageElement);
				root.AppendChild(firstError);
			}
			errorsElement.AppendChild(errorElement);
		}
		root.AppendChild(errorsElement);
		using (StringWriter stringWriter = new StringWriter())
		{
			using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter))
			{
				document.WriteTo(xmlWriter);
				xmlWriter.Flush();
				return stringWriter.GetStringBuilder().ToString();
			}
		}
	}

	/// <summary>
	/// Timer that periodically writes the collected statuses.
	/// </summary>
	public class OutputTimer
	{
		private readonly Timer _timer;
		public bool IsActive;
		public int StartDelaySeconds;
		public int IntervalSeconds;

		public OutputTimer(TimerCallback callback)
		{
			// A period of -1 ms is Timeout.Infinite, so the timer is created but does not fire
			// until Start.
			_timer = new Timer(callback, null, TimeSpan.FromMilliseconds(-1), TimeSpan.FromMilliseconds(-1));
		}

		public void Start()
		{
			// Start and Stop are no-ops when the timer is already in the requested state. IsActive
			// records that state.
			if (IsActive)
			{
				return;
			}
			// Uses the delay and interval fields as set at call time. Changing them later has no
			// effect until the next Start.
			_timer.Change(TimeSpan.FromSeconds(StartDelaySeconds), TimeSpan.FromSeconds(IntervalSeconds));
			IsActive = true;
		}

		public void Stop()
		{
			if (!IsActive)
			{
				return;
			}
			// Sets both due time and period to infinite, which suspends the timer without
			// disposing it, so Start can resume it.
			_timer.Change(TimeSpan.FromMilliseconds(-1), TimeSpan.FromMilliseconds(-1));
			IsActive = false;
		}
	}
}
