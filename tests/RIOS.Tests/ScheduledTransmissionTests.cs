using System;
using System.Collections.Generic;
using System.Linq;
using BradaVan.RIOS.CHWCommon.STP;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using Xunit;

namespace RIOS.Tests
{
    /// <summary>
    /// STP messages as the scheduled-transmission window and the playlist view send them, kept and
    /// answered the way the site server does, and read back by the window's decoding.
    /// </summary>
    public class ScheduledTransmissionTests
    {
        // What the site server keeps of the requests and how it answers them.
        class Site
        {
            readonly Dictionary<Guid, ST> m_sts = new Dictionary<Guid, ST>();
            readonly Dictionary<Guid, TI> m_tis = new Dictionary<Guid, TI>();

            public STPPDU Send(STPPDU request)
            {
                STPPDU req = Receive(request.Encode(IE.STMS).ToArray());
                STPPDU reply;
                switch (req.Code)
                {
                    case STPPDUCODE.AddST:
                    case STPPDUCODE.ModifyST:
                        m_sts[req.ST.ID] = req.ST;
                        reply = new STPPDU(STPPDUCODE.ST) { ST = req.ST };
                        break;
                    case STPPDUCODE.DeleteST:
                        m_sts.Remove(req.ID.Value);
                        reply = new STPPDU(STPPDUCODE.STDeleted) { ID = req.ID };
                        break;
                    case STPPDUCODE.CREATE_PLAYLIST_REQ:
                    case STPPDUCODE.MODIFY_PLAYLIST_REQ:
                        m_tis[req.TI.ID] = req.TI;
                        reply = new STPPDU(STPPDUCODE.TI) { TI = req.TI };
                        break;
                    case STPPDUCODE.DELETE_TI_REQ:
                        m_tis.Remove(req.ID.Value);
                        reply = new STPPDU(STPPDUCODE.DeleteTI) { ID = req.ID };
                        break;
                    default:
                        reply = new STPPDU(STPPDUCODE.STs) { STs = m_sts.Values.ToArray(), TIs = m_tis.Values.ToArray() };
                        break;
                }
                return Receive(reply.Encode(IE.STMS).ToArray());
            }

            public STPPDU GetAll()
            {
                STPPDU all = Send(new STPPDU(STPPDUCODE.GetAllSTs));
                Assert.Equal(STPPDUCODE.STs, all.Code);
                return all;
            }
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
            var site = new Site();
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
        public void PlaylistIsAddedModifiedAndDeleted()
        {
            var site = new Site();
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
