/*
 * Stores a user profile as a protobuf-net message in which every member is optional. It holds
 * certificate names and data for a client and a CA, a sitelist_buffer byte array, an encoded_iv
 * byte array, a version, a profile name and an encoding type. The class only holds these values
 * and does not interpret or transform the byte arrays, which are written and read as
 * length-delimited blobs. Setters raise PropertyChanged, and unknown tags are kept in the
 * extension object.
 */
namespace bradavan.rios.config
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="RIOSUserProfile"), Serializable]
    public class RIOSUserProfile : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// String members start as "" to match their DefaultValue, so an empty name is never
        /// written and an absent one reads as empty.
        /// </summary>
        private string _ClientCert_Name = "";
        /// <summary>
        /// Byte-array members default to null, so a profile read without tag 2, 4, 5 or 6 leaves
        /// the matching property null, and callers must check for it.
        /// </summary>
        private byte[] _ClientCert_Data;
        private string _CACert_Name = "";
        private byte[] _CACert_Data;
        private byte[] _sitelist_buffer;
        private byte[] _encoded_iv;
        private uint _ProfileVersion;
        private string _ProfileName = "";
        private uint _EncodingType;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="ClientCert_Name", DataFormat=DataFormat.Default), DefaultValue("")]
        public string ClientCert_Name
        {
            get
            {
                return _ClientCert_Name;
            }
            set
            {
                _ClientCert_Name = value;
                OnPropertyChanged("ClientCert_Name");
            }
        }

        [DefaultValue((string)null), ProtoMember(2, IsRequired=false, Name="ClientCert_Data", DataFormat=DataFormat.Default)]
        public byte[] ClientCert_Data
        {
            get
            {
                return _ClientCert_Data;
            }
            set
            {
                _ClientCert_Data = value;
                OnPropertyChanged("ClientCert_Data");
            }
        }

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="CACert_Name", DataFormat=DataFormat.Default)]
        public string CACert_Name
        {
            get
            {
                return _CACert_Name;
            }
            set
            {
                _CACert_Name = value;
                OnPropertyChanged("CACert_Name");
            }
        }

        [DefaultValue((string)null), ProtoMember(4, IsRequired=false, Name="CACert_Data", DataFormat=DataFormat.Default)]
        public byte[] CACert_Data
        {
            get
            {
                return _CACert_Data;
            }
            set
            {
                _CACert_Data = value;
                OnPropertyChanged("CACert_Data");
            }
        }

        /// <summary>
        /// The setter stores the reference without copying, so later changes to the caller's array
        /// show through this property.
        /// </summary>
        [DefaultValue((string)null), ProtoMember(5, IsRequired=false, Name="sitelist_buffer", DataFormat=DataFormat.Default)]
        public byte[] sitelist_buffer
        {
            get
            {
                return _sitelist_buffer;
            }
            set
            {
                _sitelist_buffer = value;
                OnPropertyChanged("sitelist_buffer");
            }
        }

        [DefaultValue((string)null), ProtoMember(6, IsRequired=false, Name="encoded_iv", DataFormat=DataFormat.Default)]
        public byte[] encoded_iv
        {
            get
            {
                return _encoded_iv;
            }
            set
            {
                _encoded_iv = value;
                OnPropertyChanged("encoded_iv");
            }
        }

        /// <summary>
        /// The declared default is zero, the same as the uint field's starting value, so a profile
        /// read without tag 7 reports version 0.
        /// </summary>
        [DefaultValue((long)0L), ProtoMember(7, IsRequired=false, Name="ProfileVersion", DataFormat=DataFormat.TwosComplement)]
        public uint ProfileVersion
        {
            get
            {
                return _ProfileVersion;
            }
            set
            {
                _ProfileVersion = value;
                OnPropertyChanged("ProfileVersion");
            }
        }

        [ProtoMember(8, IsRequired=false, Name="ProfileName", DataFormat=DataFormat.Default), DefaultValue("")]
        public string ProfileName
        {
            get
            {
                return _ProfileName;
            }
            set
            {
                _ProfileName = value;
                OnPropertyChanged("ProfileName");
            }
        }

        /// <summary>
        /// Written as a plain varint under tag 9. A value of 1 encodes as the key 72 (9 &lt;&lt; 3
        /// | 0) followed by the single byte 1.
        /// </summary>
        [ProtoMember(9, IsRequired=false, Name="EncodingType", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint EncodingType
        {
            get
            {
                return _EncodingType;
            }
            set
            {
                _EncodingType = value;
                OnPropertyChanged("EncodingType");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised after every assignment, whether or not the value changed. With no handlers
        /// attached it returns without doing anything.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Supplies protobuf-net with the holder for unknown fields and creates it only when asked,
        /// so data from a peer with extra tags is not lost when the profile is saved again.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
