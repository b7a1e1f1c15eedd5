/*
 * Event-argument and small value classes that carry data with map events. A selection change
 * carries the newly selected object, and a double-click carries a MapFrame. An address lookup
 * carries the address text with its coordinates, and a mouse event wraps its latitude and
 * longitude into one SyLatLng. None of them has behavior of its own.
 */
using System;
using System.Windows.Forms;
using BradaVan.Common;
using System.Xml.Serialization;
using BradaVan.Common.Visual.Images;
using System.Drawing.Imaging;

namespace BradaVan.ZenleMex
{
    public class SelectionChangeEventArgs:EventArgs
    {
       public object pNewSelection;
        public SelectionChangeEventArgs(object obj)
        {
            pNewSelection = obj;
        }
    }
    public class BeforeDblClickEventArgs:EventArgs
    {
        public MapFrame f;
        public BeforeDblClickEventArgs(MapFrame mf)
        {
            this.f = mf;
        }
    }
    public class SyMapLocateAddressEventArgs : EventArgs
    {
        
       /// <summary>
       /// Nullable and not set by the constructor, so these stay null unless a caller assigns a
       /// start location.
       /// </summary>
       public double? StartLocLat;
        public double? StartLocLng;
        public string Address;
        public double AddressLat; 
        public double AddressLng;
        public SyMapLocateAddressEventArgs(string address, double addressLat, double addressLng)
        {
            Address = address;
            AddressLat = addressLat;
            AddressLng = addressLng;
        }
    }

    public class SyMapMouseEventArgs
    {
        public SyLatLng SyLatLng;
        public SyMapMouseEventArgs(double lat, double lng)
        {
            SyLatLng = new SyLatLng(lat, lng);
        }
    }

    public class SyMapLoadCountEventArgs
    {
        public bool IsCountUp;
        public SyMapType MapType;
       

    }

    public class SyPoint
    {
        public double X;
        public double Y;
    }

}
