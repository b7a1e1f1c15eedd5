/*
 * Identifies a contact by asset number, user id string, site number and site address, as a
 * protobuf-net message with tags 1 through 4. Its setters raise PropertyChanged after storing each
 * value. Zero numbers and strings equal to their declared default are left off the wire. Unknown
 * tags are kept in the extension object.
 */
using ProtoBuf;
using System;
using System.ComponentModel;


namespace bradavan.rios.fts
{
    [Serializable, ProtoContract(Name = @"RIOSContact")]
    public class RIOSContact : IExtensible, INotifyPropertyChanged
    {
        private uint _asset_id;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"asset_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint asset_id
        {
            get { return _asset_id; }
            set
            {
                _asset_id = value;
                OnPropertyChanged("asset_id");
            }
        }

        private string _user_id = "";

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"user_id", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string user_id
        {
            get { return _user_id; }
            set
            {
                _user_id = value;
                OnPropertyChanged("user_id");
            }
        }

        private uint _site_id;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"site_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint site_id
        {
            get { return _site_id; }
            set
            {
                _site_id = value;
                OnPropertyChanged("site_id");
            }
        }

        /// <summary>
        /// site_ip is a plain string. Nothing here checks that it holds a well-formed address.
        /// </summary>
        private string _site_ip = "";

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"site_ip", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string site_ip
        {
            get { return _site_ip; }
            set
            {
                _site_ip = value;
                OnPropertyChanged("site_ip");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised for every assignment, including repeats of the current value. It is skipped when
        /// no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Created on demand when protobuf-net meets an unknown tag. Its contents are written back
        /// on the next serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
