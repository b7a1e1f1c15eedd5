/*
 * A protobuf-net message that names a contact group through two required strings and carries a
 * repeated list of ContactItemType entries. Scalar setters raise PropertyChanged; the list has no
 * setter, so adding, removing or editing entries raises nothing on this object. Unknown fields are
 * kept through GetExtensionObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace bradavan.rios.codan {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ContactList")]
    public class ContactList : global::ProtoBuf.IExtensible, INotifyPropertyChanged {
        private string _contacttype;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"contacttype", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string contacttype {
            get { return _contacttype; }
            set { _contacttype = value; OnPropertyChanged("contacttype"); }
        }
        private string _Alias;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Alias", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Alias {
            get { return _Alias; }
            set { _Alias = value; OnPropertyChanged("Alias"); }
        }
        /// <summary>
        /// Being readonly and created here, the list is never null; protobuf-net fills it through
        /// the getter, so reading into an instance that already has entries appends to them.
        /// </summary>
        private readonly List<ContactItemType> _ContactCalls = new List<ContactItemType>();
        /// <summary>
        /// Each entry is written as its own tag-3 item in list order, and an empty list writes
        /// nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"ContactCalls", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ContactItemType> ContactCalls {
            get { return _ContactCalls; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));

        }

        /// <summary>
        /// Gives protobuf-net access to the stored unknown fields, creating the store only when
        /// createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
