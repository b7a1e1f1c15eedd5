/*
 * Describes one file in a transfer as a protobuf-net message, tagged 1 through 9. It carries an
 * identifier held as raw bytes, two names, a size, transfer counters, a timestamp, a status and a
 * path kind. Every setter stores its value and then raises PropertyChanged, so a display bound to
 * an instance updates as BytesTransferred or UploadProgress is assigned. The counters are
 * independent fields: nothing here derives UploadProgress from BytesTransferred or checks either
 * against FileSize. Unknown tags are kept in an extension object for round-tripping.
 */
using ProtoBuf;
using System;
using System.ComponentModel;


namespace bradavan.rios.fts
{
    [Serializable, ProtoContract(Name = @"FTS_File")]
    public class FTS_File : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// The setter keeps the array reference it is given without copying. Later changes made to
        /// that array show through FileID without raising PropertyChanged.
        /// </summary>
        private byte[] _FileID;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"FileID", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public byte[] FileID
        {
            get { return _FileID; }
            set
            {
                _FileID = value;
                OnPropertyChanged("FileID");
            }
        }

        private string _FileName = "";

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"FileName", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string FileName
        {
            get { return _FileName; }
            set
            {
                _FileName = value;
                OnPropertyChanged("FileName");
            }
        }

        private string _DisplayFileName = "";

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"DisplayFileName", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string DisplayFileName
        {
            get { return _DisplayFileName; }
            set
            {
                _DisplayFileName = value;
                OnPropertyChanged("DisplayFileName");
            }
        }

        private ulong _FileSize;

        /// <summary>
        /// Sizes and counters are 64-bit varints, so small values take few bytes. Zero is the
        /// default and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"FileSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong FileSize
        {
            get { return _FileSize; }
            set
            {
                _FileSize = value;
                OnPropertyChanged("FileSize");
            }
        }

        private ulong _BytesTransferred;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"BytesTransferred", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong BytesTransferred
        {
            get { return _BytesTransferred; }
            set
            {
                _BytesTransferred = value;
                OnPropertyChanged("BytesTransferred");
            }
        }

        /// <summary>
        /// UploadProgress is a separate 32-bit value set by the caller. Assigning BytesTransferred
        /// does not update it.
        /// </summary>
        private uint _UploadProgress;

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"UploadProgress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint UploadProgress
        {
            get { return _UploadProgress; }
            set
            {
                _UploadProgress = value;
                OnPropertyChanged("UploadProgress");
            }
        }

        /// <summary>
        /// FileDateTime is a bare unsigned 64-bit number, with no unit or epoch fixed in this
        /// class. Zero is the default and is omitted.
        /// </summary>
        private ulong _FileDateTime;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"FileDateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong FileDateTime
        {
            get { return _FileDateTime; }
            set
            {
                _FileDateTime = value;
                OnPropertyChanged("FileDateTime");
            }
        }

        /// <summary>
        /// There is no initializer, so a new instance holds the enum's zero value. That value is
        /// skipped on write only if it equals PBFILE_INVALID.
        /// </summary>
        private PB_FILE_STATUS _Status;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PB_FILE_STATUS.PBFILE_INVALID)]
        public PB_FILE_STATUS Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }

        private FilePathType _PathType;

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"PathType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(FilePathType.FPT_FILENAME)]
        public FilePathType PathType
        {
            get { return _PathType; }
            set
            {
                _PathType = value;
                OnPropertyChanged("PathType");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires after each assignment, whether or not the value changed, and does nothing when no
        /// handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Collects unknown tags read from the wire and writes them back on the next serialization.
        /// It is created on demand.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
