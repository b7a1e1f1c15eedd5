using System.ComponentModel;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using BradaVan.RIOS.CHWCommon.RSCP;

namespace BradaVan.RIOS.CHWCommon.Assets {
    [System.Flags]
    public enum AssetCapability {
        None = 0,
        /// <summary>A land-mobile radio (map overlay class Radio).</summary>
        LandMobile = 1,
    } // AssetCapability

    /// <summary>One port on a site as the site's CI updates describe it.</summary>
    public class Asset : INotifyPropertyChanged {
        string m_name = "";
        string m_profileName = "";
        AssetActivityState m_activityState;

        public Asset(AssetID assetID) {
            AssetID = assetID;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public AssetID AssetID { get; }

        public string AssetName {
            get { return m_name; }
            set { m_name = value; OnPropertyChanged(nameof(AssetName)); }
        }

        public string ProfileName {
            get { return m_profileName; }
            set { m_profileName = value; OnPropertyChanged(nameof(ProfileName)); }
        }

        public AssetActivityState ActivityState {
            get { return m_activityState; }
            set { m_activityState = value; OnPropertyChanged(nameof(ActivityState)); }
        }

        /// <summary>Control head type (CI_CONTROL_HEAD_TYPE).</summary>
        public SWID Swid { get; set; }
        public AssetCapability Capabilities { get; set; }
        /// <summary>When the transmission log last showed this asset receiving.</summary>
        public System.DateTime LastReceivedTransmission { get; set; }
        public string VideoSourceName { get; set; } = "";
        /// <summary>CI_VIDEO_FEED_TYPE: 1 = H.264 over RTSP, anything else MJPEG.</summary>
        public int VideoFeedType { get; set; }

        /// <summary>This client's own settings for the asset (not sent to the site).</summary>
        public AssetLocalConfig AssetLocalConfig { get; } = new AssetLocalConfig();
        /// <summary>CI_MAP_OVERLAY_CLASS, CI_GPS_LATITUDE/LONGITUDE/TIMESTAMP: the configured (fixed) map position.</summary>
        internal ProfileMapOverlayClass MapOverlayClass { get; set; }
        internal double Latitude { get; set; }
        internal double Longitude { get; set; }
        internal System.DateTime Timestamp { get; set; } = System.DateTime.MinValue;

        public ProfileMapOverlayClass GetMapOverlayClass() {
            return MapOverlayClass;
        }

        public double GetLatitude() {
            return Latitude;
        }

        public double GetLongitude() {
            return Longitude;
        }

        public System.DateTime GetTimestamp() {
            return Timestamp;
        }

        public string GetVideoSourceName() {
            return VideoSourceName.Length > 0 ? VideoSourceName : AssetName;
        }

        public ENumMediaBlockType GetVideoFormat() {
            return VideoFeedType == 1 ? ENumMediaBlockType.VideoH264 : ENumMediaBlockType.VideoMjpeg;
        }

        void OnPropertyChanged(string name) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public override string ToString() {
            return AssetName;
        }
    } // Asset

    public class AssetLocalConfig {
        /// <summary>Colour of the asset's tile and marker in the GPS viewer (SyMapColors index).</summary>
        public int GpsColorIndex { get; set; }
    } // AssetLocalConfig
} // BradaVan.RIOS.CHWCommon.Assets
