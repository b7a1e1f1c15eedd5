using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.STP;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using Xunit;

namespace RIOS.Tests
{
    /// <summary>
    /// STP messages as the scheduled-transmission window and the playlist view send them, kept and
    /// answered by the stand-in site server, and read back by the window's decoding.
    /// </summary>
    [Collection("Site")]
    public class ScheduledTransmissionTests : IDisposable
    {
        // A client logged on to the site: it sends what the window's SendPDU sends, as App hands MsgService's
        // module messages on to the site client, and reads the site's answer as ProcessSTP does.
        class Site
        {
            public readonly SiteRig Rig = new SiteRig();
            readonly List<STPPDU> m_received = new List<STPPDU>();
            RIOSSiteClient m_client;

            public STPPDU Send(STPPDU request)
            {
                m_client = m_client ?? Rig.LogOn("alice", "secret", (module, data) =>
                {
                    if (module == (uint)ENumBSCIModule.ScheduledTransmissionSA)
                        m_received.Add(Receive(data));
                });
                int n = m_received.Count;
                m_client.SendModuleMessage(request.Encode(IE.STMS).ToArray(), (uint)ENumBSCIModule.ScheduledTransmissionSA);
                Assert.True(Rig.Ui.Pump(() => m_received.Count > n), "no answer");
                return m_received[n];
            }

            public STPPDU GetAll()
            {
                STPPDU all = Send(new STPPDU(STPPDUCODE.GetAllSTs));
                Assert.Equal(STPPDUCODE.STs, all.Code);
                return all;
            }
        }

        readonly Site site = new Site();

        public void Dispose()
        {
            site.Rig.Dispose();
        }

        static STPPDU Receive(byte[] data)
        {
            var pdu = new STPPDU();
            Assert.True(pdu.Decode(IE.STMS, data), pdu.DecodingError);
            return pdu;
        }

        [Fact]
        public void TransmissionIsAddedModifiedAndDeleted()
        {
            var st = new ST { Name = "Shift change", ID = Guid.NewGuid(), RecurringType = RECURTYPE.DAILY, RecurringInterval = 8 * 3600 };
            var pl = (PLAYLIST)st.TI;
            pl.Items.Add(new AUDIOFILE(@"alerts\bell.wav"));
            pl.Items.Add(new SILENCE(2000));
            pl.NumRepeats = 3;
            pl.RepeatInterval = 120;
            st.DestinationList.Assets.Add(new RIOSASSET(3, 7));
            st.DestinationList.Assets.Add(new RIOSASSET(0x8001, 2));

            Assert.Equal(st.ID, site.Send(new STPPDU(STPPDUCODE.AddST) { ST = st }).ST.ID);

            ST listed = site.GetAll().STs.Single();
            Assert.Equal("Shift change", listed.Name);
            Assert.Equal(RECURTYPE.DAILY, listed.RecurringType);
            Assert.StartsWith("Daily at ", listed.ScheduleText);
            Assert.Equal(new[] { 3, 0x8001 }, listed.DestinationList.Assets.Select(a => (int)a.SiteID));
            Assert.Equal(new[] { 7, 2 }, listed.DestinationList.Assets.Select(a => (int)a.PortID));
            var back = Assert.IsType<PLAYLIST>(listed.TI);
            Assert.True(back.WillRepeat);
            Assert.Equal(@"alerts\bell.wav", Assert.IsType<AUDIOFILE>(back.Items[0]).AudioFileName);
            Assert.Equal(2000, Assert.IsType<SILENCE>(back.Items[1]).Duration);

            // The editor works on a copy: the listed entry stays as it is until the server answers.
            var copy = new ST();
            copy.CopyContent(listed);
            copy.Name = "Late shift";
            copy.RecurringType = RECURTYPE.WEEKLY;
            ((PLAYLIST)copy.TI).Items.RemoveAt(1);
            Assert.Equal("Shift change", listed.Name);
            Assert.Equal(2, back.Items.Count);
            site.Send(new STPPDU(STPPDUCODE.ModifyST) { ST = copy });

            listed = site.GetAll().STs.Single();
            Assert.Equal("Late shift", listed.Name);
            Assert.Equal(RECURTYPE.WEEKLY, listed.RecurringType);
            Assert.Single(((PLAYLIST)listed.TI).Items);

            Assert.Equal(st.ID, site.Send(new STPPDU(STPPDUCODE.DeleteST) { ID = st.ID }).ID);
            Assert.Empty(site.GetAll().STs);
        }

        [Fact]
        public void HourlyTransmissionIsListedWithItsMinute()
        {
            // as the window's "Send hourly" saves it: the minute as seconds past the hour
            var st = new ST { Name = "On the hour", ID = Guid.NewGuid(), RecurringType = RECURTYPE.MINUTELY, RecurringInterval = 15 * 60 };
            site.Send(new STPPDU(STPPDUCODE.AddST) { ST = st });

            Assert.Equal("Hourly at minute 15", site.GetAll().STs.Single().ScheduleText);
        }

        [Fact]
        public void PlaylistIsAddedModifiedAndDeleted()
        {
            var pl = new PLAYLIST { Name = "Morning", ID = Guid.NewGuid() };
            pl.Items.Add(new SILENCE(60000));
            Assert.Equal(STPPDUCODE.TI, site.Send(new STPPDU(STPPDUCODE.CREATE_PLAYLIST_REQ) { TI = pl }).Code);

            var listed = Assert.IsType<PLAYLIST>(site.GetAll().TIs.Single());
            Assert.Equal("Wait 1 minute", listed.Items.Single().Name);

            var copy = new PLAYLIST();
            copy.CopyContent(listed);
            copy.Name = "Morning news";
            var nested = new PLAYLIST { Name = "Jingles" };
            nested.Items.Add(new AUDIOFILE("jingle.wav"));
            copy.Items.Add(nested);
            copy.Items.Add(new AUDIOFILE("news.wav"));
            site.Send(new STPPDU(STPPDUCODE.MODIFY_PLAYLIST_REQ) { TI = copy });

            listed = Assert.IsType<PLAYLIST>(site.GetAll().TIs.Single());
            Assert.Equal("Morning news", listed.Name);
            Assert.Equal(pl.ID, listed.ID);
            Assert.Equal(2, listed.NumFiles);
            Assert.Equal("jingle.wav", ((AUDIOFILE)((PLAYLIST)listed.Items[1]).Items[0]).AudioFileName);

            Assert.Equal(pl.ID, site.Send(new STPPDU(STPPDUCODE.DELETE_TI_REQ) { ID = pl.ID }).ID);
            Assert.Empty(site.GetAll().TIs);
        }

        [Fact]
        public void MessageThatDoesNotDecodeIsRefusedWithItsReason()
        {
            byte[] data = new STPPDU(STPPDUCODE.GetAllSTs).Encode(IE.STMS).ToArray();
            var pdu = new STPPDU();
            Assert.False(pdu.Decode(IE.STMS, data.Take(data.Length - 2).ToArray()));
            Assert.NotEmpty(pdu.DecodingError);
            Assert.False(pdu.Decode(IE.ST, data));
            Assert.NotEmpty(pdu.DecodingError);
            Assert.True(pdu.Decode(IE.STMS, data));
            Assert.Null(pdu.DecodingError);
        }
    }
}
