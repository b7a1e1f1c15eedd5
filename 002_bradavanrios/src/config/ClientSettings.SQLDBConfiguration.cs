/*
 * Carries SQL Server connection values as optional protobuf-net string fields that notify
 * listeners when set. Each backing field starts empty and carries DefaultValue(""), so an empty
 * value isn't written and a missing tag leaves the property empty. Tags 7 to 11 use the same
 * numbers and types as the VideoViewer_SQL members of ClientVideoSettings. Bytes written by either
 * contract therefore decode field for field into the other, and the video tags 1 to 6 land in this
 * class's extension object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace bradavan.rios.config
{
    [ProtoContract(Name = "SQLDBConfiguration")]
    [Serializable]
    public class SQLDBConfiguration : IExtensible, INotifyPropertyChanged
    {
        private IExtension extensionObject;

        /// <summary>
        /// Login user name
        /// </summary>
        private string _SQLServerUser = "";
        /// <summary>
        /// Tags start at 7, and numbers 1 to 6 are not declared here. Any such fields in incoming
        /// data are kept as extensions rather than dropped.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = "SQLServerUser", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string SQLServerUser
        {
            get
            {
                return _SQLServerUser;
            }
            set
            {
                _SQLServerUser = value;
                OnPropertyChanged("SQLServerUser");
            }
        }

        /// <summary>
        /// Login Password
        /// </summary>
        private string _SQLServerPass = "";
        /// <summary>
        /// The password is stored and serialized as a plain string, exactly like the other members.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = "SQLServerPass", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string SQLServerPass
        {
            get
            {
                return _SQLServerPass;
            }
            set
            {
                _SQLServerPass = value;
                OnPropertyChanged("SQLServerPass");
            }
        }

        /// <summary>
        /// SQL Server IP Address
        /// </summary>
        private string _SQLServerIP = "";
        [ProtoMember(9, IsRequired = false, Name = "SQLServerIP", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string SQLServerIP
        {
            get
            {
                return _SQLServerIP;
            }
            set
            {
                _SQLServerIP = value;
                OnPropertyChanged("SQLServerIP");
            }
        }

        /// <summary>
        /// SQL Server DB Name
        /// </summary>
        private string _SQLServerDB = "";
        [ProtoMember(10, IsRequired = false, Name = "SQLServerDB", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string SQLServerDB
        {
            get
            {
                return _SQLServerDB;
            }
            set
            {
                _SQLServerDB = value;
                OnPropertyChanged("SQLServerDB");
            }
        }

        /// <summary>
        /// Sql Enabled / Disabled
        /// </summary>
        private string _DBEnabled = "";
        /// <summary>
        /// Stored as text rather than a bool. This class gives its content no meaning, and only an
        /// empty value is skipped on write.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name = "DBEnabled", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string DBEnabled
        {
            get
            {
                return _DBEnabled;
            }
            set
            {
                _DBEnabled = value;
                OnPropertyChanged("DBEnabled");
            }
        }

        /// <summary>
        /// Raised after every assignment, carrying the member's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Explicit IExtensible member protobuf-net calls to reach extensionObject, creating it
        /// only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
