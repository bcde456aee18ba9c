using Xunit;

namespace Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Style_interface_is_loaded()
        {
            Assert.True(typeof(CommonUtils.IApplicationStyle).IsInterface);
        }
    }
}
