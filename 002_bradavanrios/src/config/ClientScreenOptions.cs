/*
 * Holds one protobuf-net message of client screen layout settings: nine required bool flags, nine
 * required 32-bit counts and window values, then sixteen optional strings, numbers and flags with
 * declared defaults. Each public property wraps a private backing field, and its setter stores the
 * value and then calls OnPropertyChanged, so bound listeners see every assignment. The ProtoMember
 * numbers and formats fix the wire layout. The extension object keeps fields this class has no
 * member for, so they survive a read and a later write. No property checks or limits its value,
 * and none depends on another, so they may be set in any order.
 */
namespace bradavan.rios.config
{
    #region Using Directives

    using System;
    using System.ComponentModel;

    using ProtoBuf;

    #endregion
    
    /// <summary>
    /// ClientScreenOptions structure
    /// Created from file proto\packetdef.proto
    /// Structure is defined as follows:
    /// 
    /// message ClientScreenOptions
    /// {
    ///     required bool ShowMenu = 1;
    ///     required bool ShowRXList = 2;
    ///     required bool ShowTopAssets = 3;
    ///     required bool ShowSites = 4;
    ///     required bool ShowBtnLabels = 5;
    ///     required bool ShowALLButton = 6;
    ///     required bool ShowMultiTabScreens = 7;
    ///     required bool ShowBWMeter = 8;
    ///     required bool ShowRelayPorts = 9;
    ///     required uint32 NumScreens = 10;
    ///     required uint32 Screen1AllCallX = 11;
    ///     required uint32 Screen1AllCallY = 12;
    ///     required uint32 Screen1AllCallRef = 13;
    ///     required uint32 Screen1StartWindowCustomSettings = 14;
    ///     required uint32 Screen1StartWindowLeft = 15;
    ///     required uint32 Screen1StartWindowTop = 16;
    ///     required uint32 Screen1StartWindowWidth = 17;
    ///     required uint32 Screen1StartWindowHeight = 18;
    ///     optional string Screen_Options_Available = 19 [default = ""];
    ///     optional string Screen_Views_Tabs = 20 [default = ""];
    ///     optional uint32 ScreenViewModes = 21 [default = 0x0];
    ///     optional uint32 ScreenViewMode = 22 [default = 0x0];
    ///     optional uint32 Screen1View1WSM = 23 [default = 0x0];
    ///     optional uint32 Screen1View2WSM = 24 [default = 0x0];
    ///     optional uint32 Screen1View4WSM = 25 [default = 0x0];
    ///     optional uint32 Screen1View8WSM = 26 [default = 0x0];
    ///     optional uint32 Screen1View1Options = 27 [default = 0x0];
    ///     optional uint32 Screen1View2Options = 28 [default = 0x0];
    ///     optional uint32 Screen1View4Options = 29 [default = 0x0];
    ///     optional uint32 Screen1View8Options = 30 [default = 0x0];
    ///     optional uint32 Screen1Options = 31 [default = 0x0];
    ///     optional uint32 DisableScreenViewOptions = 32 [default = 0x0];
    ///     optional bool ShowChannelsUI = 33 [default = false];
    ///     optional bool ShowOpenGLUI = 34 [default = false];
    /// }
    /// </summary>
    [ProtoContract(Name="ClientScreenOptions")]
    [global::System.Serializable]
    public class ClientScreenOptions : IExtensible, INotifyPropertyChanged
    {
        #region V2
        /// <summary>
        /// Required fields (IsRequired = true) are written on every serialization, even when the
        /// value is false or zero. A false ShowMenu still costs two bytes: the tag (1 &lt;&lt; 3 |
        /// 0) = 8 and the varint 0; true writes 8 then 1.
        /// </summary>
        private bool _ShowMenu;
        /// <summary>
        /// field ID = 1 Name = ShowMenu
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="ShowMenu", DataFormat = DataFormat.Default)]
        public bool ShowMenu
        {
            get { return _ShowMenu; }
            set
            {
                // The value is stored before the event is raised, so a handler that reads ShowMenu
                // sees the new value. The old and new values are not compared, so assigning the
                // same value again still raises the event.
                _ShowMenu = value;
                this.OnPropertyChanged("ShowMenu");
            }
        }

        /// <summary>
        /// The field number, not the property name or its place in the file, identifies the value
        /// on the wire. Renumbering ShowRXList from 2 would make data already written land in
        /// another member, or end up as unknown extension data.
        /// </summary>
        private bool _ShowRXList;
        /// <summary>
        /// field ID = 2 Name = ShowRXList
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name="ShowRXList", DataFormat = DataFormat.Default)]
        public bool ShowRXList
        {
            get { return _ShowRXList; }
            set
            {
                _ShowRXList = value;
                this.OnPropertyChanged("ShowRXList");
            }
        }

        private bool _ShowTopAssets;
        /// <summary>
        /// field ID = 3 Name = ShowTopAssets
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name="ShowTopAssets", DataFormat = DataFormat.Default)]
        public bool ShowTopAssets
        {
            get { return _ShowTopAssets; }
            set
            {
                _ShowTopAssets = value;
                this.OnPropertyChanged("ShowTopAssets");
            }
        }

        private bool _ShowSites;
        /// <summary>
        /// field ID = 4 Name = ShowSites
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name="ShowSites", DataFormat = DataFormat.Default)]
        public bool ShowSites
        {
            get { return _ShowSites; }
            set
            {
                _ShowSites = value;
                this.OnPropertyChanged("ShowSites");
            }
        }

        private bool _ShowBtnLabels;
        /// <summary>
        /// field ID = 5 Name = ShowBtnLabels
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name="ShowBtnLabels", DataFormat = DataFormat.Default)]
        public bool ShowBtnLabels
        {
            get { return _ShowBtnLabels; }
            set
            {
                _ShowBtnLabels = value;
                this.OnPropertyChanged("ShowBtnLabels");
            }
        }

        private bool _ShowALLButton;
        /// <summary>
        /// field ID = 6 Name = ShowALLButton
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name="ShowALLButton", DataFormat = DataFormat.Default)]
        public bool ShowALLButton
        {
            get { return _ShowALLButton; }
            set
            {
                _ShowALLButton = value;
                this.OnPropertyChanged("ShowALLButton");
            }
        }

        /// <summary>
        /// ShowMultiTabScreens is stored independently of NumScreens and Screen_Views_Tabs; nothing
        /// in this class reads one of them to adjust another.
        /// </summary>
        private bool _ShowMultiTabScreens;
        /// <summary>
        /// field ID = 7 Name = ShowMultiTabScreens
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name="ShowMultiTabScreens", DataFormat = DataFormat.Default)]
        public bool ShowMultiTabScreens
        {
            get { return _ShowMultiTabScreens; }
            set
            {
                _ShowMultiTabScreens = value;
                this.OnPropertyChanged("ShowMultiTabScreens");
            }
        }

        private bool _ShowBWMeter;
        /// <summary>
        /// field ID = 8 Name = ShowBWMeter
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name="ShowBWMeter", DataFormat = DataFormat.Default)]
        public bool ShowBWMeter
        {
            get { return _ShowBWMeter; }
            set
            {
                _ShowBWMeter = value;
                this.OnPropertyChanged("ShowBWMeter");
            }
        }

        private bool _ShowRelayPorts;
        /// <summary>
        /// field ID = 9 Name = ShowRelayPorts
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name="ShowRelayPorts", DataFormat = DataFormat.Default)]
        public bool ShowRelayPorts
        {
            get { return _ShowRelayPorts; }
            set
            {
                _ShowRelayPorts = value;
                this.OnPropertyChanged("ShowRelayPorts");
            }
        }

        /// <summary>
        /// NumScreens and fields 11 to 18 use DataFormat.FixedSize, which encodes a uint as
        /// protobuf fixed32: always four little-endian bytes after the tag, whatever the value.
        /// Example: NumScreens = 2 is written as tag (10 &lt;&lt; 3 | 5) = 0x55 followed by 02 00
        /// 00 00, five bytes in all, where a varint encoding would take two.
        /// </summary>
        private uint _NumScreens;
        /// <summary>
        /// field ID = 10 Name = NumScreens
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name="NumScreens", DataFormat = DataFormat.FixedSize)]
        public uint NumScreens
        {
            get { return _NumScreens; }
            set
            {
                // Any value from 0 up to uint.MaxValue is accepted and stored as given, and zero
                // is written like any other value because the field is required.
                _NumScreens = value;
                this.OnPropertyChanged("NumScreens");
            }
        }

        /// <summary>
        /// Screen1AllCallX, Screen1AllCallY and Screen1AllCallRef are unsigned, so they cannot hold
        /// a negative number. Casting a negative int into one in an unchecked context wraps around,
        /// for example -1 becomes 4294967295.
        /// </summary>
        private uint _Screen1AllCallX;
        /// <summary>
        /// field ID = 11 Name = Screen1AllCallX
        /// </summary>
        [ProtoMember(11, IsRequired = true, Name="Screen1AllCallX", DataFormat = DataFormat.FixedSize)]
        public uint Screen1AllCallX
        {
            get { return _Screen1AllCallX; }
            set
            {
                _Screen1AllCallX = value;
                this.OnPropertyChanged("Screen1AllCallX");
            }
        }

        private uint _Screen1AllCallY;
        /// <summary>
        /// field ID = 12 Name = Screen1AllCallY
        /// </summary>
        [ProtoMember(12, IsRequired = true, Name="Screen1AllCallY", DataFormat = DataFormat.FixedSize)]
        public uint Screen1AllCallY
        {
            get { return _Screen1AllCallY; }
            set
            {
                _Screen1AllCallY = value;
                this.OnPropertyChanged("Screen1AllCallY");
            }
        }

        private uint _Screen1AllCallRef;
        /// <summary>
        /// field ID = 13 Name = Screen1AllCallRef
        /// </summary>
        [ProtoMember(13, IsRequired = true, Name="Screen1AllCallRef", DataFormat = DataFormat.FixedSize)]
        public uint Screen1AllCallRef
        {
            get { return _Screen1AllCallRef; }
            set
            {
                _Screen1AllCallRef = value;
                this.OnPropertyChanged("Screen1AllCallRef");
            }
        }

        /// <summary>
        /// Screen1StartWindowCustomSettings is a uint, not a bool, and this class gives no meaning
        /// to its values or bits; it is stored and serialized like the other fixed32 fields.
        /// </summary>
        private uint _Screen1StartWindowCustomSettings;
        /// <summary>
        /// field ID = 14 Name = Screen1StartWindowCustomSettings
        /// </summary>
        [ProtoMember(14, IsRequired = true, Name="Screen1StartWindowCustomSettings", DataFormat = DataFormat.FixedSize)]
        public uint Screen1StartWindowCustomSettings
        {
            get { return _Screen1StartWindowCustomSettings; }
            set
            {
                _Screen1StartWindowCustomSettings = value;
                this.OnPropertyChanged("Screen1StartWindowCustomSettings");
            }
        }

        /// <summary>
        /// Left, Top, Width and Height are four separate fields, so setting a whole rectangle
        /// raises four PropertyChanged events in turn. A listener that reacts to the first one sees
        /// a rectangle in which only some of the four values are updated yet.
        /// </summary>
        private uint _Screen1StartWindowLeft;
        /// <summary>
        /// field ID = 15 Name = Screen1StartWindowLeft
        /// </summary>
        [ProtoMember(15, IsRequired = true, Name="Screen1StartWindowLeft", DataFormat = DataFormat.FixedSize)]
        public uint Screen1StartWindowLeft
        {
            get { return _Screen1StartWindowLeft; }
            set
            {
                _Screen1StartWindowLeft = value;
                this.OnPropertyChanged("Screen1StartWindowLeft");
            }
        }

        private uint _Screen1StartWindowTop;
        /// <summary>
        /// field ID = 16 Name = Screen1StartWindowTop
        /// </summary>
        [ProtoMember(16, IsRequired = true, Name="Screen1StartWindowTop", DataFormat = DataFormat.FixedSize)]
        public uint Screen1StartWindowTop
        {
            get { return _Screen1StartWindowTop; }
            set
            {
                _Screen1StartWindowTop = value;
                this.OnPropertyChanged("Screen1StartWindowTop");
            }
        }

        private uint _Screen1StartWindowWidth;
        /// <summary>
        /// field ID = 17 Name = Screen1StartWindowWidth
        /// </summary>
        [ProtoMember(17, IsRequired = true, Name="Screen1StartWindowWidth", DataFormat = DataFormat.FixedSize)]
        public uint Screen1StartWindowWidth
        {
            get { return _Screen1StartWindowWidth; }
            set
            {
                _Screen1StartWindowWidth = value;
                this.OnPropertyChanged("Screen1StartWindowWidth");
            }
        }

        private uint _Screen1StartWindowHeight;
        /// <summary>
        /// field ID = 18 Name = Screen1StartWindowHeight
        /// </summary>
        [ProtoMember(18, IsRequired = true, Name="Screen1StartWindowHeight", DataFormat = DataFormat.FixedSize)]
        public uint Screen1StartWindowHeight
        {
            get { return _Screen1StartWindowHeight; }
            set
            {
                _Screen1StartWindowHeight = value;
                this.OnPropertyChanged("Screen1StartWindowHeight");
            }
        }

        /// <summary>
        /// Strings start as "" rather than null, matching DefaultValue(""). Because the field is
        /// optional with that default, protobuf-net leaves it out on write while it is empty, and a
        /// message without field 19 leaves the "" in place on read. A non-empty value is
        /// length-delimited UTF-8: "ab" is written as tag (19 &lt;&lt; 3 | 2) = 154, encoded as 9A
        /// 01, then length 02, then the two bytes, five bytes in all.
        /// </summary>
        private string _Screen_Options_Available = "";
        /// <summary>
        /// field ID = 19 Name = Screen_Options_Available
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(19, IsRequired = false, Name="Screen_Options_Available", DataFormat = DataFormat.Default)]
        public string Screen_Options_Available
        {
            get { return _Screen_Options_Available; }
            set
            {
                _Screen_Options_Available = value;
                this.OnPropertyChanged("Screen_Options_Available");
            }
        }

        /// <summary>
        /// Screen_Views_Tabs follows the same optional-string rules as field 19. Its text is
        /// carried as a whole and is not split or parsed in this class.
        /// </summary>
        private string _Screen_Views_Tabs = "";
        /// <summary>
        /// field ID = 20 Name = Screen_Views_Tabs
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(20, IsRequired = false, Name="Screen_Views_Tabs", DataFormat = DataFormat.Default)]
        public string Screen_Views_Tabs
        {
            get { return _Screen_Views_Tabs; }
            set
            {
                _Screen_Views_Tabs = value;
                this.OnPropertyChanged("Screen_Views_Tabs");
            }
        }

        /// <summary>
        /// From field 21 on, the uint fields are optional with DefaultValue 0. protobuf-net skips a
        /// field whose value equals 0 on write, and a missing field leaves the backing field at its
        /// C# default of 0, so a stored 0 and an absent field read back the same. A non-zero value
        /// is still written as four-byte fixed32.
        /// </summary>
        private uint _ScreenViewModes;
        /// <summary>
        /// field ID = 21 Name = ScreenViewModes
        /// </summary>
        [DefaultValue((uint)0)]
        [ProtoMember(21, IsRequired = false, Name="ScreenViewModes", DataFormat = DataFormat.FixedSize)]
        public uint ScreenViewModes
        {
            get { return _ScreenViewModes; }
            set
            {
                _ScreenViewModes = value;
                this.OnPropertyChanged("ScreenViewModes");
            }
        }

        /// <summary>
        /// Worked encoding: ScreenViewMode = 3 is written as the tag (22 &lt;&lt; 3 | 5) = 181,
        /// which needs two varint bytes B5 01, followed by 03 00 00 00, six bytes. ScreenViewMode =
        /// 0 writes nothing.
        /// </summary>
        private uint _ScreenViewMode;
        /// <summary>
        /// field ID = 22 Name = ScreenViewMode
        /// </summary>
        [DefaultValue((uint)0)]
        [ProtoMember(22, IsRequired = false, Name="ScreenViewMode", DataFormat = DataFormat.FixedSize)]
        public uint ScreenViewMode
        {
            get { return _ScreenViewMode; }
            set
            {
                _ScreenViewMode = value;
                this.OnPropertyChanged("ScreenViewMode");
            }
        }

        /// <summary>
        /// The four WSM fields and the four View Options fields (numbers 23 to 30) are plain uints.
        /// Nothing in this class ties them to ScreenViewModes, ScreenViewMode or NumScreens, so
        /// writing one never changes another.
        /// </summary>
        private uint _Screen1View1WSM;
        /// <summary>
        /// field ID = 23 Name = Screen1View1WSM
        /// </summary>
        [DefaultValue((uint)0)]
        [ProtoMember(23, IsRequired = false, Name="Screen1View1WSM", DataFormat = DataFormat.FixedSize)]
        public uint Screen1View1WSM
        {
            get { return _Screen1View1WSM; }
            set
            {
                _Screen1View1WSM = value;
                this.OnPropertyChanged("Screen1View1WSM");
            }
        }

        private uint _Screen1View2WSM;
        /// <summary>
        /// field ID = 24 Name = Screen1View2WSM
        /// </summary>
        [DefaultValue((uint)0)]
        [ProtoMember(24, IsRequired = false, Name="Screen1View2WSM", DataFormat = DataFormat.FixedSize)]
        public uint Screen1View2WSM
        {
            get { return _Screen1View2WSM; }
            set
            {
                _Screen1View2WSM = value;
                this.OnPropertyChanged("Screen1View2WSM");
            }
        }

        private uint _Screen1View4WSM;
        /// <summary>
        /// field ID = 25 Name = Screen1View4WSM
        /// </summary>
        [DefaultValue((uint)0)]
        [ProtoMember(25, IsRequired = false, Name="Screen1View4WSM", DataFormat = DataFormat.FixedSize)]
        public uint Screen1View4WSM
        {
            get { return _Screen1View4WSM; }
            set
            {
                _Screen1View4WSM = value;
                this.OnPropertyChanged("Screen1View4WSM");
            }
        }

        private uint _Screen1View8WSM;
        /// <summary>
        /// field ID = 26 Name = Screen1View8WSM
        /// </summary>
        [DefaultValue((uint)0)]
        [ProtoMember(26, IsRequired = false, Name="Screen1View8WSM", DataFormat = DataFormat.FixedSize)]
        public uint Screen1View8WSM
        {
            get { return _Screen1View8WSM; }
            set
            {
                _Screen1View8WSM = value;
                this.OnPropertyChanged("Screen1View8WSM");
            }
        }

        private uint _Screen1View1Options;
        /// <summary>
        /// field ID = 27 Name = Screen1View1Options
        /// </summary>
        [DefaultValue((uint)0)]
        [ProtoMember(27, IsRequired = false, Name="Screen1View1Options", DataFormat = DataFormat.FixedSize)]
        public uint Screen1View1Options
        {
            get { return _Screen1View1Options; }
            set
            {
                _Screen1View1Options = value;
                this.OnPropertyChanged("Screen1View1Options");
            }
        }

        private uint _Screen1View2Options;
        /// <summary>
        /// field ID = 28 Name = Screen1View2Options
        /// </summary>
        [DefaultValue((uint)0)]
        [ProtoMember(28, IsRequired = false, Name="Screen1View2Options", DataFormat = DataFormat.FixedSize)]
        public uint Screen1View2Options
        {
            get { return _Screen1View2Options; }
            set
            {
                _Screen1View2Options = value;
                this.OnPropertyChanged("Screen1View2Options");
            }
        }

        private uint _Screen1View4Options;
        /// <summary>
        /// field ID = 29 Name = Screen1View4Options
        /// </summary>
        [DefaultValue((uint)0)]
        [ProtoMember(29, IsRequired = false, Name="Screen1View4Options", DataFormat = DataFormat.FixedSize)]
        public uint Screen1View4Options
        {
            get { return _Screen1View4Options; }
            set
            {
                _Screen1View4Options = value;
                this.OnPropertyChanged("Screen1View4Options");
            }
        }

        private uint _Screen1View8Options;
        /// <summary>
        /// field ID = 30 Name = Screen1View8Options
        /// </summary>
        [DefaultValue((uint)0)]
        [ProtoMember(30, IsRequired = false, Name="Screen1View8Options", DataFormat = DataFormat.FixedSize)]
        public uint Screen1View8Options
        {
            get { return _Screen1View8Options; }
            set
            {
                _Screen1View8Options = value;
                this.OnPropertyChanged("Screen1View8Options");
            }
        }

        /// <summary>
        /// Screen1Options and DisableScreenViewOptions share the optional fixed32 rules above: zero
        /// is omitted, and any non-zero value is written in four bytes.
        /// </summary>
        private uint _Screen1Options;
        /// <summary>
        /// field ID = 31 Name = Screen1Options
        /// </summary>
        [DefaultValue((uint)0)]
        [ProtoMember(31, IsRequired = false, Name="Screen1Options", DataFormat = DataFormat.FixedSize)]
        public uint Screen1Options
        {
            get { return _Screen1Options; }
            set
            {
                _Screen1Options = value;
                this.OnPropertyChanged("Screen1Options");
            }
        }

        private uint _DisableScreenViewOptions;
        /// <summary>
        /// field ID = 32 Name = DisableScreenViewOptions
        /// </summary>
        [DefaultValue((uint)0)]
        [ProtoMember(32, IsRequired = false, Name="DisableScreenViewOptions", DataFormat = DataFormat.FixedSize)]
        public uint DisableScreenViewOptions
        {
            get { return _DisableScreenViewOptions; }
            set
            {
                _DisableScreenViewOptions = value;
                this.OnPropertyChanged("DisableScreenViewOptions");
            }
        }

        /// <summary>
        /// The two optional bools default to false. A false value is left off the wire, and a
        /// message written without field 33 or 34 reads as false. A true value costs three bytes,
        /// because tags for fields above 15 need two varint bytes.
        /// </summary>
        private bool _ShowChannelsUI;
        /// <summary>
        /// field ID = 33 Name = ShowChannelsUI
        /// </summary>
        [DefaultValue(false)]
        [ProtoMember(33, IsRequired = false, Name="ShowChannelsUI", DataFormat = DataFormat.Default)]
        public bool ShowChannelsUI
        {
            get { return _ShowChannelsUI; }
            set
            {
                _ShowChannelsUI = value;
                this.OnPropertyChanged("ShowChannelsUI");
            }
        }

        private bool _ShowOpenGLUI;
        /// <summary>
        /// field ID = 34 Name = ShowOpenGLUI
        /// </summary>
        [DefaultValue(false)]
        [ProtoMember(34, IsRequired = false, Name="ShowOpenGLUI", DataFormat = DataFormat.Default)]
        public bool ShowOpenGLUI
        {
            get { return _ShowOpenGLUI; }
            set
            {
                _ShowOpenGLUI = value;
                this.OnPropertyChanged("ShowOpenGLUI");
            }
        }
        #endregion

        #region IExtensible implementation

        /// <summary>
        /// extensionObject starts null. Extensible.GetExtensionObject creates it only when asked
        /// with createIfMissing true, as when the deserializer meets a field number this class does
        /// not declare. It then holds those raw fields, so a later write emits them again.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// The explicit interface implementation means this is reached only through an IExtensible
        /// reference such as the one protobuf-net uses. Called with createIfMissing false before
        /// any unknown data was seen, it returns null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised by every property setter with the property's own name as a string. That name
        /// matches the C# property name, so renaming a property without changing its string would
        /// break listeners that filter by name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers, setters only store their value. Handlers run synchronously on the
        /// thread that assigns, so an exception in a handler propagates out of the setter after the
        /// new value is already stored. Being protected virtual, it can be overridden in a subclass
        /// to intercept or extend notification.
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
}
