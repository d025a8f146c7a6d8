using System.Reflection;
using PrineMex.BL.Helper;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Toolkit;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Jobs;
using SimpleInjector;

namespace PrineMex
{
    /// <summary>
    /// The service's SimpleInjector container (one instance of each class). Every public class of the
    /// PrineMex.* and Ralvorix.* assemblies beside the service is registered for each of its own interfaces
    /// that no other class implements (the classes of an interface several implement, as its collection); every JobDefinition subclass that wraps no delegate and whose dependencies can all be built
    /// becomes one of the jobs; the others are left out and logged.
    /// </summary>
    public static class DiContainer
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static Container _container;

        public static void Initialize()
        {
            var assemblies = ServiceAssemblies();
            // Jobs that wrap a delegate (GenericJob) are created by the code that hands them the delegate.
            var jobTypes = new Container().GetTypesToRegister(typeof(JobDefinition), assemblies)
                .Where(type => !type.GetConstructors().Any(ctor => ctor.GetParameters().Any(parameter => typeof(Delegate).IsAssignableFrom(parameter.ParameterType))))
                .ToList();
            // A job that stands in two generations (the deployment jobs' V1 and V2) runs once: as its newest, licence-gated V2.
            jobTypes.RemoveAll(type => type.Name.EndsWith("V1") && jobTypes.Any(other => other.Name == type.Name[..^2] + "V2"));

            // A first container with transient registrations tells which jobs can be built: building
            // their expression resolves every dependency without creating anything.
            // A class of a collection (e.g. a LEC message handler) that can't be built is left out of its
            // collection, so that the others are still handed on.
            var services = Services(assemblies);
            var members = services.Where(pair => pair.Count() > 1).SelectMany(pair => pair.Select(p => p.type)).Distinct();
            var leftOut = new HashSet<Type>();
            using (var trial = Create(assemblies, services, new List<Type>(), Lifestyle.Transient, leftOut))
                leftOut.UnionWith(members.Where(type => !CanBuild(trial, type, "Collection member")));
            if (leftOut.Count > 0)
                log.Info($"{leftOut.Count} classes left out of their collections (they can't be built): {string.Join(", ", leftOut.Select(type => type.Name))}");
            using (var trial = Create(assemblies, services, jobTypes, Lifestyle.Transient, leftOut))
                jobTypes = jobTypes.Where(type => CanBuild(trial, type)).ToList();

            _container = Create(assemblies, services, jobTypes, Lifestyle.Singleton, leftOut);
            log.Info($"{jobTypes.Count} jobs registered: {string.Join(", ", jobTypes.Select(type => type.Name))}");
        }

        public static T GetInstance<T>() where T : class => _container.GetInstance<T>();

        public static void Dispose()
        {
            _container?.Dispose();
            _container = null;
        }

        /// <summary>Each interface of the service's own assemblies with the classes that implement it.</summary>
        private static List<IGrouping<Type, (Type service, Type type)>> Services(Assembly[] assemblies)
        {
            var classes = assemblies.SelectMany(ExportedTypes)
                .Where(type => type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && !typeof(JobDefinition).IsAssignableFrom(type));
            return classes.SelectMany(type => type.GetInterfaces(), (type, service) => (service, type))
                .Where(pair => IsOwn(pair.service.Assembly) && !pair.service.ContainsGenericParameters)
                .GroupBy(pair => pair.service)
                .ToList();
        }

        private static Container Create(Assembly[] assemblies, List<IGrouping<Type, (Type service, Type type)>> pairs, List<Type> jobTypes, Lifestyle lifestyle, ISet<Type> leftOut)
        {
            var container = new Container();
            container.Options.DefaultLifestyle = lifestyle;
            // Nothing is created before the sweeper asks for it.
            container.Options.EnableAutoVerification = false;
            container.Options.ResolveUnregisteredConcreteTypes = true;
            container.Options.AllowOverridingRegistrations = true;

            foreach (var pair in pairs)
            {
                try
                {
                    // An interface of several classes is handed on as their collection (e.g. the LEC message
                    // handler factory takes every IMessageHandler); alone it is not registered.
                    if (pair.Count() > 1)
                        container.Collection.Register(pair.Key, pair.Select(p => p.type).Where(type => !leftOut.Contains(type)));
                    else
                        container.Register(pair.Key, pair.Single().type);
                }
                catch (Exception ex)
                {
                    log.Debug($"{pair.Key.FullName} not registered: {ex.Message}");
                }
            }

            // The Syncer registers its own services (internal classes among them) through its ContainerExtension.
            var syncer = assemblies.Select(assembly => assembly.GetType("PrineMex.Syncer.Extensions.ContainerExtension")).FirstOrDefault(type => type != null);
            syncer?.GetMethod("RegisterSyncer", new[] { typeof(Container) })?.Invoke(null, new object[] { container });
            // The OT sensors' ingest registers its own (internal) classes through its OtDiContainer.
            Ralvorix.OT.OtDiContainer.RegisterTo(container);

            // What the code itself creates where a class has several constructors or an interface several
            // classes (a dummy beside the real one).
            container.RegisterInstance<IDB>(DB.Instance);
            container.RegisterInstance<IDatabase>(DB.Instance);
            container.RegisterInstance<IServiceProvider>(container);
            container.Register<IDateTimeService, DateTimeService>();
            container.Register<IDbContextFactory>(() => new DbContextFactory());
            container.Register<IDataEncryption>(() => new DataEncryption());
            // The Linux scan's log (several classes implement IScanLogging: the Linux scanning client takes the scan logger).
            container.Register<Ralvorix.Scanning.IScanLogging, Ralvorix.Scanning.ScanLogger>();
            // The dispatcher's scanner of a queued address is the IP scanner (internal: ping, SSH and Linux, SNMP).
            container.Register<BL.Scanning.IpAddressScanner, IpScanner>();
            container.Register<IBL.IIpScan, IpScanner>();
            container.Register<Ralvorix.WarrantyScanning.Interfaces.IDellWarrantyApiClient>(() => new Ralvorix.WarrantyScanning.Dell.DellWarrantyApiClient(container.GetInstance<Utilities.HttpClient.IHttpClientFactory>()));
            // Three classes give the encoded licence: the fullest (tsysconfig's key, as the console saves it) is used.
            container.Register<Utilities.License.LicenseFactories.IEncodedLicenseInformationSource, BL.Licenses.LicenseFactories.TsysConfigLicenseInformationSource>();
            // The licence information of the stored or a given key: the decoder (the dummy source is the tests'); the licence
            // manager stores a key the cloud hands on only when it decodes (no whitelist is configured).
            container.Register<Utilities.License.LicenseFactories.ILicenseInformationSource>(() =>
                new BL.Licenses.LicenseFactories.LicenseInformationDecoder(container.GetInstance<Utilities.License.LicenseFactories.IEncodedLicenseInformationSource>(), new BL.Registry.RegistryManager()));
            container.Register<Utilities.License.LicenseFactories.ILicenseManager>(() => new BL.Licenses.LicenseFactories.LicenseManager(string.Empty, container));
            // The licence cache as LicenseCacheBuilder assembles it, for this server (ScanConfig.BuildLicenseCache takes it).
            container.Register<Utilities.License.ILicenseCache>(() =>
            {
                var scanConfig = container.GetInstance<BL.IScanConfig>();
                return BL.Licenses.LicenseCacheBuilder.BuildLicenseCache(scanConfig.StaticKeyEncryption, scanConfig.ThisServer, container.GetInstance<ISqlRepository>(),
                    container.GetInstance<IDateTimeService>(), container.GetInstance<IBL.Privacy.IPrivacyManager>(), container.GetInstance<IDL.ISystemUpdateRepository>());
            });
            container.Register<ICredentialEncryptionManager>(() => new CredentialEncryptionManager(useFixedPepper: true, CredentialEncryptionManager.LatestVersion));
            // The agent scan queue of the Echo agents' scans, unbounded as its constructor's default.
            container.Register<IBL.IAgentScanQueue>(() => new BL.AgentScanQueue.AgentScanQueue());
            // The event alerts waiting to be mailed (AlertMailingManager's queue), empty at start.
            container.Register(() => new System.Collections.Concurrent.ConcurrentQueue<Utilities.BaseClasses.EventAlert>());
            // The named application locks on the service's database (the LEC credential and scan-option handlers take them).
            container.Register<Utilities.DistributedLocking.IDistributedLockProvider>(() => new Utilities.DistributedLocking.SqlDistributedLockProvider(DB.Instance.ConnectionString));
            // The recognition service client's options: its user agent names the service's version.
            container.Register(() => new SA.Recognition.RecognitionApiCommunicatorOptions(typeof(DiContainer).Assembly.GetName().Version?.ToString()));

            var jobs = new List<Registration>();
            foreach (var jobType in jobTypes.ToList())
            {
                try
                {
                    var registration = lifestyle.CreateRegistration(jobType, container);
                    container.AddRegistration(jobType, registration);
                    jobs.Add(registration);
                }
                catch (Exception ex)
                {
                    jobTypes.Remove(jobType);
                    log.Warn($"Job {jobType.Name} left out: {ex.Message}");
                }
            }
            container.Collection.Register<JobDefinition>(jobs);
            return container;
        }

        private static bool CanBuild(Container container, Type jobType, string kind = "Job")
        {
            try
            {
                container.GetRegistration(jobType, true).BuildExpression();
                return true;
            }
            catch (Exception ex)
            {
                if (kind == "Job")
                    log.Warn($"{kind} {jobType.Name} left out: {ex.Message}");
                else
                    log.Debug($"{kind} {jobType.Name} left out: {ex.Message}");
                return false;
            }
        }

        private static Assembly[] ServiceAssemblies() =>
            Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
                .Where(file => IsOwn(Path.GetFileNameWithoutExtension(file)))
                .Select(Assembly.LoadFrom)
                .ToArray();

        private static bool IsOwn(Assembly assembly) => IsOwn(assembly.GetName().Name);

        private static bool IsOwn(string name) => name.StartsWith("PrineMex") || name.StartsWith("Ralvorix");

        private static IEnumerable<Type> ExportedTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetExportedTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(type => type != null && type.IsVisible);
            }
        }
    }
}
