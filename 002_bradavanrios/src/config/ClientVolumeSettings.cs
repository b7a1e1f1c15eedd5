/*
 * Defines two protobuf-net messages for per-client audio levels. AssetVolume pairs an asset number
 * with a volume and a mute flag. ClientVolumeSettings holds a name, four channel volume and mute
 * pairs, and a list of AssetVolume entries. Scalar properties store into a backing field and then
 * raise PropertyChanged, while the list is exposed only as a reference whose contents change
 * without any event. Both classes keep unrecognized fields in an extension object so they are
 * written back out.
 */
namespace bradavan.rios.config
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using ProtoBuf;

    #endregion

    /// <summary>
    /// AssetVolume structure
    /// Created from file proto\packetdef.proto
    /// Structure is defined as follows:
    ///
    /// message AssetVolume
    /// {
    ///     required uint32 AssetID = 1;
    ///     required uint32 Volume = 2;
    ///     required bool Mute = 3;
    /// }
    /// </summary>
    [ProtoContract(Name = "AssetVolume")]
    [global::System.Serializable]
    public class AssetVolume : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// All three AssetVolume fields are required, so each entry has a fixed encoded size:
        /// AssetID is tag 0x0D (1 &lt;&lt; 3 | 5) plus four bytes, Volume is tag 0x15 plus four
        /// bytes, and Mute is tag 0x18 plus one byte, 12 bytes in all.
        /// </summary>
        private uint _AssetID;
        /// <summary>
        /// field ID = 1 Name = AssetID
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "AssetID", DataFormat = DataFormat.FixedSize)]
        public uint AssetID
        {
            get { return _AssetID; }
            set
            {
                _AssetID = value;
                this.OnPropertyChanged("AssetID");
            }
        }

        private uint _Volume;
        /// <summary>
        /// field ID = 2 Name = Volume
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "Volume", DataFormat = DataFormat.FixedSize)]
        public uint Volume
        {
            get { return _Volume; }
            set
            {
                // No range is applied, so any uint including 0 is stored. The value is kept
                // separately from Mute, and setting one leaves the other unchanged.
                _Volume = value;
                this.OnPropertyChanged("Volume");
            }
        }

        private bool _Mute;
        /// <summary>
        /// field ID = 3 Name = Mute
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "Mute", DataFormat = DataFormat.Default)]
        public bool Mute
        {
            get { return _Mute; }
            set
            {
                _Mute = value;
                this.OnPropertyChanged("Mute");
            }
        }

        #region IExtensible implementation
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// As in the other messages, the event is raised only when a handler is attached, and the
        /// value is already stored when a handler runs.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }

    [ProtoContract(Name="ClientVolumeSettings")]
    [global::System.Serializable]
    public class ClientVolumeSettings : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// Unlike the optional strings elsewhere, Name has no initializer, so a new instance holds
        /// null here until it is assigned or read from a message.
        /// </summary>
        private string _Name;
        /// <summary>
        /// field ID = 1 Name = Name
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="Name", DataFormat = DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                this.OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Channels 1 to 4 each pair a fixed32 volume with a bool mute that are stored
        /// independently. Setting Ch1Mute to true leaves Ch1Volume at its last value.
        /// </summary>
        private uint _Ch1Volume;
        /// <summary>
        /// field ID = 2 Name = Ch1Volume
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name="Ch1Volume", DataFormat = DataFormat.FixedSize)]
        public uint Ch1Volume
        {
            get { return _Ch1Volume; }
            set
            {
                _Ch1Volume = value;
                this.OnPropertyChanged("Ch1Volume");
            }
        }

        private bool _Ch1Mute;
        /// <summary>
        /// field ID = 3 Name = Ch1Mute
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name="Ch1Mute", DataFormat = DataFormat.Default)]
        public bool Ch1Mute
        {
            get { return _Ch1Mute; }
            set
            {
                _Ch1Mute = value;
                this.OnPropertyChanged("Ch1Mute");
            }
        }

        private uint _Ch2Volume;
        /// <summary>
        /// field ID = 4 Name = Ch2Volume
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name="Ch2Volume", DataFormat = DataFormat.FixedSize)]
        public uint Ch2Volume
        {
            get { return _Ch2Volume; }
            set
            {
                _Ch2Volume = value;
                this.OnPropertyChanged("Ch2Volume");
            }
        }

        private bool _Ch2Mute;
        /// <summary>
        /// field ID = 5 Name = Ch2Mute
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name="Ch2Mute", DataFormat = DataFormat.Default)]
        public bool Ch2Mute
        {
            get { return _Ch2Mute; }
            set
            {
                _Ch2Mute = value;
                this.OnPropertyChanged("Ch2Mute");
            }
        }

        private uint _Ch3Volume;
        /// <summary>
        /// field ID = 6 Name = Ch3Volume
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name="Ch3Volume", DataFormat = DataFormat.FixedSize)]
        public uint Ch3Volume
        {
            get { return _Ch3Volume; }
            set
            {
                _Ch3Volume = value;
                this.OnPropertyChanged("Ch3Volume");
            }
        }

        private bool _Ch3Mute;
        /// <summary>
        /// field ID = 7 Name = Ch3Mute
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name="Ch3Mute", DataFormat = DataFormat.Default)]
        public bool Ch3Mute
        {
            get { return _Ch3Mute; }
            set
            {
                _Ch3Mute = value;
                this.OnPropertyChanged("Ch3Mute");
            }
        }

        private uint _Ch4Volume;
        /// <summary>
        /// field ID = 8 Name = Ch4Volume
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name="Ch4Volume", DataFormat = DataFormat.FixedSize)]
        public uint Ch4Volume
        {
            get { return _Ch4Volume; }
            set
            {
                _Ch4Volume = value;
                this.OnPropertyChanged("Ch4Volume");
            }
        }

        private bool _Ch4Mute;
        /// <summary>
        /// field ID = 9 Name = Ch4Mute
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name="Ch4Mute", DataFormat = DataFormat.Default)]
        public bool Ch4Mute
        {
            get { return _Ch4Mute; }
            set
            {
                _Ch4Mute = value;
                this.OnPropertyChanged("Ch4Mute");
            }
        }

        /// <summary>
        /// The list is created once, and the field is readonly with no setter, so the reference
        /// never changes. protobuf-net fills it by adding the entries it reads, so deserializing
        /// into an instance that already holds entries appends to them. Adding, removing or editing
        /// entries raises no PropertyChanged on this object.
        /// </summary>
        private readonly List<AssetVolume> _AssetsRXVolume = new List<AssetVolume>();
        /// <summary>
        /// Field 10 is a repeated message, so an empty list writes nothing. Each entry is written
        /// as tag 0x52 (10 &lt;&lt; 3 | 2), a length byte of 12, then the 12 bytes of the
        /// AssetVolume, 14 bytes per entry. Entries with the same AssetID are all kept, in order.
        /// </summary>
        [ProtoMember(10, Name="AssetsRXVolume", DataFormat = DataFormat.Default)]
        public List<AssetVolume> AssetsRXVolume
        {
            get { return this._AssetsRXVolume; }
        }

        #region IExtensible implementation
        /// <summary>
        /// Starts null and is filled only when unknown fields arrive or the extension object is
        /// requested with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
