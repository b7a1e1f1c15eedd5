using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BradaVan.RIOS.CHW.FTS;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.Sites;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using Xunit;

namespace RIOS.Tests
{
    // Runs alone, after the parallel tests: its windows and MsgService hook are process-wide.
    [CollectionDefinition("FileTransfer", DisableParallelization = true)]
    public class FileTransferCollection
    {
    }

    /// <summary>
    /// File transfer v1: mailbox PDUs through MsgService (the test plays the site server and its
    /// FTS module), files over HTTP from a loopback responder that keeps what is uploaded.
    /// </summary>
    [Collection("FileTransfer")]
    public class FileTransferTests : IDisposable
    {
        const uint A = 0x00010001, B = 0x00010002;
        readonly List<FTSPDU> sent = new List<FTSPDU>();
        readonly Dictionary<string, byte[]> stored = new Dictionary<string, byte[]>();
        readonly HttpListener http = new HttpListener();
        readonly int port;
        readonly AllAssets assets = new AllAssets();

        public FileTransferTests()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            AllSites.UpdateOrAdd("Site1", "127.0.0.1", "", 1, true, 0);
            assets.SetMyAsset(new AssetID(A));
            assets.SetMyAsset(new AssetID(B));
            assets.MyAsset.AssetName = "Bob";
            MsgService.OnSendModuleMessage += Capture;
        }

        public void Dispose()
        {
            MsgService.OnSendModuleMessage -= Capture;
            http.Close();
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is FTSEditor || f is FTSViewer || f is FrmWorkSets).ToList())
            {
                f.Dispose();
            }
        }

        void Capture(byte[] msg, uint siteID, uint moduleID)
        {
            FTSPDU pdu = new FTSPDU();
            if (moduleID == 0x13000000 && pdu.Decode(FTSIE.FTSPDU, msg))
                sent.Add(pdu);
        }

        // POST keeps the body under its file id, GET returns it or 404.
        void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext c = http.GetContext();
                    string fid = Regex.Match(c.Request.RawUrl, "fid=([0-9a-f]{32})").Groups[1].Value;
                    byte[] body;
                    if (c.Request.HttpMethod == "POST")
                    {
                        MemoryStream ms = new MemoryStream();
                        c.Request.InputStream.CopyTo(ms);
                        lock (stored) stored[fid] = ms.ToArray();
                        body = new byte[0];
                    }
                    else
                    {
                        lock (stored) stored.TryGetValue(fid, out body);
                    }
                    c.Response.StatusCode = body == null ? 404 : 200;
                    if (body != null) c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        // FTSManager's constructor also builds the v2 mailbox model and a WPF collection view, which
        // Mono cannot load; the v1 state it sets up (its lists) is made here instead.
        FTSManager Client(uint asset)
        {
            FTSManager m = (FTSManager)FormatterServices.GetUninitializedObject(typeof(FTSManager));
            foreach (FieldInfo f in typeof(FTSManager).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(m, Activator.CreateInstance(f.FieldType));
            m.m_AllAssets = assets;
            m.m_FTPort = (ushort)port;
            m.OnMyAssetIDChanged(asset, null);
            sent.Clear();
            return m;
        }

        static byte[] Bytes(FTSPDU pdu)
        {
            return pdu.Encode(FTSIE.FTSPDU).ToArray();
        }

        static FTSPDU Status(FTSPDUCODE code, Guid req)
        {
            FTSPDU p = new FTSPDU(code);
            p.RequestID = req;
            p.RequestState = FTS_REQUEST_STATUS.AVAILABLE;
            return p;
        }

        [Fact]
        public void PduWithTransferRequestRoundTrips()
        {
            IE_TransRequest req = new IE_TransRequest();
            req.Name = "pkg";
            req.SenderID = A;
            req.Destinations.Assets.Add(new RIOSASSET(B));
            req.Files.Add(new IE_File { FileName = "C:\\data\\map.bin", FileSize = 2048, Status = FTS_FILE_STATUS.AVAILABLE });
            req.CreateTransferRecords();
            FTSPDU pdu = new FTSPDU(FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST);
            pdu.MessageID = Guid.NewGuid();
            pdu.RequestList = new[] { req };

            FTSPDU back = new FTSPDU();
            Assert.True(back.Decode(FTSIE.FTSPDU, Bytes(pdu)));
            IE_TransRequest r = back.RequestList.Single();
            r.linkRecords();
            Assert.Equal(FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST, back.Code);
            Assert.Equal(pdu.MessageID, back.MessageID);
            Assert.Equal(new object[] { req.RequestID, "pkg", A, 2048L, B },
                new object[] { r.RequestID, r.Name, r.SenderID, r.Files[0].FileSize, r.Destinations.Assets[0].AssetID.CPPID });
            Assert.Same(r.Files[0], r.Transfers[0].File);
            Assert.Equal(B, r.Transfers[0].RecipientID);
            Assert.Equal(req.Transfers[0].TransId, r.Transfers[0].TransId);
            Assert.False(back.Decode(FTSIE.FTSPDU, new byte[] { 31, 9, 0, 0 }));
        }

        [Fact]
        public void SentFilesReachRecipientWhoDownloadsThemOverHttp()
        {
            string file = Path.GetTempFileName();
            byte[] content = Enumerable.Range(0, 40000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(file, content);
            FTSManager sender = Client(A);

            sender.NewSendFilesRequest(new[] { B });
            FTSEditor editor = Application.OpenForms.OfType<FTSEditor>().Single();
            Assert.Equal("To: Bob", editor.lblTo.Text);
            editor.AddFile(file);
            editor.btnSend.PerformClick();
            FTSPDU request = sent.Single();
            Assert.Equal(FTSPDUCODE.FTSPDUCODE_TRANSFER_REQUEST, request.Code);
            Assert.Equal(A, request.TransferRequest.SenderID);

            // The server acks: the sender uploads and reports the transfer ready.
            sender.HandleFTModuleMessage(Bytes(Status(FTSPDUCODE.FTSPDUCODE_TRANSFER_ACK, request.RequestID)));
            Assert.True(editor.IsDisposed);
            Assert.Equal(FTS_TRANS_STATUS.READY, sent.Last().TranState);
            Assert.Equal(content, stored.Values.Single());

            // The server passes the request on and marks it available: the recipient's viewer opens.
            FTSManager recipient = Client(B);
            recipient.HandleFTModuleMessage(Bytes(request));
            recipient.HandleFTModuleMessage(Bytes(Status(FTSPDUCODE.FTSPDUCODE_REQUEST_STATUS, request.RequestID)));
            FTSViewer viewer = Application.OpenForms.OfType<FTSViewer>().Single();
            Assert.Equal(Path.GetFileName(file), viewer.lvTransfers.Items[0].Text);

            viewer.btnDownload.PerformClick();
            string got = Path.Combine(recipient.GetUserHomeDir(), Path.GetFileName(file));
            try
            {
                Assert.Equal(content, File.ReadAllBytes(got));
                Assert.Equal(FTS_TRANS_STATUS.DELIVERED, sent.Last().TranState);
                Assert.Equal(content.Length, sent.Last().BytesTransferred);
            }
            finally
            {
                File.Delete(got);
                File.Delete(file);
            }
        }

        [Fact]
        public void MailboxListsRequestsAndAFileTheServerLacksEndsInError()
        {
            IE_TransRequest req = new IE_TransRequest();
            req.SenderID = A;
            req.Destinations.Assets.Add(new RIOSASSET(B));
            req.Files.Add(new IE_File { FileName = "gone.bin", FileSize = 10 });
            req.CreateTransferRecords();
            FTSManager recipient = Client(B);
            Form1 log = new Form1(recipient);

            recipient.RequestFileTransferMailbox(FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST);
            Assert.Equal(FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST, sent.Single().Code);
            FTSPDU box = new FTSPDU(FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST);
            box.RequestList = new[] { req };
            recipient.HandleFTModuleMessage(Bytes(box));
            FrmWorkSets mailbox = Application.OpenForms.OfType<FrmWorkSets>().Single();
            Assert.Equal("no-name", mailbox.lvRequests.Items.Cast<ListViewItem>().Single().Text);

            recipient.HandleFTModuleMessage(Bytes(Status(FTSPDUCODE.FTSPDUCODE_REQUEST_STATUS, req.RequestID)));
            Application.OpenForms.OfType<FTSViewer>().Single().btnDownload.PerformClick();
            Assert.Equal(FTS_TRANS_STATUS.ERROR, sent.Last().TranState);
            Assert.Contains("Download gone.bin failed", log.txtLog.Text);

            // A status for a request the client does not hold is only logged.
            recipient.HandleFTModuleMessage(Bytes(Status(FTSPDUCODE.FTSPDUCODE_REQUEST_STATUS, Guid.NewGuid())));
            Assert.Contains("cannot find request", log.txtLog.Text);
            log.Dispose();
        }
    }
}
