using System;
using System.IO;
using bradavan.rios.config;
using bradavan.rios.fts;
using bradavan.rios.udb;
using bradavan.video.relay;
using BradaVan.RIOS.CHWCommon.BSCI;
using ProtoBuf;
using Xunit;

namespace RIOS.Tests
{
    public class ProtocolContractTests
    {
        static T RoundTrip<T>(T msg)
        {
            var ms = new MemoryStream();
            Serializer.Serialize(ms, msg);
            ms.Position = 0;
            return Serializer.Deserialize<T>(ms);
        }

        [Fact]
        public void MailboxMessageCarriesPackagesTransfersAndNotification()
        {
            var req = new FTS_TransRequest { RequestID = Guid.NewGuid().ToByteArray(), Name = "File Pkg", SenderID = 0x10002,
                RequestDateTime = (ulong)new DateTime(2020, 1, 2, 0, 0, 0, DateTimeKind.Utc).ToFileTimeUtc(), RequestState = PB_REQUEST_STATUS.PB_UNCONFIRMED };
            req.Files.Add(new FTS_File { FileName = "a.txt", FileSize = 3 });
            req.Transfers.Add(new FTS_Transfer { RecipientID = 7, RecipientName = "bob", BytesTotal = 3, TranState = PB_TRANS_STATUS.READY, AckState = PB_ACK_STATUS.PB_ACK, FileStatus = PB_FILE_STATUS.AVAILABLE });
            req.Destinations.Add(new RIOSContact { asset_id = 7, site_id = 1 });
            var msg = new FTS_Message { OpCode = FTS_Command.FTS_GetTransferList, Notification = new Notification_Message { fts_req = req }, FileBlock = new FTS_FileBlock { Data = new byte[] { 1, 2 } } };
            msg.Bundles.Add(req);

            var back = RoundTrip(msg);

            Assert.Equal(FTS_Command.FTS_GetTransferList, back.OpCode);
            var b = back.Bundles[0];
            Assert.Equal(req.RequestID, b.RequestID);
            Assert.Equal(PB_REQUEST_STATUS.PB_UNCONFIRMED, b.RequestState);
            Assert.Equal(req.RequestDateTime, b.RequestDateTime);
            Assert.Equal("a.txt", b.Files[0].FileName);
            Assert.Equal("bob", b.Transfers[0].RecipientName);
            Assert.Equal(PB_TRANS_STATUS.READY, b.Transfers[0].TranState);
            Assert.Equal(7u, b.Destinations[0].asset_id);
            Assert.Equal("File Pkg", back.Notification.fts_req.Name);
            Assert.Equal(new byte[] { 1, 2 }, back.FileBlock.Data);
        }

        [Fact]
        public void VideoRecorderResultCarriesEntriesAndCameraNames()
        {
            var cmd = new VideoRecorderCommand { Command = VideoRecorderCommandCodes.GET_VIDEO_INFO_RESULT,
                Query_Filter = new VideoRecordingFilter { camera_name = "cam1", start_date = 5 } };
            cmd.Recording_Entry.Add(new VideoRecordingEntry { id = "x", camera_name = "cam1", filename = "f.mp4", start_date = 5, end_date = 9, comments = "c" });
            cmd.camera_names.Add("cam1");

            var back = RoundTrip(cmd);

            Assert.Equal(VideoRecorderCommandCodes.GET_VIDEO_INFO_RESULT, back.Command);
            Assert.Equal("f.mp4", back.Recording_Entry[0].filename);
            Assert.Equal(9ul, back.Recording_Entry[0].end_date);
            Assert.Equal("cam1", back.Query_Filter.camera_name);
            Assert.Equal(new[] { "cam1" }, back.camera_names);
        }

        [Fact]
        public void CallerNamesKeepTheWireValuesOf002()
        {
            // CmdCode 7 (old GLOBAL_CLIENT_UPDATE), site_id 5, as a server writes it
            var cfg = Serializer.Deserialize<ConfigCommand>(new MemoryStream(new byte[] { 0x08, 0x07, 0x10, 0x05 }));
            Assert.Equal(ConfigOperation.CFG_UPDATE_DEVICE, cfg.CmdCode);

            // A second caller name for the same value writes and reads the same bytes
            var op = new UDBOperation { UDBCommand = UDBCommandCode.UDB_LOGON, ApplicationType = (uint)BSCI_Application_Type.BSCIAT_UDB_ADMIN };
            var ms = new MemoryStream();
            Serializer.Serialize(ms, op);
            Assert.Equal(new byte[] { 0x08, 0x01 }, new ArraySegment<byte>(ms.ToArray(), 0, 2));
            var back = RoundTrip(op);
            Assert.Equal(UDBCommandCode.UDB_CMD_LOGON, back.UDBCommand);
            Assert.Equal((uint)BSCI_Application_Type.USERADMIN, back.ApplicationType);
        }
    }
}
