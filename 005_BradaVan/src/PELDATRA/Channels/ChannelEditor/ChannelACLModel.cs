using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using ProtoBuf;
using BradaVan.Common.Visual.MVVM;
using bradavan.rios.config;
using bradavan.rios.sw;

namespace PELDATRA.Channels.ChannelEditor
{
    /// <summary>
    /// Edits which sites may see a channel. It works on a private copy, so the caller's Net changes
    /// only through the OnFinishEditNetACL callback.
    /// </summary>
    class ChannelACLModel : ViewModelBase
    {
        private Net mEditorChannel;
        private Net Channel { get { return mEditorChannel; } set { 
            // make a deep copy of the channel
            MemoryStream stream = new MemoryStream();
            // A protobuf round trip gives a deep copy. Fields the Net contract does not serialize
            // are lost in the copy.
            Serializer.Serialize<Net>(stream, value);
            stream.Seek(0, SeekOrigin.Begin);
            mEditorChannel = Serializer.Deserialize<Net>(stream); } } 

        private List<RIOSLiteSite> Sites { get; set; }
        public ObservableCollection<SiteACL> ChannelSites { get; set; }
        public int SelectedSiteIndex { get; set; }

        public enum ChannelAccessMode { ChanAccess_Global = 0, ChanAccess_Local, ChanAccess_Sites }

        public GUIAction ApplyACLCommand { get; private set; }
        public GUIAction CancelACLCommand { get; private set; }

        public delegate void DOnFinishEditNetACL (Net net, bool applyChanges);
        public event DOnFinishEditNetACL OnFinishEditNetACL;

        public ChannelACLModel(Net net, List<RIOSLiteSite> sites)
        {
            Channel = net;
            Sites = sites;
            ChannelSites = new ObservableCollection<SiteACL>();

            foreach (var s in Sites)
            {
                // The initial ticks come from the caller's net. Since it holds the same values as
                // the copy, this gives the same result.
                SiteACL newSite = new SiteACL(s.siteID, s.siteName, net.authorized_sites.Contains(s.siteID));
                ChannelSites.Add(newSite);
            }

            InitCommands();
        }

        private void InitCommands()
        {
            ApplyACLCommand = new GUIAction(x => ApplyACL(), x => true, "Apply", "");
            CancelACLCommand = new GUIAction(x => CancelACL(), x => true, "Cancel", "");
        }

        private void ApplyACL()
        {
            // With no subscriber, Apply does nothing and the copy is left unchanged.
            if (OnFinishEditNetACL != null)
            {
                // copy the selected sites to the edited channel
                Channel.authorized_sites.Clear();
                foreach (var s in ChannelSites)
                {
                    if (s.IsAuthorized)
                        Channel.authorized_sites.Add(s.SiteID);
                }

                // The copy is handed back, not the original. The subscriber decides whether to
                // store it.
                OnFinishEditNetACL(Channel, true);
            }
        }

        private void CancelACL()
        {
            if (OnFinishEditNetACL != null)
                OnFinishEditNetACL(Channel, false);
        }

        public ChannelAccessMode SelectedViewMode
        {
            // Values outside 0 to 2 cast to an enum value with no name.
            get { return (ChannelAccessMode)Channel.access_mode; }
            set { SetViewMode(value); }
        }

        /// <summary> Select the mode for who can see the channel </summary>
        private void SetViewMode(ChannelAccessMode value)
        {
            // The mode is written to the copy straight away, but it reaches the caller only with
            // the copy passed on Apply or Cancel.
            Channel.access_mode = (uint) value;
        }

        public class SiteACL : ViewModelBase
        {
            public SiteACL()
            {
                SiteID = 0;
                SiteName = "No Site";
                IsAuthorized = false;
            }
            public SiteACL(uint id, string name, bool authorized)
            {
                SiteID = id;
                SiteName = name;
                IsAuthorized = authorized;
            }
            public uint SiteID { get; set; }
            public string SiteName { get; set; }
            public bool IsAuthorized { get; set; }
        }
    }

    #region Value Converters
    /// <summary>
    /// Red while the own asset is receiving, neutral grey otherwise.
    /// </summary>
    public class BoolToMyAssetIsReceivingValueConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(System.Windows.Media.Brush) || !(value is bool))
                return null;

            if ((bool)value)
                return new System.Windows.Media.LinearGradientBrush(System.Windows.Media.Color.FromRgb(255, 224, 224), System.Windows.Media.Color.FromRgb(255, 128, 128), 90.0);
            return new System.Windows.Media.LinearGradientBrush( System.Windows.Media.Color.FromRgb(252, 252, 252), System.Windows.Media.Color.FromRgb(230, 230, 230), 90.0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
    
#if DUPLICATE_OF_CONVERTERS_CS
    /// <summary>
    /// Same as the converter of this name in CHW.Channels.Converters. The namespace decides which
    /// one XAML resolves.
    /// </summary>
    public class BoolToInUseValueConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(System.Windows.Media.Brush) || !(value is bool))
                return null;

            if ((bool)value)
                return System.Windows.Media.Brushes.Black;
            return System.Windows.Media.Brushes.Gray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
#endif
    #endregion
}
