/*
 * Reports a single button event as a code string and a bool state. Both fields are marked required
 * and are written even when false or empty. The code is null until assigned.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace bradavan.rios.skyterra
{
    [Serializable]
    [ProtoContract(Name = "SkyTerraButtonAction")]
    public class SkyTerraButtonAction : IExtensible, INotifyPropertyChanged
    {
        public SkyTerraButtonAction()
        {
        }

        /// <summary>
        /// A string rather than a number. Any text is accepted, and nothing here checks it against
        /// a list of buttons.
        /// </summary>
        private string _ButtonCode;

        [ProtoMember(1, IsRequired = true, Name = "ButtonCode", DataFormat = DataFormat.Default)]
        public string ButtonCode
        {
            get
            {
                return _ButtonCode;
            }
            set
            {
                _ButtonCode = value;
                OnPropertyChanged("ButtonCode");
            }
        }

        /// <summary>
        /// Required, so a state of false still takes its tag and 1 byte on the wire.
        /// </summary>
        private bool _State;
        [ProtoMember(2, IsRequired = true, Name = "State", DataFormat = DataFormat.Default)]
        public bool State
        {
            get
            {
                return _State;
            }
            set
            {
                _State = value;
                OnPropertyChanged("State");
            }
        }


        /// <summary>
        /// Each of the two setters raises the event with its own name.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Keeps unknown tags from newer senders.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
