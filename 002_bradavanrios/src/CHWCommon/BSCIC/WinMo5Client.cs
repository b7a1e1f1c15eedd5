/*
 * Keeps a client-side mirror of a RIOS site's ports and nets, and turns local actions into BSCI
 * binary messages sent through a BSCIClient. Ports, nets and disconnected ports live in static
 * dictionaries, so every instance reads and writes the same tables. Server events arrive through
 * the virtual Event_ methods. CI updates create local ports and fill in their names; net updates
 * rebuild entries in ServerNets and record this asset's receive and LFD groups; media and audio
 * blocks are re-raised as events. Event_FinishedCIUpdates must run before anything that reads
 * MyAssetID, because that call is what looks up the asset's own port.
 */
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon.BSCI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using TNetMember = BradaVan.RIOS.CHWCommon.RSCP.TLegacyNetMember;

namespace BradaVan.RIOS.CHWCommon.BSCIC
{

    class WinMo5Client
    {

        /// <summary>
        /// Shared by all instances and keyed by 32-bit port ID, whose upper 16 bits are the site.
        /// </summary>
        public static Dictionary<uint, RIOSServerPort> ServerPorts = new Dictionary<uint, RIOSServerPort>();
        public static Dictionary<uint, RIOSTalkGroup> ServerNets = new Dictionary<uint, RIOSTalkGroup>();
        /// <summary>
        /// Holds ports that appear in net updates but belong to another site. They are kept apart
        /// from ServerPorts and flagged as non-local.
        /// </summary>
        public static Dictionary<uint, RIOSServerPort> DisconnectedPorts = new Dictionary<uint, RIOSServerPort>();
        public static Dictionary<ushort, RIOSSiteClient> SiteCollection = new Dictionary<ushort, RIOSSiteClient>();

        private BSCIClient mBSCIClient = null;
        public BSCIClient BSCIC { get { return mBSCIClient; } }

        public uint SiteID { get; set; }

        /// <summary>
        /// the number of RIOSports on this RIOSSite
        /// </summary>
        public ushort NumPorts;
        public ushort NumNets;
        /// <summary>
        /// port object of the CHW
        /// </summary>
        private RIOSServerPort m_myAssetPort;
        /// <summary>
        /// Counter for net IDs generated in CreateServerNet. It starts at 0 and grows by one for
        /// each generated net.
        /// </summary>
        protected uint NetIDIndex;
        private Dictionary<uint, TVideoStream> m_VideoStreams;

        /// <summary>
        /// Four receive-group slots filled by Event_NetUpdate from the digit in the group name,
        /// with '1' through '4' mapping to indexes 0 through 3.
        /// </summary>
        public RIOSTalkGroup[] RN_RX;
        public RIOSTalkGroup RN_LFD;
        public RIOSTalkGroup MyDConnectGroup;

        /// <summary>
        /// Configuration item codes recognised by CIUpdateReceived; any other code is only logged.
        /// </summary>
        const uint CI_SCREEN_PORT_NAME = 0x10002;
        const uint CI_SCREEN_PROFILE_NAME = 0x10005;
        const uint CI_ASSET_IN_USE = 0x20003;
        const uint CI_VIDEO_SOURCE_NAME = 0x10208;
        string ls = "winmo";
        public delegate void VideoStreamsChange(WinMo5Client site);

        public event VideoStreamsChange evtVideoStreamsChange;

        public uint MyRXNetID { get; set; }
        public uint MyVRXNetID { get; set; }
        public uint MyGRXNetID { get; set; }
        public uint MyLFDNetID { get; set; }

        public delegate void dlgReceivingAudio(WinMo5Client site, TRIOS_AudioBlock rab);
        /// <summary>
        /// occurs when an audio block is received
        /// </summary>
        public event dlgReceivingAudio evtReceivingAudio;

        public delegate void DisplayVideoFrameDelegate(WinMo5Client site, TRIOS_MediaBlock rvb);

        public event DisplayVideoFrameDelegate OnBSCIVideoFrameEvent;

        public delegate void dlgSendingVideo(WinMo5Client site, TRIOS_MediaBlock rvb);

        public event dlgSendingVideo evtSendingVideo;

        /// <summary>
        /// RN_LFD and the RN_RX slots start empty and are filled only as matching net updates
        /// arrive.
        /// </summary>
        public WinMo5Client(uint siteId, BSCIClient c)
        {
            this.SiteID = siteId;
            mBSCIClient = c;

            m_VideoStreams = new Dictionary<uint, TVideoStream>();
            RN_RX = new RIOSTalkGroup[4];
            RN_LFD = null;
            MyDConnectGroup = null;
        }

        public delegate void OnFinishedCIUpdate(WinMo5Client site);
        public event OnFinishedCIUpdate FinishedCIUpdates;


        private enum AUDIO
        {
            AUDIO_START = 0,
            AUDIO_END,
        };


        /**
        * This will get the LFD NetID from the RN_LFD object, so have to make sure that the 
        * LFD object is created first - which is done during CI Updates from the CHW4000.
        * 
        * @return NetID of the LFD of this asset (0 if LFD object non-exist)
        */
        public uint GetMyLFDNetID()
        {
            if (RN_LFD != null)
            {
                return RN_LFD.NetID;
            }
            return 0;
        }

        #region basic Server functions like sending requests
        /// <summary>
        /// adds a port to a net configuration. If the object is not a member of our site, it is put in the DisconnectedPort collection
        /// </summary>
        /// <param name="NetID">net in question</param>
        /// <param name="PortID"></param>
        protected void AddPortToNet(uint NetID, uint PortID)
        {
            RIOSServerPort addPort = null;
            // Updates for unknown nets are ignored; the net must already exist through
            // CreateServerNet.
            if (ServerNets.ContainsKey(NetID))
            {
                addPort = AddGlobalServerPort(PortID);
                // AddGlobalServerPort returns null for ports whose site differs from SiteID, so
                // such ports become disconnected-port entries instead.
                if (addPort == null)
                    addPort = AddDisconnectedPort(PortID);
                RIOSTalkGroup prgroup = ServerNets[NetID];
                ServerNets[NetID].Members.Add(addPort);
                // Only PTT-summing and LFD membership marks a port as in a talk group.
                // Event_NetUpdate clears the flag when such a net is replaced.
                if (prgroup.NetUpdate.Type == (byte)NET_TYPE.NT_PTT_SUMMING ||
                    prgroup.NetUpdate.Type == (byte)NET_TYPE.NT_LFD)
                {
                    addPort.InTalkGroup = true;
                }
            }
        }

        /// <summary>
        /// removes the given port from the given net
        /// </summary>
        /// <param name="NetID"></param>
        /// <param name="PortID"></param>
        protected void RemovePortFromNet(uint NetID, uint PortID)
        {
            if (ServerNets.ContainsKey(NetID))
            {
                // Matches on port ID and skips null entries in the member list.
                RIOSServerPort p = ServerNets[NetID].Members.Find(m => m != null && m.ID == PortID);
                ServerNets[NetID].Members.Remove(p);
            }
        }
        protected void RemoveNet(uint NetID)
        {
            ServerNets.Remove(NetID);
        }

        protected RIOSServerPort AddLocalServerPort(ushort siteID, ushort portNum)
        {
            // Packs site and port number into one ID, so site 3 with port 12 gives 0x0003000C.
            uint port = ((uint)siteID << 16) + (uint)portNum;
            return AddLocalServerPort(port);
        }
        /// <summary>
        /// creates a RIOS port object on the RIOSSite. This always makes a local port. The port is not added to the LFD
        /// </summary>
        /// <param name="PortId"></param>
        /// <returns></returns>
        protected RIOSServerPort AddLocalServerPort(uint PortId)
        {
            // Ports of other sites are refused with null, which callers take as the sign to treat
            // the port as foreign.
            if (PortId >> 16 != this.SiteID)
                return null; // no op 

            // An existing port is returned unchanged, so repeated CI updates reuse one object.
            if (ServerPorts.ContainsKey(PortId) == false)
            {
                RIOSServerPort toRet = new RIOSServerPort();
                toRet.ID = PortId;
                toRet.Priority = 10;
                toRet.Type = 2;
                toRet.InPTTState = false;
                ServerPorts.Add(PortId, toRet);
                return toRet;
            }
            return ServerPorts[PortId];
        }

        /// <summary>
        /// creates a server net and return its NetID
        /// </summary>
        /// <param name="NetName"></param>
        /// <returns></returns>
        protected uint CreateServerNet(uint ServerNetID, NET_TYPE NetType, string NetName)
        {
            RIOSTalkGroup theNet = new RIOSTalkGroup();
            theNet.NetUpdate = new TBSCI_NetUpdate();
            theNet.NetName = NetName;
            theNet.NetUpdate.NumMembers = 0;
            theNet.NetUpdate.Type = (byte)NetType;
            // A nonzero ServerNetID is taken as the server's own ID. Zero asks for a local ID
            // built from the site and the counter, so site 3 with counter 5 gives 0x00030005.
            if (ServerNetID > 0)
                theNet.NetID = ServerNetID;
            else
                theNet.NetID = (this.SiteID << 16) + (NetIDIndex++);
            // An existing entry under the same ID is kept and the new object is discarded, though
            // the ID is still returned.
            if (!ServerNets.ContainsKey(theNet.NetID))
                ServerNets.Add(theNet.NetID, theNet);
            return theNet.NetID;
        }
        #endregion

        #region Audio and Video
        /// <summary>
        /// sends a generic primitive for either video or configuration 
        /// set the rvb.MediaFlags to be either TBSCI_MediaBlock.MEDIA_DATAREQ or TBSCI_MediaBlock.MEDIA_DATAREQ
        /// </summary>
        /// <param name="rvb">real media block</param>
        public void Send_MediaBlock(TRIOS_MediaBlock rvb)
        {       
            // Listeners see the block before it is serialised and sent.
            if (evtSendingVideo != null)
                evtSendingVideo.Invoke(this, rvb);
            TBSCI_MediaBlock tvb;
            tvb = new TBSCI_MediaBlock();
            uint headersize = (uint)Marshal.SizeOf(tvb);
            tvb.Code = (int)BSCI_MESSAGE_CODES.BSCI_MEDIA_BLOCK;
            // MsgSize counts mediaSize bytes, which are copied in after the header.
            tvb.MsgSize = headersize + (uint)rvb.mediaSize;
            tvb.sourceNetId = rvb.sourceNetId;
            tvb.sourcePort = rvb.sourcePort;
            tvb.MediaFlags = rvb.MediaFlags;
            tvb.Timestamp = 0;
            // Header and media payload go out as one contiguous buffer: the header first, then
            // mediaSize bytes taken from mediaBuffer starting at mediaBufferOffset.
            byte[] toBuff = new byte[(int)headersize + rvb.mediaSize];
            MarshalUtils.StructureToByteArray(tvb, toBuff, 0);
            System.Buffer.BlockCopy(rvb.mediaBuffer, (int)rvb.mediaBufferOffset, toBuff, (int)headersize, rvb.mediaSize);
            mBSCIClient.Send(toBuff, toBuff.Length, BSCI_MESSAGE_CODES.BSCI_MEDIA_BLOCK);
        }

        public void Send_GPSLocation(TLegacyGPSLocation lloc)
        {
            TBSCI_MediaBlock tvb;
            tvb = new TBSCI_MediaBlock();
            uint headersize = (uint)Marshal.SizeOf(tvb);
            byte[] bodyBuff = MarshalUtils.StructureToByteArray(lloc);
            tvb.Code = (int)BSCI_MESSAGE_CODES.BSCI_MEDIA_BLOCK;
            tvb.MsgSize = headersize + (uint)bodyBuff.Length;
            tvb.sourceNetId = 0;
            // MyAssetID reads the asset port, which exists only after Event_FinishedCIUpdates.
            tvb.sourcePort = MyAssetID;
            tvb.MediaFlags = 0x584;
            tvb.Timestamp = 0;
            byte[] toBuff = MarshalUtils.StructureToByteArray(tvb);
            // Header and GPS body are sent by two separate Send calls, header first; MsgSize
            // already includes the body length.
            mBSCIClient.Send(toBuff);
            mBSCIClient.Send(bodyBuff);

        }
        public void Send_VideoFeedRequest(uint srcNetID, uint srcPortID, bool StreamOn)
        {
            TBSCI_MediaBlock tvb;
            tvb = new TBSCI_MediaBlock();
            // The message code alone selects starting or stopping the feed; the flags are the same
            // in both cases.
            if (StreamOn) tvb.Code = 0x32;
            else tvb.Code = 0x33;
            tvb.sourceNetId = srcNetID;
            tvb.sourcePort = srcPortID;
            byte TS_Level = 0;
            // TS_Level occupies bits 16 and up of MediaFlags, so a value of 0 adds nothing.
            tvb.MediaFlags = TBSCI_MediaBlock.MEDIA_VIDEOREQ | (((uint)TS_Level) << 16) | TBSCI_MediaBlock.MEDIA_SCREEN | TBSCI_MediaBlock.MEDIA_CPM_UIDATA;
            tvb.MsgSize = (uint)Marshal.SizeOf(tvb);
            byte[] toBuff = MarshalUtils.StructureToByteArray(tvb);
            mBSCIClient.Send(toBuff, toBuff.Length, (BSCI_MESSAGE_CODES)tvb.Code);
        }
        public void Send_VideoListReq()
        {
            // Clears the cached stream list before asking for a new one, so entries are rebuilt by
            // later UpdateVideoStreamRecord calls.
            m_VideoStreams.Clear();
            TBSCI_MediaBlock tvb;
            tvb = new TBSCI_MediaBlock();
            tvb.Code = 0x34;
            tvb.sourceNetId = 0;
            tvb.sourcePort = 0;
            tvb.MsgSize = (uint)Marshal.SizeOf(tvb);
            byte TS_Level = 0;
            tvb.MediaFlags = TBSCI_MediaBlock.MEDIA_VIDEOREQ | (((uint)TS_Level) << 16) | TBSCI_MediaBlock.MEDIA_SCREEN | TBSCI_MediaBlock.MEDIA_CPM_UIDATA;
            byte[] toBuff = MarshalUtils.StructureToByteArray(tvb);
            mBSCIClient.Send(toBuff, toBuff.Length, BSCI_MESSAGE_CODES.BSCI_MEDIA_LASTBLOCK);


        }
        /// <summary>
        /// sends an audio block to the HW4000. This is
            /// a basic audio block message construction function. 
            /// </summary>
            /// <param name="SrcNetID"></param>
            /// <param name="SrcPortID"></param>
            /// <param name="buf"></param>
            /// <param name="bsize"></param>
        public void Send_AudioBlock(uint SrcNetID, uint SrcPortID, byte[] buf, int bsize)
        {
            TBSCI_AudioBlock tab;
            tab = new TBSCI_AudioBlock();
            tab.Code = (int)(BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK);
            // The header on the wire is three bytes shorter than the marshalled structure.
            uint headersize = (uint)(Marshal.SizeOf(tab) - 3);
            tab.MsgSize = headersize + (uint)bsize;
            tab.sourceNetId = SrcNetID;
            tab.sourcePortId = SrcPortID;
            tab.StreamID = 0;
            byte[] toBuff = MarshalUtils.StructureToByteArray(tab);
            // Moves the 8 bytes at offsets 12–19 down to 9–16, closing a 3-byte gap at 9–11. The
            // payload copied in at headersize then overwrites the three leftover trailing bytes.
            System.Buffer.BlockCopy(toBuff, 12, toBuff, 9, 8);
            byte[] buff = new byte[(int)headersize + bsize];
            toBuff.CopyTo(buff, 0);
            System.Buffer.BlockCopy(buf, 0, buff, (int)headersize, bsize);
            mBSCIClient.Send(buff, buff.Length, BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK);
        }

        /// <summary>
        /// tells the server whether this asset is talking on the given net
        /// </summary>
        public void Send_AudioActiveState(uint netID, uint destPortID, bool talking)
        {
            TBSCI_AudioActive taa;
            taa = new TBSCI_AudioActive();
            taa.MsgSize = (uint)Marshal.SizeOf(taa);
            taa.Code = 11;
            taa.NetID = netID;
            taa.DestPortID = destPortID;
            // Action is 0 when talking and 1 when not.
            taa.Action = talking ? 0u : 1u;
            byte[] toBuff = MarshalUtils.StructureToByteArray(taa);
            mBSCIClient.Send(toBuff, toBuff.Length, BSCI_MESSAGE_CODES.BSCI_AUDIO_ACTIVE);
        }
        #endregion

        #region Net requests
        public void Send_ChangePos(uint NetID, uint PortID, uint NewPos)
        {
            TBSCI_NetChangePos tcp;
            tcp = new TBSCI_NetChangePos();
            tcp.Code = 15;
            tcp.MsgSize = (uint)Marshal.SizeOf(tcp);
            tcp.NetID = NetID;
            tcp.PortID = PortID;
            tcp.NewPos = NewPos;
            byte[] toBuff = MarshalUtils.StructureToByteArray(tcp);
            mBSCIClient.Send(toBuff, toBuff.Length, BSCI_MESSAGE_CODES.BSCI_NET_CHANGE_POS);
        }

        /// <summary>
        /// sends the net update message followed by its members
        /// </summary>
        /// <param name="RIOSNet"></param>
        public void SendNetUpdate(RIOSTalkGroup RIOSNet)
        {
            // The buffer size comes from the stored MsgSize, not from the member count, so MsgSize
            // must already cover the header plus NumMembers entries.
            uint msgSize = RIOSNet.NetUpdate.MsgSize;
            uint headersize = (uint)Marshal.SizeOf(RIOSNet.NetUpdate);
            // The member size is read from Members[0], so the net needs at least one member.
            uint membersize = (uint)Marshal.SizeOf(RIOSNet.Members[0]);
            byte[] toBuff = new byte[(int)msgSize];
            MarshalUtils.StructureToByteArray(RIOSNet.NetUpdate).CopyTo(toBuff, 0);
            int errors = 0;
            for (int i = 0; i < RIOSNet.NetUpdate.NumMembers; i++)
            {
                try
                {
                    byte[] memberBuff = MarshalUtils.StructureToByteArray(RIOSNet.Members[i]);
                    // Members are packed back to back after the header. With a 40-byte header and
                    // 12-byte members, member 2 starts at byte 64.
                    int offset = (int)(headersize + i * (long)membersize);
                    System.Buffer.BlockCopy(memberBuff, 0, toBuff, offset, memberBuff.Length);
                }
                catch (Exception ex)
                {
                    Log.WriteException(ls, ex);
                    errors++;
                }
            }
            // If any member fails to serialise, the whole message is dropped after logging.
            if (errors == 0)
                mBSCIClient.Send(toBuff, toBuff.Length, (BSCI_MESSAGE_CODES)RIOSNet.NetUpdate.Code);
        }

        public void Send_CreateNetRequest(NET_TYPE NetType, string NetName, List<RIOSServerPort> NetPorts)
        {
            // Only ID and Type are copied; every member goes out with priority 0.
            List<TNetMember> members = new List<TNetMember>(NetPorts.Count);
            foreach (RIOSServerPort port in NetPorts)
            {
                TNetMember member;
                member = new TNetMember();
                member.ID = port.ID;
                member.Type = port.Type;
                member.Priority = 0;
                members.Add(member);
            }
            mBSCIClient.CreateNet(NetType, NetName, members);
        }

        public bool Send_AddPortToNetRequest(uint NetID, List<TNetMember> ports)
        {
            // This request method and the ones after it hand off to BSCIClient and return true
            // without checking any result.
            mBSCIClient.AddAssetsToNet(NetID, ports, 255);
            return true;
        }

        public bool Send_ChangeNetNameRequest(uint NetID, string newName)
        {
            mBSCIClient.ChangeNetName(NetID, newName);
            return true;
        }

        public bool Send_RemovePortFromNetRequest(uint NetID, List<TNetMember> ports)
        {
            mBSCIClient.RemoveAssetsFromNet(NetID, ports);
            return true;
        }

        public bool Send_RemoveNetRequest(uint NetID)
        {
            mBSCIClient.RemoveNet(NetID);
            return true;
        }
        #endregion

        /// <summary>
        /// Reads the port found by Event_FinishedCIUpdates; before that call there is no port to
        /// read.
        /// </summary>
        protected uint MyAssetID
        {
            get { return m_myAssetPort.ID; }
        }

        #region Events from the server
        public virtual void Event_NetUpdate(RIOSTalkGroup RIOSNet)
        {
            if (ServerNets == null)
                return;

            // A receive or LFD group that lists members but not this asset is dropped entirely.
            // One with no members falls through to the ServerNets update.
            if (RIOSNet.NetUpdate.Type == (byte)NET_TYPE.NT_RXGROUP || RIOSNet.NetUpdate.Type == (byte)NET_TYPE.NT_LFD)
            {
                if (RIOSNet.Members.Count > 0)
                {
                    if (!RIOSNet.PortInNet(MyAssetID))
                        return;
                    // The group is recorded as this asset's own only when the asset is its first
                    // member.
                    if (MyAssetID == RIOSNet.Members[0].ID)
                    {
                        NET_TYPE netType = (NET_TYPE)RIOSNet.NetUpdate.Type;
                        switch (netType)
                        {
                            case NET_TYPE.NT_RXGROUP:
                                // '1' through '4' give slots 0–3. A '0' wraps the byte to 255 and
                                // is rejected by the range check.
                                byte rxIndex = (byte)(RIOSNet.NetUpdate.Name[2] - (byte)'1');
                                if (rxIndex < 4)
                                    RN_RX[rxIndex] = RIOSNet;
                                break;
                            case NET_TYPE.NT_LFD:
                                RN_LFD = RIOSNet;
                                break;
                            case NET_TYPE.NT_DCONNECT:
                                MyDConnectGroup = RIOSNet;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            else if (RIOSNet.NetUpdate.Type == (byte)NET_TYPE.NT_VRXGROUP || RIOSNet.NetUpdate.Type == (byte)NET_TYPE.NT_GRXGROUP)
            {
                // Video and group receive nets are never stored in ServerNets.
                return;
            }

            if (ServerNets.ContainsKey(RIOSNet.NetID))
            {
                RIOSTalkGroup oldNet = ServerNets[RIOSNet.NetID];
                // Ports of a replaced LFD or PTT-summing net lose their talk-group flag.
                // AddPortToNet sets it again for ports that are still listed.
                if (RIOSNet.NetUpdate.Type == (byte)NET_TYPE.NT_LFD ||
                    RIOSNet.NetUpdate.Type == (byte)NET_TYPE.NT_PTT_SUMMING)
                {
                    foreach (RIOSServerPort port in oldNet.Members)
                    {
                        port.InTalkGroup = false;
                    }
                }
                // The old entry is always removed first, so an update with NumMembers of 0 deletes
                // the net.
                RemoveNet(oldNet.NetID);
            }
            if (RIOSNet.NetUpdate.NumMembers > 0)
            {
                // Passing the update's own NetID keeps the server's ID. Members are re-added by
                // ID, so the stored net holds port objects from ServerPorts or DisconnectedPorts,
                // not the ones carried by the update.
                uint newNetID = CreateServerNet(RIOSNet.NetID, (NET_TYPE)RIOSNet.NetUpdate.Type, RIOSNet.NetName);
                foreach (RIOSServerPort port in RIOSNet.Members)
                {
                    AddPortToNet(newNetID, port.ID);
                }
            }
        }

        public Dictionary<uint, TVideoStream> VideoStreams
        {
            get { return m_VideoStreams; }
        }

        public virtual void Event_DataRequest(TRIOS_DataRequest dr)
        {
        }

        public virtual void Event_CIUpdate(uint updatePort, TCFGItem ci)
        {
            // Splits the port ID into site (upper 16 bits) and port number (lower 16 bits).
            ushort siteID = (ushort)(updatePort >> 16);
            ushort portNum = (ushort)(updatePort & 0xFFFF);
            // AddLocalServerPort creates the port if it is missing and returns null for another
            // site's port, so updates for foreign ports are ignored.
            if (ServerPorts != null && AddLocalServerPort(siteID, portNum) != null)
            {
                CIUpdateReceived(updatePort, ci);
            }
        }

        public void CIUpdateReceived(uint updatePort, TCFGItem ci)
        {
            ushort siteID = (ushort)(updatePort >> 16);
            ushort portNum = (ushort)(updatePort & 0xFFFF);
            string msg = string.Format("CI-Update: Port={0}.{1}, Item={2:x}", siteID, portNum, ci.GetItemCode());
            LogMessage(msg);
            RIOSServerPort port = GetLocalServerPort(updatePort);
            if (port != null)
            {
                // Each handled item returns immediately, so reaching the log line means the code
                // was not recognised.
                switch (ci.GetItemCode())
                {
                    case CI_SCREEN_PORT_NAME:
                        string portName = ci.GetStr("");
                        port.PortName = portName;
                        return;
                    case CI_SCREEN_PROFILE_NAME:
                        string profileName = ci.GetStr("");
                        port.ProfileName = profileName;
                        return;
                    case CI_ASSET_IN_USE:
                        int activeState = ci.GetInt(0);
                        port.ActiveState = activeState;
                        LogMessage(string.Format("Port: {0} = {1}", updatePort & 0xFFFF, activeState));
                        return;
                    case CI_VIDEO_SOURCE_NAME:
                        // With no string value, the port's own ToString becomes the stream name.
                        port.StreamName = ci.GetStr(port.ToString());
                        return;
                }
                LogMessage(string.Format("Unhandled CI Update CIID == {0}", ci.GetItemCode()));
            }
        }

        private void LogMessage(string v)
        {
        }

        public void Event_LogonComplete()
        {
            LogMessage("LOGON COMPLETE");
            string aliases = GetAliasList();
            LogMessage(aliases);
        }

        public string GetAliasList()
        {
            StringBuilder sb = new StringBuilder();
            foreach (RIOSServerPort port in ServerPorts.Values)
            {
                // Only port numbers below 1000 are listed. Port 0x00020005 with profile "X" yields
                // "A 2.5 X ", and its first sub ID adds a line "A 2.5.1" followed by that sub ID.
                if ((port.ID & 0xFFFF) < 1000)
                {
                    string line = string.Format("A {0}.{1} {2} ", port.ID >> 16, port.ID & 0xFFFF, port.ProfileName);
                    sb.AppendFormat("{0}\n", line);
                    if (port.SubIDs.Count > 0)
                    {
                        for (int i = 0; i < port.SubIDs.Count; i++)
                        {
                            string subLine = string.Format("A {0}.{1}.{2} {3} ", port.ID >> 16, port.ID & 0xFFFF, i + 1, port.SubIDs[i]);
                            sb.AppendFormat("{0}\n", subLine);
                        }
                    }
                }
            }
            return sb.ToString();
        }

        public RIOSServerPort AddDisconnectedPort(uint PortID)
        {
            // Returns the existing entry for a known ID, so each foreign port has a single object.
            if (DisconnectedPorts.ContainsKey(PortID))
                return DisconnectedPorts[PortID];
            RIOSServerPort toRet = new RIOSServerPort();
            toRet.ID = PortID;
            toRet.InPTTState = false;
            toRet.Priority = 10;
            toRet.Type = 2;
            toRet.IsLocal = false;
            DisconnectedPorts.Add(PortID, toRet);
            return toRet;
        }

        public virtual void Event_FinishedCIUpdates()
        {
            // Resolves this asset's own port from the ID the BSCIClient reports; until this runs,
            // MyAssetID has no port to read.
            m_myAssetPort = GetLocalServerPort(mBSCIClient.MyAssetID);
            if (FinishedCIUpdates != null)
                FinishedCIUpdates.Invoke(this);
        }

        public virtual void Event_AudioBlock(TRIOS_AudioBlock rab)
        {
            if (evtReceivingAudio != null)
                evtReceivingAudio.Invoke(this, rab);
        }

        public void UpdateVideoStreamRecord(TRIOS_MediaBlock rvb, StreamDirection sd, string StreamName)
        {
            uint sourcePort = rvb.sourcePort;
            TVideoStream stream = null;
            // Streams are keyed by source port, so there is one entry per source and each new
            // frame overwrites the last.
            if (m_VideoStreams.ContainsKey(sourcePort))
                stream = m_VideoStreams[sourcePort];
            string streamName;
            // The name comes from the known port's StreamName, then from port.ToString(), and only
            // for unknown ports from the passed-in name.
            if (ServerPorts.ContainsKey(rvb.sourcePort))
            {
                RIOSServerPort port = ServerPorts[rvb.sourcePort];
                if (port.StreamName != "")
                    streamName = port.StreamName;
                else
                    streamName = port.ToString();
            }
            else
            {
                streamName = StreamName;
            }
            if (stream == null)
            {
                stream = new TVideoStream();
                stream.Direction = sd;
                stream.LastFrame = new TRIOS_MediaBlock();
                stream.LastFrame.sourceNetId = rvb.sourceNetId;
                stream.LastFrame.sourcePort = rvb.sourcePort;
                stream.LastFrame.StreamName = streamName;
                // LastFrame takes the array reference plus size and offset rather than copying the
                // bytes.
                stream.LastFrame.mediaBuffer = rvb.mediaBuffer;
                stream.LastFrame.mediaSize = rvb.mediaSize;
                stream.LastFrame.mediaBufferOffset = rvb.mediaBufferOffset;
                stream.LastFrameTimestamp = DateTime.Now;
                m_VideoStreams.Add(stream.LastFrame.sourcePort, stream);
            }
            else
            {
                stream.Direction = sd;
                stream.LastFrame.sourceNetId = rvb.sourceNetId;
                stream.LastFrame.sourcePort = rvb.sourcePort;
                stream.LastFrame.StreamName = streamName;
                stream.LastFrame.mediaBuffer = rvb.mediaBuffer;
                stream.LastFrame.mediaSize = rvb.mediaSize;
                stream.LastFrame.mediaBufferOffset = rvb.mediaBufferOffset;
                stream.LastFrameTimestamp = DateTime.Now;
            }
            // The change event fires for every frame, whether the stream is new or not.
            if (evtVideoStreamsChange != null)
                evtVideoStreamsChange.Invoke(this);
        }

        public string GetVideoStreamName(uint sourcePortID)
        {
            // Fallback name used when the port is unknown, built from the upper 16 bits and the
            // masked low bits of the ID.
            string name = string.Format("{0}.{1}", sourcePortID >> 16, sourcePortID & 0xFFF);
            RIOSServerPort port = GetGlobalServerPort(sourcePortID);
            if (port != null)
            {
                if (port.StreamName != "")
                    name = port.StreamName;
                else
                    name = port.ToString();
            }
            return name;
        }

        public virtual void Event_VideoFrame(TRIOS_MediaBlock rvb)
        {
            // Only frames from video receive groups are recorded and forwarded; all other frames
            // are dropped.
            if (rvb.NetType == (byte)NET_TYPE.NT_VRXGROUP)
            {
                string streamName = GetVideoStreamName(rvb.sourcePort);
                UpdateVideoStreamRecord(rvb, StreamDirection.StreamDown, streamName);
                if (OnBSCIVideoFrameEvent != null)
                    OnBSCIVideoFrameEvent.Invoke(this, rvb);
            }
        }
        #endregion

        #region RX patches
        public void CreateRXPatch(int RXi, uint portID)
        {
            // RN_RX[RXi] must already have been filled by Event_NetUpdate, and RXi must be 0–3.
            RIOSTalkGroup rxNet = RN_RX[RXi];
            List<TNetMember> members = new List<TNetMember>();
            foreach (RIOSServerPort port in rxNet.Members)
            {
                // Every member except this asset is removed, then portID is added, as two separate
                // requests in that order.
                if (port.ID != MyAssetID)
                {
                    TNetMember member = new TNetMember();
                    member.ID = port.ID;
                    member.Priority = 10;
                    member.Type = 2;
                    members.Add(member);
                }
            }
            Send_RemovePortFromNetRequest(rxNet.NetID, members);
            members.Clear();
            TNetMember newMember = new TNetMember();
            newMember.ID = portID;
            newMember.Priority = 10;
            newMember.Type = 2;
            members.Add(newMember);
            Send_AddPortToNetRequest(rxNet.NetID, members);
        }

        public void ClearRXPatch(int RXi)
        {
            RIOSTalkGroup rxNet = RN_RX[RXi];
            List<TNetMember> members = new List<TNetMember>();
            foreach (RIOSServerPort port in rxNet.Members)
            {
                if (port.ID != MyAssetID)
                {
                    TNetMember member = new TNetMember();
                    member.ID = port.ID;
                    member.Priority = 10;
                    member.Type = 2;
                    members.Add(member);
                }
            }
            // Leaves only this asset in the group and adds no replacement.
            Send_RemovePortFromNetRequest(rxNet.NetID, members);
        }
        #endregion

        #region Port and net lookups
        public RIOSServerPort GetLocalServerPort(uint PortId)
        {
            if (ServerPorts.ContainsKey(PortId))
                return ServerPorts[PortId];
            return null;
        }

        public RIOSServerPort GetGlobalServerPort(uint PortId)
        {
            // Global lookups use the same ServerPorts table as local ones.
            return GetLocalServerPort(PortId);
        }

        public RIOSServerPort AddGlobalServerPort(uint PortId)
        {
            // Applies the same site check as AddLocalServerPort, so ports of other sites return
            // null.
            return AddLocalServerPort(PortId);
        }

        public RIOSTalkGroup GetServerNet(uint NetId)
        {
            if (ServerNets.ContainsKey(NetId))
                return ServerNets[NetId];
            return null;
        }

        public void UpdatePortUI()
        {
            foreach (KeyValuePair<uint, RIOSServerPort> kvp in ServerPorts)
            {
                // Calls UpdateUI on every known port in the shared table.
                kvp.Value.UpdateUI();
            }
        }
        #endregion
    }
}
