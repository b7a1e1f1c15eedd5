/*
 * Routes outgoing client traffic through one static hub. Generic module messages are serialized
 * with protobuf and passed to the byte-array overload, which raises OnSendModuleMessage. BSCI
 * bytes go out through OnSendBSCIMessage, and FTS requests through OnLaunchFTSRequest.
 * Control-head, volume, foot-pedal and raw sends go through RscpClient. PTT and audio go through
 * LogonSiteClient, PTTCtrl and RiosScreen. The host must subscribe the events and assign the
 * static client properties before the matching methods are called, since every caller shares this
 * one static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ProtoBuf;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.Audio;
using BradaVan.RIOS.CHWCommon.RSCP;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using BradaVan.RIOS.CHWCommon.Sites;
using bradavan.rios.fts;

namespace BradaVan.RIOS.CHWCommon
{
    public static class MsgService
    {
        /// <summary>
        /// Signature the host implements to carry an already serialized module message to a site
        /// and module.
        /// </summary>
        public delegate void DOnSendModuleMessage(byte[] msg, uint siteID, uint moduleID);
        public static event DOnSendModuleMessage? OnSendModuleMessage;

        public delegate void DOnSendBSCIMessage(byte[] msg, uint siteID);
        public static event DOnSendBSCIMessage? OnSendBSCIMessage;

        public delegate void DOnLaunchFTSRequest(FTS_TransRequest req, Notification_Message nm);
        public static event DOnLaunchFTSRequest? OnLaunchFTSRequest;

        /// <summary>
        /// Convenience overload that sends to AllSites.LogonSiteID.
        /// </summary>
        public static void SendModuleMessage<T>(T msg, UInt32 moduleID)
        {
            SendModuleMessage<T>(msg, AllSites.LogonSiteID, moduleID);
        }

        public static void SendModuleMessage<T>(T msg, Int32 siteId, UInt32 moduleID)
        {
            // 512 is only the starting capacity and the stream grows as needed; ToArray returns
            // just the written bytes, not the whole buffer.
            MemoryStream buf = new MemoryStream(512);
            ProtoBuf.Serializer.Serialize<T>(buf, msg);
            SendModuleMessage(buf.ToArray(), siteId, moduleID);
        }

        public static void SendBSCIMessage(byte[] data, Int32 siteID)
        {
            if (OnSendBSCIMessage != null)
            {
                // The site ID is cast to UInt32 without a check, so a negative value wraps, for
                // example -1 becomes 4294967295.
                OnSendBSCIMessage(data, (UInt32)siteID);
            }
            else
            {
                Log.WriteError(nameof(MsgService), "OnSendBSCIMessage Delegate Not Set.");
            }
        }

        /// <summary>
        /// Every module-message overload ends here; with no subscriber the bytes are not sent and
        /// an error is logged instead.
        /// </summary>
        public static void SendModuleMessage(byte[] data, Int32 siteID, UInt32 moduleID)
        {
            if (OnSendModuleMessage != null)
            {
                OnSendModuleMessage(data, (UInt32)siteID, moduleID);
            }
            else
            {
                Log.WriteError(nameof(MsgService), "SendModuleMessage Delegate Not Set.");
            }
        }

        /// <summary>Sends an encoded STP/FTS PDU (CompoundTypeBase.Encode) as its bytes.</summary>
        public static void SendModuleMessage(BradaVan.Global.Prot.IBuffer data, Int32 siteID, UInt32 moduleID)
        {
            // Flattens the protocol buffer to a byte array so it can take the same event path as
            // protobuf messages.
            SendModuleMessage(data.ToArray(), siteID, moduleID);
        }

        ///<summary>Sends a message to a control head given by the LOID</summary>
        public static void SendLOMessage(Byte[] data, AssetID assetID, LOID loid)
        {
            byte[] buf;
            TRSCPSpecialWindowData msg;
            int bufSize;

            msg = new TRSCPSpecialWindowData();
            // The header's marshaled size marks where the payload starts; if the header marshals
            // to 24 bytes, a 100-byte payload gives MsgSize 124.
            bufSize = Marshal.SizeOf(msg);
            msg.MsgSize = (uint)(bufSize + data.Length);
            msg.Code = 31;
            msg.AssetID = assetID.CPPID;
            msg.LOID = (uint)loid;

            buf = CommonConversion.StructureToByteArray(msg);
            // Array.Resize keeps the header bytes and extends the array so the payload can be
            // copied in right after them.
            Array.Resize(ref buf, bufSize + data.Length);
            Array.Copy(data, 0, buf, bufSize, data.Length);
            RscpClient.Send(buf);
        }

        /// Sends this ptt state to the sites
        public static void SendChannelPttState(UInt32 netID, List<AssetID> destAssets, Boolean down, UInt32 currentAssetID)
        {
            LogonSiteClient.SendChannelPttState(netID, destAssets, down, currentAssetID);
        }

        /// Sends this audio block to the sites
        public static void SendAudioBlock(UInt32 netID, byte[] buf)
        {
            LogonSiteClient.SendAudioBlock(netID, buf);
        }

        /// Call this when a ptt button was pressed.
        public static void ChannelPtt(UInt32 netId, Boolean down)
        {
            // A true value counts as a press and false as a release; both are passed on to the
            // PTTControl held in PTTCtrl.
            if (down)
            {
                PTTCtrl.OnChannelPttDown(netId);
            }
            else
            {
                PTTCtrl.OnChannelPttUp(netId);
            }
        }

        /// <summary>
        /// These static properties are set from outside; the methods here read them directly when
        /// sending.
        /// </summary>
        public static RSCPClient? RscpClient { get; set; }
        public static RIOSSiteClient? LogonSiteClient { get; set; }

        public static PTTControl? PTTCtrl { get; set; }
        public static PTTControl? PTTCtrlForBothMixer { get; set; }

        public static PTTControl? PTTCtrlForInstantRecall { get; set; }


        /// <summary>
        /// Ask RSCP to set the net's volume
        /// </summary>
        public static void SetNetVolume(UInt32 netId, Double volumeValue)
        {
			RscpClient.Send_SetNetVolume(netId, volumeValue);
        }

        public static void Send(byte[] data)
        {
			RscpClient.Send(data);
		}

		public static void SetFootPedalChannel(uint netId)
        {
            RscpClient.Send_SetFootPedalChannel(netId);
        }

        ///<summary>Sends a button push event to a control button</summary>
        ///<param name="assetID">the assetid of the control button</param>
        ///<param name="pttDown">push or release the ptt button</param>
        public static void AssetPtt(uint assetID, bool pttDown)
        {
            // Same press/release split as ChannelPtt, but keyed by asset ID and handed to
            // RiosScreen.
            if (pttDown)
            {
                RiosScreen.Msg_AssetPttDown(assetID);
            }
            else
            {
                RiosScreen.Msg_AssetPttUp(assetID);
            }
        }


		public static void LaunchFTSRequest(FTS_TransRequest req, Notification_Message nm)
		{
			// Unlike the other event-based senders, a missing subscriber is not logged here; the
			// request is simply not forwarded.
			if (OnLaunchFTSRequest != null)
			{
				OnLaunchFTSRequest(req, nm);
			}
		}
	}
}
