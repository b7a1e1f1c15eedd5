using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BradaVan.Global.TCPIP;
using Xunit;

namespace RIOS.Tests
{
    public class TcpIpTests
    {
        public class EchoClient : ServerClientBase
        {
            public override void DataReceived()
            {
                Send(GetData());
            }
        }

        static ushort FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = (ushort)((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Collects a client's states and received bytes the way BSCIClient does.</summary>
        class Watcher
        {
            public readonly BlockingCollection<ClientConnectionState> States = new BlockingCollection<ClientConnectionState>();
            public readonly MemoryStream Data = new MemoryStream();
            public readonly BlockingCollection<string> Failures = new BlockingCollection<string>();

            public void OnEvent(ITCP_ClientInterface sender, TCP_Client.TCP_ClientEventArgs e)
            {
                if (e.Code == TCP_Client.TCP_ClientEventCode.eoConnectStateChanged)
                    States.Add(sender.CState);
                else
                    lock (Data)
                    {
                        var b = sender.GetData();
                        Data.Write(b, 0, b.Length);
                    }
            }

            public void WaitFor(ClientConnectionState state)
            {
                ClientConnectionState s;
                do
                    Assert.True(States.TryTake(out s, 10000), "no state " + state);
                while (s != state);
            }

            public byte[] WaitForBytes(int count)
            {
                var until = DateTime.Now.AddSeconds(3);
                while (DateTime.Now < until)
                {
                    lock (Data)
                        if (Data.Length >= count)
                            return Data.ToArray();
                    Thread.Sleep(10);
                }
                throw new TimeoutException("received only " + Data.Length + " bytes");
            }
        }

        static byte[] Frame(int code, params byte[] payload)
        {
            var f = new byte[8 + payload.Length];
            BitConverter.GetBytes(f.Length).CopyTo(f, 0);
            BitConverter.GetBytes(code).CopyTo(f, 4);
            payload.CopyTo(f, 8);
            return f;
        }

        [Fact]
        public void TcpClientExchangesFramesWithTcpServerAndReportsDisconnect()
        {
            var port = FreePort();
            var server = new TCP_ThreadedServer<EchoClient>();
            Assert.True(server.Listen(port));
            try
            {
                var client = new TCP_Client();
                var w = new Watcher();
                client.OnTCP_Client += w.OnEvent;
                client.Connect("127.0.0.1", port);
                w.WaitFor(ClientConnectionState.cstConnected);

                // Queued sends go out in order.
                var frames = new MemoryStream();
                for (byte i = 0; i < 20; i++)
                {
                    var frame = Frame(32, i, 2, 3, 4);
                    frames.Write(frame, 0, frame.Length);
                    client.Send(frame, frame.Length);
                }
                Assert.Equal(frames.ToArray(), w.WaitForBytes((int)frames.Length));

                server.Shutdown();
                w.WaitFor(ClientConnectionState.cstDisconnected);
                Assert.Equal(ClientConnectionState.DISCONNECTED, client.CState);
                Assert.NotNull(client.LastDisconnectReason);
            }
            finally
            {
                server.Shutdown();
            }
        }

        [Fact]
        public void FailedConnectReportsErrorThenWaitsThenDisconnected()
        {
            var client = new TCP_Client { WaitTime = 0 };
            var w = new Watcher();
            client.OnTCP_Client += w.OnEvent;
            client.OnConnectFailed += (s, code, msg, ex) => w.Failures.Add(msg);
            client.Connect("127.0.0.1", FreePort());

            string failure;
            Assert.True(w.Failures.TryTake(out failure, 3000));
            w.WaitFor(ClientConnectionState.cstIdle);
            w.WaitFor(ClientConnectionState.cstDisconnected);
        }

        // DER pieces for a self-signed certificate (CertificateRequest is missing under Mono).
        static byte[] Der(byte tag, params byte[][] parts)
        {
            var body = new MemoryStream();
            foreach (var p in parts) body.Write(p, 0, p.Length);
            var len = (int)body.Length;
            var head = new List<byte> { tag };
            if (len < 128) head.Add((byte)len);
            else if (len < 256) head.AddRange(new byte[] { 0x81, (byte)len });
            else head.AddRange(new byte[] { 0x82, (byte)(len >> 8), (byte)len });
            head.AddRange(body.ToArray());
            return head.ToArray();
        }

        static byte[] Int(byte[] bigEndian) { return Der(2, bigEndian[0] >= 0x80 ? new byte[] { 0 } : new byte[0], bigEndian); }

        static byte[] SelfSignedCert(out RSACryptoServiceProvider rsa)
        {
            rsa = new RSACryptoServiceProvider(1024);
            var k = rsa.ExportParameters(false);
            var sha256Rsa = Der(0x30, Der(6, new byte[] { 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 1, 1, 11 }), Der(5));
            var name = Der(0x30, Der(0x31, Der(0x30, Der(6, new byte[] { 0x55, 4, 3 }), Der(0x0C, System.Text.Encoding.ASCII.GetBytes("127.0.0.1")))));
            Func<DateTime, byte[]> time = t => Der(0x17, System.Text.Encoding.ASCII.GetBytes(t.ToUniversalTime().ToString("yyMMddHHmmss") + "Z"));
            var spki = Der(0x30, Der(0x30, Der(6, new byte[] { 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 1, 1, 1 }), Der(5)),
                Der(3, new byte[] { 0 }, Der(0x30, Int(k.Modulus), Int(k.Exponent))));
            var tbs = Der(0x30, Der(0xA0, Int(new byte[] { 2 })), Int(new byte[] { 1 }), sha256Rsa, name,
                Der(0x30, time(DateTime.Now.AddDays(-1)), time(DateTime.Now.AddDays(1))), name, spki);
            var sig = rsa.SignData(tbs, CryptoConfig.MapNameToOID("SHA256"));
            return Der(0x30, tbs, sha256Rsa, Der(3, new byte[] { 0 }, sig));
        }

        /// <summary>A TLS 1.2 listener on loopback that echoes what it reads once.</summary>
        static Task Serve(TcpListener listener, X509Certificate2 cert)
        {
            return Task.Run(() =>
            {
                using (var tcp = listener.AcceptTcpClient())
                using (var ssl = new SslStream(tcp.GetStream()))
                {
                    ssl.ReadTimeout = 3000;
                    ssl.AuthenticateAsServer(cert, false, SslProtocols.Tls12, false);
                    var buf = new byte[64];
                    int n = ssl.Read(buf, 0, buf.Length);
                    ssl.Write(buf, 0, n);
                    ssl.Flush();
                    Thread.Sleep(200);
                }
            });
        }

        [Fact]
        public void SslClientTalksTlsAndChecksTheServerCertificate()
        {
            RSACryptoServiceProvider key;
            var cert = new X509Certificate2(SelfSignedCert(out key)).CopyWithPrivateKey(key);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var port = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;

                // Accepted by the caller's check: data goes both ways.
                var served = Serve(listener, cert);
                var client = new SSLClient("127.0.0.1", port);
                client.RemoteCertCallback = (s, c, chain, errors) => c.GetCertHashString() == cert.GetCertHashString();
                var w = new Watcher();
                client.OnSSL_Client += w.OnEvent;
                client.Connect();
                w.WaitFor(ClientConnectionState.cstConnected);
                var frame = Frame(32);
                client.SendSync(frame);
                Assert.Equal(frame, w.WaitForBytes(frame.Length));
                Assert.True(served.Wait(3000));

                // The system check refuses a self-signed server certificate.
                var rejected = Serve(listener, cert);
                var strict = new SSLClient("127.0.0.1", port) { WaitTime = 0 };
                var failures = new BlockingCollection<string>();
                strict.OnConnectFailed += (s, code, msg, ex) => failures.Add(msg);
                strict.Connect();
                string failure;
                Assert.True(failures.TryTake(out failure, 3000));
                Assert.Throws<AggregateException>(() => rejected.Wait(3000));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void UdpSendsAndReceivesOnLoopback()
        {
            var port = FreePort();
            var receiver = new UDP();
            var got = new List<byte[]>();
            receiver.DataReceived += (s, e) => got.Add(e.UDPPayload);
            receiver.Start(port);
            try
            {
                new UDP().Send(IPAddress.Loopback, port, new byte[] { 7, 8, 9 });
                var sender = new UDP();
                sender.SetDestination(IPAddress.Loopback, port);
                sender.Send(new byte[] { 4, 5 });
                var until = DateTime.Now.AddSeconds(3);
                while (got.Count < 2 && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Equal(new[] { new byte[] { 4, 5 }, new byte[] { 7, 8, 9 } }, got.OrderBy(b => b.Length));
            }
            finally
            {
                receiver.Stop();
            }
        }
    }
}
