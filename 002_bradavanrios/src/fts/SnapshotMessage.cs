/*
 * Carries one image as a protobuf-net message, tagged 1 through 6. Along with the image it holds a
 * capture time, source asset and user, a file name and an optional location. Each setter stores
 * its value and then raises PropertyChanged with the property's name. The image travels inline as
 * a length-prefixed bytes field, so the whole picture is held in memory when the message is built
 * or read.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

using bradavan.rios.gps;

namespace bradavan.rios.fts
{
    [Serializable, ProtoContract(Name = @"SnapshotMessage")]
    public class SnapshotMessage : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// The setter keeps the caller's array reference and makes no copy. Mutating that array
        /// later changes the message contents without an event.
        /// </summary>
        private byte[] _image_data;

        [ProtoMember(1, IsRequired = false, Name = @"image_data", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public byte[] image_data
        {
            get { return _image_data; }
            set
            {
                _image_data = value;
                OnPropertyChanged("image_data");
            }
        }

        /// <summary>
        /// time_stamp is 32-bit unsigned, so it holds values up to 4,294,967,295. Zero is the
        /// default and is not written.
        /// </summary>
        private uint _time_stamp;

        [ProtoMember(2, IsRequired = false, Name = @"time_stamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint time_stamp
        {
            get { return _time_stamp; }
            set
            {
                _time_stamp = value;
                OnPropertyChanged("time_stamp");
            }
        }

        private uint _srcAssetId;

        [ProtoMember(3, IsRequired = false, Name = @"srcAssetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint srcAssetId
        {
            get { return _srcAssetId; }
            set
            {
                _srcAssetId = value;
                OnPropertyChanged("srcAssetId");
            }
        }

        private string _SourceUserId = "";

        [ProtoMember(4, IsRequired = false, Name = @"SourceUserId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string SourceUserId
        {
            get { return _SourceUserId; }
            set
            {
                _SourceUserId = value;
                OnPropertyChanged("SourceUserId");
            }
        }

        private string _image_filename = "";

        [ProtoMember(5, IsRequired = false, Name = @"image_filename", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string image_filename
        {
            get { return _image_filename; }
            set
            {
                _image_filename = value;
                OnPropertyChanged("image_filename");
            }
        }

        /// <summary>
        /// The type is fully qualified from the gps namespace. It is written as a nested message
        /// when set and omitted when null.
        /// </summary>
        private bradavan.rios.gps.Location _image_location;

        [ProtoMember(6, IsRequired = false, Name = @"image_location", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.gps.Location image_location
        {
            get { return _image_location; }
            set
            {
                _image_location = value;
                OnPropertyChanged("image_location");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies after each assignment, changed or not, and only when a handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Preserves fields with unknown tags across a read and re-write. It is created only when
        /// requested.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
