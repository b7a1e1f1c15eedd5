/*
 * Hosts a Google Maps page in a WPF WebView2 control and drives it from .NET by calling named
 * JavaScript functions in that page. Each wrapper method hands a function name and arguments to
 * the ExecuteScript extension. That extension JSON-encodes them into a call such as name(a, b);,
 * runs it, and waits for the result by pumping a nested dispatcher frame, so callers get a
 * synchronous value. In the other direction, WebViewInterop is registered with the page as the
 * host object "dotnet" after navigation completes, and its methods post page events back to the
 * captured UI context as .NET events. LoadScript(url) is the entry point: it creates the WebView2
 * environment, navigates to the local map file and waits for navigation before loading the map
 * script. Circles, lines, polygons and pins come back from the page as opaque handles that later
 * update and delete calls pass back unchanged.
 */
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Web.WebView2.Wpf;
using BradaVan.Common.Visual;
using BradaVan.Global.Tools;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using Timer = System.Timers.Timer;

namespace BradaVan.ZenleMex;

public partial class GoogleMapsWpf : UserControl
{
    /// <summary>
    /// Shared logger; exceptions from navigation, loading and script results are written here
    /// rather than rethrown.
    /// </summary>
    private static readonly LogSource LS = LogSource.CreateDefault();

    /// <summary>
    /// Cached local URL for the map page; stays null until ExportGoogleMapsHtml sets it.
    /// </summary>
    private static string _googleMapsHtml;
    /// <summary>
    /// Bridge object exposed to the page; subscribers attach to its events to hear map activity.
    /// </summary>
    public WebViewInterop WebViewInterop;

    public GoogleMapsWpf()
    {
        InitializeComponent();
        webBrowser.NavigationCompleted += WebBrowserOnNavigationCompleted;
        // Captures the context of the constructing thread; WebViewInterop posts every page event
        // to it, so the control is expected to be built on the UI thread.
        WebViewInterop = new WebViewInterop(SynchronizationContext.Current);
    }

    /// <summary>
    /// Set by the NavigationCompleted handler and polled by LoadScript(url); nothing here resets
    /// it, so it stays true after the first navigation.
    /// </summary>
    public bool IsNavigationComplete { get; set; }

    private void WebBrowserOnNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
    {
        try
        {
            IsNavigationComplete = true;
            // The host object is registered before the success check, so it happens on failed
            // navigations too; page script reaches the WebViewInterop methods through the name
            // "dotnet".
            webBrowser.CoreWebView2.AddHostObjectToScript("dotnet", WebViewInterop);
            
            // Scrollbars are hidden only when the page actually loaded.
            if (e.IsSuccess)
            {
                ((WebView2)sender).ExecuteScriptAsync("document.querySelector('body').style.overflow='hidden'");
            }
        }
        catch (Exception ex)
        {
            LS.WriteException(ex);
        }
    }

    /// <summary>
    /// Must run before any other map call, since every wrapper needs the page and its functions to
    /// exist.
    /// </summary>
    public async Task LoadScript(string url)
    {
        try
        {
            //create & wait for environment creation
            var env = await CoreWebView2Environment.CreateAsync(
                userDataFolder: Path.GetTempPath());

            // Awaiting this makes CoreWebView2 exist with the environment above before Source is
            // set.
            await webBrowser.EnsureCoreWebView2Async(env);

            webBrowser.Source = new Uri(SyMapFiles.FpGoogleMaps);

            // The loop has no upper bound; it ends only when the NavigationCompleted handler sets
            // the flag, checking every 200 ms.
            while (!IsNavigationComplete)
            {
                await Task.Delay(200);
            }

            webBrowser?.ExecuteScript("loadScript", url);
        }
        catch (Exception e)
        {
            LS.WriteException(e);
            // The error is logged and shown to the user but not rethrown, so the awaiting caller
            // completes normally either way.
            SyMessageBoxNew.ShowError("Error: " + e.Message);
        }
    }

    /// <summary>
    /// Calls loadScript with no arguments, leaving the choice of what to load to the page.
    /// </summary>
    public void LoadScript()
    {
        webBrowser?.ExecuteScript("loadScript");
    }

    public object GetLoadStatus()
    {
        // Yields the deserialized JSON result, or null when the control is null or the result does
        // not parse.
        return webBrowser?.ExecuteScript("getLoadStatus");
    }

    public object GetLastError()
    {
        return webBrowser?.ExecuteScript("getLastError");
    }

    public void ResetMap()
    {
        webBrowser?.ExecuteScript("resetMap");
    }

    public void ChangeStreetViewVisibility(bool visible)
    {
        webBrowser?.ExecuteScript("changeStreetViewVisibility", visible);
    }

    public void FocusMap()
    {
        webBrowser?.Focus();
    }

    public void GoToAddress(string address)
    {
        webBrowser?.ExecuteScript("geocodeAddress", address);
    }

    public bool CheckWithinRegion(double lat, double lon)
    {
        // The page's JSON true or false deserializes to a boolean; a null result becomes false,
        // and a non-boolean result throws InvalidCastException.
        return (bool?)webBrowser?.ExecuteScript("checkWithinRegion", lat, lon) ?? false;
    }

    public MapFrame GetVisibleArea()
    {
        var mapFrame = new MapFrame();
        var res = webBrowser?.ExecuteScript("getVisibleArea");
        if (res != null)
        {
            // Pulls four signed decimals out of the bounds text in order bottom, left, top, right.
            var matches = Regex.Matches(res.ToString(), @"\-*\d+(?:\.\d+)?");
            // If the text yields anything other than four numbers, the frame keeps its default
            // values.
            if (matches.Count == 4)
            {
                // Example: "((51.4, -0.2), (51.6, 0.1))" gives Bm 51.4, Lt -0.2, Tp 51.6, Rt 0.1.
                mapFrame.Bm = double.Parse(matches[0].Value, CultureInfo.InvariantCulture);
                mapFrame.Lt = double.Parse(matches[1].Value, CultureInfo.InvariantCulture);
                mapFrame.Tp = double.Parse(matches[2].Value, CultureInfo.InvariantCulture);
                mapFrame.Rt = double.Parse(matches[3].Value, CultureInfo.InvariantCulture);
            }
        }

        return mapFrame;
    }

    public void GoToOutline(AdjustedFrame aF)
    {
        // The corners go to goToOutline in the order xtop, yleft, xbottom, yright.
        webBrowser?.ExecuteScript("goToOutline", aF.xtop, aF.yleft,
            aF.xbottom, aF.yright);
    }

    public void GoToOutlineForTracks(AdjustedFrame aF)
    {
        webBrowser?.ExecuteScript("goToOutlineForTracks", aF.xtop, aF.yleft,
            aF.xbottom, aF.yright);
    }

    public void GoToLatLngAlt(double lat, double lng, double alt)
    {
        webBrowser?.ExecuteScript("goToLatLngAlt", lat, lng, alt);
    }

    public void GoToLatLng(double lat, double lng)
    {
        // Reuses goToLatLngAlt with the current zoom level as the third argument, costing one
        // extra round trip to read it first.
        webBrowser?.ExecuteScript("goToLatLngAlt", lat, lng, GetZoomLevel());
    }

    public double ZoomIn()
    {
        var res = webBrowser?.ExecuteScript("zoomIn");
        // The deserialized long or double is turned back into text and parsed with the current
        // culture, the same one ToString used, so a zoom of 15 comes back as 15.0.
        var resZoom = double.Parse(res.ToString());
        // The bounds event is posted, so subscribers run later on the UI thread, not inside this
        // call.
        WebViewInterop.gBounds_Changed("zoom");
        return resZoom;
    }

    public double ZoomOut()
    {
        var res = webBrowser?.ExecuteScript("zoomOut");
        WebViewInterop.gBounds_Changed("zoom");
        // A missing result reads as zoom 0.
        if (res == null)
        {
            return 0;
        }

        return double.Parse(res.ToString());
    }

    public double GetZoomLevel()
    {
        var res = webBrowser?.ExecuteScript("getZoomLevel");
        return double.Parse(res.ToString());
    }

    public object GeoCircle_Add(SyCircleOptions cOptions)
    {
        // Radius is multiplied by 1609.344, metres per mile, so 2 becomes 3218.688. Colors go as
        // HTML strings such as "#1E90FF" or a color name, and a null Text is sent as an empty
        // string.
        return webBrowser?.ExecuteScript("circle_add", cOptions.Lat,
            cOptions.Lng, cOptions.Radius * 1609.344,
            ColorTranslator.ToHtml(cOptions.LineForeColor),
            cOptions.LineOpacity, cOptions.LineWeight,
            ColorTranslator.ToHtml(cOptions.FillForeColor),
            cOptions.FillOpacity, cOptions.Text ?? "");
    }

    public void GeoCircle_Update(object geoCircle, SyCircleOptions cOptions)
    {
        // Text is passed as-is here, so a null becomes JSON null rather than an empty string.
        webBrowser?.ExecuteScript("circle_update", geoCircle,
            cOptions.Lat, cOptions.Lng,
            cOptions.Radius * 1609.344,
            ColorTranslator.ToHtml(cOptions.LineForeColor),
            cOptions.LineOpacity, cOptions.LineWeight,
            ColorTranslator.ToHtml(cOptions.FillForeColor),
            cOptions.FillOpacity, cOptions.Text);
    }

    public void GeoCircle_UpdateRadius(object geoCircle, SyCircleOptions cOptions)
    {
        webBrowser?.ExecuteScript("circle_updateRadius", geoCircle,
            cOptions.Radius * 1609.344);
    }

    public void GeoCircle_Delete(object geoCircle)
    {
        webBrowser?.ExecuteScript("circle_delete", geoCircle);
    }

    public object Polyline_Add(SyPolylineOptions plOptions)
    {
        // The page holds one shared waypoint buffer, and polyline_add reads whatever was pushed
        // since the last clear. Each point is a separate blocking script call, so n points cost n
        // + 3 round trips.
        webBrowser?.ExecuteScript("clearWaypoints");
        foreach (var item in plOptions.WayPoints)
        {
            webBrowser?.ExecuteScript("addWayPoints", item.Lat,
                item.Lng);
        }

        var res = webBrowser?.ExecuteScript("polyline_add",
            ColorTranslator.ToHtml(plOptions.LineForeColor),
            plOptions.LineOpacity, plOptions.LineWeight,
            plOptions.Text, plOptions.EndType.ToString());

        // Empties the buffer again after the line is built; the value returned is the page's
        // result of polyline_add.
        webBrowser?.ExecuteScript("clearWaypoints");
        return res;
    }

    /// <summary>
    /// Replaces the line's points wholesale: clear the buffer, push each point, then apply the
    /// buffer to the existing handle.
    /// </summary>
    public void Polyline_UpdateAllWayPoints(object polyline, List<SyLatLng> wayPoints)
    {
        webBrowser?.ExecuteScript("clearWaypoints");
        foreach (var item in wayPoints)
        {
            webBrowser?.ExecuteScript("addWayPoints", item.Lat, item.Lng);
        }

        webBrowser?.ExecuteScript("polyline_updateAllWayPoints", polyline);
    }

    public void Polyline_UpdateWithAdditionalWayPoint(object polyline, SyLatLng waypoint)
    {
        webBrowser?.ExecuteScript("polyline_updateWithAdditionalWayPoint",
            polyline, waypoint.Lat, waypoint.Lng);
    }

    public void Polyline_Optimized_UpdateWithAdditionalWayPoint(object polyline,
        SyLatLng waypoint, int max)
    {
        webBrowser?.ExecuteScript(
            "polyline_optimized_updateWithAdditionalWayPoint", polyline, waypoint.Lat,
            waypoint.Lng, max);
    }

    public void Polyline_Delete(object polyline)
    {
        webBrowser?.ExecuteScript("polyline_delete", polyline);
    }

    public void Polyline_UpdateColorOnly(object polyline, Color lineforecolor)
    {
        webBrowser?.ExecuteScript("polyline_updateColorOnly", polyline,
            ColorTranslator.ToHtml(lineforecolor));
    }

    public void Polyline_UpdateVisibility(object polyline, bool isVisible)
    {
        webBrowser?.ExecuteScript("polyline_UpdateVisibility", polyline, isVisible);
    }

    public object Polygon_Add(SyPolygonOptions pgOptions)
    {
        // Fills the same shared buffer as the polyline calls; unlike Polyline_Add, the buffer is
        // left filled until the next clearWaypoints.
        webBrowser?.ExecuteScript("clearWaypoints");
        foreach (var item in pgOptions.WayPoints)
        {
            webBrowser?.ExecuteScript("addWayPoints", item.Lat,
                item.Lng);
        }

        var res = webBrowser?.ExecuteScript("polygon_add",
            ColorTranslator.ToHtml(pgOptions.LineForeColor),
            pgOptions.LineOpacity, pgOptions.LineWeight,
            ColorTranslator.ToHtml(pgOptions.FillForeColor),
            pgOptions.FillOpacity);

        return res;
    }

    public void Polygon_UpdateWayPoints(object polygon, List<SyLatLng> wayPoints)
    {
        webBrowser?.ExecuteScript("clearWaypoints");
        foreach (var item in wayPoints)
        {
            webBrowser?.ExecuteScript("addWayPoints", item.Lat, item.Lng);
        }

        webBrowser?.ExecuteScript("polygon_updateWayPoints", polygon);
    }

    public void Polygon_Delete(object polygon)
    {
        webBrowser?.ExecuteScript("polygon_delete", polygon);
    }

    public void Polygon_UpdateColorOnly(object polygon, SyPolygonOptions options)
    {
        // Only the line color is sent; fill color and opacities are not passed by this call.
        webBrowser?.ExecuteScript("polygon_updateColorOnly", polygon,
            ColorTranslator.ToHtml(options.LineForeColor));
    }

    public object Pushpin_Add(SyPushpinOptions pOptions)
    {
        // The icon file name combines key and color index, e.g. key "car" with index 3 gives
        // "car-3.png". Image.FromFile throws if the file is missing, and nothing here catches it.
        var fileName = SyMapIcons.GetImagePath(pOptions.ImageKey + "-" +
                                               pOptions.ColorIndex + ".png");
        // The image is opened only to read its pixel size and is disposed when the method returns.
        using var img = Image.FromFile(fileName);

        var h = img.Size.Height;
        // For keys containing "antenna_black2", the reported height is doubled, e.g. a 32×32 icon
        // is sent as 32 wide and 64 high.
        if (pOptions.ImageKey.Contains("antenna_black2"))
        {
            h = img.Size.Height * 2;
        }

        // The page receives the file path itself, not image data, along with the measured size.
        var data = webBrowser?.ExecuteScript("pushpin_add", pOptions.Lat,
            pOptions.Lng, pOptions.Title, pOptions.NoteHtml, fileName,
            img.Size.Width, h, pOptions.GoogleStreetViewMe, pOptions.Layer);

        return data;
    }

    public void Pushpin_Move(object pushpin, SyPushpinOptions pOptions)
    {
        var fileName = SyMapIcons.GetImagePath(pOptions.ImageKey + "-" +
                                               pOptions.ColorIndex + ".png");
        using var img = Image.FromFile(fileName);

        var h = img.Size.Height;
        if (pOptions.ImageKey.Contains("antenna_black2"))
        {
            h = img.Size.Height * 2;
        }

        // Angle is cast to int, so 45.9 is sent as 45.
        webBrowser?.ExecuteScript("pushpin_move", pushpin, pOptions.Lat,
            pOptions.Lng, pOptions.Title, pOptions.NoteHtml, fileName,
            img.Size.Width, h, pOptions.GoogleStreetViewMe, (int)pOptions.Angle,
            pOptions.Layer);
    }

    public void Pushpin_UpdateNote(object pushpin, string description)
    {
        webBrowser?.ExecuteScript("pushpin_updatenote", pushpin, description);
    }

    public void Pushpin_UpdateBalloonState(object pushpin, SyBalloonState balloonState)
    {
        // The balloon state is sent by its enum name.
        webBrowser?.ExecuteScript("pushpin_updateBalloonState", pushpin,
            balloonState.ToString());
    }

    public void Pushpin_UpdateImage(object pushpin, SyPushpinOptions pOptions)
    {
        var fileName = SyMapIcons.GetImagePath(pOptions.ImageKey + "-" +
                                               pOptions.ColorIndex + ".png");
        using var img = Image.FromFile(fileName);

        var h = img.Size.Height;
        if (pOptions.ImageKey.Contains("antenna_black2"))
        {
            h = img.Size.Height * 2;
        }

        webBrowser?.ExecuteScript("pushpin_updateImage", pushpin,
            fileName, img.Size.Width, h, pOptions.ZIndex);
    }

    /// <summary>
    /// Any exception, including a failed cast of a non-boolean result, is logged and reported as
    /// false.
    /// </summary>
    public bool Pushpin_HasObj(object pushpin, object marker)
    {
        try
        {
            var data = webBrowser?.ExecuteScript("pushpin_hasObj",
                pushpin, marker);
            if (data != null)
            {
                return (bool)data;
            }
        }
        catch (Exception e)
        {
            LS.WriteException(e);
        }

        return false;
    }

    /// <summary>
    /// Returns true whatever the script did.
    /// </summary>
    public bool Pushpin_Delete(object pushpin)
    {
        webBrowser?.ExecuteScript("pushpin_delete", pushpin);
        return true;
    }

    public bool Pushpin_UpdateVisibility(object pushpin, SyPushpinOptions pOptions)
    {
        webBrowser?.ExecuteScript("pushpin_updateVisibility", pushpin,
            pOptions.IsVisible);
        return true;
    }

    public SyPoint Pushpin_GetScreenPosition(object pushpin)
    {
        var res = new SyPoint();
        var data = webBrowser?.ExecuteScript("pushpin_getScreenPosition", pushpin);
        if (data != null)
        {
            // Expects text "x,y", e.g. "120.5,80" gives X 120.5 and Y 80, parsed with the current
            // culture. Any other number of parts returns a default point.
            var spl = data.ToString().Split(',');
            if (spl.Length == 2)
            {
                res.X = double.Parse(spl[0]);
                res.Y = double.Parse(spl[1]);
                return res;
            }
        }

        return res;
    }

    public void Pushpin_DrawDottedLine(object pushpin, SyPushpinOptions pOptions,
        Color lcolor)
    {
        webBrowser.ExecuteScript("pushpin_drawDottedLine", pushpin,
            ColorTranslator.ToHtml(lcolor));
    }

    public void Pushpin_DeleteDottedLine(object pushpin)
    {
        webBrowser?.ExecuteScript("pushpin_deleteDottedLine", pushpin);
    }

    public object GetVisibleRegion()
    {
        return webBrowser?.ExecuteScript("getVisibleRegion");
    }

    /// <summary>
    /// Sets the cached URL at most once: later calls return early while it holds a non-blank value.
    /// </summary>
    private static void ExportGoogleMapsHtml()
    {
        try
        {
            if (!string.IsNullOrWhiteSpace(_googleMapsHtml))
            {
                return;
            }

            _googleMapsHtml = @"local://" + SyMapFiles.FpGoogleMaps;
        }
        catch (Exception e)
        {
            LS.WriteException(e);
        }
    }
}

/// <summary>
/// WebView2 host objects are reached through COM IDispatch; AutoDual and ComVisible give page
/// script a dispatch interface for calling these public methods by name.
/// </summary>
[ClassInterface(ClassInterfaceType.AutoDual)]
[ComVisible(true)]
public class WebViewInterop
{
    /// <summary>
    /// The context every page event is posted to; it must be non-null for Post to work.
    /// </summary>
    public SynchronizationContext SyncContext;

    public event EventHandler GoogleBoundsChanged;
    public event EventHandler GoogleMapIdle;
    public event EventHandler GoogleTilesLoaded;
    public event SelectionChangeHandler GooglePushpinClicked;
    public event SyMapMouseDoubleClickHandler GoogleSyMapDoubleClick;
    public event SyMapMouseDownHandler GoogleSyMapMouseDown;
    public event SyMapMouseMoveHandler GoogleSyMapMouseMove;

    public WebViewInterop(SynchronizationContext syncContext)
    {
        SyncContext = syncContext;
    }

    /// <summary>
    /// Called by the page and by ZoomIn and ZoomOut; the string argument is not used. Post queues
    /// the work, and the 50 ms sleep runs on the target thread before the event is raised.
    /// </summary>
    public void gBounds_Changed(string str)
    {
        SyncContext.Post(x =>
        {
            Thread.Sleep(50);
            GoogleBoundsChanged?.Invoke(this, EventArgs.Empty);
        }, null);
    }

    public void gPushpin_Clicked(string objectId)
    {
        // The page's object id is passed straight into the selection event arguments.
        SyncContext.Post(x => { GooglePushpinClicked?.Invoke(this, new SelectionChangeEventArgs(objectId)); }, null);
    }

    public void gMapIdle()
    {
        SyncContext.Post(x =>
        {
            Thread.Sleep(50);
            GoogleMapIdle?.Invoke(this, EventArgs.Empty);
        }, null);
    }

    public void gTilesLoaded()
    {
        SyncContext.Post(x =>
        {
            Thread.Sleep(50);
            GoogleTilesLoaded?.Invoke(this, EventArgs.Empty);
        }, null);
    }

    public void gMapMouseDoubleClick(string latLng)
    {
        SyncContext.Post(x =>
        {
            // Expects "lat|lng"; a string without a '|' throws IndexOutOfRange inside the posted
            // callback, on the UI thread. double.Parse uses the invariant culture, so "51.5" is
            // read the same under any locale.
            var spl = latLng.Split('|');
            GoogleSyMapDoubleClick?.Invoke(this,
                new SyMapMouseEventArgs(double.Parse(spl[0], CultureInfo.InvariantCulture), double.Parse(spl[1], CultureInfo.InvariantCulture)));
        }, null);
    }

    public void gMapMouseDown(string latLng)
    {
        SyncContext.Post(x =>
        {
            // Same "lat|lng" format as the double-click handler, e.g. "51.5|-0.12" gives lat 51.5
            // and lng -0.12.
            var spl = latLng.Split('|');
            GoogleSyMapMouseDown?.Invoke(this,
                new SyMapMouseEventArgs(double.Parse(spl[0], CultureInfo.InvariantCulture), double.Parse(spl[1], CultureInfo.InvariantCulture)));
        }, null);
    }

    public void gMapMouseMove(string latLng)
    {
        SyncContext.Post(x =>
        {
            var spl = latLng.Split('|');
            GoogleSyMapMouseMove?.Invoke(this,
                new SyMapMouseEventArgs(double.Parse(spl[0], CultureInfo.InvariantCulture), double.Parse(spl[1], CultureInfo.InvariantCulture)));
        }, null);
    }
}

/// <summary>
/// Turns a page function name and its arguments into one script call and runs it synchronously.
/// </summary>
public static class WebViewExtensions
{
    private static readonly LogSource LS = LogSource.CreateDefault();

    /// <summary>
    /// Each argument is JSON-serialized, so strings are quoted and escaped, bools are lower case,
    /// and handles from earlier calls are written back as JSON. Example: ("goToLatLngAlt", 51.5,
    /// -0.1, 12.0) builds "goToLatLngAlt(51.5, -0.1, 12.0);".
    /// </summary>
    public static object ExecuteScript(this WebView2 webView2, string functionName, params object[] parameters)
    {
        var script = functionName + "(";
        for (var i = 0; i < parameters.Length; i++)
        {
            script += JsonConvert.SerializeObject(parameters[i]);

            if (i < parameters.Length - 1)
            {
                script += ", ";
            }
        }

        script += ");";

        // ExecuteScriptAsync returns the script's result as JSON text, and an undefined result
        // reads as null after deserializing.
        string res = CustomWait(webView2.ExecuteScriptAsync(script));
        try
        {
            // Primitive results come back as long, double, bool or string. If the script task
            // faulted, res holds the exception message instead of JSON, and text that does not
            // parse lands in the catch below and yields null.
            return JsonConvert.DeserializeObject(res);
        }
        catch (Exception e)
        {
            LS.WriteException(e);
            return null;
        }
    }


    /// <summary>
    /// Blocks the caller without freezing the UI by pushing a nested DispatcherFrame that keeps
    /// pumping messages until the task finishes. Other UI work, including posted map events, can
    /// run during the wait.
    /// </summary>
    public static string CustomWait(Task<string> task)
    {
        var timer = new Timer();
        var frame = new DispatcherFrame();
        frame.Continue = true;
        string wait = null;
        // Setting Continue to false lets PushFrame return once the dispatcher next checks the
        // frame.
        task.ContinueWith(_ =>
        {
            if (!task.IsFaulted)
            {
                wait = task.Result;
            }
            else
            {
                // A faulted task returns its exception message in place of a result.
                wait = task.Exception.Message;
            }

            frame.Continue = false;
        });
        timer.Enabled = true;
        Dispatcher.PushFrame(frame);
        timer.Enabled = false;
        // Returns either the script's JSON text or the fault message.
        return wait;
    }
}
