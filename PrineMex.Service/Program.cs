using System.Configuration;
using System.Runtime.InteropServices;
using PrineMex.DL.Infrastructure;

// Settings come from PrineMex.Service.dll.config (App.config) beside the program.
DB.Instance.ConnectionString = ConfigurationManager.ConnectionStrings["ralvorix"].ConnectionString;

var service = new PrineMex.PrineMex();
service.Start();

using var stop = new ManualResetEventSlim();
using var onCtrlC = PosixSignalRegistration.Create(PosixSignal.SIGINT, context => { context.Cancel = true; stop.Set(); });
using var onTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => { context.Cancel = true; stop.Set(); });
stop.Wait();
service.Stop();
