/*
 * Mirrors what a phone shows: two lines of display text and a numeric message type, all marked
 * required. It has the same tags 1 to 3 as the start of SkyTerraState, which has a signal strength
 * in their place and moves messageType to tag 4. The display strings are null until they are
 * assigned.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace bradavan.rios.skyterra
{
    [Serializable]
    [ProtoContract(Name = "SIPPhoneState")]
    public class SIPPhoneState : IExtensible, INotifyPropertyChanged
    {
        public SIPPhoneState()
        {
        }

        /// <summary>
        /// Null until it is set. This field and displayText2 are set separately, so a notification
        /// for one line does not mean the other has changed.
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
        /// A required fixed32, so a value of 0 is still written. The meaning of each number is not
        /// defined in this class.
        /// </summary>
        private uint _messageType;
        [ProtoMember(3, IsRequired = true, Name = "messageType", DataFormat = DataFormat.FixedSize)]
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
        /// Raised once for each assignment, even when the same text is stored again.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Unknown tags from a sender are kept here.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
