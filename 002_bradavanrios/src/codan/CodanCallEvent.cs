/*
 * Carries one call event as a protobuf-net message: an event code, call info, and the channel and
 * mode keys it concerns, each on a fixed tag number. Every setter stores the value and then raises
 * PropertyChanged. Fields this contract does not declare are kept in the extension object, so they
 * survive a read and rewrite.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace bradavan.rios.codan
{
    [Serializable()]
    [ProtoContract(Name="CodanCallEvent")]
    public class CodanCallEvent : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// The initializer equals the DefaultValue, so an EventCode left at OnTryingChannel is not
        /// written, and a reader that finds tag 1 absent gets OnTryingChannel back.
        /// </summary>
        private CallEventType _EventCode = CallEventType.OnTryingChannel;
        [ProtoMember(1, IsRequired = false, Name="EventCode", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(CallEventType.OnTryingChannel)]
        public CallEventType EventCode
        {
            get { return _EventCode; }
            set { _EventCode = value; OnPropertyChanged("EventCode"); }
        }

        private CallInfoType _CallInfo = default(CallInfoType);
        [ProtoMember(2, IsRequired = false, Name="CallInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(CallInfoType))]
        public CallInfoType CallInfo
        {
            get { return _CallInfo; }
            set { _CallInfo = value; OnPropertyChanged("CallInfo"); }
        }

        /// <summary>
        /// An empty key equals the DefaultValue and is not written. A null key is not written
        /// either, so after a round trip the reader holds the empty string, not null.
        /// </summary>
        private string _ChannelKey = "";
        [ProtoMember(3, IsRequired = false, Name="ChannelKey", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string ChannelKey
        {
            get { return _ChannelKey; }
            set { _ChannelKey = value; OnPropertyChanged("ChannelKey"); }
        }

        private string _ModeKey = "";
        [ProtoMember(4, IsRequired = false, Name="ModeKey", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string ModeKey
        {
            get { return _ModeKey; }
            set { _ModeKey = value; OnPropertyChanged("ModeKey");}
        }

        private IExtension extensionObject;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised synchronously after the field is assigned, with no check for an unchanged value,
        /// so a handler already reads the new value.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
