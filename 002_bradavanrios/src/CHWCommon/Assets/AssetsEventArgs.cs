using System;

namespace BradaVan.RIOS.CHWCommon.Assets {
    /// <summary>What an asset's state is made of; names which part an update changed.</summary>
    public enum AssetCIID {
        none,
        name,
        profile_name,
        curr_activity_state,
        swid,
        video_source_name,
        video_feed_type,
        capabilities,
    } // AssetCIID

    public enum AssetActivityState {
        Normal = 0,
        Receiving = 1,
        Transmitting = 2,
        Receive = Receiving,
        Transmit = Transmitting,
    } // AssetActivityState

    public class AssetsEventArgs : EventArgs {
        public AssetsEventArgs(Asset asset, AssetCIID changedCIID) {
            Asset = asset;
            ChangedCIID = changedCIID;
        }

        public Asset Asset { get; }
        public AssetID AssetID { get { return Asset.AssetID; } }
        public AssetCIID ChangedCIID { get; }
    } // AssetsEventArgs
} // BradaVan.RIOS.CHWCommon.Assets
