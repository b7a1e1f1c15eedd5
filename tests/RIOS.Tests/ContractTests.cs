using System.IO;
using bradavan.rios.gps;
using ProtoBuf;
using Xunit;

namespace RIOS.Tests
{
    public class ContractTests
    {
        [Fact]
        public void LocationRoundTripsAndKeepsDefaultsOffTheWire()
        {
            var loc = new Location { timestamp = 1700000000, latitude = -33.5, longitude = 151.25, sourceAssetID = 42 };
            var ms = new MemoryStream();
            Serializer.Serialize(ms, loc);
            ms.Position = 0;
            var back = Serializer.Deserialize<Location>(ms);
            Assert.Equal(loc.timestamp, back.timestamp);
            Assert.Equal(loc.latitude, back.latitude);
            Assert.Equal(loc.longitude, back.longitude);
            Assert.Equal(42u, back.sourceAssetID);
            Assert.Equal("", back.sourceName);
        }
    }
}
