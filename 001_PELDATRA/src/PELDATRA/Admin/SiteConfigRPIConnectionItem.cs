using bradavan.rios.rpi;

namespace PELDATRA.Admin
{
    /// <summary>
    /// One connection of the site's RPI gateway to a remote site.
    /// </summary>
    public class SiteConfigRPIConnectionItem
    {
        public SiteConfigRPIConnectionItem(RPI_Connection con)
        {
            Connection = con;
        }

        public RPI_Connection Connection { get; private set; }
    }
}
