using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using BradaVan.RIOS.CHW.FTS;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.Sites;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using bradavan.rios.fts;
using ProtoBuf;
using Xunit;

namespace RIOS.Tests
{
    /// <summary>
    /// File transfer v1: two clients logged on to the stand-in site server, their FTSManagers wired as App
    /// wires them (mailbox PDUs through MsgService to the site's FTS module and back), files over the
    /// site's HTTP on loopback.
    /// </summary>
    [Collection("Site")]
    public class FileTransferTests : IDisposable
    {
        const uint A = 0x00010001, B = 0x00010002;
        readonly List<FTSPDU> sent = new List<FTSPDU>();
        readonly Dictionary<string, List<FTS_Message>> v2 = new Dictionary<string, List<FTS_Message>>();
        readonly SiteRig rig = new SiteRig();
        readonly int port;
        readonly AllAssets assets = new AllAssets();
        RIOSSiteClient active;

        public FileTransferTests()
        {
            port = rig.Server.Files.Start(0);
            AllSites.UpdateOrAdd("Site1", "127.0.0.1", "", 1, true, 0);
            MsgService.OnSendModuleMessage += Capture;
        }

        public void Dispose()
        {
            MsgService.OnSendModuleMessage -= Capture;
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is FTSEditor || f is FTSViewer || f is FrmWorkSets).ToList())
            {
                f.Dispose();
            }
            rig.Dispose();
        }

        // What an FTSManager sends goes to the site over the link of the client acting (App sends it over
        // its logon site) and is kept to check.
        void Capture(byte[] msg, uint siteID, uint moduleID)
        {
            FTSPDU pdu = new FTSPDU();
            if (moduleID == RIOSConst.MODULE_FTS && pdu.Decode(FTSIE.FTSPDU, msg))
                sent.Add(pdu);
            active.SendModuleMessage(msg, moduleID);
        }

        // FTSManager's constructor also builds the v2 mailbox model and a WPF collection view, which
        // Mono cannot load; the v1 state it sets up (its lists) is made here instead.
        FTSManager Client(string user, string password, out RIOSSiteClient site)
        {
            FTSManager m = (FTSManager)FormatterServices.GetUninitializedObject(typeof(FTSManager));
            foreach (FieldInfo f in typeof(FTSManager).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(m, Activator.CreateInstance(f.FieldType));
            RIOSSiteClient sc = null;
            var got = v2[user] = new List<FTS_Message>();
            sc = rig.LogOn(user, password, (module, data) =>
            {
                // As App: v2 after the byte FTSPDUCODE_MAILBOX_NOTIFY (HandleFTSv2Message skips it), else v1.
                if (module == RIOSConst.MODULE_FTS && data[0] == (byte)FTSPDUCODE.FTSPDUCODE_MAILBOX_NOTIFY)
                    got.Add(Serializer.Deserialize<FTS_Message>(new MemoryStream(data, 1, data.Length - 1)));
                else if (module == RIOSConst.MODULE_FTS)
                {
                    active = sc;
                    m.HandleFTModuleMessage(data);
                }
            });
            assets.SetMyAsset(new AssetID(sc.MyAssetID));
            m.m_AllAssets = assets;
            m.m_FTPort = (ushort)port;
            active = site = m.SiteClient = sc;
            m.OnMyAssetIDChanged(sc.MyAssetID, null);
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
            RIOSSiteClient a, b;
            FTSManager sender = Client("alice", "secret", out a);
            FTSManager recipient = Client("bob", "pw", out b);
            assets.MyAsset.AssetName = "Bob";

            active = a;
            sender.NewSendFilesRequest(new[] { b.MyAssetID });
            FTSEditor editor = Application.OpenForms.OfType<FTSEditor>().Single();
            Assert.Equal("To: Bob", editor.lblTo.Text);
            editor.AddFile(file);
            editor.btnSend.PerformClick();
            FTSPDU request = sent.Single();
            Assert.Equal(FTSPDUCODE.FTSPDUCODE_TRANSFER_REQUEST, request.Code);
            Assert.Equal(a.MyAssetID, request.TransferRequest.SenderID);

            // The server acks, the sender uploads and reports the file ready; the server passes the
            // request on and, with every file up, marks it available: the recipient's viewer opens.
            Assert.True(rig.Ui.Pump(() => Application.OpenForms.OfType<FTSViewer>().Any()));
            Assert.True(editor.IsDisposed);
            Assert.Equal(FTS_TRANS_STATUS.READY, sent.Last().TranState);
            FTSViewer viewer = Application.OpenForms.OfType<FTSViewer>().Single();
            Assert.Equal(Path.GetFileName(file), viewer.lvTransfers.Items[0].Text);

            active = b;
            viewer.btnDownload.PerformClick();
            string got = Path.Combine(recipient.GetUserHomeDir(), Path.GetFileName(file));
            try
            {
                Assert.Equal(content, File.ReadAllBytes(got));
                FTSPDU delivered = sent.Last();
                Assert.Equal(FTS_TRANS_STATUS.DELIVERED, delivered.TranState);
                Assert.Equal(content.Length, delivered.BytesTransferred);
                // The server passes the delivery on to the sender.
                Assert.True(rig.Ui.Pump(() => sender.GetTransRecord(delivered.RequestID, delivered.TransID).TranState == FTS_TRANS_STATUS.DELIVERED));
                Assert.Equal(content.Length, sender.GetTransRecord(delivered.RequestID, delivered.TransID).BytesTransfered);

                // Fetched again, the next status carries the same total: the sender's count stays the file's size.
                int updates = 0;
                sender.OnLogMessage += s => updates += s.StartsWith(">> Transfer Update") ? 1 : 0;
                viewer.btnDownload.PerformClick();
                Assert.True(rig.Ui.Pump(() => updates == 1));
                Assert.Equal(content.Length, sender.GetTransRecord(delivered.RequestID, delivered.TransID).BytesTransfered);
                // With the site in SSL mode the file's address is HTTPS.
                recipient.SSLMode = true;
                Assert.StartsWith("https://127.0.0.1:", recipient.GetFileDownloadURL(recipient.GetTransRecord(delivered.RequestID, delivered.TransID)));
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
            RIOSSiteClient a, b;
            FTSManager sender = Client("alice", "secret", out a);
            FTSManager recipient = Client("bob", "pw", out b);
            IE_TransRequest req = new IE_TransRequest();
            req.SenderID = a.MyAssetID;
            req.Destinations.Assets.Add(new RIOSASSET(b.MyAssetID));
            req.Files.Add(new IE_File { FileName = "gone.bin", FileSize = 10 });
            req.CreateTransferRecords();
            active = a;
            sender.SendFTRequestMessage(req);
            Assert.True(rig.Ui.Pump(() => recipient.findWorkSet(req.RequestID) != null));
            Form1 log = new Form1(recipient);

            active = b;
            sent.Clear();
            recipient.RequestFileTransferMailbox(FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST);
            Assert.Equal(FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST, sent.Single().Code);
            Assert.True(rig.Ui.Pump(() => Application.OpenForms.OfType<FrmWorkSets>().Any()));
            FrmWorkSets mailbox = Application.OpenForms.OfType<FrmWorkSets>().Single();
            ListViewItem item = mailbox.lvRequests.Items.Cast<ListViewItem>().Single();
            Assert.Equal("no-name", item.Text);

            // Its file never came up: the request opened from the mailbox (as a double-click does) fails to download.
            recipient.ShowRequestWindow((Guid)item.Tag);
            Application.OpenForms.OfType<FTSViewer>().Single().btnDownload.PerformClick();
            Assert.Equal(FTS_TRANS_STATUS.ERROR, sent.Last().TranState);
            Assert.Contains("Download gone.bin failed", log.txtLog.Text);

            // A status for a request the client does not hold is only logged.
            recipient.HandleFTModuleMessage(Bytes(Status(FTSPDUCODE.FTSPDUCODE_REQUEST_STATUS, Guid.NewGuid())));
            Assert.Contains("cannot find request", log.txtLog.Text);

            // Delete on the selected request: the site deletes it and the mailbox drops it.
            item.Selected = true;
            mailbox.btnDelete.PerformClick();
            Assert.True(rig.Ui.Pump(() => mailbox.lvRequests.Items.Count == 0 && recipient.findWorkSet(req.RequestID) == null));
            log.Dispose();
        }

        // v2: the console's own file transfer link (FileTransferSiteClient: its user, BSCI_APP_FILE_TRANSFER), whose
        // FTS_Messages go out as FTSManager.SendFTSMessage frames them, and the consoles' transfer lists.
        [Fact]
        public void V2BundleSentOverTheFileTransferLinkIsInTheMailboxesOfSenderAndRecipient()
        {
            RIOSSiteClient a, b;
            FTSManager sender = Client("alice", "secret", out a);
            FTSManager recipient = Client("bob", "pw", out b);
            FTSManager other = Client("carol", "pw3", out RIOSSiteClient c);
            // Each console asked for its packages when it got its asset: none yet.
            Assert.True(rig.Ui.Pump(() => v2.Values.All(l => l.Count == 1)), "no transfer list");
            Assert.Equal(FTS_Command.FTS_GetTransferList, v2["bob"][0].OpCode);
            Assert.Empty(v2["bob"][0].Bundles);

            var mailbox = new List<FTS_Message>();
            bool complete = false;
            RIOSSiteClient link = rig.LogOn("alice", "secret", (module, data) =>
            {
                if (module == RIOSConst.MODULE_FTS)
                    mailbox.Add(Serializer.Deserialize<FTS_Message>(new MemoryStream(data, 1, data.Length - 1)));
            }, BSCI_Application_Type.BSCI_APP_FILE_TRANSFER, (code, buffer) => complete |= code == BSCI_MESSAGE_CODES.BSCI_LogonConfirmCode);
            var ftc = (FTSManager)FormatterServices.GetUninitializedObject(typeof(FTSManager));
            ftc.SiteClient = link;

            // Once the logon is complete the link asks to abort its transfers (FTSv2BaseModel) and gets the mailbox.
            Assert.True(rig.Ui.Pump(() => complete), "no logon complete");
            ftc.SendFTSMessage(new FTS_Message { OpCode = FTS_Command.FTS_Abort_File_Transfers });
            Assert.True(rig.Ui.Pump(() => mailbox.Count == 1), "no mailbox");
            Assert.Equal(FTS_Command.FTS_GetMailbox, mailbox[0].OpCode);
            Assert.Empty(mailbox[0].Bundles);

            // The bundle as the mailbox's new bundle, FTSRequestModel.AddFile and Send make it, sent twice over (sent
            // again, it is listed once); its transfers name their recipient through the sender's manager.
            var request = new PB_TransRequest(new FTS_TransRequest { RequestID = Guid.NewGuid().ToByteArray(), Name = "Maps", SenderID = a.MyAssetID, RequestState = PB_REQUEST_STATUS.PB_UNCONFIRMED }) { mFTSManager = sender };
            request.Destinations.Assets.Add(new RIOSASSET(b.MyAssetID));
            string file = Path.GetTempFileName();
            request.CreateTransfersForFile(request.AddFile(file));
            File.Delete(file);
            request.Status = PB_REQUEST_STATUS.PENDING;
            FTS_TransRequest bundle = request.ToPB();
            Assert.Equal(b.MyAssetID, bundle.Transfers.Single().RecipientID);
            // A transfer made without a manager names its recipient by the asset ID.
            Assert.Equal(new AssetID(b.MyAssetID).ToString(), new PB_Transfer { RecipientID = b.MyAssetID }.RecipientName);
            var msg = new FTS_Message { OpCode = FTS_Command.FTC_TRANSFER_REQUEST, SenderID = a.MyAssetID, RequestID = bundle.RequestID };
            msg.Bundles.Add(bundle);
            ftc.SendFTSMessage(msg);
            ftc.SendFTSMessage(msg);
            ftc.SendFTSMessage(new FTS_Message { OpCode = FTS_Command.FTS_Abort_File_Transfers });
            Assert.True(rig.Ui.Pump(() => mailbox.Count == 2 && v2["bob"].Count == 2), "no mailbox or notice");
            Assert.Equal("Maps", mailbox[1].Bundles.Single().Name);
            // The recipient's console is told of the new bundle once (FTSMailboxModel's FTS_Notification case).
            Assert.Equal("Maps", v2["bob"].Single(m => m.OpCode == FTS_Command.FTS_Notification).Notification.fts_req.Name);

            recipient.RequestFileTransferMailboxV2(FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST);
            Assert.True(rig.Ui.Pump(() => v2["bob"].Count == 3), "no transfer list");
            FTS_TransRequest listed = v2["bob"][2].Bundles.Single();
            Assert.Equal(bundle.RequestID, listed.RequestID);
            Assert.Equal(a.MyAssetID, listed.SenderID);
            Assert.Equal(PB_REQUEST_STATUS.PENDING, listed.RequestState);
            Assert.Equal(b.MyAssetID, listed.Destinations.Single().asset_id);
            // Kept from the list, the bundle names its sender.
            assets.TryGetAsset(new AssetID(a.MyAssetID), out Asset alice);
            alice.AssetName = "Alice";
            recipient.handle_MailboxDataV2(v2["bob"][2]);
            Assert.Equal("Alice", recipient.WorkSets2.Single().SenderName);

            // Carol is neither sender nor recipient.
            other.RequestFileTransferMailboxV2(FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST);
            Assert.True(rig.Ui.Pump(() => v2["carol"].Count == 2));
            Assert.Empty(v2["carol"][1].Bundles);
        }
    }
}
