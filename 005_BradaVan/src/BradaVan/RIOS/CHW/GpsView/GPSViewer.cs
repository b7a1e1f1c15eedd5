/*
 * Defines two small data holders for the GPS view: an event argument carrying a session Guid, and
 * a Grid subclass that keeps a target ID, color index, border flag, border and two labels
 * together.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.Sites;

using gmap = BradaVan.ZenleMex;

namespace BradaVan.RIOS.CHW.GpsView
{
    public class GPSViewerEventArgs
    {
        public Guid SessionID;
        public GPSViewerEventArgs(Guid sessionID)
        {
            SessionID = sessionID;
        }
    }
    public class SyGrid : Grid
    {
        internal uint TargetID;
        internal int ColorIndex;
        internal bool BorderOn;
        internal Border Bdr;
        internal Label Lbl1;
        internal Label Lbl2;
    }
}
