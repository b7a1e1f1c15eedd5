using System;
using BradaVan.RIOS.CHWCommon.Assets;

namespace BradaVan.RIOS.CHW.GpsView
{
    /// <summary>
    /// Each Target (or GPS item) has a target Info
    /// which describes aspects of the target 
    /// (such as color and full description of 
    /// the port. 
    /// </summary>
    internal class TargetInfo
    {
        private readonly IAssetRepository m_allAssets;
        
        //--------Public Variables----------
        public uint TargetID; //target ID
        public string Port; //Com or TCP/IP port
        public TargetTypes TargetType;
        public BradaVan.ZenleMex.SyMapControl SyMapControl;
        public int ColorIndex;
        public bool StreetViewMe;
	public bool IsLegacy;
        public int TimeToTurnToCircle = 120000;
        
        //------Attributes we need to keep track of so that
        //we can send a target to a team member
        public ProfileMapOverlayClass AssetType;
        public double FixedLatitude;
        public double FixedLongitude;
        public DateTime FixedTimeStamp = DateTime.MinValue;

        private string m_targetName = ""; //name overrides the id printout

        internal TargetInfo(IAssetRepository allAssets)
        {
            m_allAssets = allAssets;
        }

	/// <summary>
	/// Gets the target name. If target name empty, return IDx.Y string.
	/// </summary>
	public string TargetName
	{
		get {
			// While this flag is set a non-empty stored name is returned in place of the ID
			// form.
			if(GlobalVariables.ShowTargetName && !string.IsNullOrEmpty(m_targetName))
			{
				return m_targetName;
			}

			//return the true targetID
			if(TargetID == 0)
			{
				// ID 0 has no printable form and yields an empty string.
				return "";
			}
			else
			{
				// The high 16 bits and low 16 bits are shown as two numbers, e.g. 0x00030005 gives
				// "3.5".
				return  (TargetID >> 16) + "." + (TargetID & 65535);
			}
 		}
		set { m_targetName = value; }
	}

        public void ReloadAdditionalAssetInfo()
        {
            // Any failure is only logged; fields from an earlier load keep their values.
            try
            {
                var targetAssetId = new AssetID(TargetID);
                // When the asset is not found nothing changes, so FixedTimeStamp stays
                // DateTime.MinValue until a first successful load.
                if (m_allAssets.TryGetAsset(targetAssetId, out var targetAsset))
                {
                    AssetType = targetAsset.GetMapOverlayClass();
                    FixedLatitude = targetAsset.GetLatitude();
                    FixedLongitude = targetAsset.GetLongitude();
                    FixedTimeStamp = targetAsset.GetTimestamp();
                }
            }
            catch (Exception ex)
            {
                BradaVan.Global.Tools.Log.WriteException("TargetInfo", ex);
            }
        }

        /// <summary>
        /// Gets the longitude of the asset tracked by this target.
        /// </summary>
        /// <returns></returns>
        public double GetPortLongitude()
        {
            var assetID = new AssetID(TargetID);
            if (m_allAssets.TryGetAsset(assetID, out var asset))
            {
                return asset.GetLongitude();
            }

            // An unknown asset gives 0, which cannot be told apart from a real longitude of zero.
            return 0;
        }

        /// <summary>
        /// Gets the map overlay class for this.
        /// </summary>
        /// <returns></returns>
        public ProfileMapOverlayClass GetMapOverlayClass()
        {
            var assetID = new AssetID(TargetID);
            if (m_allAssets.TryGetAsset(assetID, out var asset))
            {
                return asset.GetMapOverlayClass();
            }

            // An unknown asset gives Unknown rather than throwing.
            return ProfileMapOverlayClass.Unknown;
        }
    }
}
