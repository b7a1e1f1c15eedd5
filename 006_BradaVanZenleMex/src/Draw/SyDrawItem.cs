/*
 * Base view model for a shape drawn on the map, shown as a tree item and editable through
 * IEditableObject. Drawing runs StartDraw, which places a pushpin and calls ProgressDraw, then
 * MouseMove for each move, then EndDraw; subclasses override these along with Update, Hide, Show,
 * Delete and LiveAddorUpdate. Editable values live in one private struct, so BeginEdit can
 * snapshot them and CancelEdit can restore them with a single copy. Property setters mark
 * IsChanged and raise change notices, EndEdit and UpdateLineColor raise Updated, and OnDelete
 * raises DeleteMe.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Windows.Media;
using BradaVan.Common.Visual.MVVM;
using BradaVan.Global.Tools;

namespace BradaVan.ZenleMex.Draw
{
    /// <summary>
    /// Pairs a map operation with the options it applies to.
    /// </summary>
    public class SyDrawEventArgs : EventArgs
    {
        public SyMapOperation SyMapOperation { get; set; }
        public SyMapObjOptions SyMapObjOptions { get; set; }
    }

    [Serializable]
    public class SyDrawItem : TreeViewItemViewModel, System.ComponentModel.IEditableObject
    {
        /// <summary>
        /// Raised by OnDelete, with this item as the sender.
        /// </summary>
        internal event EventHandler DeleteMe;
        /// <summary>
        /// Raised by OnUpdated, which runs from EndEdit and from UpdateLineColor when asked to push
        /// updates.
        /// </summary>
        internal event EventHandler Updated;

        protected virtual void OnUpdated()
        {
            Updated?.Invoke(this, EventArgs.Empty);
        }

        public override void OnDelete()
        {
            DeleteMe?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Map control that every add, delete and navigation call goes through.
        /// </summary>
        protected SyMapControl SyMapControl;
        /// <summary>
        /// Pushpin on the map for this item; null whenever it has been hidden or deleted.
        /// </summary>
        protected SyPushpin Pushpin;

        /// <summary>
        /// Backing field read and written only by the PpOptions property.
        /// </summary>
        private SyPushpinOptions _ppOptions;
        protected List<SyLatLng> LstLocations = new List<SyLatLng>();
        /// <summary>
        /// Counts CenterTo clicks since the last Reset; from the second click on, CenterTo zooms to
        /// the outline instead.
        /// </summary>
        private int _gotoclick;

        /// <summary>
        /// Initializes a new instance of the <see cref="SyDrawItem"/> class.
        /// </summary>
        /// <param name="syMapControl"></param>
        public SyDrawItem(SyMapControl syMapControl) : base(null, false)
        {
            SyMapControl = syMapControl;
            InitCommands();
            // The PpOptions setter also copies the note into DrawItemDescription, so a new item
            // starts with a one-space description.
            PpOptions = new SyPushpinOptions
            {
                ImageKey = "location_point_black_1",
                ColorIndex = -1,
                Note = " "
            };
        }

        public virtual void StartDraw(SyMapMouseEventArgs e)
        {
            // The title comes from DrawItemName, so the name in place before drawing is what the
            // balloon shows.
            PpOptions.Title = DrawItemName;
            PpOptions.Lng = e.SyLatLng.Lng;
            PpOptions.Lat = e.SyLatLng.Lat;

            // Title and note are HTML-encoded before tags are added, so markup characters typed by
            // the user show as text in the balloon.
            string note = "<div id=\"content\"><font size=\"1.5\" face=\"Verdana\" color=\"#000000\"><b>" +
                          WebUtility.HtmlEncode(PpOptions.Title) +
                          "</b></font><font size=\"0.5\" face=\"Verdana\">";
            // Line breaks are replaced only after encoding, because encoding afterwards would
            // escape the inserted tags; \r\n is matched first, so a\r\nb gives one break, a</br>b,
            // not two.
            note += "<br/><br/>" + WebUtility.HtmlEncode(PpOptions.Note).Replace("\r\n", "</br>").Replace("\n", "</br>").Replace("\r", "</br>");
            note += "</font></div>";

            PpOptions.NoteHtml = note;

            // The outline is a fixed box of 0.005 degrees each way; a pushpin at 48.0, 2.0 gets Tp
            // 48.005, Bm 47.995, Rt 2.005, Lt 1.995.
            PpOptions.Outline = new MapFrame
            {
                Tp = PpOptions.Lat + 0.005,
                Bm = PpOptions.Lat - 0.005,
                Rt = PpOptions.Lng + 0.005,
                Lt = PpOptions.Lng - 0.005
            };
            Pushpin = SyMapControl.Pushpin_Add(PpOptions);
            // The state is set before ProgressDraw, so subclasses that accept only Start or
            // InProgress handle this first point.
            DrawProgressState = DrawProgressStates.Start;
            ProgressDraw(e);

        }

        /// <summary>
        /// Does nothing here; SyDrawCircle overrides it to resize the circle.
        /// </summary>
        public virtual bool ProgressDraw(SyMapMouseEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// Mouse moves are routed to ProgressDraw, so a subclass only needs to override that
        /// method.
        /// </summary>
        public virtual void MouseMove(SyMapMouseEventArgs e)
        {
            ProgressDraw(e);
        }

        /// <summary>
        /// Reports true without changing the draw state.
        /// </summary>
        public virtual bool EndDraw(SyMapMouseEventArgs e)
        {
            return true;
        }

        public virtual void LiveAddorUpdate(SyMapObjOptions syMapObjOptions)
        {
            // Only swaps the options; subclasses cast them and apply their values.
            SyMapObjOptions = syMapObjOptions;
        }

        public virtual void Delete()
        {

        }

        /// <summary>
        /// Refreshes the pushpin options from the current properties but does not touch the map;
        /// subclasses push the result.
        /// </summary>
        public virtual void Update()
        {
            PpOptions.Lat = Latitude;
            PpOptions.Lng = Longitude;
            PpOptions.Note = DrawItemDescription;
            PpOptions.Title = DrawItemName;

            // Uses the same HTML layout as StartDraw and is rebuilt so the balloon text follows
            // edits to the name and description.
            string note = "<div id=\"content\"><font size=\"1.5\" face=\"Verdana\" color=\"#000000\"><b>" +
                          WebUtility.HtmlEncode(PpOptions.Title) + "</b></font><font size=\"0.5\" face=\"Verdana\">";
            note += "<br/><br/>" + WebUtility.HtmlEncode(PpOptions.Note).Replace("\r\n", "</br>").Replace("\n", "</br>").Replace("\r", "</br>");
            note += "</font></div>";
            PpOptions.NoteHtml = note;

        }

        /// <summary>
        /// Hides DrawItem
        /// </summary>
        public override void Hide()
        {
            // Deleting the pushpin from the map and dropping the reference lets Show tell that it
            // must be added again.
            if (Pushpin != null)
            {
                SyMapControl.Pushpin_Delete(Pushpin);
                Pushpin = null;
            }

        }

        /// <summary>
        /// Shows DrawItem
        /// </summary>
        public override void Show()
        {
            // Pushpin items always show their marker; other shapes keep a pushpin only while the
            // balloon is set to display.
            if (DrawItemType == DrawItemType.Pushpin)
            {
                if (Pushpin == null)
                {
                    Pushpin = SyMapControl.Pushpin_Add(PpOptions);
                }
            }
            else
            {
                if (PpOptions.BalloonState == SyBalloonState.geoDisplayBalloon && Pushpin == null)
                {
                    Pushpin = SyMapControl.Pushpin_Add(PpOptions);
                }
            }

            if (Pushpin != null)
            {
                // Also runs for a pushpin that was already present, so a balloon state changed
                // while hidden is applied.
                SyMapControl.Pushpin_UpdateBalloonStateOnly(Pushpin);
            }
        }

        /// <summary>
        /// Update this DrawItem on Map
        /// </summary>
        /// <param name="colorSelectedWinforms"></param>
        /// <param name="pushUpdatesToServer"></param>
        public void UpdateLineColor(System.Drawing.Color colorSelectedWinforms, bool pushUpdatesToServer)
        {
            // The setter marks IsChanged when the colour differs; Update then rebuilds the shape.
            DrawItemLineForColorWinforms = colorSelectedWinforms;
            Update();
            // The edit view passes false, which leaves Updated to be raised later by Save through
            // EndEdit.
            if (pushUpdatesToServer)
            {
                OnUpdated();
            }

        }

        /// <summary>
        /// No-op; neither SyDrawCircle nor SyDrawPushpin overrides it.
        /// </summary>
        public virtual void GoTo()
        {

        }

        /// <summary>
        /// Checks if passed object is this DrawItem
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool HasObject(object obj)
        {
            // The map control decides from this item's pushpin alone.
            return SyMapControl.Pushpin_HasObj(Pushpin, obj);
        }

        /// <summary>
        /// Resets the center click counter
        /// </summary>
        internal void Reset()
        {
            // Makes the next CenterTo click centre the map again instead of zooming to the
            // outline.
            _gotoclick = 0;
        }

        /// <summary>
        /// Computes the outline enclosing the way points and sets the first way point as position
        /// </summary>
        /// <param name="wayPoints">points to enclose</param>
        internal void FillOutlineAndSetInitPoint(List<SyLatLng> wayPoints)
        {
            // The bounds start inverted so the first point sets both min and max; points (10, 20)
            // and (12, 18) give Tp 12, Bm 10, Rt 20, Lt 18, while an empty list leaves Tp -90, Bm
            // 90, Rt -180, Lt 180.
            double minLat = 90d;
            double maxLat = -90d;
            double minLng = 180d;
            double maxLng = -180d;
            foreach (SyLatLng latLng in wayPoints)
            {
                if (latLng.Lat > maxLat)
                {
                    maxLat = latLng.Lat;
                }

                if (latLng.Lat < minLat)
                {
                    minLat = latLng.Lat;
                }

                if (latLng.Lng > maxLng)
                {
                    maxLng = latLng.Lng;
                }

                if (latLng.Lng < minLng)
                {
                    minLng = latLng.Lng;
                }
            }

            // Written to SyMapObjOptions, which must already be set.
            SyMapObjOptions.Outline = new MapFrame
            {
                Tp = maxLat,
                Bm = minLat,
                Rt = maxLng,
                Lt = minLng
            };

            // The first way point becomes both the item position and the pushpin position; with no
            // points, both stay as they were.
            if (wayPoints.Count > 0 && wayPoints.Count > 0)
            {
                SyLatLng point = wayPoints[0];
                Latitude = point.Lat;
                Longitude = point.Lng;

                PpOptions.Lat = point.Lat;
                PpOptions.Lng = point.Lng;
            }

        }

        public RelayCommand GoToCommand { get; private set; }
        public RelayCommand CenterToCommand { get; private set; }
        public RelayCommand ToggleBubbleCommand { get; private set; }
        public RelayCommand SaveCmd { get; private set; }
        public RelayCommand CancelCmd { get; private set; }

        internal DrawProgressStates DrawProgressState { get; set; }
        /// <summary>
        /// Setting this replaces the options and copies their location and note into the
        /// properties, which can mark the item changed; the value is dereferenced, so it must not
        /// be null.
        /// </summary>
        internal SyPushpinOptions PpOptions
        {
            get { return _ppOptions; }
            set
            {
                _ppOptions = value;
                Latitude = value.Lat;
                Longitude = value.Lng;
                DrawItemDescription = PpOptions.Note;
            }
        }

        private bool _isChanged;
        /// <summary>
        /// Kept as a struct so one assignment copies every field, which BeginEdit, EndEdit and
        /// CancelEdit rely on.
        /// </summary>
        private struct DrawItemData
        {
            internal string DrawItemName;
            internal string DrawItemDescription;
            internal System.Drawing.Color DrawItemLineForColorWinforms;
            internal double Lat;
            internal double Lng;
            internal double Radius;
        }
        /// <summary>
        /// Current values behind the public properties.
        /// </summary>
        private DrawItemData _diData;
        /// <summary>
        /// Snapshot taken by BeginEdit and EndEdit; CancelEdit restores it only when _hasBackCopy
        /// is true.
        /// </summary>
        private DrawItemData _backCopy;
        private bool _hasBackCopy;

        public SyMapObjOptions SyMapObjOptions { get; set; }
        public string DrawItemName
        {
            get => _diData.DrawItemName;
            set
            {
                // Each setter returns early on an equal value, so no spurious IsChanged or notice
                // is raised; this one also writes the name into SyMapObjOptions, which must not be
                // null.
                if (value == _diData.DrawItemName) { return; }
                _diData.DrawItemName = value;

                SyMapObjOptions.Name = value;
                IsChanged = true;
                OnPropertyChanged("DrawItemName");
            }
        }

        public string DrawItemDescription
        {
            get => _diData.DrawItemDescription;
            set
            {
                if (value == _diData.DrawItemDescription) { return; }
                _diData.DrawItemDescription = value;

                IsChanged = true;
                OnPropertyChanged("DrawItemDescription");
            }
        }

        /// <summary>
        /// Builds a new brush from the WinForms colour on every read.
        /// </summary>
        public SolidColorBrush DrawItemLineForColorSolidColorBrush =>
            new SolidColorBrush(SyMapColors.GetWpfColor(DrawItemLineForColorWinforms));

        public System.Drawing.Color DrawItemLineForColorWinforms
        {
            get => _diData.DrawItemLineForColorWinforms;
            set
            {
                if (value == _diData.DrawItemLineForColorWinforms) { return; }
                _diData.DrawItemLineForColorWinforms = value;

                IsChanged = true;
                // Notifies the brush property, whose value is derived from this colour.
                OnPropertyChanged("DrawItemLineForColorSolidColorBrush");
            }
        }

        public double Latitude
        {
            get => _diData.Lat;
            set
            {
                if (value.Equals(_diData.Lat)) { return; }
                _diData.Lat = value;

                IsChanged = true;
                OnPropertyChanged("Latitude");
            }
        }

        public double Longitude
        {
            get => _diData.Lng;
            set
            {
                if (value.Equals(_diData.Lng)) { return; }
                _diData.Lng = value;

                IsChanged = true;
                OnPropertyChanged("Longitude");
            }
        }

        public double Radius
        {
            get => _diData.Radius;
            set
            {
                if (value.Equals(_diData.Radius)) { return; }
                _diData.Radius = value;

                IsChanged = true;
                OnPropertyChanged("Radius");
            }
        }

        public DrawItemType DrawItemType
        {
            // Stored in the options rather than in _diData, so CancelEdit does not restore it.
            get => SyMapObjOptions.DrawItemType;
            set
            {
                if (value == SyMapObjOptions.DrawItemType) { return; }
                SyMapObjOptions.DrawItemType = value;
                OnPropertyChanged("DrawItemType");
                // IsRadiusVisible depends on the type, so it is notified as well.
                OnPropertyChanged("IsRadiusVisible");
            }
        }

        public bool IsChanged
        {
            get => _isChanged;
            set
            {
                if (value.Equals(_isChanged)) { return; }
                _isChanged = value;
                OnPropertyChanged("IsChanged");
            }
        }

        public bool IsRadiusVisible => DrawItemType == DrawItemType.Circle;

        public bool IsColorPickVisible => DrawItemType != DrawItemType.Pushpin;

        /// <summary>
        /// Every command can always run, because each can-execute check returns true.
        /// </summary>
        private void InitCommands()
        {
            GoToCommand = new RelayCommand(GoToCommandExecute, GoToCommandCanExecute);
            CenterToCommand = new RelayCommand(CenterToCommandExecute, CenterToCommandCanExecute);
            SaveCmd = new RelayCommand(SaveCommandExecute, SaveCommandCanExecute);
            CancelCmd = new RelayCommand(CancelCommandExecute, CancelCommandCanExecute);
            ToggleBubbleCommand = new RelayCommand(ToggleBubbleCommandExecute, ToggleBubbleCommandCanExecute);
        }

        private void GoToCommandExecute(object parameter)
        {
            SyMapControl.GoToOutline(SyMapObjOptions.Outline);
        }

        private bool GoToCommandCanExecute(object parameter)
        {
            return true;
        }

        private void CenterToCommandExecute(object parameter)
        {
            try
            {
                // From the second click on, until Reset, the map goes to the whole outline instead
                // of its centre.
                if (_gotoclick > 0)
                {
                    GoToCommandExecute(null);
                    return;
                }
                MapFrame drawRect = SyMapObjOptions.Outline;
                // The middle is Tp minus half the Height and Rt minus half the Width; with Tp 12
                // and Height 2, the latitude is 11.
                double halfHeight = drawRect.Height / 2;
                double halfWidth = drawRect.Width / 2;

                SyMapControl.GoToLatLng((drawRect.Tp - halfHeight), (drawRect.Rt - halfWidth));
                _gotoclick++;
            }
            catch (Exception exception)
            {
                // Errors are logged and not rethrown, so they stay inside the command handler.
                Log.WriteException(nameof(SyDrawItem), exception);
            }

        }

        private bool CenterToCommandCanExecute(object parameter)
        {
            return true;
        }

        private void ToggleBubbleCommandExecute(object parameter)
        {
            // Toggling works only while the item is shown; otherwise the balloon state is left as
            // it is.
            if (ItemVisibility == DrawItemVisibility.Show)
            {
                PpOptions.BalloonState = PpOptions.BalloonState == SyBalloonState.geoDisplayBalloon
                    ? SyBalloonState.geoNoBalloon
                    : SyBalloonState.geoDisplayBalloon;

                // For other shapes, the pushpin is added when the balloon is set to display and
                // deleted when it is not; a pushpin item keeps its marker and only has its balloon
                // state updated.
                if (DrawItemType != DrawItemType.Pushpin)
                {
                    if (PpOptions.BalloonState == SyBalloonState.geoDisplayBalloon)
                    {
                        if (Pushpin == null)
                        {
                            Pushpin = SyMapControl.Pushpin_Add(PpOptions);
                        }
                        SyMapControl.Pushpin_UpdateBalloonStateOnly(Pushpin);
                    }
                    else
                    {
                        SyMapControl.Pushpin_Delete(Pushpin);
                        Pushpin = null;
                    }
                }
                else
                {
                    SyMapControl.Pushpin_UpdateBalloonStateOnly(Pushpin);
                }
            }

        }

        private bool ToggleBubbleCommandCanExecute(object parameter)
        {
            return true;
        }

        private void SaveCommandExecute(object parameter)
        {
            // Cleared before EndEdit, which clears it again after Update and Updated have run.
            IsChanged = false;
            EndEdit();
        }

        private bool SaveCommandCanExecute(object parameter)
        {
            return true;
        }

        private void CancelCommandExecute(object parameter)
        {
            CancelEdit();
        }

        private bool CancelCommandCanExecute(object parameter)
        {
            return true;
        }

        public void BeginEdit()
        {
            // A struct copy, so later edits to _diData leave the snapshot untouched.
            _backCopy = _diData;
            _hasBackCopy = true;
        }

        public void EndEdit()
        {
            // The accepted values become the new baseline for a later CancelEdit.
            _backCopy = _diData;
            _hasBackCopy = true;
            Update();
            OnUpdated();
            IsChanged = false;
        }

        public void CancelEdit()
        {
            if (_hasBackCopy)
            {
                // Assigning the field bypasses the setters, so the notices below are raised by
                // hand.
                _diData = _backCopy;
            }
            if (SyMapObjOptions != null)
            {
                // The name is the one value its setter mirrors into the options, so it is copied
                // back separately.
                SyMapObjOptions.Name = _diData.DrawItemName;
            }
            OnPropertyChanged("DrawItemName");
            OnPropertyChanged("DrawItemDescription");
            OnPropertyChanged("DrawItemLineForColorSolidColorBrush");
            OnPropertyChanged("Latitude");
            OnPropertyChanged("Longitude");
            OnPropertyChanged("Radius");
            IsChanged = false;
            // Runs after the restore so the pushpin options, and in subclasses the map shape,
            // follow the restored values.
            Update();
        }

        protected void LiveUpdateHelper(double lat, double lng, string name, string desc, double radius
            , System.Drawing.Color lineForeColor)
        {
            PpOptions.Lat = lat;
            PpOptions.Lng = lng;
            PpOptions.Title = name;
            PpOptions.Note = desc;

            string note = "<div id=\"content\"><font size=\"1.5\" face=\"Verdana\" color=\"#000000\"><b>" +
                          WebUtility.HtmlEncode(PpOptions.Title) + "</b></font><font size=\"0.5\" face=\"Verdana\">";
            note += "<br/><br/>" + WebUtility.HtmlEncode(PpOptions.Note).Replace("\r\n", "</br>").Replace("\n", "</br>").Replace("\r", "</br>");
            note += "</font></div>";
            PpOptions.NoteHtml = note;

            // Received values go through the setters so the bound view is notified; the name
            // setter also writes into SyMapObjOptions.
            DrawItemName = name;
            DrawItemDescription = desc;
            Latitude = lat;
            Longitude = lng;
            Radius = radius;
            DrawItemLineForColorWinforms = lineForeColor;
            // The setters above mark the item changed; clearing the flag keeps received values
            // from counting as local edits.
            IsChanged = false;

        }
    }
}
