/*
 * Edits one scheduled transmission (ST): Set copies the ST's schedule, destinations and playlist
 * into the form, and Save writes the form back into the same ST object. The schedule combo's index
 * maps to a RECURTYPE and a meaning for RecurringInterval: 0 immediate and 1 scheduled both use
 * AT, 2 hourly stores the minute in seconds, 3 daily stores seconds after midnight, 4 weekly
 * stores a weekday index 0..6, and 5 monthly stores a day 1..31. AllAssets must be set before Set,
 * which looks destinations up in it. ComboSelectionChanged shows only the inputs the chosen entry
 * needs.
 */
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.STP;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BradaVan.RIOS.CHWSTRAN
{
    /// <summary>
    /// Interaction logic for GUI_ST.xaml
    /// </summary>
    public partial class GUI_ST : UserControl
    {
        #region Properties
        IAssetRepository m_allAssets;
        public IAssetRepository AllAssets
        {
            get
            {
                return m_allAssets;
            }
            set
            {
                m_allAssets = value;
                // The same repository is passed on to destList.
                destList.AllAssets = value;
            }
        }
        #endregion

        #region Constructors
        public GUI_ST()
        {
            InitializeComponent();

            // The order of these entries defines the indices that Set, ApplySchedulingParameters
            // and ComboSelectionChanged rely on, so inserting one shifts all of them.
            cmbRecurGUIType.Items.Add("Send immediately");
            cmbRecurGUIType.Items.Add("Send scheduled");
            cmbRecurGUIType.Items.Add("Send hourly");
            cmbRecurGUIType.Items.Add("Send daily");
            cmbRecurGUIType.Items.Add("Send weekly");
            cmbRecurGUIType.Items.Add("Send monthly");
            cmbRecurGUIType.SelectedIndex = 0;
            // Only the picker's time of day is ever read; the date is arbitrary, and noon is the
            // default time.
            timePicker.DateTimeValue = new DateTime(2001, 1, 1, 12, 0, 0);
            // Called directly so the inputs' visibility matches index 0 before any selection event
            // fires.
            ComboSelectionChanged();
        }
        #endregion

        #region Public methods

        public ST VM { get; set; }

        public void Set(ST value, Window_ScheduledTransmissions stMain)
        {
            VM = value;
            // Clearing first makes the next assignment a real change, so bindings refresh even
            // when the same ST is passed again.
            DataContext = null;
            this.DataContext = VM;
            destList.Assets.Clear();
            foreach (var ra in VM.DestinationList.Assets)
            {
                Asset a;
                // Destinations missing from the repository still appear, as a bare Asset built
                // from their ID.
                if (!m_allAssets.TryGetAsset(ra.AssetID, out a))
                    a = new Asset(ra.AssetID);

                destList.Assets.Add(a);
            }

            switch (value.RecurringType)
            {
                case RECURTYPE.AT:
                    datePicker.SelectedDate = value.StartTime;
                    // An AT time already in the past is shown as "Send immediately", which matches
                    // how Save stores immediate sends as a start time one day back.
                    if (value.StartTime < DateTime.Now)
                        cmbRecurGUIType.SelectedIndex = 0;
                    else
                    {
                        cmbRecurGUIType.SelectedIndex = 1;
                        timePicker.DateTimeValue = value.StartTime;
                    }
                    break;
                case RECURTYPE.MINUTELY:
                    cmbRecurGUIType.SelectedIndex = 2;
                    // Example: a stored interval of 900 seconds shows as minute 15. The index is
                    // set before txtDay is filled because ComboSelectionChanged, if it runs on the
                    // selection change, resets txtDay to "0" for index 2 and to "1" for index 5.
                    txtDay.Text = (value.RecurringInterval / 60).ToString();
                    break;
                case RECURTYPE.DAILY:
                    cmbRecurGUIType.SelectedIndex = 3;
                    // Example: 48600 seconds added to midnight shows as 13:30 on the picker.
                    timePicker.DateTimeValue = new DateTime(2001, 1, 1, 0, 0, 0).AddSeconds(value.RecurringInterval);
                    break;
                case RECURTYPE.WEEKLY:
                    cmbRecurGUIType.SelectedIndex = 4;
                    // Out-of-range weekdays are clamped to 0, and the clamped value is written
                    // back into the ST.
                    if (value.RecurringInterval < 0 || value.RecurringInterval > 6)
                        value.RecurringInterval = 0;
                    cmbWeekday.SelectedIndex = value.RecurringInterval;
                    timePicker.DateTimeValue = value.StartTime;
                    break;
                case RECURTYPE.MONTHLY:
                    cmbRecurGUIType.SelectedIndex = 5;
                    timePicker.DateTimeValue = value.StartTime;
                    txtDay.Text = value.RecurringInterval.ToString();
                    break;
                default:
                    cmbRecurGUIType.SelectedIndex = 0;
                    break;
            }

            // The TI is passed as PLAYLIST, so a TI of any other type arrives as null.
            playlist.Set(VM.TI as PLAYLIST, stMain);
            UpdateEnabled();
        }

        public bool Save()
        {
            // The steps run in order and stop at the first one that returns false; by then the
            // earlier steps have already changed VM. Exceptions, such as reading a null
            // time-picker value in the daily, weekly or monthly case, land in the catch and also
            // make Save return false.
            try
            {
                if (!ApplySchedulingParameters())
                    return false;

                if (!ApplyRepeatParameters())
                    return false;

                if (!ApplyDestinationList())
                    return false;

                if (!ApplyPlaylistItems())
                    return false;
            }
            catch (Exception x)
            {
                System.Windows.MessageBox.Show(x.Message + Environment.NewLine + x.StackTrace);
                return false;
            }
            return true;
        }
        #endregion

        #region Private Methods

        private bool ApplySchedulingParameters()
        {
            int sel = cmbRecurGUIType.SelectedIndex;
            switch (sel)
            {
                case 0:
                    // Send immediate
                    VM.StartTime = DateTime.Now.AddDays(-1);
                    VM.RecurringType = RECURTYPE.AT;
                    VM.RecurringInterval = 0;
                    break;
                case 1:
                    // Send at
                    if (datePicker.SelectedDate.HasValue && timePicker.DateTimeValue.HasValue)
                        VM.StartTime = datePicker.SelectedDate.Value.Add(timePicker.DateTimeValue.Value.TimeOfDay);
                    else
                        VM.StartTime = DateTime.Now.AddDays(-1);
                    VM.RecurringType = RECURTYPE.AT;
                    VM.RecurringInterval = 0;
                    break;
                case 2:
                    // Send hourly
                    VM.RecurringType = RECURTYPE.MINUTELY;
                    try
                    {
                        int m = int.Parse(txtDay.Text);
                        if (m < 0 || m > 59)
                            throw new Exception();
                        // Example: minute 15 is stored as 900.
                        VM.RecurringInterval = m * 60;
                    }
                    catch
                    {
                        System.Windows.MessageBox.Show("Wrong minute value (must be 0..59)");
                        return false;
                    }
                    break;
                case 3:
                    // Send daily
                    VM.RecurringType = RECURTYPE.DAILY;
                    // Example: 13:30 is stored as 48600.
                    VM.RecurringInterval = (int)timePicker.DateTimeValue.Value.TimeOfDay.TotalSeconds;
                    break;
                case 4:
                    // Send weekly
                    VM.RecurringType = RECURTYPE.WEEKLY;
                    // The cmbWeekday index is stored directly, so the order of the weekday list
                    // defines the stored value.
                    VM.RecurringInterval = cmbWeekday.SelectedIndex;
                    // Weekly and monthly keep today's date with the picked time; the day itself
                    // comes from RecurringInterval.
                    VM.StartTime = DateTime.Now.Date.Add(timePicker.DateTimeValue.Value.TimeOfDay);
                    break;
                case 5:
                    // Send monthly
                    VM.RecurringType = RECURTYPE.MONTHLY;
                    try
                    {
                        VM.RecurringInterval = int.Parse(txtDay.Text);
                        if (VM.RecurringInterval > 31 || VM.RecurringInterval < 1)
                            throw new Exception();
                    }
                    catch
                    {
                        System.Windows.MessageBox.Show("Wrong day");
                        return false;
                    }
                    VM.StartTime = DateTime.Now.Date.Add(timePicker.DateTimeValue.Value.TimeOfDay);
                    break;
                default:
                    return false;
            }

            return true;
        }

        private bool ApplyRepeatParameters()
        {
            if (chkRepeat.IsChecked != true)
            {
                // An interval of zero and zero repeats mean no repetition.
                VM.TI.RepeatInterval = 0;
                VM.TI.NumRepeats = 0;
            }
            else
            {
                int repInt = 0;
                if (!int.TryParse(txtRepeatInterval.Text, out repInt))
                {
                    System.Windows.MessageBox.Show("Invalid value for repeat interval");
                    return false;
                }
                // Index 0, or any index not listed, leaves the number in seconds. Example: 5 with
                // minutes selected gives 300.
                switch (cmbRepUnit.SelectedIndex)
                {
                    case 1: // minutes
                        repInt *= 60;
                        break;
                    case 2: // hours
                        repInt *= 3600;
                        break;
                    case 3: // days
                        repInt *= 86400;
                        break;
                }
                VM.TI.RepeatInterval = repInt;

                if (chkMaxRepeat.IsChecked != true)
                {
                    // -1 marks repeats without a limit.
                    VM.TI.NumRepeats = -1;
                }
                else
                {
                    int maxReps = 0;
                    if (!int.TryParse(txtMaxReps.Text, out maxReps))
                    {
                        System.Windows.MessageBox.Show("Invalid value for number of repeats");
                        return false;
                    }
                    VM.TI.NumRepeats = maxReps;
                }
            }
            return true;
        }

        private bool ApplyDestinationList()
        {
            VM.DestinationList.Assets.Clear();
            // The ST's previous destination list is replaced, and each entry is rebuilt from its
            // site ID and port number only.
            foreach (Asset a in destList.Assets)
                VM.DestinationList.Assets.Add(new RIOSASSET(a.AssetID.SiteID, a.AssetID.PortNumber));

            return true;
        }

        private bool ApplyPlaylistItems()
        {
            // The playlist control saves its own items, and a failure there fails the whole Save.
            if (!playlist.Save())
            {
                System.Windows.MessageBox.Show("Error saving playlist");
                return false;
            }
            return true;
        }

        #endregion

        #region Event handlers
        private void cmbRecurGUIType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboSelectionChanged();
        }

        private Visibility V(bool visible)
        {
            return (visible ? Visibility.Visible : Visibility.Collapsed);
        }

        private void ComboSelectionChanged()
        {
            int sel = cmbRecurGUIType.SelectedIndex;

            labelL1.Visibility = V(sel > 0);
            // txtDay serves as the minute field for hourly and as the day field for monthly.
            txtDay.Visibility = V(sel == 2 || sel == 5);
            cmbWeekday.Visibility = V(sel == 4);
            datePicker.Visibility = V(sel == 1);
            labelL2.Visibility = V(sel == 1 || sel == 4 || sel == 5);
            timePicker.Visibility = V(sel == 1 || sel == 3 || sel == 4 || sel == 5);

            switch (sel)
            {
                case 1:
                    labelL1.Content = "on";
                    break;
                case 2:
                    labelL1.Content = "at minute";
                    // Resets the field to a valid default whenever hourly or monthly is chosen.
                    txtDay.Text = "0";
                    break;
                case 3:
                    labelL1.Content = "at";
                    break;
                case 4:
                    labelL1.Content = "on";
                    break;
                case 5:
                    labelL1.Content = "on day";
                    txtDay.Text = "1";
                    break;
            }
        }

        #endregion

        private void chkRepeat_Checked(object sender, RoutedEventArgs e)
        {
            UpdateEnabled();
        }

        private void UpdateEnabled()
        {
            // Queued on the dispatcher rather than run at once, so chkRepeat is read only after
            // work already pending, such as binding updates from Set.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                stpEvery.IsEnabled = chkRepeat.IsChecked == true;
                stpMax.IsEnabled = chkRepeat.IsChecked == true;
            }));
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The name field gets focus with its text selected, so typing replaces it.
            txtName.Focus();
            txtName.SelectAll();
        }
    }
}
