/*
 * Holds a set of option values as a protobuf-net message that can also be data-bound. It has three
 * unsigned numbers and two text settings, each kept in a private field behind a property. Every
 * setter stores the value and then calls OnPropertyChanged with the property's name, so listeners
 * hear about every assignment, even one that stores the same value again. protobuf-net does not
 * write fields left at their declared default of 0 or the empty string. A reader that does not
 * find a field keeps the value the constructor gave it.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace bradavan.rios.rioslite
{
    /// <summary>
    /// Both attributes are needed: ProtoContract lets protobuf-net serialize the type, and
    /// Serializable lets the type go through the runtime's own serializers.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "RIOSLite_LOptions")]
    public class RIOSLite_LOptions : IExtensible, INotifyPropertyChanged
    {
        public RIOSLite_LOptions()
        {
        }

        private uint _ServerKeepAlive;

        /// <summary>
        /// FixedSize writes this uint as a 4-byte fixed32 instead of a varint, so 5 and 4000000000
        /// both take 4 bytes. Tag 1 is the field's identity on the wire and must not change, or
        /// older readers will misread the message.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "ServerKeepAlive", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint ServerKeepAlive
        {
            get
            {
                return _ServerKeepAlive;
            }
            set
            {
                _ServerKeepAlive = value;
                // The string must match the property name exactly, because listeners tell changes
                // apart by this name. Renaming the property without changing the string silently
                // breaks notification.
                OnPropertyChanged("ServerKeepAlive");
            }
        }

        private uint _TimeoutSec;

        [ProtoMember(2, IsRequired = false, Name = "TimeoutSec", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint TimeoutSec
        {
            get
            {
                return _TimeoutSec;
            }
            set
            {
                _TimeoutSec = value;
                OnPropertyChanged("TimeoutSec");
            }
        }

        private uint _SessionKillTimeout;

        [ProtoMember(3, IsRequired = false, Name = "SessionKillTimeout", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint SessionKillTimeout
        {
            get
            {
                return _SessionKillTimeout;
            }
            set
            {
                _SessionKillTimeout = value;
                OnPropertyChanged("SessionKillTimeout");
            }
        }

        /// <summary>
        /// Starts as the empty string, which equals its DefaultValue. A new instance therefore
        /// reads back non-null and sends no tag 4 until it is given other text.
        /// </summary>
        private String _ResetOnTimeout = "";

        [ProtoMember(4, IsRequired = false, Name = "ResetOnTimeout", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public String ResetOnTimeout
        {
            get
            {
                return _ResetOnTimeout;
            }
            set
            {
                _ResetOnTimeout = value;
                OnPropertyChanged("ResetOnTimeout");
            }
        }

        private String _ResetOnDrop = "";

        [ProtoMember(5, IsRequired = false, Name = "ResetOnDrop", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public String ResetOnDrop
        {
            get
            {
                return _ResetOnDrop;
            }
            set
            {
                _ResetOnDrop = value;
                OnPropertyChanged("ResetOnDrop");
            }
        }


        /// <summary>
        /// When nothing is subscribed the event is null and the call does nothing. Derived classes
        /// can override this to react to each change.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Holds fields whose tags this class does not declare, so protobuf-net can keep them
        /// through a read and write them out again.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Lazily creates the store only when protobuf-net passes createIfMissing as true.
        /// Otherwise it returns whatever is already held, which may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
