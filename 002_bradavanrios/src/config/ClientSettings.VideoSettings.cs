/*
 * Holds the client's video viewer, database and GPS popup options as a protobuf-net contract, and
 * each setter notifies listeners. Tags 1 to 6 are required and written on every save. Tags 7 to 12
 * are optional: they start at their declared defaults and are skipped on write while they still
 * equal them. The SQL members share tags and types with SQLDBConfiguration, so the two contracts
 * read each other's values for those fields, and any undeclared tags are kept in the extension
 * object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace bradavan.rios.config
{
    [Serializable]
    [ProtoContract(Name = "ClientVideoSettings")]
    public class ClientVideoSettings : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// These fields have no initializers: the folder string is null and the numbers are zero
        /// until assigned or read. A null folder is left out on write even though tag 1 is
        /// required.
        /// </summary>
        private string _VideoViewer_VideoFolder;
        private uint _VideoViewer_Reconnect;
        private uint _VideoViewer_NoFramesTimeout;
        private uint _VideoViewer_MaxFrameRate;
        private bool _VideoViewer_PopupOnAlert;
        private bool _VideoViewer_RecordOnAlert;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = "VideoViewer_VideoFolder", DataFormat = DataFormat.Default)]
        public string VideoViewer_VideoFolder
        {
            get
            {
                return _VideoViewer_VideoFolder;
            }

            set
            {
                _VideoViewer_VideoFolder = value;
                OnPropertyChanged("VideoViewer_VideoFolder");
            }
        }

        /// <summary>
        /// Written as an unsigned varint. The setter takes any uint without a range check, and no
        /// unit is defined in this class.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "VideoViewer_Reconnect", DataFormat = DataFormat.TwosComplement)]
        public uint VideoViewer_Reconnect
        {
            get
            {
                return _VideoViewer_Reconnect;
            }

            set
            {
                _VideoViewer_Reconnect = value;
                OnPropertyChanged("VideoViewer_Reconnect");
            }
        }

        /// <summary>
        /// Same unsigned handling, and a value of zero is stored like any other.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "VideoViewer_NoFramesTimeout", DataFormat = DataFormat.TwosComplement)]
        public uint VideoViewer_NoFramesTimeout
        {
            get
            {
                return _VideoViewer_NoFramesTimeout;
            }

            set
            {
                _VideoViewer_NoFramesTimeout = value;
                OnPropertyChanged("VideoViewer_NoFramesTimeout");
            }
        }

        /// <summary>
        /// Same unsigned handling, with no upper bound enforced by the setter.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = "VideoViewer_MaxFrameRate", DataFormat = DataFormat.TwosComplement)]
        public uint VideoViewer_MaxFrameRate
        {
            get
            {
                return _VideoViewer_MaxFrameRate;
            }

            set
            {
                _VideoViewer_MaxFrameRate = value;
                OnPropertyChanged("VideoViewer_MaxFrameRate");
            }
        }

        

        /// <summary>
        /// Required bool, so false is written on save as well as true.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = "VideoViewer_PopupOnAlert", DataFormat = DataFormat.Default)]
        public bool VideoViewer_PopupOnAlert
        {
            get
            {
                return _VideoViewer_PopupOnAlert;
            }

            set
            {
                _VideoViewer_PopupOnAlert = value;
                OnPropertyChanged("VideoViewer_PopupOnAlert");
            }
        }

        [ProtoMember(6, IsRequired = true, Name = "VideoViewer_RecordOnAlert", DataFormat = DataFormat.Default)]
        public bool VideoViewer_RecordOnAlert
        {
            get
            {
                return _VideoViewer_RecordOnAlert;
            }

            set
            {
                _VideoViewer_RecordOnAlert = value;
                OnPropertyChanged("VideoViewer_RecordOnAlert");
            }
        }

        #region Missing :Keep at the end.
        /// <summary>
        /// Login user name
        /// </summary>
        private string _VideoViewer_SQLServerUser = "";
        /// <summary>
        /// Optional from here on. With DefaultValue(""), an empty value is omitted, and data
        /// lacking tags 7 to 12 still loads with the field initializers in place.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = "VideoViewer_SQLServerUser", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string VideoViewer_SQLServerUser
        {
            get
            {
                return _VideoViewer_SQLServerUser;
            }
            set
            {
                _VideoViewer_SQLServerUser = value;
                OnPropertyChanged("VideoViewer_SQLServerUser");
            }
        }

        /// <summary>
        /// Login Password
        /// </summary>
        private string _VideoViewer_SQLServerPass = "";
        /// <summary>
        /// The password is stored and serialized as a plain string, like the user name.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = "VideoViewer_SQLServerPass", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string VideoViewer_SQLServerPass
        {
            get
            {
                return _VideoViewer_SQLServerPass;
            }
            set
            {
                _VideoViewer_SQLServerPass = value;
                OnPropertyChanged("VideoViewer_SQLServerPass");
            }
        }

        /// <summary>
        /// SQL Server IP Address
        /// </summary>
        private string _VideoViewer_SQLServerIP = "";
        [ProtoMember(9, IsRequired = false, Name = "VideoViewer_SQLServerIP", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string VideoViewer_SQLServerIP
        {
            get
            {
                return _VideoViewer_SQLServerIP;
            }
            set
            {
                _VideoViewer_SQLServerIP = value;
                OnPropertyChanged("VideoViewer_SQLServerIP");
            }
        }

        /// <summary>
        /// SQL Server DB Name
        /// </summary>
        private string _VideoViewer_SQLServerDB = "";
        [ProtoMember(10, IsRequired = false, Name = "VideoViewer_SQLServerDB", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string VideoViewer_SQLServerDB
        {
            get
            {
                return _VideoViewer_SQLServerDB;
            }
            set
            {
                _VideoViewer_SQLServerDB = value;
                OnPropertyChanged("VideoViewer_SQLServerDB");
            }
        }

        /// <summary>
        /// Sql Enabled / Disabled
        /// </summary>
        private string _VideoViewer_DBEnabled = "";
        /// <summary>
        /// Stored as text rather than a bool, and only an empty value is skipped on write.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name = "VideoViewer_DBEnabled", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string VideoViewer_DBEnabled
        {
            get
            {
                return _VideoViewer_DBEnabled;
            }
            set
            {
                _VideoViewer_DBEnabled = value;
                OnPropertyChanged("VideoViewer_DBEnabled");
            }
        }
        /// <summary>
        /// Popup on GPS Points
        /// </summary>
        private bool _GPSViewer_PopupOnAlert;
        /// <summary>
        /// DefaultValue(false) matches the bool's own default, so false is never written and a
        /// message without tag 12 reads back as false.
        /// </summary>
        [ProtoMember(12, IsRequired = false, Name = "GPSViewer_PopupOnAlert", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(false)]
        public bool GPSViewer_PopupOnAlert
        {
            get
            {
                return _GPSViewer_PopupOnAlert;
            }

            set
            {
                _GPSViewer_PopupOnAlert = value;
                OnPropertyChanged("GPSViewer_PopupOnAlert");
            }
        }

        /// <summary>
        /// Raised by every setter, carrying the property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check skips raising the event when nobody has subscribed, and virtual lets a
        /// subclass override how notifications are sent.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// Lets protobuf-net keep fields with undeclared tags in extensionObject, creating it only
        /// when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
