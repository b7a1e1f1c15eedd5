using System;
using System.Collections.Generic;
using System.Linq;
using bradavan.rios.sw;
using BradaVan.RIOS.CHWCommon.BSCI;

namespace BradaVan.RIOS.CHWCommon.Nets {
    public class NetsEventArgs : EventArgs {
        public NetsEventArgs(Net net) {
            Net = net;
        }

        public Net Net { get; }
        public uint NetId { get { return Net.net_id; } }
    } // NetsEventArgs

    /// <summary>All nets the client knows, fed by the site's net updates (protobuf Net).</summary>
    public static class AllNets {
        static readonly Dictionary<uint, Net> m_nets = new Dictionary<uint, Net>();

        public static event EventHandler<NetsEventArgs> NetAdded;
        public static event EventHandler<NetsEventArgs> NetRemoved;
        public static event EventHandler<NetsEventArgs> NetChanged;

        /// <summary>Adds the net, or replaces the one with the same net_id.</summary>
        public static void ApplyNetUpdate(Net net) {
            bool known;
            lock(m_nets) {
                known = m_nets.ContainsKey(net.net_id);
                m_nets[net.net_id] = net;
            }
            (known ? NetChanged : NetAdded)?.Invoke(null, new NetsEventArgs(net));
        }

        public static void EraseNet(Net net) {
            bool known;
            lock(m_nets) {
                known = m_nets.Remove(net.net_id);
            }
            if(known) {
                NetRemoved?.Invoke(null, new NetsEventArgs(net));
            }
        }

        /// <summary>A site's net update that deletes the net (NET_ACTION_DELNET) erases it; false for any other action.</summary>
        public static bool EraseIfDeleted(Net net, byte netAction) {
            if(netAction != (byte)NET_ACTION.NET_ACTION_DELNET) {
                return false;
            }
            EraseNet(net);
            return true;
        }

        public static bool TryGetNet(uint netID, out Net net) {
            lock(m_nets) {
                return m_nets.TryGetValue(netID, out net);
            }
        }

        /// <summary>Asks the logon site's net module to take the net's access settings.</summary>
        public static void SetNetACL(Net net) {
            MsgService.SendModuleMessage(new SwMessage { op_type = SwOperationType.OP_SETACL, net = net }, RIOSConst.MODULE_SW);
        }

        public static List<Net> GetNetsByType(NetType type) {
            lock(m_nets) {
                return m_nets.Values.Where(n => n.net_type == type).ToList();
            }
        }
    } // AllNets
} // BradaVan.RIOS.CHWCommon.Nets
