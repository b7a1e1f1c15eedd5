/*
 * Holds a mute setting as a protobuf-net message: which mode applies, whether muting is on, and
 * whether it may be changed. Each setter raises PropertyChanged after storing, even when the new
 * value equals the old one.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace bradavan.rios.codan
{
    [Serializable()]
    [ProtoContract(Name="CodanMuteState")]
    public class CodanMuteState : IExtensible, INotifyPropertyChanged
    {
        private MuteStateMode _MuteMode = default(MuteStateMode);
        [ProtoMember(1, IsRequired = false, Name="MuteMode", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(MuteStateMode.Mute_Voice)]
        public MuteStateMode MuteMode
        {
            get { return _MuteMode; }
            set { _MuteMode = value; OnPropertyChanged("MuteMode"); }
        }

        /// <summary>
        /// Both flags are optional with a false default. A false flag is left out, and a reader
        /// missing tag 2 or 3 keeps false, so an explicit false and an absent field look the same.
        /// </summary>
        private bool _MuteEnabled = default(bool);
        [ProtoMember(2, IsRequired = false, Name="MuteEnabled", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool MuteEnabled
        {
            get { return _MuteEnabled; }
            set { _MuteEnabled = value; OnPropertyChanged("MuteEnabled"); }
        }

        private bool _MuteReadOnly = default(bool);
        [ProtoMember(3, IsRequired = false, Name="MuteReadOnly", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool MuteReadOnly
        {
            get { return _MuteReadOnly; }
            set { _MuteReadOnly = value; OnPropertyChanged("MuteReadOnly");}
        }

        private IExtension extensionObject;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Lazily creates the holder for fields this contract does not declare. A message from a
        /// sender with more tags can then be read and written back without losing them.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
