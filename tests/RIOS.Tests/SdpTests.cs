using BradaVan.Common.Audio.Rtsp;
using Xunit;

namespace RIOS.Tests
{
    public class SdpTests
    {
        [Fact]
        public void SdpValueLookupIgnoresCaseAndSpacesAndGivesEmptyWhenMissing()
        {
            var d = new SdpDescription(new[] { "  A=control:track1 ", "a=rtpmap:0 PCMU/8000" });
            Assert.Equal("control:track1", d.GetValue("a="));
            Assert.Equal("", d.GetValue("m="));
        }
    }
}
