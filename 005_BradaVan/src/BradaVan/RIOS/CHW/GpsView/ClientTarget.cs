/*
 * A GPS target that passes its TargetInfo straight to the GPSTarget base.
 */
namespace BradaVan.RIOS.CHW.GpsView
{
    class ClientTarget : GPSTarget
    {
        public ClientTarget(TargetInfo targetInfo)
            : base(targetInfo)
        {

        }
    }
}
