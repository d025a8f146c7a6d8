/*
 * Runs the agent's scan loop on a background task. Start launches a task that builds the MEF
 * container from the application directory and resolves the scanning manager and settings. It then
 * removes registry uninstall entries of other DalteLor versions. After that it repeatedly reads
 * the ini config, runs a scan, saves the settings and sleeps. Stop cancels and disposes the token
 * source the task was created with.
 */
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Server.Domain;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Ralvorix.Echo.Client.BL;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Server.Domain.Model;
using System.Threading;
using System.Threading.Tasks;
using Ralvorix.Echo.Shared.Tools;

namespace Ralvorix.Echo.Client.WindowsService
{
    public class ServiceStart
    {
        public Thread CommunicationThread;
        private readonly Task _scanTask;
        private readonly CancellationTokenSource _tokenSource;

        public ServiceStart()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            _tokenSource = new CancellationTokenSource();
            var ct = _tokenSource.Token;
            // The task is created unstarted; if the token is cancelled before Start, Start throws
            // instead of running StartCore.
            _scanTask = new Task(StartCore, ct);
        }

        public void Start()
        {
            // A task can be started only once, so a second Start call throws.
            _scanTask.Start();
        }

        private void StartCore()
        {
            // This must come before the GetInstance calls below, which read the container it
            // builds.
            ServiceLocator.Initialize(AppDomain.CurrentDomain.BaseDirectory);
            var agentScanner = ServiceLocator.GetInstance<IScanningManager>();
            var appClient = ServiceLocator.GetInstance<IAppSettingsClient>();

            var assembly = typeof(ServiceStart).Assembly.Location;
            // The file version of this assembly is logged as the client version and names the
            // registry entry that RegCleaner keeps.
            var dalteLorVersion = FileVersionInfo.GetVersionInfo(assembly).FileVersion;

            RegCleaner.CleanUpOldDalteLorInstallersInRegistry(dalteLorVersion);

            var iniFileManager = new IniFileManagerCore("DalteLor.ini", "default");
            Log.Verbose("Client Version: " + dalteLorVersion);
            Log.Verbose("Reading ini file...");

            // This is only a warning: the loop below still runs scans.
            if (!DotNetVersion.IsVersion461Installed())
            {
                Log.Warning("Agent can not scan: .NET Framework 4.6.1 or higher not detected");
            }

            // Each pass reads the config, runs one scan, saves the settings and then sleeps; the
            // loop has no exit.
            while (true)
            {
                // No settings are held until GetConfig succeeds, so if it throws, the finally
                // block saves nothing.
                EchoIniInfo iniInfo = null;

                try
                {
                    iniInfo = iniFileManager.GetConfig();

                    // The scan gets the same iniInfo object that the finally block saves, so any
                    // changes the scan makes to it are persisted.
                    agentScanner.ExecuteScan(appClient, iniInfo, iniFileManager);

                }
                //Dont leave the agent in a not-working state when any exception accours in the scanning manager
                catch (EchoClientException e)
                {
                    Log.Error(e.ToString());
                }
                catch (EchoException e)
                {
                    Log.Error(e.ToString());
                }
                catch (EntryPointNotFoundException e)
                {
                    Log.Error("Endpoint was not found. Is the Endpoint config correctly defined in the app.config", e);
                }
                catch (Exception e)
                {
                    Log.Error("An unexpected exception was caused", e);
                }
                finally
                {
                    // Settings are saved whenever they were read, and the sleep happens on every
                    // pass, even after a failure, so errors cannot make the loop spin.
                    if (iniInfo != null)
                    {
                        iniFileManager.SaveEchoSettings(iniInfo);
                    }
                    // With AppSettingsClient the pause is 15 minutes.
                    Thread.Sleep(TimeSpan.FromMinutes(appClient.IntervalLimitInMinutes));
                }
            }

        }

        public void Stop()
        {
            // A second Stop throws, because the source is already disposed when Cancel runs again.
            _tokenSource.Cancel();
            _tokenSource.Dispose();
        }

        public static void Restart()
        {
        }
    }
}
