using System;
using System.Runtime.InteropServices;

namespace BradaVan.RIOS.CHWCommon.RSCP {
    /// <summary>Commands of a media session (RSCP_MEDIA_SESSION_COMMAND).</summary>
    public enum MediaSessionCommands : uint {
        StartVideo = 0,
        AddAssets = 1,
        RefreshVideo = 2,
        ShowVideo = 4,
    } // MediaSessionCommands

    /// <summary>
    /// The in-process RSCP link to the console screen: builds RSCP frames ({MsgSize, Code} header and
    /// body) and hands them to OnSendRSCPMessage, which the program start wires to the screen.
    /// </summary>
    public class RSCPClient {
        public delegate void DOnSendRSCPMessage(byte[] mbuf);
        public event DOnSendRSCPMessage OnSendRSCPMessage;

        public void Send(byte[] data) {
            OnSendRSCPMessage?.Invoke(data);
        }

        public void Send_MediaSessionCommand(Guid sessionGuid, uint commandCode, uint assetID) {
            TRSCP_MediaSession_Command msg = new TRSCP_MediaSession_Command();
            msg.MsgSize = (uint)Marshal.SizeOf(msg);
            msg.Code = (uint)RSCP_CODES.RSCP_MEDIA_SESSION_COMMAND;
            msg.CommandCode = commandCode;
            msg.AssetID = assetID;
            msg.guid = sessionGuid.ToByteArray();
            Send(CommonConversion.StructureToByteArray(msg));
        }

        /// <summary>Keys (down) or releases an asset's transmitter from the console (RSCP_PTT).</summary>
        public void SendPTTMessage(uint assetID, bool down) {
            TRSCPPTT msg = new TRSCPPTT();
            msg.MsgSize = (uint)Marshal.SizeOf(msg);
            msg.Code = (uint)RSCP_CODES.RSCP_PTT;
            msg.AssetID = assetID;
            msg.Down = down;
            Send(CommonConversion.StructureToByteArray(msg));
        }

        public void Send_SetNetVolume(uint netId, double volume) {
            TRSCP_Set_Net_Volume msg = new TRSCP_Set_Net_Volume();
            msg.MsgSize = (uint)Marshal.SizeOf(msg);
            msg.Code = (uint)RSCP_CODES.RSCP_SET_NET_VOLUME;
            msg.NetId = netId;
            msg.NetVolume = volume;
            Send(CommonConversion.StructureToByteArray(msg));
        }

        public void Send_SetFootPedalChannel(uint netId) {
            byte[] buf = new byte[12];
            CommonConversion.Int32ToBytes((uint)buf.Length, buf, 0);
            CommonConversion.Int32ToBytes((uint)RSCP_CODES.RSCP_SET_FOOTPEDAL_CHANNEL, buf, 4);
            CommonConversion.Int32ToBytes(netId, buf, 8);
            Send(buf);
        }
    } // RSCPClient

    /// <summary>The program's one RSCP link (MsgService.RscpClient), for callers without their own.</summary>
    public static class RscpClient {
        public static void Send(byte[] data) {
            MsgService.RscpClient.Send(data);
        }

        public static void Send_MediaSessionCommand(Guid sessionGuid, uint commandCode, uint assetID) {
            MsgService.RscpClient.Send_MediaSessionCommand(sessionGuid, commandCode, assetID);
        }
    } // RscpClient
} // BradaVan.RIOS.CHWCommon.RSCP
