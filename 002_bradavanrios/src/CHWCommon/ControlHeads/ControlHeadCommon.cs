using System;
using System.Windows.Threading;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.WindowSystem;
using PELDATRA.ControlHeads;

namespace BradaVan.RIOS.CHWCommon.ControlHeads
{
    /// <summary>The window of a control head: hosts the panel of the asset's control head type.</summary>
    public class ControlHeadCommon : WindowBase
    {
        DispatcherTimer m_flashTimer;
        string m_caption;

        public IAssetRepository allAssets;

        public AssetID AssetID { get; set; }
        public ControlHeadViewModelBase VM { get; } = new ControlHeadViewModelBase();
        public ControlHeadUserControlBase ControlHead { get; private set; }
        public SWID Swid { get; private set; }
        public AssetControlHeadPreferences Preferences { get; private set; }

        public void InitializeControlHead(AssetID assetID, Type controlHeadType, SWID swid, AssetControlHeadPreferences prefs)
        {
            Swid = swid;
            Preferences = prefs;
            ControlHead = (ControlHeadUserControlBase)Activator.CreateInstance(controlHeadType);
            ControlHead.ActualWindow = this;
            VM.RelatedAsset = assetID;
            VM.LOID = ControlHead.LOID;
            SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            Content = ControlHead;
            ControlHead.OnInitialize();
        }

        /// <summary>Hands an LO message from the device to the panel.</summary>
        public void ProcessLOMessage(byte[] data)
        {
            ControlHead.OnProcessLOMessage(data);
        }

        /// <summary>Flashes the title (every half second) while on, to draw attention, e.g. on a ringing call.</summary>
        public void StartFlashTitle(bool on)
        {
            if (m_flashTimer == null)
            {
                m_caption = Title;
                m_flashTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
                m_flashTimer.Tick += (s, e) => Title = Title == m_caption ? "*** " + m_caption + " ***" : m_caption;
            }
            if (on)
            {
                m_flashTimer.Start();
            }
            else
            {
                m_flashTimer.Stop();
                Title = m_caption;
            }
        }
    }
}
