/*
 * Holds nineteen on/off flags as a protobuf-net message, each a required bool on its own tag from
 * 1 to 19. Because every member is required, all nineteen are written on each serialization even
 * when false, so the message size does not depend on which flags are set. Every setter stores the
 * value and then raises PropertyChanged with the matching name. Fields this contract does not know
 * are kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace bradavan.rios.config
{
    [Serializable()]
    [ProtoContract(Name="FeatureSet")]
    public class FeatureSet : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// The default literal gives false, the same as default(bool) on the other fields, so a new
        /// set has every flag off until assigned.
        /// </summary>
        private bool _LicFailover = default;
        /// <summary>
        /// With IsRequired set and no DefaultValue, false is still written. For tags 1 to 15 this
        /// costs a one-byte key plus a one-byte value, two bytes each, or 30 bytes for the fifteen
        /// together.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="LicFailover", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicFailover
        {
            get { return _LicFailover; }
            set { _LicFailover = value; OnPropertyChanged("LicFailover"); }
        }

        private bool _LicBandwidth = default(bool);
        [ProtoMember(2, IsRequired = true, Name="LicBandwidth", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicBandwidth
        {
            get { return _LicBandwidth; }
            set { _LicBandwidth = value; OnPropertyChanged("LicBandwidth"); }
        }

        private bool _LicSoundPorts = default(bool);
        [ProtoMember(3, IsRequired = true, Name="LicSoundPorts", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicSoundPorts
        {
            get { return _LicSoundPorts; }
            set { _LicSoundPorts = value; OnPropertyChanged("LicSoundPorts"); }
        }

        private bool _LicSIP = default(bool);
        [ProtoMember(4, IsRequired = true, Name="LicSIP", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicSIP
        {
            get { return _LicSIP; }
            set { _LicSIP = value; OnPropertyChanged("LicSIP"); }
        }

        private bool _LicIntelCodecs = default(bool);
        [ProtoMember(5, IsRequired = true, Name="LicIntelCodecs", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicIntelCodecs
        {
            get { return _LicIntelCodecs; }
            set { _LicIntelCodecs = value; OnPropertyChanged("LicIntelCodecs"); }
        }

        private bool _LicSpeex = default(bool);
        [ProtoMember(6, IsRequired = true, Name="LicSpeex", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicSpeex
        {
            get { return _LicSpeex; }
            set { _LicSpeex = value; OnPropertyChanged("LicSpeex"); }
        }

        private bool _LicGSM = default(bool);
        [ProtoMember(7, IsRequired = true, Name="LicGSM", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicGSM
        {
            get { return _LicGSM; }
            set { _LicGSM = value; OnPropertyChanged("LicGSM"); }
        }

        private bool _LicG729 = default(bool);
        [ProtoMember(8, IsRequired = true, Name="LicG729", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicG729
        {
            get { return _LicG729; }
            set { _LicG729 = value; OnPropertyChanged("LicG729"); }
        }

        private bool _LicAssetLock = default(bool);
        [ProtoMember(9, IsRequired = true, Name="LicAssetLock", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicAssetLock
        {
            get { return _LicAssetLock; }
            set { _LicAssetLock = value; OnPropertyChanged("LicAssetLock"); }
        }

        private bool _LicFTS = default(bool);
        [ProtoMember(10, IsRequired = true, Name="LicFTS", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicFTS
        {
            get { return _LicFTS; }
            set { _LicFTS = value; OnPropertyChanged("LicFTS"); }
        }

        private bool _LicMultiSite = default(bool);
        [ProtoMember(11, IsRequired = true, Name="LicMultiSite", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicMultiSite
        {
            get { return _LicMultiSite; }
            set { _LicMultiSite = value; OnPropertyChanged("LicMultiSite"); }
        }

        private bool _LicInstantRecall = default(bool);
        [ProtoMember(12, IsRequired = true, Name="LicInstantRecall", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicInstantRecall
        {
            get { return _LicInstantRecall; }
            set { _LicInstantRecall = value; OnPropertyChanged("LicInstantRecall"); }
        }

        private bool _LicRecording = default(bool);
        [ProtoMember(13, IsRequired = true, Name="LicRecording", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicRecording
        {
            get { return _LicRecording; }
            set { _LicRecording = value; OnPropertyChanged("LicRecording"); }
        }

        private bool _LicVideo = default(bool);
        [ProtoMember(14, IsRequired = true, Name="LicVideo", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicVideo
        {
            get { return _LicVideo; }
            set { _LicVideo = value; OnPropertyChanged("LicVideo"); }
        }

        private bool _LicRadioControl = default(bool);
        [ProtoMember(15, IsRequired = true, Name="LicRadioControl", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicRadioControl
        {
            get { return _LicRadioControl; }
            set { _LicRadioControl = value; OnPropertyChanged("LicRadioControl"); }
        }

        /// <summary>
        /// Tags 16 to 19 need a two-byte key, since 16 shifted left by three is 128, so each of
        /// these four costs three bytes. With the 30 bytes for tags 1 to 15, a serialized set is
        /// always 42 bytes plus any extension fields.
        /// </summary>
        private bool _LicGPS = default(bool);
        [ProtoMember(16, IsRequired = true, Name="LicGPS", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicGPS
        {
            get { return _LicGPS; }
            set { _LicGPS = value; OnPropertyChanged("LicGPS"); }
        }

        private bool _LicSTRAN = default(bool);
        [ProtoMember(17, IsRequired = true, Name="LicSTRAN", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicSTRAN
        {
            get { return _LicSTRAN; }
            set { _LicSTRAN = value; OnPropertyChanged("LicSTRAN"); }
        }

        private bool _LicMapCollab = default(bool);
        [ProtoMember(18, IsRequired = true, Name="LicMapCollab", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicMapCollab
        {
            get { return _LicMapCollab; }
            set { _LicMapCollab = value; OnPropertyChanged("LicMapCollab"); }
        }

        /// <summary>
        /// A further flag needs an unused tag number. Reusing one of 1 to 19 would make older
        /// readers decode it as the flag that already owns that tag.
        /// </summary>
        private bool _LicTimeRestricted = default(bool);
        [ProtoMember(19, IsRequired = true, Name="LicTimeRestricted", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool LicTimeRestricted
        {
            get { return _LicTimeRestricted; }
            set { _LicTimeRestricted = value; OnPropertyChanged("LicTimeRestricted");}
        }

        private IExtension extensionObject;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised after the field is assigned, with no equality check. A handler bound to a flag
        /// therefore sees every assignment, repeated ones included, and reads the new value.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Unknown tags met while reading, such as extra flags from a sender with more than
        /// nineteen, are stored here and written back out on reserialization.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
