/*
 * Records one event as a timestamp and a line of text, sent as a protobuf-net message. Both fields
 * are marked required, so they are written even at their default values. Unlike the option
 * classes, the text has no initializer and is null until it is assigned.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace bradavan.rios.skyterra
{
    [Serializable]
    [ProtoContract(Name = "SIPEventLog")]
    public class SIPEventLog : IExtensible, INotifyPropertyChanged
    {
        public SIPEventLog()
        {
        }

        /// <summary>
        /// A UInt32 sent as fixed32. Because it is required, a timestamp of 0 still goes on the
        /// wire as 4 bytes plus its tag.
        /// </summary>
        private UInt32 _timestamp;
        [ProtoMember(1, IsRequired = true, Name = "timestamp", DataFormat = DataFormat.FixedSize)]
        public UInt32 timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
                OnPropertyChanged("timestamp");
            }
        }
        /// <summary>
        /// Starts as null rather than "", so callers should set it before they read it or send the
        /// message.
        /// </summary>
        private string _event_text;

        [ProtoMember(2, IsRequired = true, Name = "event_text", DataFormat = DataFormat.Default)]
        public string event_text
        {
            get
            {
                return _event_text;
            }
            set
            {
                _event_text = value;
                OnPropertyChanged("event_text");
            }
        }


        /// <summary>
        /// Fires for both fields, one call per assignment.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Keeps any tags other than 1 and 2 that arrive.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
