using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BradaVan.Common.Audio.Rtsp;
using BradaVan.Common.Audio.Rtsp.Client;
using BradaVan.Common.Audio.Rtsp.Client.Transport;
using BradaVan.Common.Audio.Rtsp.RtpAudioDecoders;
using BradaVan.Common.Audio.Rtsp.RtpFrameDecoders;
using BradaVan.Global.TCPIP.ProtocolUnits;
using Xunit;

namespace RIOS.Tests
{
    public class RtspTests
    {
        const string Sdp = "v=0\r\no=- 1 1 IN IP4 127.0.0.1\r\ns=cam\r\nt=0 0\r\n" +
            "m=video 0 RTP/AVP 26\r\na=rtpmap:26 JPEG/90000\r\na=control:trackID=1\r\n" +
            "m=audio 0 RTP/AVP 0\r\na=rtpmap:0 PCMU/8000\r\na=control:trackID=2\r\n";

        /// <summary>
        /// A loopback camera: answers each request by method, keeps the requests, and after PLAY
        /// sends one mu-law RTP packet interleaved on channel 4 (the audio channel it gave in SETUP).
        /// </summary>
        static Task Camera(TcpListener listener, BlockingCollection<string> requests)
        {
            return Task.Run(() =>
            {
                using (var tcp = listener.AcceptTcpClient())
                {
                    var stream = tcp.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    int setups = 0;
                    while (true)
                    {
                        var request = new StringBuilder();
                        string line;
                        while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                            request.Append(line).Append("\n");
                        if (line == null)
                            return;
                        var text = request.ToString();
                        requests.Add(text);
                        var cseq = text.Split('\n')[1];
                        string reply;
                        if (text.StartsWith("OPTIONS"))
                            reply = "Public: OPTIONS, DESCRIBE, SETUP, PLAY, TEARDOWN\r\n\r\n";
                        else if (text.StartsWith("DESCRIBE"))
                            reply = "Content-Type: application/sdp\r\nContent-Length: " + Sdp.Length + "\r\n\r\n" + Sdp;
                        else if (text.StartsWith("SETUP"))
                            reply = "Session: 12345678;timeout=60\r\nTransport: RTP/AVP/TCP;unicast;interleaved=" + (setups++ == 0 ? "0-1" : "4-5") + "\r\n\r\n";
                        else
                            reply = "Session: 12345678\r\n\r\n";
                        var bytes = Encoding.ASCII.GetBytes("RTSP/1.0 200 OK\r\n" + cseq + "\r\n" + reply);
                        stream.Write(bytes, 0, bytes.Length);
                        if (text.StartsWith("PLAY"))
                        {
                            var rtp = new byte[] { 0x80, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 9, 0xFF, 0x7F };
                            stream.Write(new byte[] { (byte)'$', 4, 0, (byte)rtp.Length }, 0, 4);
                            stream.Write(rtp, 0, rtp.Length);
                        }
                    }
                }
            });
        }

        [Fact]
        public void TransportSessionRunsOptionsDescribeSetupPlayAndDeliversRtp()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "rtsp://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/cam";
            var requests = new BlockingCollection<string>();
            var camera = Camera(listener, requests);

            var session = new RtspClientTransportSession();
            var established = new ManualResetEventSlim();
            var responses = new BlockingCollection<RtspClientTransportEventArgs>();
            var packets = new BlockingCollection<RtpReceivedEventArgs>();
            session.SessionEstablished += (s, e) => established.Set();
            session.CommandResponse += (s, e) => responses.Add(e);
            session.RtpReceived += (s, e) => packets.Add(e);
            Func<RtspClientTransportEventArgs> answer = () =>
            {
                RtspClientTransportEventArgs r;
                Assert.True(responses.TryTake(out r, 3000));
                Assert.Equal(200, r.ResponseCode);
                return r;
            };
            try
            {
                session.EstablishSession(new Uri(url), "user", "pw", RtspTransportType.Tcp);
                Assert.True(established.Wait(3000));

                session.SendCommand("OPTIONS " + url);
                Assert.Equal("OPTIONS, DESCRIBE, SETUP, PLAY, TEARDOWN", answer().GetValue("Public"));
                string first;
                Assert.True(requests.TryTake(out first, 1000));
                Assert.Equal("OPTIONS " + url + " RTSP/1.0\nCSeq: 1\nAuthorization: Basic dXNlcjpwdw==\n", first);

                session.SendCommand("DESCRIBE " + url, "Accept: application/sdp");
                var sdp = new SdpBlock(answer().Payload);
                Assert.Equal(2, sdp.MediaDescriptions.Length);
                Assert.Equal("trackID=1", sdp.VideoDescription.GetValue("a=control:"));
                Assert.Equal("trackID=2", sdp.AudioDescription.GetValue("a=control:"));

                for (int ch = 0; ch < 2; ch++)
                {
                    session.SendCommand("SETUP " + url + "/trackID=" + (ch + 1), "Transport: " + session.GetTransportString(ch));
                    session.SetTransportParameters(ch, answer().GetValue("Transport").Split(';'));
                }
                session.SendCommand("PLAY " + url, "Session: 12345678");
                answer();

                RtpReceivedEventArgs got;
                Assert.True(packets.TryTake(out got, 3000));
                Assert.Equal(1, got.Channel);
                var packet = new RTPPacket(got.RtpBuffer);
                Assert.Equal(RTPPayloadType.MuLaw, packet.PayloadType);
                Assert.Equal(new byte[] { 0xFF, 0x7F }, packet.PayloadData.Data);
                Assert.Contains("SETUP " + url + "/trackID=1 RTSP/1.0\nCSeq: 3\nAuthorization: Basic dXNlcjpwdw==\nTransport: RTP/AVP/TCP;unicast;interleaved=0-1\n", requests);
            }
            finally
            {
                session.CloseSession();
                listener.Stop();
            }
            Assert.True(camera.Wait(3000));
        }

        [Fact]
        public void ClientPlaysStreamParsesSdpDeliversAudioAndTearsDown()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "rtsp://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/cam";
            var requests = new BlockingCollection<string>();
            var camera = Camera(listener, requests);

            var client = new RtspClient(new NullRtpFrameDecoderFactory());
            var states = new BlockingCollection<CamSplitterState>();
            var audio = new BlockingCollection<AudioSamples>();
            var sdp = new ManualResetEventSlim();
            client.ConnectionStateChanged += (s, e) => states.Add(e.State);
            client.NewSdp += (s, e) => sdp.Set();
            client.NewAudioBlock += (s, e) => audio.Add(e.Samples);
            CamSplitterState state;
            try
            {
                client.Start(url, "user", "pw", RtspTransportType.Tcp);
                AudioSamples got;
                Assert.True(audio.TryTake(out got, 3000));
                Assert.Equal(new byte[] { 0xFF, 0x7F }, got.DataMuLaw);
                Assert.True(sdp.IsSet);
                Assert.Equal(new[] { "OPTIONS", "DESCRIBE", "SETUP", "PLAY", "TEARDOWN" }, client.Options);
                Assert.Equal("trackID=2", client.Sdp.AudioDescription.GetValue("a=control:"));
                Assert.Contains(requests, r => r.StartsWith("SETUP " + url + "/trackID=2 ") && r.Contains("\nSession: 12345678\n"));
                Assert.True(states.TryTake(out state, 1000) && state == CamSplitterState.Connecting);
                Assert.True(states.TryTake(out state, 1000) && state == CamSplitterState.Connected);
            }
            finally
            {
                client.Stop();
            }
            Assert.True(states.TryTake(out state, 3000) && state == CamSplitterState.Disconnected);
            listener.Stop();
            Assert.True(camera.Wait(3000));
            Assert.Contains(requests, r => r.StartsWith("TEARDOWN " + url + " ") && r.Contains("\nSession: 12345678\n"));
        }
    }
}
