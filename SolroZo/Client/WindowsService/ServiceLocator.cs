/*
 * Holds one process-wide MEF container that resolves the client's services by interface.
 * Initialize must run before either lookup, because both read the static container it sets. Each
 * call to Initialize replaces that container.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Registration;
using System.Linq;
using Ralvorix.Echo.Client.BL;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Server.Domain;

namespace Ralvorix.Echo.Client.WindowsService
{
    public static class ServiceLocator
    {
        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        private static CompositionContainer _container;

        /// <summary>
        /// Builds the MEF container from every dll and exe in the directory. Types in
        /// Ralvorix.Echo.Client.BL namespaces get a new instance per request, while
        /// AppSettingsClient is shared.
        /// </summary>
        public static void Initialize(string directory)
        {
            var builder = new RegistrationBuilder();
            builder.ForTypesMatching(x => x.Namespace != null && x.Namespace.StartsWith("Ralvorix.Echo.Client.BL"))
                .ExportInterfaces().SetCreationPolicy(CreationPolicy.NonShared);
            builder.ForType<AppSettingsClient>().ExportInterfaces().SetCreationPolicy(CreationPolicy.Shared);

            _container = new CompositionContainer(new AggregateCatalog(
                    new DirectoryCatalog(directory, "*.dll", builder),
                    new DirectoryCatalog(directory, "*.exe", builder)
                ));
            // No explicit parts are given here, so exports come only from the two catalogs when
            // they are requested.
            _container.ComposeParts();
        }

        public static T GetInstance<T>()
        {
            // Throws if the catalogs hold no export, or more than one export, for T.
            return _container.GetExportedValue<T>();
        }

        public static object GetFromType(Type type)
        {
            // Returns the first matching Export wrapper rather than the exported object itself, or
            // null when nothing matches.
            return _container.GetExports(type, null, String.Empty).FirstOrDefault();
        }
    }
}
