/*
 * Defines RIOSLiteCFG, a protobuf-net message of client preferences in which all eight fields are
 * optional with a declared default. A value equal to its default is left off the wire, and a field
 * missing from a message leaves whatever the backing field already holds. Each setter stores the
 * value and then raises PropertyChanged with the property name.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace bradavan.rios.config
{
    [global::System.Serializable]
    [ProtoContract(Name="RIOSLiteCFG")]
    public class RIOSLiteCFG : IExtensible, INotifyPropertyChanged
    {
        private IExtension extensionObject;
        /// <summary>
        /// Returns the lazily created store of unrecognized fields. With createIfMissing false and
        /// none seen yet, it returns null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Only a flag is stored here; this class holds no password value.
        /// </summary>
        private bool _RememberPassword;
        [DefaultValue(false)]
        [ProtoMember(1, IsRequired=false, Name="RememberPassword", DataFormat=DataFormat.Default)]
        public bool RememberPassword
        {
            get { return this._RememberPassword; }
            set
            {
                this._RememberPassword = value;
                this.OnPropertyChanged("RememberPassword");
            }
        }

        private bool _SilentMode;
        [DefaultValue(false)]
        [ProtoMember(2, IsRequired=false, Name="SilentMode", DataFormat=DataFormat.Default)]
        public bool SilentMode
        {
            get { return this._SilentMode; }
            set
            {
                this._SilentMode = value;
                this.OnPropertyChanged("SilentMode");
            }
        }

        private ChatNotificationsType _ChatNotifications;
        [DefaultValue(ChatNotificationsType.None)]
        [ProtoMember(3, IsRequired = false, Name = "ChatNotifications", DataFormat = DataFormat.FixedSize)]
        public ChatNotificationsType ChatNotifications
        {
            get { return this._ChatNotifications; }
            set
            {
                this._ChatNotifications = value;
                this.OnPropertyChanged("ChatNotifications");
            }
        }

        private bool _EnableGuesters;
        [DefaultValue(false)]
        [ProtoMember(4, IsRequired=false, Name="EnableGuesters", DataFormat=DataFormat.Default)]
        public bool EnableGuesters
        {
            get { return this._EnableGuesters; }
            set
            {
                this._EnableGuesters = value;
                this.OnPropertyChanged("EnableGuesters");
            }
        }

        /// <summary>
        /// An enum value equal to its DefaultValue, PushNotificationType.Disabled, is omitted on
        /// write. Any other value is written by its number under field 5.
        /// </summary>
        private PushNotificationType _PushNotification;
        [DefaultValue(PushNotificationType.Disabled)]
        [ProtoMember(5, IsRequired=false, Name="PushNotification", DataFormat=DataFormat.FixedSize)]
        public PushNotificationType PushNotification
        {
            get { return this._PushNotification; }
            set
            {
                this._PushNotification = value;
                this.OnPropertyChanged("PushNotification");
            }
        }

        private bool _ReportLocation;
        [DefaultValue(false)]
        [ProtoMember(6, IsRequired=false, Name="ReportLocation", DataFormat=DataFormat.Default)]
        public bool ReportLocation
        {
            get { return this._ReportLocation; }
            set
            {
                this._ReportLocation = value;
                this.OnPropertyChanged("ReportLocation");
            }
        }

        private LocationModeType _LocationMode;
        /// <summary>
        /// The setter stores any LocationModeType value as given, including numbers that have no
        /// named member, since C# enums do not restrict their range.
        /// </summary>
        [DefaultValue(LocationModeType.AcquisitionBalanced)]
        [ProtoMember(7, IsRequired=false, Name="LocationMode", DataFormat=DataFormat.FixedSize)]
        public LocationModeType LocationMode
        {
            get { return this._LocationMode; }
            set
            {
                this._LocationMode = value;
                this.OnPropertyChanged("LocationMode");
            }
        }

        /// <summary>
        /// Starts as "" to match DefaultValue(""), so an unset value is not written. The setter
        /// accepts any string, including null, without checking its form.
        /// </summary>
        private string _GoogleEarthUrl = "";
        [DefaultValue("")]
        [ProtoMember(8, IsRequired=false, Name="GoogleEarthUrl", DataFormat=DataFormat.Default)]
        public string GoogleEarthUrl
        {
            get { return this._GoogleEarthUrl; }
            set
            {
                this._GoogleEarthUrl = value;
                this.OnPropertyChanged("GoogleEarthUrl");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers, assignments only store their value. A handler exception propagates
        /// out of the setter after the field has changed.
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
