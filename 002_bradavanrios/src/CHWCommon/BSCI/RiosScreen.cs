/*
 * Wraps the native riosscreen.dll library for managed code. P/Invoke declarations expose its
 * start, idle, stop, audio, push-to-talk and configuration entry points, and the delegate types
 * describe the callbacks it makes back into managed code. Start hands three managed callbacks to
 * RC_Start and keeps them in fields, then reads the native main window handle and the audio mode.
 * Idle is polled repeatedly and raises OnShutDownRequest when the native side asks to stop.
 * Inbound BSCI and RSCP bytes go to native code through static helpers, and Dispose or the
 * finalizer ends the native side with RC_Stop.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using BradaVan.Global.Tools;
using bradavan.rios.config;
using BradaVan.RIOS.CHWCommon.RSCP;

namespace BradaVan.RIOS.CHWCommon.BSCI {
    public class RiosScreen : IDisposable
    {
        /// <summary>
        /// Takes no arguments; Idle raises it when RC_Idle returns 1.
        /// </summary>
        public delegate void DOnShutDownRequest();

        public event DOnShutDownRequest OnShutDownRequest;

        /// <summary>
        /// Names the values RC_Idle returns: 0 while running, 1 when a shutdown is requested; Idle
        /// compares against the literal 1.
        /// </summary>
        public enum RCRoot_EventSignal
        {
            RCROOT_RUNNING = 0,
            RCROOT_SHUTDOWN_REQUEST = 1
        };

        public event DMsg_MediaSessionControl OnMediaSessionMessage;
        public event DOnSendBSCIMessage OnSendBSCIMessage;
        public event DOnRSCPMessage OnRSCPMessage;

        /// <summary>
        /// Built from GetMainWindow with this instance as the owner; it is only set after RC_Start
        /// has returned 0.
        /// </summary>
        public HandleRef OpenGLWindowHandle;

        #region DLL Declarations
        /// <summary>
        /// StdCall lets native code call the delegate as a function pointer; buffer points to
        /// Length bytes meant for the site given by siteID.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void DOnSendBSCIMessage(int siteID, IntPtr buffer, int Length);       //Pointer to Array of Bytes, Length

        /// <summary>
        /// Returns 0 on success; Start treats any other value as failure.
        /// </summary>
        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 RC_Start(DOnSendBSCIMessage cbBSCI, DOnRSCPMessage cbRSCP, DMsg_MediaSessionControl cbSession);

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern UInt32 RC_Idle();

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern UInt32 RC_StartAudio();

		[DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern UInt32 RC_StopAudio();

		/// <summary>
		/// Returns 1 when the native side uses NAudio; both Start and UseNAudioApi compare the
		/// result with 1.
		/// </summary>
		[DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern UInt32 RC_IsUsingNAudio();

		[DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void RC_Stop();

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void RC_OnBSCIMessage(Int32 siteID, IntPtr msg, Int32 len);

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void RC_OnRSCPMessage(IntPtr msg, Int32 len);

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void RC_OnSiteConnectionEvent(UInt16 siteID, Int32 eCode);

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetMainWindow();


		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void DMsg_MediaSessionControl(Int32 siteID, int AppletID, IntPtr Guid, int netID, IntPtr assetList, int numAssets);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void DOnRSCPMessage(IntPtr buffer, Int32 Length);


		[DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern void Msg_VideoEvent(UInt32 assetID, UInt32 eventCode);

		[DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern void Msg_MediaSessionCommand(UInt32 Commandcode, UInt32 AssetID, IntPtr guid);

		[DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern void Msg_SetFootpedalChannel(UInt32 NetId);

		[DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern void Msg_SetNetVolume(UInt32 NetId, double NetVolume);

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void Msg_ChannelPttDown(UInt32 NetId);

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void Msg_ChannelPttUp(UInt32 NetId);

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void Msg_AssetPttDown(UInt32 AssetId);

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void Msg_AssetPttUp(UInt32 AssetId);

		[DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern void MsgConfig_SetSiteList(IntPtr mptr, int length);

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void MsgConfig_SetAllParameters(IntPtr mptr, int length);

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void MsgConfig_ApplyAndRestart(IntPtr mptr, int length);

        [DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void SetPttDownState(bool pttDown);

		[DllImport("riosscreen.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern UInt32 RC_SendDispatchToneIfEnabled();
		#endregion

        /// <summary>
        /// Keeping the delegates passed to RC_Start in instance fields stops the garbage collector
        /// from collecting them while this object lives, so native code can keep calling them.
        /// </summary>
        private DOnSendBSCIMessage refOnSendMessage = null;
        private DOnRSCPMessage refOnRSCPMessage = null;
        private DMsg_MediaSessionControl refOnMediaSessionMessage = null;

        private bool m_isUsingNAudio = false;
        /// <summary>
        /// Asks the native side on every read and does not use the value cached by Start.
        /// </summary>
        public bool UseNAudioApi => RC_IsUsingNAudio() == 1;

// Send packets called from managed side:
        public void SendBsciMessage_ToSite(int siteID, IntPtr buffer, int Length) {
            // With no subscriber the message is dropped without any error.
            if (this.OnSendBSCIMessage != null) this.OnSendBSCIMessage(siteID, buffer, Length);
        }

//Start Manager, lets try and set a delegate that send packets back to native..
        public bool Start(DOnRSCPMessage cbOnRSCPMessage, DOnSendBSCIMessage cbSendBSCIMsg, DMsg_MediaSessionControl cbOnMediaSessionMessage) {
            refOnRSCPMessage = cbOnRSCPMessage;
            refOnSendMessage = cbSendBSCIMsg;
            refOnMediaSessionMessage = cbOnMediaSessionMessage;

            try {
                // On a nonzero result Start returns before reading the window handle and audio
                // mode, so both keep their defaults.
                if (0 != RC_Start(this.refOnSendMessage, this.refOnRSCPMessage, this.refOnMediaSessionMessage)) {
                    return false;
                }

                var ptr = GetMainWindow();
                OpenGLWindowHandle = new HandleRef(this, ptr);

				m_isUsingNAudio = RC_IsUsingNAudio() == 1;
            } catch (DllNotFoundException e) {
                Log.WriteException(nameof(RiosScreen), e);
                MessageBox.Show("RIOSScreen.DLL is missing - This program will not function without it.");
                return false;
            }
            return true;
        }

        public void Idle() {
            // Call idle:
            if (1 == RC_Idle()) {
                // Raised on the thread that calls Idle, once for each poll in which RC_Idle
                // returns 1.
                if (this.OnShutDownRequest != null) this.OnShutDownRequest();
            }
        }

		/// <summary>
		/// Hands a site's BSCI bytes to native code and swallows every exception, so callers never
		/// see a failure from the native call.
		/// </summary>
		public static void OnSiteBSCIMessage(int siteID, IntPtr msg, int len) {
			try {
				RC_OnBSCIMessage(siteID, msg, len);
			} catch (AccessViolationException) {
				// Ignore exception because this is actually a normal operation
			} catch (Exception) {
			}
		}

        private static GCHandle gcHandle;

        public static void SendRSCPMessage(byte[] rscpMsg) {
            // The handle is kept in a static field and freed at the end of this method, so the
            // array stays pinned for the length of the call.
            gcHandle = GCHandle.Alloc(rscpMsg, GCHandleType.Pinned);	//pin array in memory

            // Convert byte[] to IntPtr
            var intPtr = gcHandle.AddrOfPinnedObject();
            // The bytes are copied into unmanaged memory from AllocHGlobal, and native code
            // receives that copy, not the managed array.
            var ptr = Marshal.AllocHGlobal(rscpMsg.Length);
            Marshal.Copy(rscpMsg, 0, ptr, rscpMsg.Length);
            RC_OnRSCPMessage(ptr, rscpMsg.Length);
            // The copy is freed as soon as RC_OnRSCPMessage returns, so native code must copy any
            // bytes it needs before returning.
            Marshal.FreeHGlobal(ptr);

            gcHandle.Free();
        }

        /// <summary>
        /// Passes the buffer on to OnRSCPMessage subscribers if there are any. Otherwise it copies
        /// Length bytes into a managed array, decodes them as a TRSCPBasic and builds a text label
        /// from its Code as an RSCP_CODES value.
        /// </summary>
        public void handleOnRSCPMessage(IntPtr buffer, Int32 Length) {
            if (this.OnRSCPMessage != null) this.OnRSCPMessage(buffer, Length);
            else {
                // Boxing the default struct as object lets ByteArrayToStructure fill it through
                // the ref parameter.
                object data = default(TRSCPBasic);
                byte[] marray = new byte[Length];
                // copy ptr to managed array
                Marshal.Copy(buffer, marray, 0, Length);
                CommonConversion.ByteArrayToStructure(marray, ref data);

                TRSCPBasic pktData = (TRSCPBasic)data;
                string msgDebug = "Received: " + ((RSCP_CODES)pktData.Code);
            }
        }

        /// <summary>
        /// Builds a fresh configuration with default ClientAudioSettings and reads nothing from the
        /// native side.
        /// </summary>
        public static bradavan.rios.config.RIOSClientCFG GetAllParameters() {
            var clientCFG = new bradavan.rios.config.RIOSClientCFG();
            ClientAudioSettings settings = new ClientAudioSettings();
            clientCFG.AudioSettings = settings;

            return clientCFG;
        }

        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing) {
            // Runs whatever the value of disposing, so Dispose() and the finalizer both stop the
            // native side.
            RC_Stop();
        }

        /// <summary>
        /// Runs only if Dispose() was never called, because Dispose() suppresses finalization.
        /// </summary>
        ~RiosScreen() {
            Dispose(false);
        }

        /// <summary>
        /// A static pass-through that reports a site connection event code to the native side.
        /// </summary>
        public static void RC_SiteConnectionEvent(UInt16 siteID, int eCode) {
            RC_OnSiteConnectionEvent(siteID, eCode);
        }

		/// <summary>
		/// Pairs an unmanaged pointer with a byte length.
		/// </summary>
		public struct DataStruct
		{
			public IntPtr data;
			public int len;
		}
    }
}
