/*
 * Holds a device's display and signal status: two lines of text, a signal strength and a message
 * type. All four fields are marked required and are written even at zero. The display strings
 * start as null. The layout matches SIPPhoneState except that signalStrength takes tag 3, which
 * moves messageType to tag 4. Because of that shift, bytes from one type must not be parsed as the
 * other. Every setter raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace bradavan.rios.skyterra
{
    [Serializable]
    [ProtoContract(Name = "SkyTerraState")]
    public class SkyTerraState : IExtensible, INotifyPropertyChanged
    {
        public SkyTerraState()
        {
        }

        /// <summary>
        /// Null until it is assigned. Listeners receive one notification for each line.
        /// </summary>
        private string _displayText1;

        [ProtoMember(1, IsRequired = true, Name = "displayText1", DataFormat = DataFormat.Default)]
        public string displayText1
        {
            get
            {
                return _displayText1;
            }
            set
            {
                _displayText1 = value;
                OnPropertyChanged("displayText1");
            }
        }

        private string _displayText2;

        [ProtoMember(2, IsRequired = true, Name = "displayText2", DataFormat = DataFormat.Default)]
        public string displayText2
        {
            get
            {
                return _displayText2;
            }
            set
            {
                _displayText2 = value;
                OnPropertyChanged("displayText2");
            }
        }

        /// <summary>
        /// A required fixed32, so a strength of 0 is still sent. Nothing here sets the scale or
        /// range of the value.
        /// </summary>
        private uint _signalStrength;

        [ProtoMember(3, IsRequired = true, Name = "signalStrength", DataFormat = DataFormat.FixedSize)]
        public uint signalStrength
        {
            get
            {
                return _signalStrength;
            }
            set
            {
                _signalStrength = value;
                OnPropertyChanged("signalStrength");
            }
        }

        /// <summary>
        /// Tag 4 here, but tag 3 in SIPPhoneState.
        /// </summary>
        private uint _messageType;

        [ProtoMember(4, IsRequired = true, Name = "messageType", DataFormat = DataFormat.FixedSize)]
        public uint messageType
        {
            get
            {
                return _messageType;
            }
            set
            {
                _messageType = value;
                OnPropertyChanged("messageType");
            }
        }


        /// <summary>
        /// The handler runs after the field has been stored.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Holds fields with unknown tags so they survive a read and a later write.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }



}
