/*
 * Holds the client's audio device and playback settings as a protobuf-net contract that also
 * raises change notifications. Each scalar property is backed by a private field and tagged with a
 * fixed protobuf field number. Each setter stores the value and then fires PropertyChanged with
 * the property name, so bound views refresh after every assignment. Tags 3 to 18 are required and
 * written on every save, while tags 19 to 24 are optional ID strings that start empty and are
 * skipped while empty. Fields with tags this contract doesn't declare are kept in the extension
 * object, so they survive a read followed by a write.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;

namespace bradavan.rios.config
{
    /// <summary>
    /// Serializable lets the .NET binary serializer copy the private fields. ProtoContract makes
    /// protobuf-net map members by the tag numbers below, so renaming a property leaves stored data
    /// readable, but changing a tag does not.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ClientAudioSettings")]
    public class ClientAudioSettings : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// These backing fields have no initializer, so strings start as null and numbers and flags
        /// as zero or false until a setter or a deserializer assigns them.
        /// </summary>
        private string _Sound_Primary;
        private string _Sound_Secondary;
        private string _Sound_Bluetooth;
        private uint _Sound_OutputMode;
        private string _Sound_PrimaryInput;
        private string _Sound_SecondaryInput;
        private string _Sound_PrimaryOutput;
        private string _Sound_SecondaryOutput;
        private string _Sound_BluetoothInput;
        private string _Sound_BluetoothOutput;
        private bool _Sound_StrictConfig;
        private uint _PlaybackBufferSize;
        private uint _PlaybackThreshold;
        private bool _AudioFilter;
        private uint _AudioCompression;
        private string _FailbackCodecs;
        /// <summary>
        /// Holds protobuf fields whose tags are not declared in this class; it stays null until
        /// GetExtensionObject is asked to create it.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Both lists are readonly and created once, so the instance never changes; callers and the
        /// deserializer add or remove items in place, and any holder of the reference sees later
        /// changes.
        /// </summary>
        private readonly List<string> _SoundOuputs = new List<string>();
        private readonly List<string> _SoundInputs = new List<string>();

        /// <summary>
        /// Repeated string field 1. With no setter, protobuf-net appends decoded items to the
        /// existing list, so reading into an instance that already holds items adds to them.
        /// Changing the list raises no PropertyChanged.
        /// </summary>
        [ProtoMember(1, Name = "SoundOuputs", DataFormat = DataFormat.Default)]
        public List<string> SoundOuputs
        {
            get { return _SoundOuputs; }
        }

        /// <summary>
        /// Same handling as SoundOuputs under tag 2: decoded items are appended to the existing
        /// list, and edits to it send no notification.
        /// </summary>
        [ProtoMember(2, Name = "SoundInputs", DataFormat = DataFormat.Default)]
        public List<string> SoundInputs
        {
            get { return _SoundInputs; }
        }

        /// <summary>
        /// IsRequired makes protobuf-net write this tag even when it holds a default value; a null
        /// string is still left out, because protobuf has no encoding for null.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "Sound_Primary", DataFormat = DataFormat.Default)]
        public string Sound_Primary
        {
            get
            {
                return _Sound_Primary;
            }

            set
            {
                // The setter doesn't compare against the old value, so assigning the same string
                // again still raises PropertyChanged; every setter in this class behaves this way.
                _Sound_Primary = value;
                // The string passed must match the property name exactly, because binding
                // listeners look the property up by that name; a mismatch would stop the bound
                // control from updating without any error.
                OnPropertyChanged("Sound_Primary");
            }
        }

        [ProtoMember(4, IsRequired = true, Name = "Sound_Secondary", DataFormat = DataFormat.Default)]
        public string Sound_Secondary
        {
            get
            {
                return _Sound_Secondary;
            }

            set
            {
                _Sound_Secondary = value;
                OnPropertyChanged("Sound_Secondary");
            }
        }

        [ProtoMember(5, IsRequired = true, Name = "Sound_Bluetooth", DataFormat = DataFormat.Default)]
        public string Sound_Bluetooth
        {
            get
            {
                return _Sound_Bluetooth;
            }

            set
            {
                _Sound_Bluetooth = value;
                OnPropertyChanged("Sound_Bluetooth");
            }
        }

        /// <summary>
        /// TwosComplement writes the uint as a plain varint, so values below 128 take one byte and
        /// 300 takes two. The setter accepts any uint, and no meaning for the values is defined in
        /// this class.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = "Sound_OutputMode", DataFormat = DataFormat.TwosComplement)]
        public uint Sound_OutputMode
        {
            get
            {
                return _Sound_OutputMode;
            }

            set
            {
                _Sound_OutputMode = value;
                OnPropertyChanged("Sound_OutputMode");
            }
        }

        [ProtoMember(7, IsRequired = true, Name = "Sound_PrimaryInput", DataFormat = DataFormat.Default)]
        public string Sound_PrimaryInput
        {
            get
            {
                return _Sound_PrimaryInput;
            }

            set
            {
                _Sound_PrimaryInput = value;
                OnPropertyChanged("Sound_PrimaryInput");
            }
        }

        [ProtoMember(8, IsRequired = true, Name = "Sound_SecondaryInput", DataFormat = DataFormat.Default)]
        public string Sound_SecondaryInput
        {
            get
            {
                return _Sound_SecondaryInput;
            }

            set
            {
                _Sound_SecondaryInput = value;
                OnPropertyChanged("Sound_SecondaryInput");
            }
        }

        [ProtoMember(9, IsRequired = true, Name = "Sound_PrimaryOutput", DataFormat = DataFormat.Default)]
        public string Sound_PrimaryOutput
        {
            get
            {
                return _Sound_PrimaryOutput;
            }

            set
            {
                _Sound_PrimaryOutput = value;
                OnPropertyChanged("Sound_PrimaryOutput");
            }
        }

        [ProtoMember(10, IsRequired = true, Name = "Sound_SecondaryOutput", DataFormat = DataFormat.Default)]
        public string Sound_SecondaryOutput
        {
            get
            {
                return _Sound_SecondaryOutput;
            }

            set
            {
                _Sound_SecondaryOutput = value;
                OnPropertyChanged("Sound_SecondaryOutput");
            }
        }

        [ProtoMember(11, IsRequired = true, Name = "Sound_BluetoothInput", DataFormat = DataFormat.Default)]
        public string Sound_BluetoothInput
        {
            get
            {
                return _Sound_BluetoothInput;
            }

            set
            {
                _Sound_BluetoothInput = value;
                OnPropertyChanged("Sound_BluetoothInput");
            }
        }

        [ProtoMember(12, IsRequired = true, Name = "Sound_BluetoothOutput", DataFormat = DataFormat.Default)]
        public string Sound_BluetoothOutput
        {
            get
            {
                return _Sound_BluetoothOutput;
            }

            set
            {
                _Sound_BluetoothOutput = value;
                OnPropertyChanged("Sound_BluetoothOutput");
            }
        }

        /// <summary>
        /// Required bool, so false is written on save just like true.
        /// </summary>
        [ProtoMember(13, IsRequired = true, Name = "Sound_StrictConfig", DataFormat = DataFormat.Default)]
        public bool Sound_StrictConfig
        {
            get
            {
                return _Sound_StrictConfig;
            }

            set
            {
                _Sound_StrictConfig = value;
                OnPropertyChanged("Sound_StrictConfig");
            }
        }

        /// <summary>
        /// Unsigned, so zero is the lowest value it can hold; the setter performs no range check.
        /// </summary>
        [ProtoMember(14, IsRequired = true, Name = "PlaybackBufferSize", DataFormat = DataFormat.TwosComplement)]
        public uint PlaybackBufferSize
        {
            get
            {
                return _PlaybackBufferSize;
            }

            set
            {
                _PlaybackBufferSize = value;
                OnPropertyChanged("PlaybackBufferSize");
            }
        }

        /// <summary>
        /// The setter accepts any uint; this class checks no relation between this value and
        /// PlaybackBufferSize.
        /// </summary>
        [ProtoMember(15, IsRequired = true, Name = "PlaybackThreshold", DataFormat = DataFormat.TwosComplement)]
        public uint PlaybackThreshold
        {
            get
            {
                return _PlaybackThreshold;
            }

            set
            {
                _PlaybackThreshold = value;
                OnPropertyChanged("PlaybackThreshold");
            }
        }

        [ProtoMember(16, IsRequired = true, Name = "AudioFilter", DataFormat = DataFormat.Default)]
        public bool AudioFilter
        {
            get
            {
                return _AudioFilter;
            }

            set
            {
                _AudioFilter = value;
                OnPropertyChanged("AudioFilter");
            }
        }

        /// <summary>
        /// Stored as an unsigned varint like the other counters, with any uint accepted.
        /// </summary>
        [ProtoMember(17, IsRequired = true, Name = "AudioCompression", DataFormat = DataFormat.TwosComplement)]
        public uint AudioCompression
        {
            get
            {
                return _AudioCompression;
            }

            set
            {
                _AudioCompression = value;
                OnPropertyChanged("AudioCompression");
            }
        }

        /// <summary>
        /// Held as a single string; nothing in this class splits or validates its content.
        /// </summary>
        [ProtoMember(18, IsRequired = true, Name = "FailbackCodecs", DataFormat = DataFormat.Default)]
        public string FailbackCodecs
        {
            get
            {
                return _FailbackCodecs;
            }

            set
            {
                _FailbackCodecs = value;
                OnPropertyChanged("FailbackCodecs");
            }
        }

        #region Missing: Keep at the end.
        /// <summary>
        /// Starts as an empty string rather than null, matching the DefaultValue attribute, so a
        /// message without tag 19 leaves the property empty instead of null.
        /// </summary>
        private string _Sound_PrimaryInput_ID = "";
        /// <summary>
        /// IsRequired false together with DefaultValue("") makes protobuf-net omit the tag while
        /// the value is empty, so data without these tags and data holding empty IDs read back the
        /// same way.
        /// </summary>
        [ProtoMember(19, IsRequired = false, Name = "Sound_PrimaryInput_ID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string Sound_PrimaryInput_ID
        {
            get
            {
                return _Sound_PrimaryInput_ID;
            }

            set
            {
                _Sound_PrimaryInput_ID = value;
                OnPropertyChanged("Sound_PrimaryInput_ID");
            }
        }

        /// <summary>
        /// Same optional, empty-by-default pattern under tag 20.
        /// </summary>
        private string _Sound_SecondaryInput_ID = "";
        [ProtoMember(20, IsRequired = false, Name = "Sound_SecondaryInput_ID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string Sound_SecondaryInput_ID
        {
            get
            {
                return _Sound_SecondaryInput_ID;
            }

            set
            {
                _Sound_SecondaryInput_ID = value;
                OnPropertyChanged("Sound_SecondaryInput_ID");
            }
        }

        private string _Sound_BluetoothInput_ID = "";
        [ProtoMember(21, IsRequired = false, Name = "Sound_BluetoothInput_ID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string Sound_BluetoothInput_ID
        {
            get
            {
                return _Sound_BluetoothInput_ID;
            }

            set
            {
                _Sound_BluetoothInput_ID = value;
                OnPropertyChanged("Sound_BluetoothInput_ID");
            }
        }

        private string _Sound_PrimaryOutput_ID = "";
        [ProtoMember(22, IsRequired = false, Name = "Sound_PrimaryOutput_ID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string Sound_PrimaryOutput_ID
        {
            get
            {
                return _Sound_PrimaryOutput_ID;
            }

            set
            {
                _Sound_PrimaryOutput_ID = value;
                OnPropertyChanged("Sound_PrimaryOutput_ID");
            }
        }

        private string _Sound_SecondaryOutput_ID = "";
        [ProtoMember(23, IsRequired = false, Name = "Sound_SecondaryOutput_ID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string Sound_SecondaryOutput_ID
        {
            get
            {
                return _Sound_SecondaryOutput_ID;
            }

            set
            {
                _Sound_SecondaryOutput_ID = value;
                OnPropertyChanged("Sound_SecondaryOutput_ID");
            }
        }

        /// <summary>
        /// Tag 24 is the highest number in this contract, so a new member needs a higher number.
        /// Reusing a number would let stored data fill the wrong property.
        /// </summary>
        private string _Sound_BluetoothOutput_ID = "";
        [ProtoMember(24, IsRequired = false, Name = "Sound_BluetoothOutput_ID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string Sound_BluetoothOutput_ID
        {
            get
            {
                return _Sound_BluetoothOutput_ID;
            }

            set
            {
                _Sound_BluetoothOutput_ID = value;
                OnPropertyChanged("Sound_BluetoothOutput_ID");
            }
        }

        /// <summary>
        /// Raised by every property setter; changes to the SoundOuputs and SoundInputs lists don't
        /// go through it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can override how notifications are sent; the null check skips the
        /// call when nobody has subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// Explicit IExtensible member used by protobuf-net. With createIfMissing true, it creates
        /// the extension object and stores it through the ref field; otherwise it can return null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
