/*
 * Event delegates for the GPS viewer, plus internal enums for a target's kind and connection type.
 */
using System.Windows;

namespace BradaVan.RIOS.CHW.GpsView
{
    public delegate void GPSViewerCloseHandler(object sender, GPSViewerEventArgs e);
    public delegate void RgeAssetChangeHandler(object sender, RgeAssetEventArgs e);
    public delegate void RgeColorChangedHandler(object sender, RgeColorChangedEventArgs e);

    enum TargetKind
    {
        phone = 0,
        pda = 1
    }

    enum TargetTypes
    {
        TCPTarget = 0,
        HTTPTarget,
        ClientTarget     // for RIOSClient/CHI to GPSViewer connection
    }

    /// <summary>
    /// Unlike the public handlers above, these pass the changed object alone, with no sender or
    /// event-args pair.
    /// </summary>
    internal delegate void PositionChangedHandler( GPSTarget e );
    internal delegate void PosChangedHandler( SubAsset e );
}
