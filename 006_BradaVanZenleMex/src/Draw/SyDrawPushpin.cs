/*
 * Draw item that is a single pushpin placed by one click. StartDraw fills in the pushpin options,
 * adds the pushpin and sets the state straight to Stop, so no progress step follows. The same
 * options object serves as both PpOptions and SyMapObjOptions, so name changes and the outline
 * land in what the map shows. Live updates force the standard image and colour index, rebuild the
 * outline and redraw through Hide and Show; Update pushes all options to an existing pushpin.
 */
using System.Net;
using Newtonsoft.Json;

namespace BradaVan.ZenleMex.Draw
{
    internal class SyDrawPushpin : SyDrawItem
    {
        internal SyDrawPushpin(SyMapControl syMapControl) : base(syMapControl)
        {
            PpOptions = new SyPushpinOptions
            {
                ImageKey = "location_point_black_1",
                ColorIndex = -1,
                DrawItemType = DrawItemType.Pushpin,
                ID = System.Guid.NewGuid(),
            };
            // Shares the pushpin options as the item's map options, so the base name setter writes
            // into them.
            SyMapObjOptions = PpOptions;
            SyMapControl = syMapControl;
        }

        public override void StartDraw(SyMapMouseEventArgs e)
        {
            PpOptions.Title = DrawItemName;
            PpOptions.TitleHtml = WebUtility.HtmlEncode(PpOptions.Title);
            PpOptions.Lng = e.SyLatLng.Lng;
            PpOptions.Lat = e.SyLatLng.Lat;

            Latitude = PpOptions.Lat;
            Longitude = PpOptions.Lng;
            PpOptions.Note = " ";

            // Formatted with the invariant culture so coordinates always use a dot; 48.5 and 2.25
            // stay 48.5,2.25 whatever the locale.
            var uri = System.FormattableString.Invariant($"https://www.google.com/maps/dir//{PpOptions.Lat},{PpOptions.Lng}");
            // Wraps the Google Maps directions address in a link that opens it in a new window.
            uri = "<a href=" + uri + " onclick = \"window.open('" + uri + "', 'newwindow');return false; \"> Go To Location  </a>";

            string note = "<div id=\"content\"><font size=\"1.5\" face=\"Verdana\" color=\"#000000\"><b>" +
                          WebUtility.HtmlEncode(PpOptions.Title) +
                          "</b></font><font size=\"0.5\" face=\"Verdana\">";
            // The balloon shows the encoded title and the link; the one-space note is not
            // included.
            note += "<br/><br/> " + uri + " </br>";
            note += "</font></div>";

            PpOptions.NoteHtml = note;

            // A fixed 0.005-degree box around the point, as in the base StartDraw.
            PpOptions.Outline = new MapFrame
            {
                Tp = Latitude + 0.005,
                Bm = Latitude - 0.005,
                Rt = Longitude + 0.005,
                Lt = Longitude - 0.005
            };
            Pushpin = SyMapControl.Pushpin_Add(PpOptions);
            // Set to Stop at once, whereas the base StartDraw sets Start and calls ProgressDraw.
            DrawProgressState = DrawProgressStates.Stop;
        }
        public override void LiveAddorUpdate(SyMapObjOptions syMapObjOptions)
        {
            base.LiveAddorUpdate(syMapObjOptions);
            PpOptions = syMapObjOptions as SyPushpinOptions;
            // Options of any other type are rejected with an exception.
            if (PpOptions == null) { throw new System.Exception("Cannot convert to SyPushpinOptions"); }
            // Received options are reset to the standard image and colour index before they are
            // displayed.
            PpOptions.ColorIndex = -1;
            PpOptions.ImageKey = "location_point_black_1";
            // A pushpin has no radius or line colour, so the fixed values 0 and White are passed.
            LiveUpdateHelper(PpOptions.Lat, PpOptions.Lng, PpOptions.Name, PpOptions.Note,
                0, System.Drawing.Color.White);

            // Built after LiveUpdateHelper so it uses the newly received Latitude and Longitude.
            PpOptions.Outline = new MapFrame
            {
                Tp = Latitude + 0.005,
                Bm = Latitude - 0.005,
                Rt = Longitude + 0.005,
                Lt = Longitude - 0.005
            };
            // Hide removes the pushpin and Show adds it again from the new options, because this
            // item's type is Pushpin.
            Hide();
            Show();
        }



        public override void Delete()
        {
            if (Pushpin != null)
            {
                SyMapControl.Pushpin_Delete(Pushpin);
                Pushpin = null;
            }
        }

        public override void Update()
        {
            base.Update();

            if (Pushpin != null)
            {
                // Only an existing pushpin is updated; a hidden item picks up the new options on
                // its next Show.
                SyMapControl.Pushpin_UpdateAllOptions(Pushpin);
            }
        }

        /// <summary>
        /// Hides DrawItem
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            // Records the state after the base class has removed the pushpin.
            ItemVisibility = DrawItemVisibility.Hide;
        }

        /// <summary>
        /// Shows DrawItem
        /// </summary>
        public override void Show()
        {
            base.Show();
            ItemVisibility = DrawItemVisibility.Show;
        }
    }
}
