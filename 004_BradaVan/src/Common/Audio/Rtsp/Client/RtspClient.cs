/*
 * Drives an RTSP session as a state machine over RtspClientTransportSession. Start opens the
 * transport, and each command response, interpreted by the current inner state, sends the next
 * request: OPTIONS, DESCRIBE, SETUP for the first media description, SETUP for the second if there
 * is one, then PLAY. Once PLAY succeeds, a 40-second timer sends OPTIONS as a keep-alive. Channel
 * 0 RTP goes to a video frame decoder chosen from the SDP, channel 1 RTP goes to a mu-law audio
 * decoder, and their outputs are re-raised as client events. Failures are logged and the transport
 * is asked to reconnect.
 */
using System;

using BradaVan.Common.Audio.Rtsp.Client.Transport;
using BradaVan.Common.Audio.Rtsp.RtpFrameDecoders;
using BradaVan.Common.Audio.Rtsp.RtpAudioDecoders;
using BradaVan.Global.Tools;

namespace BradaVan.Common.Audio.Rtsp.Client
{
	public class RtspClient
	{
	    private static readonly LogSource LS = LogSource.CreateDefault();
	    private readonly RtpFrameDecoders.IRtpFrameDecoderFactory _rtpFrameDecoderFactory;
		private readonly RtspClientTransportSession _transport;
		/// <summary>
		/// The response handler reads this to decide what the next reply means. It changes only
		/// through SetInnerState, which also raises the progress and connection events.
		/// </summary>
		private RtspClientInnerState _innerState;
	    private Uri _uri;
		/// <summary>
		/// Holds scheme, host, optional port and path, with no query. It is the base for OPTIONS,
		/// PLAY and TEARDOWN and for relative control paths.
		/// </summary>
		private string _urlPath;
		private RtspVideoFormat _videoFormat;

		public string[] Options { get; private set; }
		public SdpBlock Sdp { get; private set; }

		public event EventHandler<RtspClientEventArgs> SessionProgress;
		public event EventHandler<RtspClientEventArgs> NewPacket;
		public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;
		public event EventHandler Disconnected;
		public event EventHandler NewSdp;
		public event EventHandler<RtspClientEventArgs> NewJpgFrame;
		public event EventHandler<RtspClientEventArgs> NewAudioBlock;		

		public RtspClient(RtpFrameDecoders.IRtpFrameDecoderFactory rtpFrameDecoderFactory)
		{
			_rtpFrameDecoderFactory = rtpFrameDecoderFactory;

			_transport = new RtspClientTransportSession();
			_transport.SessionProgress += m_transport_SessionProgress;
			_transport.SessionEstablished += m_transport_SessionEstablished;
			_transport.SessionReconnecting += m_transport_SessionReconnecting;
			_transport.SessionDisconnected += m_transport_SessionDisconnected;
			_transport.CommandResponse += m_transport_CommandResponse;
			_transport.RtpReceived += m_transport_RTPReceived;

			// Starts disabled and is enabled only after PLAY returns 200. Being a Windows Forms
			// timer, its Tick runs on the thread that owns the message loop.
			_keepAliveTimer = new System.Windows.Forms.Timer { Enabled = false, Interval = 40000 };
			_keepAliveTimer.Tick += m_keepAliveTimer_Tick;

			// Stays empty until the first SETUP reply supplies an id. SETUP(2), PLAY, TEARDOWN and
			// keep-alive send it in their Session header.
			_rtspSessionId = "";

			_rtpAudioDecoder.NewAudioBlock += m_rtpAudioDecoder_NewAudioBlock;
		}

	    /// <summary>
	    /// A do-nothing decoder, so channel 0 packets are dropped until ProcessSdp installs one
	    /// from the factory. Stop sets this to null.
	    /// </summary>
	    private RtpFrameDecoder _rtpFrameDecoder = new NullRtpFrameDecoder();
	    private readonly System.Windows.Forms.Timer _keepAliveTimer;
	    private string _rtspSessionId;
		private RtspTransportType _transportType;
        private readonly RtpAudioDecoder _rtpAudioDecoder = new RtpAudioDecoder();

        public int GetFps()
        {
            // The decoder's count resets on each read, so the result depends on how often this is
            // polled. It returns 0 once Stop has cleared the decoder.
            return _rtpFrameDecoder?.GetFps() ?? 0;
        }

	    public void Start(string url, string userName, string password, RtspTransportType transportType)
		{
			_transportType = transportType;
			_uri = new Uri(url);
			var port = "";
			if (!_uri.IsDefaultPort)
			{
				port = ":" + _uri.Port;
			}
			_urlPath = _uri.Scheme + "://" + _uri.Host + port + _uri.AbsolutePath;
            
			SetInnerState(RtspClientInnerState.EstablishingTransportSession);
			_transport.EstablishSession(_uri, userName, password, _transportType);			
		}

		public void Stop()
		{
			// The video decoder is unhooked and dropped before teardown, so later channel 0 RTP is
			// ignored. Channel 1 audio is still decoded.
			_videoFormat = RtspVideoFormat.Unknown;

			if (_rtpFrameDecoder != null)
			{
				_rtpFrameDecoder.FrameComplete -= m_rtpFrameDecoder_FrameComplete;
				_rtpFrameDecoder = null;
			}

		    _keepAliveTimer.Enabled = false;

		    // Only a session in ReceivingData gets TEARDOWN, and its reply, whatever the code,
		    // then closes the transport. Other states close the transport directly.
		    if (_innerState == RtspClientInnerState.ReceivingData)
		    {
                SetInnerState(RtspClientInnerState.TeardownMediaPlay);
                _transport.SendCommand("TEARDOWN " + _urlPath, "Session: " + _rtspSessionId);
            }
		    else
		    {
				SetInnerState(RtspClientInnerState.DisconnectingTransportSession);
				_transport.CloseSession();
		    }
		}

		private void SetupStream1()
		{
			if (Sdp.MediaDescriptions.Length < 1)
			{
				ErrorAndReconnect("No media descriptions found in SDP");
				return;
			}
			SetInnerState(RtspClientInnerState.SettingUpStream1);
			var ctrl = Sdp.MediaDescriptions[0].GetValue("a=control:");
			// This first SETUP has no Session header. Its reply supplies the id used by later
			// requests.
			_transport.SendCommand("SETUP " + GetControlString(ctrl), new[] { "Transport: " + _transport.GetTransportString(0) });
		}

		private string GetControlString(string ctrlString)
		{
			// Control URLs that already start with the base path are used as they are. Others are
			// appended, so 'trackID=1' becomes base + '/trackID=1', and a missing control gives
			// base + '/'.
			if (ctrlString.StartsWith(_urlPath)) 
				return ctrlString;
		    return _urlPath + "/" + ctrlString;
		}

		private void SetupStream2()
		{
			// With a single media description, the second SETUP is skipped and PLAY follows at
			// once.
			if (Sdp.MediaDescriptions.Length < 2)
			{
				StartPlay();
				return;
			}

			SetInnerState(RtspClientInnerState.SettingUpStream2);
			var ctrl = Sdp.MediaDescriptions[1].GetValue("a=control:");
			_transport.SendCommand("SETUP " + GetControlString(ctrl),
			                       "Transport: " + _transport.GetTransportString(1),
			                       "Session: " + _rtspSessionId);
		}

		private void StartPlay()
		{
            _transport.SendCommand("PLAY " + _urlPath, "Session: " + _rtspSessionId);
            SetInnerState(RtspClientInnerState.RequestPlay);
        }

		private void ErrorAndReconnect(string text)
		{
            // Stopping the timer means no keep-alive OPTIONS is sent while the transport
            // reconnects. The inner state is left unchanged here.
            _keepAliveTimer.Enabled = false;
		    LS.WriteError(text);

            _transport.Reconnect();
		}

		void m_transport_SessionEstablished(object sender, EventArgs e)
		{
			SessionProgressEvent("Session Established !");
			SetInnerState(RtspClientInnerState.GettingOptions);
			_transport.SendCommand("OPTIONS " + _urlPath);
		}
		
		void m_transport_SessionReconnecting(object sender, EventArgs e)
		{
			// Subscribers get Disconnected on every reconnect, not only on a final disconnect.
			Disconnected?.Invoke(this, EventArgs.Empty);

			SetInnerState(RtspClientInnerState.EstablishingTransportSession);
        }

        void m_transport_SessionDisconnected(object sender, EventArgs e)
		{
			SessionProgressEvent("Session Disconnected !");

			SetInnerState(RtspClientInnerState.Disconnected);

			Disconnected?.Invoke(this, EventArgs.Empty);
		}

		void m_transport_SessionProgress(object sender, RtspClientTransportEventArgs e)
		{
			SessionProgressEvent("TRANSPORT: " + e.SessionProgressText);
		}

		void m_transport_CommandResponse(object sender, RtspClientTransportEventArgs e)
		{
			// Replies are matched to requests only through the current state. Keep-alive OPTIONS
			// replies arrive in ReceivingData, which has no case, so they are ignored.
			switch (_innerState)
			{
				case RtspClientInnerState.GettingOptions:
					if (e.ResponseCode == 200)
					{
						var optionsString = e.GetValue("public");
						// Example: 'OPTIONS, DESCRIBE, SETUP' gives three entries. A missing
						// Public header yields an empty array, because GetValue returns an empty
						// string.
						Options = optionsString.Split(new[] { ", ", ","}, StringSplitOptions.RemoveEmptyEntries);
						SetInnerState(RtspClientInnerState.GettingSdp);
						// DESCRIBE sends the full URI, query included, while the other requests
						// use _urlPath.
						_transport.SendCommand("DESCRIBE " + _uri, "Accept: application/sdp");
					}
					else
					{
						SetInnerState(RtspClientInnerState.EstablishingTransportSession);
						_transport.Reconnect();
					}
					break;
				
				case RtspClientInnerState.GettingSdp:
					 switch (e.ResponseCode)
					{
						case 200:
							// ProcessSdp must run first, because SetupStream1 reads
							// Sdp.MediaDescriptions.
							ProcessSdp(e.Payload);
							SetupStream1();
							break;
						case 401:
							LS.WriteError("Authentication Failure!");
							// The state is set before reconnecting; ErrorAndReconnect would leave
							// the state as it was.
							SetInnerState(RtspClientInnerState.EstablishingTransportSession);
							_transport.Reconnect();
							break;
						default:
							ErrorAndReconnect("RTSP/DESCRIBE return error: " + e.ResponseCode + " " + e.ResponseText);
							break;
					}					
					break;

				case RtspClientInnerState.SettingUpStream1:
					if (e.ResponseCode == 200)
					{
						var sessionsLine = e.GetValue("Session");
						// Example: 'Session: 12345678;timeout=60' keeps only '12345678'.
						var sessions = sessionsLine.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
						if (sessions.Length > 0)
							sessionsLine = sessions[0];

						_rtspSessionId = sessionsLine;
						var transLine = e.GetValue("Transport");
						// Index 0 matches the GetTransportString(0) used when the first SETUP was
						// sent.
						_transport.SetTransportParameters(0, transLine.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
						SetupStream2();
					}
					else
					{
						ErrorAndReconnect("RTSP/SETUP(1) return error: " + e.ResponseCode + " " + e.ResponseText);
					}
					break;

				case RtspClientInnerState.SettingUpStream2:
					if (e.ResponseCode == 200)
					{
						var transLine = e.GetValue("Transport");
						_transport.SetTransportParameters(1, transLine.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
						StartPlay();
					}
					else
					{
						ErrorAndReconnect("RTSP/SETUP(2) return error: " + e.ResponseCode + " " + e.ResponseText);
					}
					break;

				case RtspClientInnerState.RequestPlay:
					if (e.ResponseCode == 200)
					{
						SetInnerState(RtspClientInnerState.ReceivingData);
						_keepAliveTimer.Enabled = true;
					}
					else
					{
						ErrorAndReconnect("RTSP/PLAY return error: " + e.ResponseCode + " " + e.ResponseText);
					}
					break;

				case RtspClientInnerState.TeardownMediaPlay:
					// A failed TEARDOWN is only logged; the transport is closed in either case.
					if (e.ResponseCode != 200)
					{
					    LS.WriteError($"Error disconnecting: {e.ResponseCode} {e.ResponseText}");
					}

					SetInnerState(RtspClientInnerState.DisconnectingTransportSession);
					_transport.CloseSession();

					break;
			}
		}

		void m_transport_RTPReceived(object sender, RtpReceivedEventArgs e)
		{
			// Routing is by channel alone: 0 feeds video and 1 feeds audio, whatever media the SDP
			// lists first.
			if (e.Channel == 0)
			{
				if (_rtpFrameDecoder != null)
				{
					_rtpFrameDecoder.ProcessRtp(e.RtpBuffer);
					if (_rtpFrameDecoder.FireNewPacketEvent)
					{
						NewPacket?.Invoke(this, new RtspClientEventArgs(e.RtpBuffer, e.Channel, Sdp));
					}
				}
			}
			else if (e.Channel == 1)
			{
			    _rtpAudioDecoder.ProcessRtp(e.RtpBuffer);
				if (_rtpFrameDecoder?.FireNewPacketEvent ?? false)
				{
					// Audio packets are reported as channel 2, and only when the video decoder
					// opts in through FireNewPacketEvent. After Stop they are not reported.
					NewPacket?.Invoke(this, new RtspClientEventArgs(e.RtpBuffer, e.Channel*2, Sdp));
				}
			}
		}

		private void m_keepAliveTimer_Tick(object sender, EventArgs e)
		{
			// The reply comes back in ReceivingData and is ignored by the response handler.
			_transport.SendCommand("OPTIONS " + _urlPath, "Session: " + _rtspSessionId);
		}

		private void m_rtpFrameDecoder_FrameComplete(object sender, EventArgs e)
		{
			// ToArray copies the decoder's stream, so the event data does not change as later
			// frames are decoded.
			NewJpgFrame?.Invoke(this, new RtspClientEventArgs((sender as RtpFrameDecoder)?.JpgFrame.ToArray(), ((RtpFrameDecoder)sender).TimeStamp));
		}

		private void m_rtpAudioDecoder_NewAudioBlock(object sender, RtpAudioDecoderEventArgs e)
		{
			NewAudioBlock?.Invoke(this, new RtspClientEventArgs(e.Samples, e.TimeStamp));
		}

		private void SessionProgressEvent(string text)
		{
			SessionProgress?.Invoke(this, new RtspClientEventArgs(text));
		}

		/// <summary>
		/// Values start at 1, so a client that was never started holds 0. Stop then takes the
		/// direct close path.
		/// </summary>
		private enum RtspClientInnerState
		{
			Disconnected = 1,
			EstablishingTransportSession,
			DisconnectingTransportSession,
			GettingOptions,
			GettingSdp,
			SettingUpStream1,
			SettingUpStream2,
			RequestPlay, 
			ReceivingData,
			TeardownMediaPlay
		}

		private void SetInnerState(RtspClientInnerState newState)
		{
			// Only three states map to connection states: Disconnected, Connecting while
			// establishing the transport, and Connected while receiving. Every change still raises
			// a progress event.
			switch (newState)
			{
				case RtspClientInnerState.Disconnected:
					SetCamSplitterState(CamSplitterState.Disconnected);
					break;
				case RtspClientInnerState.ReceivingData:
					SetCamSplitterState(CamSplitterState.Connected);
					break;
				case RtspClientInnerState.EstablishingTransportSession:
					SetCamSplitterState(CamSplitterState.Connecting);
					break;
			}
			_innerState = newState;
			SessionProgressEvent("RTSPClient State: " + newState);			
		}

		private void SetCamSplitterState(CamSplitterState newState)
		{
			ConnectionStateChanged?.Invoke(this, new ConnectionStateEventArgs(newState));
		}

		private void ProcessSdp(string sdp)
		{
			Sdp = new SdpBlock(sdp);			
			
			if (Sdp.VideoDescription != null)
			{
				var rtpMap = Sdp.VideoDescription.GetValue("a=rtpmap:");
				// Example: 'm=video 0 RTP/AVP 26' gives 'RTP/AVP 26'.
				var mVideo0 = Sdp.VideoDescription.GetValue("m=video 0");
				RtspVideoFormat rtspVideoFormat;
				RtpFrameDecoder rtpFrameDecoder;
				bool wireUpFrameComplete;
				// When the factory declines, the previous decoder and video format stay in place.
				// NewSdp is raised either way.
				if (_rtpFrameDecoderFactory.TryCreate(rtpMap, mVideo0, out rtspVideoFormat, out rtpFrameDecoder, out wireUpFrameComplete))
				{
					_videoFormat = rtspVideoFormat;
					_rtpFrameDecoder = rtpFrameDecoder;
					if (wireUpFrameComplete)
					{ 
						_rtpFrameDecoder.FrameComplete += m_rtpFrameDecoder_FrameComplete;
					}
				}
				SessionProgressEvent("Video Format: " + _videoFormat);

			}

			NewSdp?.Invoke(this, EventArgs.Empty);
		}
	}
}
