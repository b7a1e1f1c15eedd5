using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Media.Imaging;
using bradavan.rios.config;
using bradavan.rios.udb;
using bradavan.rios.api;
using QRCoder;

namespace PELDATRA.Admin
{
    /// <summary>
    /// View model of one user record of the site user database.
    /// </summary>
    public class RIOSUser : INotifyPropertyChanged, IComparable
    {
        public enum UserSortMode { BY_USER = 0, BY_NAME = 1, BY_GROUP = 2 }
        public static UserSortMode SortMode { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        RIOSUserRecord mRec;

        public RIOSUser(string login, string displayName, RIOSUserGroup group)
        {
            RIOSUserRecord rec = new RIOSUserRecord();
            rec.LogonName = login;
            rec.DisplayName = displayName;
            rec.UserStatus = UserStatusType.ENABLED;
            if (group != null)
                rec.AccessGroupId = group.GroupId;
            InitFromPB(rec, group);
        }

        public RIOSUser(RIOSUserRecord rec, RIOSUserGroup group)
        {
            InitFromPB(rec, group);
        }

        public void InitFromPB(RIOSUserRecord rec, RIOSUserGroup group)
        {
            mRec = rec;
            AccessGroup = group;
            OnPropertyChanged(null);
        }

        public RIOSUserRecord ToPB()
        {
            return mRec;
        }

        public uint UserID { get { return mRec.UserID; } set { mRec.UserID = value; OnPropertyChanged("UserID"); } }
        public string LoginID { get { return mRec.LogonName ?? ""; } set { mRec.LogonName = value; OnPropertyChanged("LoginID"); } }
        public string DisplayName { get { return mRec.DisplayName ?? ""; } set { mRec.DisplayName = value; OnPropertyChanged("DisplayName"); } }
        public string LoginPassword { get { return mRec.LogonPass ?? ""; } set { mRec.LogonPass = value; OnPropertyChanged("LoginPassword"); } }
        public UserStatusType AccountStatus { get { return mRec.UserStatus; } set { mRec.UserStatus = value; OnPropertyChanged("AccountStatus"); } }
        public bool IsGlobal { get { return mRec.IsGlobal; } set { mRec.IsGlobal = value; OnPropertyChanged("IsGlobal"); } }
        public bool IsSystemUser { get { return mRec.IsSystemUser; } }
        public byte[] ClientCert { get { return mRec.Client_Cert; } set { mRec.Client_Cert = value; OnPropertyChanged("ClientCert"); } }
        public RIOSCertificate AuthCertificate { get { return mRec.AltUserCert; } set { mRec.AltUserCert = value; OnPropertyChanged("AuthCertificate"); } }
        public uint GroupID { get { return mRec.AccessGroupId; } }

        RIOSUserGroup mGroup;
        public RIOSUserGroup AccessGroup
        {
            get { return mGroup; }
            set
            {
                mGroup = value;
                if (value != null)
                    mRec.AccessGroupId = value.GroupId;
                OnPropertyChanged("AccessGroup");
            }
        }

        public RIOSLiteSite DefaultSite { get; set; }
        public BitmapImage QRImage { get; private set; }

        /// <summary>
        /// A QR code of the logon site address and login name, for a client to scan.
        /// </summary>
        public void SetupQRImage()
        {
            if (DefaultSite == null)
                return;
            string text = string.Format("{0}:{1};{2}", DefaultSite.siteIP, DefaultSite.sitePort, LoginID);
            using (QRCodeGenerator gen = new QRCodeGenerator())
            {
                byte[] png = new PngByteQRCode(gen.CreateQrCode(text, QRCodeGenerator.ECCLevel.M)).GetGraphic(4);
                BitmapImage img = new BitmapImage();
                img.BeginInit();
                img.CacheOption = BitmapCacheOption.OnLoad;
                img.StreamSource = new MemoryStream(png);
                img.EndInit();
                QRImage = img;
            }
            OnPropertyChanged("QRImage");
        }

        public int CompareTo(object obj)
        {
            RIOSUser o = obj as RIOSUser;
            if (o == null)
                return 1;
            switch (SortMode)
            {
                case UserSortMode.BY_NAME:
                    return string.Compare(DisplayName, o.DisplayName, StringComparison.OrdinalIgnoreCase);
                case UserSortMode.BY_GROUP:
                    return GroupID.CompareTo(o.GroupID);
                default:
                    return string.Compare(LoginID, o.LoginID, StringComparison.OrdinalIgnoreCase);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", LoginID, DisplayName);
        }
    }
}
