using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using PELDATRA.ControlHeads;

namespace BradaVan.RIOS.CHWCommon.WindowSystem
{
    ///<summary>Base class for tracked RIOS windows</summary>
    public class WindowBase : Window
    {
        ///<summary>gets or sets the string ID of this window</summary>
        public String ID { get; set; }
    }

    ///<summary>The WindowManager class provides services for launching and tracking RIOS windows</summary>
    public class WindowManager
    {
        /// <summary>
        /// Keyed by window ID. An entry is added when its window is shown and removed in w_Closed,
        /// so an ID is present only while that window is open.
        /// </summary>
        static Dictionary<String, WindowBase> m_windows = new Dictionary<string, WindowBase>();

        ///<summary>Returns a ControlHead window based on the AssetID or null if there are no matching window</summary>
        ///<param name="assetID">The AssetID of the control head</param>
        public static CHWCommon.ControlHeads.ControlHeadCommon? FindControlHeadByAssetID(AssetID assetID)
        {
            // Dictionary order is not defined, so if several open windows share one asset, any of
            // them may be returned.
            foreach (WindowBase w in m_windows.Values)
            {
                if( w is CHWCommon.ControlHeads.ControlHeadCommon ch)
                {
                    if( ch.VM.RelatedAsset.Equals(assetID))
                    {
                        return ch;
                    }
                }
            }
            return null;
        }

        ///<summary>Closes a ControlHead window based on the AssetID</summary>
        ///<param name="assetID">The AssetID of the control head</param>
        public static void CloseControlHeadByAssetID(AssetID assetID)
        {
            foreach (WindowBase w in m_windows.Values)
            {
                if (w is CHWCommon.ControlHeads.ControlHeadCommon ch)
                {
                    if (ch.VM.RelatedAsset.Equals(assetID))
                    {
                        // Closing raises Closed, whose handler removes the entry; returning at
                        // once avoids continuing to enumerate a dictionary that has just changed.
                        ch.Close();
                        return;
                    }
                }
            }
        }

        public static ControlHeadCommon? GetControlHeadByAssetIDandLOID(AssetID assetID, LOID loid)
        {
            foreach (WindowBase w in m_windows.Values)
            {
                if (w is ControlHeadCommon ch)
                {
                    if (ch.VM.RelatedAsset.Equals(assetID) && ch.VM.LOID == loid)
                    {
                        return ch;
                    }
                }
            }
            return null;
        }

        public static ControlHeadCommon? NewControlHead(AssetID assetID, CHWCommon.ControlHeads.SWID swid, Type controlHeadType, string caption, IAssetRepository m_allAssets,
            AssetControlHeadPreferences prefs)
        {
            ControlHeadCommon ch;
            bool closeIfExists = true;

            //Always open a new window for these CH types
            if (controlHeadType.FullName!.Equals("BradaVan.RIOS.CHW.ControlHeads.RIOSLite.RIOSLite")
             || controlHeadType.FullName.Equals("BradaVan.RIOS.CHW.ControlHeads.SIPPhone.CHSIPPhone"))
            {
                closeIfExists = false;
            }

            // The ID is "CH." plus the asset ID. If a window with that ID is already open,
            // NewWindow returns false and this method returns null; for the two types above the
            // existing window is shown rather than closed.
            if (NewWindow<ControlHeadCommon>("CH." + assetID, closeIfExists, out ch))
            {
                ch.allAssets = m_allAssets;
                ch.AssetID = assetID;
                ch.Title = caption;
                ch.InitializeControlHead(assetID, controlHeadType, swid, prefs);
                return ch;
            }

            return null;
        }


        ///<summary>Creates a new window based on Window based class type T</summary>
        ///<param name="winID">A unique String identifier for the window</param>
        ///<param name="closeIfExists">
        ///<para>False:Calling NewWindow on an existing window with the same window ID will Show the window</para>
        ///<para>True:Calling NewWindow on an existing window with the same window ID will Close the window and return false</para>
        ///</param>
        ///<param name="newWindow">A function output parameter for the new window</param>
        ///<returns>False if a window with the same window ID (winID) is already open</returns>
        public static Boolean NewWindow<T>(String winID, Boolean closeIfExists, out T newWindow)
        where T : WindowBase
        {
            WindowBase existingWindow;

            // Callers must check the return value before using the out window.
            newWindow = default!;

            //WindowBase already exists
            if (m_windows.TryGetValue(winID, out existingWindow))
            {
                // Both branches return false. After a close, the Closed handler drops the entry,
                // so the next call with this ID creates a fresh window.
                if (closeIfExists)
                {
                    existingWindow.Close();
                }
                else
                {
                    existingWindow.Show();
                }
                return false;
            }

            // Created by reflection from T's own assembly, so T needs a public parameterless
            // constructor.
            Window w = (Window)typeof(T).Assembly.CreateInstance(typeof(T).FullName!)!;
            if( w == null )
                return false;
            
            WindowBase wb = (WindowBase)w;
            wb.ID = winID;
            // The handler is attached before Show, so any later close removes the entry.
            wb.Closed += new EventHandler(w_Closed);
            wb.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            wb.Show();
            m_windows.Add(winID, wb);
            newWindow = (T)(Object)wb;
            return true;
        }

        ///<summary>Output a window of type T base on a unique string window id</summary>
        ///<param name="id">Id of the window, generally the classname</param>
        ///<param name="window">The output window</param>
        ///<returns>False if no window with this id was found or the window is not of type T</returns>
        public static Boolean GetGetWindowByID<T>(String id, out T window)
        where T : WindowBase
        {
            WindowBase w;

            if (m_windows.TryGetValue(id, out w) && w is T found)
            {
                window = found;
                return true;
            }
            window = default!;
            return false;
        }

        ///<summary>Closes a window based on its window id</summary>
        ///<param name="windowName">The window id to close</param>
        public static void CloseWindow(String windowName)
        {
            WindowBase w;

            if (GetGetWindowByID<WindowBase>(windowName, out w) == true)
            {
                w.Close();
            }
        }

        ///<summary>An event handler called when any window is closed</summary>
        private static void w_Closed(Object? sender, EventArgs e)
        {
            WindowBase? w = sender as WindowBase;
            if (w != null)
            {
                // A new delegate for the same static method compares equal, so this detaches the
                // handler added in NewWindow.
                w.Closed -= new EventHandler(w_Closed);
                // Removal goes by ID, so a window's ID must not change while it is tracked.
                m_windows.Remove(w.ID);
            }
        }
    }
}
