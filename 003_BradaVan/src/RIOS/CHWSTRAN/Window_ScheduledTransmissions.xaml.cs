/*
 * Shows the scheduled transmissions of one site and drives them by exchanging STP messages with
 * the STRAN module. Each user command builds a PDU and sends it through SendPDU to the current
 * site, and ProcessSTP decodes the replies and updates the view model or the playlist control.
 * Commands never change the list themselves: rows appear, change or vanish only when the server
 * answers with STs, ST or STDeleted. Start requests the full list, and closing the window sends
 * DeregisterClient. STViewModel holds the sorted collection and the command objects the XAML binds
 * to.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.STP;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using BradaVan.RIOS.CHWCommon.WindowSystem;
using BradaVan.Global;
using BradaVan.Global.Prot;
using BradaVan.RIOS.CHWCommon.Sites;
using BradaVan.RIOS.CHWCommon.Assets;

namespace BradaVan.RIOS.CHWSTRAN
{
    public partial class Window_ScheduledTransmissions : WindowBase
    {
        /// <summary>
        /// Stays 0 until SiteID is set, and every outgoing PDU is addressed to it, so SiteID should
        /// be set before Start.
        /// </summary>
        private int m_siteID;

        public event EventHandler<AlertListEventArgs> AlertListReceived;

        /// <summary>
        /// Replaced as a whole on a full list, and rebuilt from guiPlaylists after each single TI
        /// change or deletion.
        /// </summary>
        public TI[] TIs { get; private set; }

        public STViewModel VM { get; private set; }

        public int SiteID
        {
            get
            {
                return m_siteID;
            }
            set
            {
                // Besides storing the ID, the setter retitles the window with the site name from
                // AllSites.
                m_siteID = value;
                Title = AllSites.GetSiteName(m_siteID) + " - Scheduled Transmissions";
            }
        }

        public Window_ScheduledTransmissions()
        {
            InitializeComponent();

            VM = new STViewModel();
            // CreateSTCommand gets no can-execute delegate, unlike the other four, so it is not
            // tied to the selection.
            VM.CreateSTCommand = new GUIAction(
                (param) => CreateST(),
                "Add Transmission",
                "Resources/clock16_add.png");
            VM.DeleteSTCommand = new GUIAction(
                (param) => DeleteST(),
                (param) => CanDeleteST(),
                "Delete",
                "/CHWCommon;component/Resources/erase.png");
            VM.ActivateSTCommand = new GUIAction(
                (param) => ActivateST(),
                (param) => CanActivateST(),
                "Enable",
                "/CHWCommon;component/Resources/power_on.png");
            VM.DeactivateSTCommand = new GUIAction(
                (param) => DeactivateST(),
                (param) => CanDeactivateST(),
                "Disable",
                "/CHWCommon;component/Resources/power_off.png");
            VM.ModifySTCommand = new GUIAction(
                (param) => ModifyST(),
                (param) => CanModifyST(),
                "Properties",
                "/CHWCommon;component/Resources/properties16.png");

            // Bindings in the XAML resolve the commands and STs against this view model.
            DataContext = VM;

            Topmost = true;
        }

        private void CreateST()
        {
            // AllAssets should be set before any editor opens, because it is passed into each new
            // dialog.
            Window_STEditor dlg = new Window_STEditor(AllAssets);
            dlg.STMain = this;
            ST st = new ST();
            st.Name = "(new)";
            // A fresh Guid identifies the new ST, so the server's later ST reply is appended as a
            // new row by AddOrUpdateST.
            st.ID = Guid.NewGuid();
            dlg.Set(st);
            if (dlg.ShowDialog() == true)
            {
                // send AddST message
                STPPDU pdu = new STPPDU(STPPDUCODE.AddST);
                pdu.ST = dlg.CurrentST;
                SendPDU(pdu);
            }
        }

        private void DeleteST()
        {
            // Selected entries that are ON are skipped without a message, and one DeleteST PDU is
            // sent per OFF entry.
            foreach (ST st in lvST.SelectedItems)
            {
                if (st.STState == STSTATE.OFF)
                {
                    // send DeleteST message
                    STPPDU pdu = new STPPDU(STPPDUCODE.DeleteST);
                    pdu.ID = st.ID;
                    SendPDU(pdu);
                }
            }
        }

        /// <summary>
        /// Handled is set so the routed CanExecute query stops here and uses the same rule as the
        /// GUIAction.
        /// </summary>
        private void DeleteSTCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            e.CanExecute = CanDeleteST();
        }

        private void DeleteSTExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DeleteST();
        }

        private bool CanDeleteST()
        {
            // allOff turns true as soon as any selected ST is ON, so the result is true only for a
            // non-empty selection that is entirely OFF. For example, {OFF, OFF} gives true, while
            // {OFF, ON} and an empty selection give false.
            bool allOff = false;
            foreach (ST st in lvST.SelectedItems)
            {
                if (st.STState == STSTATE.ON)
                {
                    allOff = true;
                }
            }

            return lvST.SelectedItems.Count > 0 && allOff == false;
        }

        private void ActivateST()
        {
            foreach (ST st in lvST.SelectedItems)
            {
                if (st.STState == STSTATE.OFF)
                {
                    // send ActivateST message
                    STPPDU pdu = new STPPDU(STPPDUCODE.ActivateST);
                    pdu.ID = st.ID;
                    SendPDU(pdu);
                }
            }
        }

        private bool CanActivateST()
        {
            // Activation uses the delete rule: every selected ST must be OFF.
            return CanDeleteST();
        }

        private void DeactivateST()
        {
            foreach (ST st in lvST.SelectedItems)
            {
                if (st.STState == STSTATE.ON)
                {
                    // send DeactivateST message
                    STPPDU pdu = new STPPDU(STPPDUCODE.DeactivateST);
                    pdu.ID = st.ID;
                    SendPDU(pdu);
                }
            }
        }

        private bool CanDeactivateST()
        {
            // This mirrors CanDeleteST: allActive turns true once any selected ST is OFF, so the
            // result is true only when all selected entries are ON.
            bool allActive = false;
            foreach (ST st in lvST.SelectedItems)
            {
                if (st.STState == STSTATE.OFF)
                {
                    allActive = true;
                }
            }

            return lvST.SelectedItems.Count > 0 && allActive == false;
        }

        private void ModifyST()
        {
            // Only SelectedItem, the first item of a multiple selection, is edited.
            ST selection = lvST.SelectedItem as ST;
            if (selection != null)
            {

                // The check is repeated here because a double-click reaches ModifyST through
                // CanModifyST, and its state may change between the check and this call.
                if (selection.STState == STSTATE.ON)
                {
                    MessageBox.Show("Please disable the transmission before modifying it.");
                    return;
                }

                Window_STEditor dlg = new Window_STEditor(AllAssets);
                dlg.STMain = this;
                ST st = new ST();
                // The editor works on a copy, so cancelling leaves the listed ST unchanged. The
                // list shows the edit only after the server replies with an ST message.
                st.CopyContent(selection);
                dlg.Set(st);
                if (dlg.ShowDialog() == true)
                {
                    // send modifyST message
                    STPPDU pdu = new STPPDU(STPPDUCODE.ModifyST);
                    pdu.ST = dlg.CurrentST;
                    SendPDU(pdu);
                }
            }
        }

        private bool CanModifyST()
        {
            // Because this reuses the delete rule, several OFF entries enable Properties, yet
            // ModifyST edits only the first.
            return CanDeleteST();
        }

        public void Start()
        {
            // send GetAllST message
            STPPDU pdu = new STPPDU(STPPDUCODE.GetAllSTs);
            SendPDU(pdu);
        }

        public void ProcessSTP(byte[] data)
        {
            STPPDU pdu = new STPPDU();
            // A message that fails to decode is reported and dropped, with no state changed.
            if (!pdu.Decode(IE.STMS, data))
            {
                MessageBox.Show(pdu.DecodingError, "Message Decoding Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            switch (pdu.Code)
            {
                case STPPDUCODE.STs:
                    // On a server error the list keeps its previous contents.
                    if (ShowResponseError(pdu))
                    {
                        break;
                    }
                    VM.STs.Clear();
                    foreach (var st in pdu.STs)
                    {
                        VM.STs.Add(st);
                    }
                    TIs = pdu.TIs;
                    guiPlaylists.SetTIs(pdu.TIs, this);
                    // IDs lists the running transmissions. Each ID marks at most one matching ST
                    // as Running, and IDs with no match are ignored.
                    foreach (var id in pdu.IDs)
                    {
                        foreach (var st in pdu.STs)
                        {
                            if (st.ID == id)
                            {
                                st.Running = true;
                                break;
                            }
                        }
                    }
                    // Command enablement depends on the list contents, so the commands are
                    // requeried after a full refresh.
                    CommandManager.InvalidateRequerySuggested();
                    break;
                case STPPDUCODE.ST:
                    if (pdu.ST != null)
                    {
                        // keep track of selection
                        int index = -1;
                        // The selection is remembered only if the selected ST has the incoming ID,
                        // because AddOrUpdateST removes that instance and the ListView would lose
                        // it.
                        if (lvST.SelectedValue != null && (lvST.SelectedValue as ST).ID == pdu.ST.ID)
                        {
                            index = lvST.SelectedIndex;
                        }

                        VM.AddOrUpdateST(pdu.ST);

                        // restore selection
                        if (index > -1)
                        {
                            // The new instance is selected because the old object is no longer in
                            // the collection.
                            lvST.SelectedItem = pdu.ST;
                        }
                    }
                    break;
                case STPPDUCODE.TI:
                    if (pdu.TI != null)
                    {
                        guiPlaylists.AddOrUpdateTI(pdu.TI);
                        TIs = guiPlaylists.TIs.ToArray();
                    }
                    break;
                case STPPDUCODE.STDeleted:
                    VM.DeleteST(pdu.ID);
                    break;
                case STPPDUCODE.DeleteTI:
                    guiPlaylists.DeleteTI(pdu.ID);
                    TIs = guiPlaylists.TIs.ToArray();
                    break;
                case STPPDUCODE.ExecutionState:
                    // ExecutionState messages without an ID are ignored.
                    if (pdu.ID != null)
                    {
                        VM.ChangeExecutionState(pdu.ID.Value,
                            pdu.ExecutionState, pdu.ExecutionStepName);
                    }
                    break;
                case STPPDUCODE.DeactivateP56ErrorHandlerResponse:
                case STPPDUCODE.NewP56Request:
                case STPPDUCODE.NewPackageRequest:
                case STPPDUCODE.ChangeAudioPipe:
                case STPPDUCODE.CreateSourceEntityResponse:
                case STPPDUCODE.ChangeSourceEntityResponse:
                case STPPDUCODE.DeleteSourceEntityResponse:
                case STPPDUCODE.ChangeRingdownExtensionNumberResponse:
                    // These responses only report failures; success produces no visible effect.
                    if (pdu.STPResult != STPRESULT.STP_OK)
                    {
                        MessageBox.Show(pdu.ErrorString, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    break;
                case STPPDUCODE.GetAlerts:
                    if (pdu.STPResult != STPRESULT.STP_OK)
                    {
                        MessageBox.Show(pdu.ErrorString, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // Without subscribers, a successful alert list is discarded.
                        if (AlertListReceived != null)
                        {
                            AlertListReceived(this, new AlertListEventArgs(pdu.Files.ToArray()));
                        }
                    }
                    break;
                default:
                    // do nothing
                    break;
            }
        }

        public void SendPDU(CompoundTypeBase pdu)
        {
            // Every PDU is encoded with IE.STMS and addressed to the STRAN module at the current
            // site.
            MsgService.SendModuleMessage(pdu.Encode(IE.STMS), m_siteID, RIOSConst.MODULE_STRAN);
        }

        private void WindowBase_Closed(object sender, EventArgs e)
        {
            // Deregisters this window with the server so it is no longer treated as a client.
            STPPDU pdu = new STPPDU(STPPDUCODE.DeregisterClient);
            SendPDU(pdu);
        }

        /// <summary>
        /// Returns true after showing the server's error text, telling the caller to skip normal
        /// processing.
        /// </summary>
        private bool ShowResponseError(STPPDU pdu)
        {
            if (pdu.STPResult != STPRESULT.STP_OK)
            {
                MessageBox.Show(pdu.ErrorString,
                    "Server Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return true;
            }
            return false;
        }

        private void lvST_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // make sure that a selectable item was hit, not the empty space
            DependencyObject dep = (DependencyObject)e.OriginalSource;
            // Walks up from the clicked element to the nearest Control. A click on empty list
            // space ends at something other than a ListViewItem and is ignored.
            while ((dep != null) && !(dep is Control))
            {
                dep = VisualTreeHelper.GetParent(dep);
            }

            if (dep is ListViewItem == false)
            {
                return;
            }

            if (CanModifyST())
            {
                ModifyST();
            }
        }

        public IAssetRepository AllAssets { get; set; }

        private void lvST_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Command enablement depends on the selection, so every selection change triggers a
            // requery.
            CommandManager.InvalidateRequerySuggested();
        }
    }

    /// <summary>
    /// Holds the transmission list shown by the window and the command objects bound by its XAML.
    /// </summary>
    public class STViewModel : ViewModelBase
    {
        public ICollectionView CVS_STs { get; set; }
        public ObservableCollection<ST> STs { get; set; }

        public GUIAction CreateSTCommand { get; set; }
        public GUIAction DeleteSTCommand { get; set; }
        public GUIAction ActivateSTCommand { get; set; }
        public GUIAction DeactivateSTCommand { get; set; }
        public GUIAction ModifySTCommand { get; set; }

        public STViewModel()
        {
            STs = new ObservableCollection<ST>();
            CVS_STs = CollectionViewSource.GetDefaultView(STs);
            // The sort is applied to the default view, so rows appear ordered by Name whatever
            // their position in STs.
            CVS_STs.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        }

        internal void AddOrUpdateST(ST sT)
        {
            // An existing entry with the same ID is removed and the new object appended, not
            // replaced in place. The sorted view hides the resulting change of position.
            for (int i = 0; i < STs.Count; i++)
            {
                if (STs[i].ID == sT.ID)
                {
                    STs.RemoveAt(i);
                    STs.Add(sT);
                    return;
                }
            }

            // new item
            STs.Add(sT);
        }

        internal void DeleteST(Guid? id)
        {
            for (int i = 0; i < STs.Count; i++)
            {
                // Only the first entry with a matching ID is removed, and an ID that matches
                // nothing changes nothing.
                if (STs[i].ID == id)
                {
                    STs.RemoveAt(i);
                    return;
                }
            }
        }

        internal void ChangeExecutionState(Guid id, EXECUTIONSTATE newState, string executionStepName)
        {
            foreach (ST st in STs)
            {
                if (st.ID == id)
                {
                    // Running becomes true only for EXECUTIONSTATE.ON, and any other state clears
                    // it. The step name is overwritten in every case.
                    st.Running = (newState == EXECUTIONSTATE.ON);
                    st.ExecutionStepName = executionStepName;
                    return;
                }
            }
        }
    }

    public class AlertListEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the array passed to the constructor without copying it.
        /// </summary>
        public readonly STPFILE[] Files;

        public AlertListEventArgs(STPFILE[] files)
        {
            Files = files;
        }
    }
}
