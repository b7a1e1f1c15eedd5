using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHWCommon.Assets {
    /// <summary>
    /// All assets (ports) the client knows, fed by the site's asset/CI updates. Each update carries one
    /// configuration item in its wire form: item code (uint), flags (ushort), then name/type fields if
    /// CFGITEMFLAG_NAME_TYPE_FIELDS is set, then the value.
    /// </summary>
    public class AllAssets : IAssetRepository {
        readonly Dictionary<AssetID, Asset> m_assets = new Dictionary<AssetID, Asset>();

        public event EventHandler<AssetsEventArgs> AssetChanged;
        public event EventHandler<AssetsEventArgs> MyAssetChanged;

        public AssetID MyAssetID { get; private set; }
        public Asset MyAsset { get; private set; }
        public ObservableCollection<Asset> Items { get; } = new ObservableCollection<Asset>();

        public bool TryGetAsset(AssetID assetID, out Asset asset) {
            lock(m_assets) {
                return m_assets.TryGetValue(assetID, out asset);
            }
        }

        public void SetMyAsset(AssetID assetID) {
            MyAssetID = assetID;
            MyAsset = GetOrAdd(assetID);
            MyAssetChanged?.Invoke(this, new AssetsEventArgs(MyAsset, AssetCIID.none));
        }

        public void Update(AssetID assetID, byte[] data) {
            Update(assetID, data, 0, data.Length);
        }

        public void Update(AssetID assetID, byte[] buffer, int index, int length) {
            if(length < 6) {
                return;
            }
            TCFGItem ci = new TCFGItem();
            ci.SetItemCode((uint)MarshalUtils.Int32FromBytes(buffer, index));
            ushort flags = (ushort)MarshalUtils.Int16FromBytes(buffer, index + 4);
            byte[] rest = new byte[length - 6];
            Buffer.BlockCopy(buffer, index + 6, rest, 0, rest.Length);
            if(!ci.SetNameAndBuffers(rest, (uint)rest.Length, (flags & (ushort)CFGITEM_FLAGS.CFGITEMFLAG_NAME_TYPE_FIELDS) != 0, false)) {
                return;
            }

            Asset asset = GetOrAdd(assetID);
            AssetCIID changed;
            switch((CIID)ci.GetItemCode()) {
                case CIID.CI_SCREEN_PORT_NAME:
                    asset.AssetName = ci.GetStr("");
                    changed = AssetCIID.name;
                    break;
                case CIID.CI_SCREEN_PROFILE_NAME:
                    asset.ProfileName = ci.GetStr("");
                    changed = AssetCIID.profile_name;
                    break;
                case CIID.CI_SCREEN_ACTIVITY_INDICATOR:
                    asset.ActivityState = (AssetActivityState)ci.GetInt(0);
                    changed = AssetCIID.curr_activity_state;
                    break;
                case CIID.CI_CONTROL_HEAD_TYPE:
                    asset.Swid = (SWID)ci.GetInt(0);
                    changed = AssetCIID.swid;
                    break;
                case CIID.CI_VIDEO_SOURCE_NAME:
                    asset.VideoSourceName = ci.GetStr("");
                    changed = AssetCIID.video_source_name;
                    break;
                case CIID.CI_VIDEO_FEED_TYPE:
                    asset.VideoFeedType = ci.GetInt(0);
                    changed = AssetCIID.video_feed_type;
                    break;
                case CIID.CI_MAP_OVERLAY_CLASS:
                    asset.MapOverlayClass = (ProfileMapOverlayClass)ci.GetInt(0);
                    asset.Capabilities = asset.MapOverlayClass == ProfileMapOverlayClass.Radio ? AssetCapability.LandMobile : AssetCapability.None;
                    changed = AssetCIID.capabilities;
                    break;
                case CIID.CI_GPS_LATITUDE when ci.GetValueBufferSize() >= 8:
                    // A double CI (type 7 in the code's third byte): eight bytes in machine order.
                    asset.Latitude = BitConverter.ToDouble(ci.GetValueBuffer(), 0);
                    changed = AssetCIID.none;
                    break;
                case CIID.CI_GPS_LONGITUDE when ci.GetValueBufferSize() >= 8:
                    asset.Longitude = BitConverter.ToDouble(ci.GetValueBuffer(), 0);
                    changed = AssetCIID.none;
                    break;
                case CIID.CI_GPS_TIMESTAMP:
                    asset.Timestamp = new DateTime(1970, 1, 1).AddSeconds((uint)ci.GetInt(0));
                    changed = AssetCIID.none;
                    break;
                default:
                    return;
            }
            TriggerChangeEvent(asset, changed);
        }

        public void TriggerChangeEvent(Asset a) {
            TriggerChangeEvent(a, AssetCIID.none);
        }

        void TriggerChangeEvent(Asset a, AssetCIID changed) {
            AssetsEventArgs e = new AssetsEventArgs(a, changed);
            AssetChanged?.Invoke(this, e);
            if(a.AssetID == MyAssetID) {
                MyAssetChanged?.Invoke(this, e);
            }
        }

        Asset GetOrAdd(AssetID assetID) {
            lock(m_assets) {
                if(!m_assets.TryGetValue(assetID, out Asset asset)) {
                    asset = new Asset(assetID);
                    m_assets.Add(assetID, asset);
                    Items.Add(asset);
                }
                return asset;
            }
        }
    } // AllAssets
} // BradaVan.RIOS.CHWCommon.Assets
