using System.ComponentModel;
using bradavan.rios.config;

namespace PELDATRA.Admin
{
    /// <summary>
    /// One BSCI client connected to the managed site server, as the server reported it.
    /// </summary>
    public class SiteConfigBSCIConnectionItem : INotifyPropertyChanged
    {
        BSCIConnection mCon;
        public event PropertyChangedEventHandler PropertyChanged;

        public SiteConfigBSCIConnectionItem(BSCIConnection con)
        {
            mCon = con;
        }

        public uint CID { get { return mCon.CID; } }
        public string IP { get { return mCon.IP; } }
        public uint ClientPort { get { return mCon.ClientPort; } }
        public string ClientName { get { return mCon.ClientName; } }
        public uint ApplicationType { get { return mCon.ApplicationType; } }

        public void update(BSCIConnection con)
        {
            mCon = con;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(null));
        }

        public BSCIConnection GetConnection()
        {
            return mCon;
        }
    }
}
