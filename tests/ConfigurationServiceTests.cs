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
        readonly IConfigurationService configurationService = Program.CreateContainer().Resolve<IConfigurationService>();

        [Fact]
        public void GetConfigurationOfAMappedTypeReturnsTheSectionValues()
        {
            PersistenceServiceConfiguration configuration = configurationService.GetConfiguration<PersistenceServiceConfiguration>();

            Assert.Equal(new[] { "Jaltarix.PersistenceService.Providers.HibernateProvider, Jaltarix.PersistenceService" }, configuration.Providers);
        }

        [Fact]
        public void GetConfigurationOfAnUnmappedTypeThrowsMappingNotFound()
        {
            Assert.Throws<MappingNotFoundException>(() => configurationService.GetConfiguration<Note>());
        }
    }
}
