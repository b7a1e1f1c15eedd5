/*
 * Holds three dispatch flags as a protobuf-net contract, and each setter raises PropertyChanged.
 * All three flags are required members, so false is written on save as well as true. Fields with
 * undeclared tags are kept in the extension object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace bradavan.rios.config
{
    [Serializable]
    [ProtoContract(Name = "ClientDispatchSettings")]
    public class ClientDispatchSettings : IExtensible, INotifyPropertyChanged
    {
        private bool _DispatchMode;
        private bool _MuteVolume;
        private bool _UnlimitedSelectedAssets;
        private IExtension extensionObject;

        /// <summary>
        /// Tags 1 to 3 identify these flags on the wire. Changing a number would make stored data
        /// load into the wrong flag or end up in the extension object.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "DispatchMode", DataFormat = DataFormat.Default)]
        public bool DispatchMode
        {
            get
            {
                return _DispatchMode;
            }

            set
            {
                // No equality check, so assigning the current value again still notifies
                // listeners.
                _DispatchMode = value;
                OnPropertyChanged("DispatchMode");
            }
        }

        [ProtoMember(2, IsRequired = true, Name = "MuteVolume", DataFormat = DataFormat.Default)]
        public bool MuteVolume
        {
            get
            {
                return _MuteVolume;
            }

            set
            {
                _MuteVolume = value;
                OnPropertyChanged("MuteVolume");
            }
        }

        [ProtoMember(3, IsRequired = true, Name = "UnlimitedSelectedAssets", DataFormat = DataFormat.Default)]
        public bool UnlimitedSelectedAssets
        {
            get
            {
                return _UnlimitedSelectedAssets;
            }

            set
            {
                _UnlimitedSelectedAssets = value;
                OnPropertyChanged("UnlimitedSelectedAssets");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Lets protobuf-net keep fields with undeclared tags in extensionObject; that object is
        /// created only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
