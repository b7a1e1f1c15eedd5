/*
 * A protobuf-net message holding two strings: a channel and a mode. Every setter stores the value
 * and then raises PropertyChanged with the property's name, so bound views refresh; it does this
 * even when the new value equals the old one. Unknown fields met while reading are kept in the
 * extension object and so survive a later write.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace bradavan.rios.codan {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ChanItemType")]
    public class ChanItemType : global::ProtoBuf.IExtensible, INotifyPropertyChanged {
        private string _Channel;
        /// <summary>
        /// IsRequired = true makes protobuf-net always write tag 1, with no default-value skipping
        /// as in the optional fields of ContactItemType.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Channel {
            get { return _Channel; }
            set { _Channel = value; OnPropertyChanged("Channel"); }
        }
        private string _Mode;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Mode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Mode {
            get { return _Mode; }
            set { _Mode = value; OnPropertyChanged("Mode"); }
        }
        private global::ProtoBuf.IExtension extensionObject;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) {
            // Copying the delegate first means that a subscriber leaving between the null check
            // and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));

        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
