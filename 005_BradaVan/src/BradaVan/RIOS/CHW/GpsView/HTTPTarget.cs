/*
 * GPS target variant that adds no behaviour of its own beyond GPSTarget.
 */
namespace BradaVan.RIOS.CHW.GpsView
{
    class HTTPTarget : GPSTarget
    {
        public HTTPTarget(TargetInfo targetInfo)
            : base(targetInfo)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
