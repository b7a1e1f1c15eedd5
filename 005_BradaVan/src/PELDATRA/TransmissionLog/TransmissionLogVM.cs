/*
 * Holds the most recent transmission log entries for display and reacts to each new one. Entries
 * arrive either already built or as legacy byte records, which GetLogEntryFromLegacyFormatRecord
 * decodes first. Each added entry is announced through NewTransmissionLogEntry and refreshes the
 * receiving asset's LastReceivedTransmission when it is an RX record. It then joins a list capped
 * at ten entries and becomes the selection if the user was on the newest entry. Double-clicking
 * sends an RSCP recall request for the selected transmission through RscpClient.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using BradaVan.Common.Visual.MVVM;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.RSCP;

namespace PELDATRA.TransmissionLog
{
    public sealed class TransmissionLogVM : ViewModelBase, ITransmissionLog
    {
        /// <summary>
        /// Source tag passed to every Log call in this class.
        /// </summary>
        const String ls = "TransmissionLogVM";//debug

        readonly IAssetRepository m_allAssets;

        public TransmissionLogVM(IAssetRepository allAssets)
        {
            m_allAssets = allAssets;

            LogEntries = new ObservableCollection<TransmissionLogEntry>();
            MouseDoubleClickCommand = new GUIAction(x => DoubleClick());
        }

        public event EventHandler<TransmissionLogEventArgs> NewTransmissionLogEntry;
        void OnNewTransmissionLogEntry(TransmissionLogEventArgs e)
        {
            var handler = NewTransmissionLogEntry;
            if (handler != null)
                handler(this, e);
        }

        void DoubleClick()
        {
            // Without a selection, nothing is sent.
            if (SelectedLogEntry == null)
                return;

            TRSCPRecallTransmissionRequest logRequest = new TRSCPRecallTransmissionRequest
            {
                Code = (uint)RSCP_CODES.RSCP_RECALL_TRANSMISSION_REQUEST,
                PortID = SelectedLogEntry.ThisPort.CPPID,
                TransmissionID = SelectedLogEntry.TransmissionId
            };
            // The size is measured on the filled request and stored in its own MsgSize field
            // before serializing, so the bytes sent carry their own length.
            logRequest.MsgSize = (UInt32)Marshal.SizeOf(logRequest);
            Log.WriteDebug(ls, "Sending RSCPRecallTransmissionRequest to RIOS Client"); //debug

            byte[] data = CommonConversion.StructureToByteArray(logRequest);
            RscpClient.Send(data);
        }

        #region Properties

        public ObservableCollection<TransmissionLogEntry> LogEntries { get; set; }
        public TransmissionLogEntry SelectedLogEntry { get; set; }

        #endregion

        #region Commands

        public GUIAction MouseDoubleClickCommand { get; private set; }

        #endregion

        #region Functions

        /// <summary>
        /// A decoding failure only logs an error; the entry is dropped and nothing else changes.
        /// </summary>
        public void AddTransmissionLogEntry(Byte[] legacyFormattedData)
        {
            TransmissionLogEntry logEntry;
            if (GetLogEntryFromLegacyFormatRecord(out logEntry, legacyFormattedData))
                AddTransmissionLogEntry(logEntry);
            else
                Log.WriteError(ls, "Error decoding legacy log entry format"); //debug
        }

        public void AddTransmissionLogEntry(TransmissionLogEntry logEntry)
        {
            // Measured before the add: an empty list counts as being on the last entry, so the
            // very first entry added gets selected.
            bool selectedIsLast = (LogEntries.Count == 0
                                   || SelectedLogEntry == LogEntries[LogEntries.Count - 1]);

            // The event fires before the entry joins LogEntries, so handlers see the list without
            // it.
            OnNewTransmissionLogEntry(new TransmissionLogEventArgs(logEntry));

            //Update LastReceivedTransmission of asset in transmission log to current time if record is RX and port is known.
            Asset receivingPort;
            // Only RX entries whose ThisPort is a known asset update that asset's last-received
            // time.
            if (m_allAssets.TryGetAsset(logEntry.ThisPort, out receivingPort)
                && logEntry.Direction == "RX")
            {
                receivingPort.LastReceivedTransmission = logEntry.Timestamp;
                m_allAssets.TriggerChangeEvent(receivingPort);
            }

            const int maxLogLength = 10;

            LogEntries.Add(logEntry);
            // Each add appends one entry, so dropping one from the front keeps the count at ten at
            // most. With entries A to J and J selected, adding K removes A and moves the selection
            // to K; with C selected, the selection stays on C.
            if (LogEntries.Count > maxLogLength)
                LogEntries.RemoveAt(0);

            if (selectedIsLast)
            {
                SelectedLogEntry = logEntry;
                // Raised by hand because SelectedLogEntry is an auto-property that does not notify
                // on its own.
                OnPropertyChanged("SelectedLogEntry");
            }
        }

        /// <summary>
        /// Fields are read in a fixed order, each call advancing location: five unsigned values
        /// (position, transmission id, other port, flags, this port), then five strings. Any failed
        /// read returns false at once. logEntry is created up front, so the out parameter is set on
        /// failure too.
        /// </summary>
        private Boolean GetLogEntryFromLegacyFormatRecord(out TransmissionLogEntry logEntry, Byte[] data)
        {
            logEntry = new TransmissionLogEntry();

            Int32 location = 0;
            UInt32 tmpUint = 0;
            string tmpStr = "";

            if (!SerializableData.GetLong(ref tmpUint, data, ref location)) return false;
            logEntry.Position = tmpUint;
            if (!SerializableData.GetLong(ref tmpUint, data, ref location)) return false;
            logEntry.TransmissionId = tmpUint;
            if (!SerializableData.GetLong(ref tmpUint, data, ref location)) return false;
            logEntry.OtherPort = new AssetID(tmpUint);
            if (!SerializableData.GetLong(ref tmpUint, data, ref location)) return false;
            logEntry.Flags = tmpUint;
            if (!SerializableData.GetLong(ref tmpUint, data, ref location)) return false;
            logEntry.ThisPort = new AssetID(tmpUint);
            if (!SerializableData.GetString(ref tmpStr, data, ref location)) return false;
            logEntry.ThisPortName = tmpStr;
            if (!SerializableData.GetString(ref tmpStr, data, ref location)) return false;
            logEntry.UnitId = tmpStr;
            if (!SerializableData.GetString(ref tmpStr, data, ref location)) return false;
            logEntry.Zone = tmpStr;
            if (!SerializableData.GetString(ref tmpStr, data, ref location)) return false;
            logEntry.Channel = tmpStr;
            if (!SerializableData.GetString(ref tmpStr, data, ref location)) return false;
            logEntry.PatchName = tmpStr;

            // The result of this last read is not checked, so a record that stops after PatchName
            // still decodes. tmpUint is cleared first, so that a read which leaves it unchanged
            // does not carry the ThisPort value into NetId.
            tmpUint = 0;
            SerializableData.GetLong(ref tmpUint, data, ref location);
            logEntry.NetId = tmpUint;

            // The timestamp is the local decoding time, not a value from the record;
            // AddTransmissionLogEntry copies it into the asset's LastReceivedTransmission.
            logEntry.Timestamp = DateTime.Now;

            return true;
        }

        #endregion
    }
}
