using Lorvenex.Data;
using Lorvenex.Data.Common;
using Xunit;

namespace Lorvenex.Tests
{
    public class FacadeResourceTests
    {
        // Device captions come from CommonResources; scale descriptions are read by key from
        // PhysicalDeviceDictionaryResources. Both throw or give null when the .resx is not embedded.
        [Fact]
        public void DeviceCaptionAndScaleDescriptionResolveFromEmbeddedResources()
        {
            Assert.Equal("Film thickness checker", Device.FilmThickness.Name);
            Assert.Equal("Product Code", PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetDeviceScale(29).Description);
        }
    }
}
