using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;

using Unity;
using Xunit;

using Jaltarix.ConfigurationService;
using Jaltarix.Example;
using Jaltarix.PersistenceService;

namespace Jaltarix.Tests
{
    /// <summary>
    /// Reads the example's Configuration.xml through the service the example registers.
    /// </summary>
    public class ConfigurationServiceTests
    {
        /// <summary>
        /// xUnit creates the class once per test, so each test gets its own container and service.
        /// </summary>
        readonly IConfigurationService configurationService = Program.CreateContainer().Resolve<IConfigurationService>();

        [Fact]
        public void GetConfigurationOfAMappedTypeReturnsTheSectionValues()
        {
            PersistenceServiceConfiguration configuration = configurationService.GetConfiguration<PersistenceServiceConfiguration>();

            // Providers holds assembly-qualified type names, read as they stand in the section.
            Assert.Equal(new[] { "Jaltarix.PersistenceService.Providers.HibernateProvider, Jaltarix.PersistenceService" }, configuration.Providers);
        }

        [Fact]
        public void GetConfigurationOfAnUnmappedTypeThrowsMappingNotFound()
        {
            Assert.Throws<MappingNotFoundException>(() => configurationService.GetConfiguration<Note>());
        }

        [Fact]
        public void ThreadsThatShareTheFirstUseAllGetTheSection()
        {
            // The race depends on timing, so it is repeated to raise the chance of an overlap.
            for (int round = 0; round < 5; round++)
            {
                // A fresh load of the library starts with its mappings and file not read yet.
                Assembly library = new AssemblyLoadContext(null, true).LoadFromAssemblyPath(typeof(ConfigurationService.ConfigurationService).Assembly.Location);
                object service = library.CreateInstance(typeof(ConfigurationService.ConfigurationService).FullName);
                // The type from the new load context is distinct from the one compiled against, so
                // its method is reached by reflection rather than through the interface.
                MethodInfo getConfiguration = service.GetType().GetMethod("GetConfiguration").MakeGenericMethod(typeof(PersistenceServiceConfiguration));
                // The participant count must equal the number of tasks, or SignalAndWait blocks
                // forever.
                Barrier start = new Barrier(8);

                // LongRunning gives each task its own thread, so all eight can wait at the barrier
                // at once.
                Task<object>[] readers = Enumerable.Range(0, 8).Select(reader => Task.Factory.StartNew(() =>
                {
                    start.SignalAndWait();
                    return getConfiguration.Invoke(service, null);
                }, TaskCreationOptions.LongRunning)).ToArray();

                // Result blocks until each reader ends. A reader that saw a half-read section
                // fails here.
                Assert.All(readers, reader => Assert.Single(((PersistenceServiceConfiguration)reader.Result).Providers));
            }
        }
    }
}
