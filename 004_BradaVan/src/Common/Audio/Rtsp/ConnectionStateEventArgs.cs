/*
 * Carries the new connection state raised through RtspClient's ConnectionStateChanged event.
 */
using System;

namespace BradaVan.Common.Audio.Rtsp
{
	public class ConnectionStateEventArgs : EventArgs
	{
		public readonly CamSplitterState State;
        public ConnectionStateEventArgs(CamSplitterState newState)
		{
			State = newState;
		}
	}
}
