using System.Configuration;
using System.Runtime.InteropServices;
using PrineMex.DL.Infrastructure;

// Settings come from PrineMex.Service.dll.config (App.config) beside the program.
DB.Instance.ConnectionString = ConfigurationManager.ConnectionStrings["ralvorix"].ConnectionString;

// Ctrl+C and SIGTERM are taken before the start (which adds every job), so one that comes while the jobs are added
// stops the service once they are, rather than killing it.
using var stop = new ManualResetEventSlim();
using var onCtrlC = PosixSignalRegistration.Create(PosixSignal.SIGINT, context => { context.Cancel = true; stop.Set(); });
using var onTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => { context.Cancel = true; stop.Set(); });

var service = new PrineMex.PrineMex();
service.Start();
stop.Wait();
service.Stop();
