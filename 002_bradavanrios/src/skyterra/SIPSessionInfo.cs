/*
 * Collects the state of one SIP session. It holds the SIP host and user details with registration
 * status and error text, and the RTP media endpoints (IP and port in each direction) with the
 * audio codec, packet counts and last error. It can also hold an optional ServerSIPConfig from the
 * config namespace. Every member except SIPConfig is marked required, so it is written even at its
 * default. The string fields have no initializer and are null until set. The wire tags run 1 to 10
 * and then 12 to 15, so no member of this class uses tag 11, and a received tag 11 ends up in the
 * extension store.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using bradavan.rios.skyterra;
using bradavan.rios.config;

namespace bradavan.rios.skyterra
{
    [Serializable]
    [ProtoContract(Name = "SIPSessionInfo")]
    public class SIPSessionInfo : IExtensible, INotifyPropertyChanged
    {
        public SIPSessionInfo()
        {
        }

        /// <summary>
        /// Null until it is assigned. Nothing here checks the host string's format.
        /// </summary>
        private String _SIP_Host_IP;

        [ProtoMember(1, IsRequired = true, Name = "SIP_Host_IP", DataFormat = DataFormat.Default)]
        public String SIP_Host_IP
        {
            get
            {
                return _SIP_Host_IP;
            }
            set
            {
                _SIP_Host_IP = value;
                OnPropertyChanged("SIP_Host_IP");
            }
        }

        /// <summary>
        /// Set separately from the host and the password. Changing it raises its own notification.
        /// </summary>
        private String _SIP_User_ID;

        [ProtoMember(2, IsRequired = true, Name = "SIP_User_ID", DataFormat = DataFormat.Default)]
        public String SIP_User_ID
        {
            get
            {
                return _SIP_User_ID;
            }
            set
            {
                _SIP_User_ID = value;
                OnPropertyChanged("SIP_User_ID");
            }
        }

        /// <summary>
        /// Stored and serialized as a plain string field with tag 3, like the other strings in the
        /// message.
        /// </summary>
        private String _SIP_User_PWD;

        [ProtoMember(3, IsRequired = true, Name = "SIP_User_PWD", DataFormat = DataFormat.Default)]
        public String SIP_User_PWD
        {
            get
            {
                return _SIP_User_PWD;
            }
            set
            {
                _SIP_User_PWD = value;
                OnPropertyChanged("SIP_User_PWD");
            }
        }

        /// <summary>
        /// A bool with the Default format is written as a varint 0 or 1. Because it is required,
        /// false is still sent.
        /// </summary>
        private bool _SIP_Registered;
        [ProtoMember(4, IsRequired = true, Name = "SIP_Registered", DataFormat = DataFormat.Default)]
        public bool SIP_Registered
        {
            get
            {
                return _SIP_Registered;
            }
            set
            {
                _SIP_Registered = value;
                OnPropertyChanged("SIP_Registered");
            }
        }

        /// <summary>
        /// Set independently of SIP_Registered. Any agreement between the flag and the error text
        /// depends on the code that assigns them.
        /// </summary>
        private String _SIP_RegError;

        [ProtoMember(5, IsRequired = true, Name = "SIP_RegError", DataFormat = DataFormat.Default)]
        public String SIP_RegError
        {
            get
            {
                return _SIP_RegError;
            }
            set
            {
                _SIP_RegError = value;
                OnPropertyChanged("SIP_RegError");
            }
        }

        /// <summary>
        /// The remote end for outgoing media. It goes with RTP_Dest_Port below.
        /// </summary>
        private String _RTP_Dest_IP;

        [ProtoMember(6, IsRequired = true, Name = "RTP_Dest_IP", DataFormat = DataFormat.Default)]
        public String RTP_Dest_IP
        {
            get
            {
                return _RTP_Dest_IP;
            }
            set
            {
                _RTP_Dest_IP = value;
                OnPropertyChanged("RTP_Dest_IP");
            }
        }

        /// <summary>
        /// A fixed32, so port 5004 takes 4 bytes. The setter does not check that the value is no
        /// more than 65535.
        /// </summary>
        private uint _RTP_Dest_Port;
        [ProtoMember(7, IsRequired = true, Name = "RTP_Dest_Port", DataFormat = DataFormat.FixedSize)]
        public uint RTP_Dest_Port
        {
            get
            {
                return _RTP_Dest_Port;
            }
            set
            {
                _RTP_Dest_Port = value;
                OnPropertyChanged("RTP_Dest_Port");
            }
        }

        /// <summary>
        /// The local port, kept apart from the destination pair. It is also an unchecked uint.
        /// </summary>
        private uint _RTP_Src_Port;
        [ProtoMember(8, IsRequired = true, Name = "RTP_Src_Port", DataFormat = DataFormat.FixedSize)]
        public uint RTP_Src_Port
        {
            get
            {
                return _RTP_Src_Port;
            }
            set
            {
                _RTP_Src_Port = value;
                OnPropertyChanged("RTP_Src_Port");
            }
        }

        /// <summary>
        /// Tag 9 comes after the source port's tag 8. Only the tag numbers matter on the wire; the
        /// order of declarations does not.
        /// </summary>
        private String _RTP_Src_IP;

        [ProtoMember(9, IsRequired = true, Name = "RTP_Src_IP", DataFormat = DataFormat.Default)]
        public String RTP_Src_IP
        {
            get
            {
                return _RTP_Src_IP;
            }
            set
            {
                _RTP_Src_IP = value;
                OnPropertyChanged("RTP_Src_IP");
            }
        }

        /// <summary>
        /// A raw uint. The mapping from numbers to codecs is not defined here.
        /// </summary>
        private uint _RTP_AudioCodec;
        [ProtoMember(10, IsRequired = true, Name = "RTP_AudioCodec", DataFormat = DataFormat.FixedSize)]
        public uint RTP_AudioCodec
        {
            get
            {
                return _RTP_AudioCodec;
            }
            set
            {
                _RTP_AudioCodec = value;
                OnPropertyChanged("RTP_AudioCodec");
            }
        }

        /// <summary>
        /// Uses tag 12 because no member uses tag 11. Incrementing with ++ in the default unchecked
        /// context wraps from 4294967295 to 0.
        /// </summary>
        private uint _RTP_SendCount;
        [ProtoMember(12, IsRequired = true, Name = "RTP_SendCount", DataFormat = DataFormat.FixedSize)]
        public uint RTP_SendCount
        {
            get
            {
                return _RTP_SendCount;
            }
            set
            {
                _RTP_SendCount = value;
                OnPropertyChanged("RTP_SendCount");
            }
        }

        /// <summary>
        /// Kept separately from the send count, so comparing the two shows whether traffic is
        /// one-way.
        /// </summary>
        private uint _RTP_RecvCount;
        [ProtoMember(13, IsRequired = true, Name = "RTP_RecvCount", DataFormat = DataFormat.FixedSize)]
        public uint RTP_RecvCount
        {
            get
            {
                return _RTP_RecvCount;
            }
            set
            {
                _RTP_RecvCount = value;
                OnPropertyChanged("RTP_RecvCount");
            }
        }

        /// <summary>
        /// Holds the most recent RTP error text. Assigning a new value replaces the old text.
        /// </summary>
        private String _RTP_LastError;

        [ProtoMember(14, IsRequired = true, Name = "RTP_LastError", DataFormat = DataFormat.Default)]
        public String RTP_LastError
        {
            get
            {
                return _RTP_LastError;
            }
            set
            {
                _RTP_LastError = value;
                OnPropertyChanged("RTP_LastError");
            }
        }

        /// <summary>
        /// The only optional member. It stays null unless a ServerSIPConfig is assigned or
        /// received, and null is left out when writing.
        /// </summary>
        private ServerSIPConfig _SIPConfig = null;
        [ProtoMember(15, IsRequired = false, Name = "SIPConfig", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ServerSIPConfig SIPConfig
        {
            get
            {
                return _SIPConfig;
            }
            set
            {
                _SIPConfig = value;
                OnPropertyChanged("SIPConfig");
            }
        }

        /// <summary>
        /// Fires for every property, including SIPConfig when the nested object is swapped. Changes
        /// made inside the nested object raise nothing here.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Keeps any received tag 11 and other unknown tags.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
