/*
 * Opens, closes and reopens control head windows for assets and tells the message service when
 * each window opens or closes. ShowControlHead looks up the asset, picks a window type from its
 * Swid, asks WindowManager for the window and hooks its Closed event; ch_Closed then sends the
 * matching closed message and unhooks itself. The asset repository and preferences given to the
 * constructor are passed to every window it opens, and Dispose drops the repository subscription
 * taken in the constructor.
 */
using System;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using System.Windows;
using BradaVan.RIOS.CHWCommon.WindowSystem;
using System.Runtime.InteropServices;

namespace PELDATRA.ControlHeads
{
    /// <summary>
    /// ControlHeadController is responsible for controlling the lifecycle of
    /// all control head windows
    /// </summary>
    public class ControlHeadController : IDisposable
    {
        AssetControlHeadPreferences m_prefs;

        readonly IAssetRepository m_allAssets;

        public ControlHeadController(IAssetRepository allAssets, AssetControlHeadPreferences prefs)
        {
            m_allAssets = allAssets;
            // This subscription is removed in Dispose; until then the repository's event keeps a
            // reference to this controller.
            m_allAssets.AssetChanged += M_allAssets_AssetChanged;
            m_prefs = prefs;
        }


        private void M_allAssets_AssetChanged(object sender, AssetsEventArgs e)
        {
        }


        /// <summary>
        /// Show control head for the given asset.
        /// </summary>
        /// <param name="caption">Title of the control head.</param>
        public void ShowControlHead(AssetID assetId, string caption, uint showMode = 0u)
        {
            Asset chwAsset;
            // An asset missing from the repository is ignored silently and no message is sent.
            if (!m_allAssets.TryGetAsset(assetId, out chwAsset))
                return;
            // For an unmapped Swid this is null and is still handed to WindowManager; only a
            // non-null window below leads to the opened message.
            System.Type chType = GetControlHeadType(chwAsset.Swid);
            BradaVan.RIOS.CHWCommon.ControlHeads.ControlHeadCommon ch = WindowManager.NewControlHead(assetId, chwAsset.Swid, chType, caption, m_allAssets, m_prefs);
            if (ch != null)
            {
                ch.VM.RelatedAsset = assetId;
                // Hooking Closed here is what lets ch_Closed send the matching closed message
                // later.
                ch.Closed += ch_Closed;

                // The opened message carries its own size in bytes from Marshal.SizeOf, the opened
                // code, the asset's CPPID and the window's LOID, and is serialized to a byte array
                // before MsgService.Send.
                BradaVan.RIOS.CHWCommon.RSCP.TRSCPSpecialWindow winInfo = new BradaVan.RIOS.CHWCommon.RSCP.TRSCPSpecialWindow();
 
                winInfo.MsgSize = (uint)Marshal.SizeOf(winInfo);
                winInfo.Code = (uint)BradaVan.RIOS.CHWCommon.RSCP.RSCP_CODES.RSCP_SPECIAL_WINDOW_OPENED; //SCP_VALUE_SPECIAL_RCVD_OPEN_WINDOW
                winInfo.AssetID = ch.VM.RelatedAsset.CPPID;
                winInfo.LOID = (uint)ch.VM.LOID;
                byte[] buf = BradaVan.RIOS.CHWCommon.RSCP.CommonConversion.StructureToByteArray(winInfo);
                BradaVan.RIOS.CHWCommon.MsgService.Send(buf);
            }
        }

        public void CloseControlHead(AssetID assetId)
        {
            WindowManager.CloseControlHeadByAssetID(assetId);
 
        }

        /// <summary>
        /// True only when the asset exists and its Swid maps to a window type in
        /// GetControlHeadType.
        /// </summary>
        public bool HasControlHead(AssetID assetId)
        {
            Asset chwAsset;
            if (!m_allAssets.TryGetAsset(assetId, out chwAsset))
                return false;

            return GetControlHeadType(chwAsset.Swid) != null;
        }

        /// <summary>
        /// Maps each supported Swid to the window class opened for it; any other value returns
        /// null, which HasControlHead reports as no control head.
        /// </summary>
        private System.Type GetControlHeadType(SWID swid)
        {
            switch (swid)
            {
                case SWID.ERDCPhaseII:
                    return typeof(BradaVan.RIOS.CHW.ControlHeads.LadyBug.LadyBug);
                case SWID.SKYTRACIIUI:
                    return typeof(BradaVan.RIOS.CHW.ControlHeads.URC200.URC200);
                case SWID.URC2000:
                    return typeof(BradaVan.RIOS.CHW.ControlHeads.RF5800H.RF5800H);
                case SWID.RIOSLite:
                    return typeof(BradaVan.RIOS.CHW.ControlHeads.RIOSLite.RIOSLite);
                case SWID.SkyTerra100:
                    return typeof(BradaVan.RIOS.CHW.ControlHeads.SkyTerra.SkyTerra);
                case SWID.SmartBug:
                    return typeof(BradaVan.RIOS.CHW.ControlHeads.SmartBug.SmartBug);
                case SWID.SIPPhone:
                    return typeof(BradaVan.RIOS.CHW.ControlHeads.SIPPhone.CHSIPPhone);
                case SWID.SYTAC_CodanCODEC:
                    return typeof(BradaVan.RIOS.CHW.ControlHeads.CodanIP.CodanEventViewer);
                case SWID.ClientOP:
                    return typeof(BradaVan.RIOS.CHW.ControlHeads.LOComputer.RIOSClient_CH);
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Restarts open SIP phone and Codan event viewer windows: for each asset whose Swid maps
        /// to one of those two types, an existing window with the matching LOID is closed and then
        /// reopened through ShowControlHead with the asset name as caption, which sends a fresh
        /// opened message. Assets with no open window are left alone.
        /// </summary>
        public void ReconnectSIPControlHeads()
        {
             
            foreach (Asset item in m_allAssets.Items)
            {

                System.Type chType = GetControlHeadType(item.Swid);
                if (chType == typeof(BradaVan.RIOS.CHW.ControlHeads.SIPPhone.CHSIPPhone))
                {
                    var x = WindowManager.GetControlHeadByAssetIDandLOID(item.AssetID, BradaVan.RIOS.CHWCommon.ControlHeads.LOID.LO_ASTERISK_SIP);
                    if (x != null)
                    {
                        WindowManager.CloseControlHeadByAssetID(item.AssetID);
                        ShowControlHead(item.AssetID, item.AssetName);
                    }
                }

                if (chType == typeof(BradaVan.RIOS.CHW.ControlHeads.CodanIP.CodanEventViewer))
                {
                     var x = WindowManager.GetControlHeadByAssetIDandLOID(item.AssetID, BradaVan.RIOS.CHWCommon.ControlHeads.LOID.LO_CODANLIB);
                     if (x != null)
                     {
                         WindowManager.CloseControlHeadByAssetID(item.AssetID);
                         ShowControlHead(item.AssetID, item.AssetName);
                     }
                }
                   
            }
        }


        void ch_Closed(object sender, EventArgs e)
        {
            // Removes this handler from the window, then sends a message that mirrors the opened
            // one in ShowControlHead and differs only in its closed code.
            BradaVan.RIOS.CHWCommon.ControlHeads.ControlHeadCommon ch = sender as BradaVan.RIOS.CHWCommon.ControlHeads.ControlHeadCommon;
            ch.Closed -= ch_Closed;

            BradaVan.RIOS.CHWCommon.RSCP.TRSCPSpecialWindow winInfo = new BradaVan.RIOS.CHWCommon.RSCP.TRSCPSpecialWindow();

            winInfo.MsgSize = (uint)Marshal.SizeOf(winInfo);
            winInfo.Code = (uint)BradaVan.RIOS.CHWCommon.RSCP.RSCP_CODES.RSCP_SPECIAL_WINDOW_CLOSED; //SCP_VALUE_SPECIAL_RCVD_CLOSE_WINDOW
            winInfo.AssetID = ch.VM.RelatedAsset.CPPID;
            winInfo.LOID = (uint)ch.VM.LOID;
            byte[] buf = BradaVan.RIOS.CHWCommon.RSCP.CommonConversion.StructureToByteArray(winInfo);
            BradaVan.RIOS.CHWCommon.MsgService.Send(buf);
        }

        public void Dispose()
        {
            m_allAssets.AssetChanged -= M_allAssets_AssetChanged;
        }
    }
}
