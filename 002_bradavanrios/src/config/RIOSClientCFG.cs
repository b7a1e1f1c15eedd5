/*
 * Groups a client's settings into one protobuf-net message. Five required sub-objects for general,
 * audio, video, dispatch and screen options sit at tags 1 to 5, and an optional site list sits at
 * tag 6. The sub-objects are held by reference and passed through unchanged. Each setter raises
 * PropertyChanged, and tags the class does not know are kept in the extension object for round
 * trips.
 */
namespace bradavan.rios.config
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="RIOSClientCFG"), Serializable]
    public class RIOSClientCFG : IExtensible, INotifyPropertyChanged
    {
        private ClientGeneralSettings _GeneralSettings;
        private ClientAudioSettings _AudioSettings;
        private ClientVideoSettings _VideoSettings;
        private ClientDispatchSettings _DispatchSettings;
        private ClientScreenOptions _ScreenSettings;
        private RIOSSiteList _SiteList;
        private IExtension extensionObject;

        /// <summary>
        /// Required members are written regardless of value. Tags 1 to 5 fix the wire layout, so
        /// reordering the property declarations is harmless but renumbering the tags is not.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="GeneralSettings", DataFormat=DataFormat.Default)]
        public ClientGeneralSettings GeneralSettings
        {
            get
            {
                return _GeneralSettings;
            }
            set
            {
                _GeneralSettings = value;
                OnPropertyChanged("GeneralSettings");
            }
        }

        [ProtoMember(2, IsRequired=true, Name="AudioSettings", DataFormat=DataFormat.Default)]
        public ClientAudioSettings AudioSettings
        {
            get
            {
                return _AudioSettings;
            }
            set
            {
                _AudioSettings = value;
                OnPropertyChanged("AudioSettings");
            }
        }

        [ProtoMember(3, IsRequired=true, Name="VideoSettings", DataFormat=DataFormat.Default)]
        public ClientVideoSettings VideoSettings
        {
            get
            {
                return _VideoSettings;
            }
            set
            {
                _VideoSettings = value;
                OnPropertyChanged("VideoSettings");
            }
        }

        [ProtoMember(4, IsRequired=true, Name="DispatchSettings", DataFormat=DataFormat.Default)]
        public ClientDispatchSettings DispatchSettings
        {
            get
            {
                return _DispatchSettings;
            }
            set
            {
                _DispatchSettings = value;
                OnPropertyChanged("DispatchSettings");
            }
        }

        [ProtoMember(5, IsRequired=true, Name="ScreenSettings", DataFormat=DataFormat.Default)]
        public ClientScreenOptions ScreenSettings
        {
            get
            {
                return _ScreenSettings;
            }
            set
            {
                _ScreenSettings = value;
                OnPropertyChanged("ScreenSettings");
            }
        }

        /// <summary>
        /// The only optional member. A null list is left off the wire and stays null after reading
        /// a message without tag 6, so readers must check for null.
        /// </summary>
        [DefaultValue((string)null), ProtoMember(6, IsRequired=false, Name="SiteList", DataFormat=DataFormat.Default)]
        public RIOSSiteList SiteList
        {
            get
            {
                return _SiteList;
            }
            set
            {
                _SiteList = value;
                OnPropertyChanged("SiteList");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs for every assignment, including those protobuf-net makes while reading into an
        /// existing instance. With no subscribers it does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Hands protobuf-net the holder for unrecognised fields, which is created only when first
        /// needed.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
