/*
 * Carries a configuration status as a protobuf-net message: an operation code, a site id, Guid
 * bytes and server settings, all marked required, plus an optional error message. Tags 2, 3 and 5
 * hold the same kinds of value as in ConfigCommand. As there, every setter raises PropertyChanged
 * and unknown fields are kept in the extension object.
 */
namespace bradavan.rios.config
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [Serializable, ProtoContract(Name="ConfigStatus")]
    public class ConfigStatus : IExtensible, INotifyPropertyChanged
    {
        private ConfigOperation _Config_Type;
        private uint _site_id;
        private byte[] _Guid;
        private RIOSServerConfig _ServerSettings;
        /// <summary>
        /// Starting as an empty string means an absent tag 5 reads as no message, and
        /// DefaultValue("") keeps an empty one off the wire.
        /// </summary>
        private string _error_message = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="Config_Type", DataFormat=DataFormat.TwosComplement)]
        public ConfigOperation Config_Type
        {
            get
            {
                return _Config_Type;
            }
            set
            {
                _Config_Type = value;
                OnPropertyChanged("Config_Type");
            }
        }

        [ProtoMember(2, IsRequired=true, Name="site_id", DataFormat=DataFormat.TwosComplement)]
        public uint site_id
        {
            get
            {
                return _site_id;
            }
            set
            {
                _site_id = value;
                OnPropertyChanged("site_id");
            }
        }

        /// <summary>
        /// Unlike in ConfigCommand, Guid and ServerSettings are required here, so they carry no
        /// DefaultValue and are not skipped for matching one.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="Guid", DataFormat=DataFormat.Default)]
        public byte[] Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                _Guid = value;
                OnPropertyChanged("Guid");
            }
        }

        [ProtoMember(4, IsRequired=true, Name="ServerSettings", DataFormat=DataFormat.Default)]
        public RIOSServerConfig ServerSettings
        {
            get
            {
                return _ServerSettings;
            }
            set
            {
                _ServerSettings = value;
                OnPropertyChanged("ServerSettings");
            }
        }

        [DefaultValue(""), ProtoMember(5, IsRequired=false, Name="error_message", DataFormat=DataFormat.Default)]
        public string error_message
        {
            get
            {
                return _error_message;
            }
            set
            {
                _error_message = value;
                OnPropertyChanged("error_message");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised on each set, whether or not the value changed, and skipped when there are no
        /// subscribers.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns the store protobuf-net uses for fields with tags this class does not declare,
        /// and creates it on request.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
