using System;
using System.Collections.Generic;
using System.Linq;
using BradaVan.Global.Prot;
using Xunit;

namespace RIOS.Tests
{
    /// <summary>PDUs shaped like the STP/FTS ones: scalars, lists under one tag, nested and sub-typed blocks.</summary>
    public class ProtTests
    {
        enum Tag : byte { Pdu = 1, Name, Count, When, Id, Size, Kind, Files, Item, Tone, Silence, Invalid = 255 }
        enum Kind : byte { None, Audio, Video }

        class FileIe : CompoundTypeBase
        {
            public string Name;
            protected override void Encode(EncoderBuffer b) { b.AddSTRING(Tag.Name, Name); }
            protected override void Decode(DecoderBuffer b) { Name = b.GetString(Tag.Name, ""); }
        }

        // Like STP's TI: the subclass is chosen from the marker block it wrote.
        abstract class Item : CompoundTypeBase, IHasSubType
        {
            public int Count;
            protected Tag Choice;
            protected abstract void EncodeSub(EncoderBuffer b);
            protected abstract void DecodeSub(DecoderBuffer b);
            protected override void Encode(EncoderBuffer b)
            {
                b.AddINTEGER(Tag.Count, Count);
                b.CompoundTypeStart(Choice);
                EncodeSub(b);
                b.CompoundTypeEnd();
            }
            protected override void Decode(DecoderBuffer b)
            {
                Count = b.GetInteger(Tag.Count, 0);
                b.LoadSubclassContext(Choice);
                DecodeSub(b);
                b.UnloadSubclassContext();
            }
            public CompoundTypeBase CreateSubType(DecodingContext context)
            {
                return context.GetPos(Tag.Tone) != -1 ? new Tone() : null;
            }
        }

        class Silence : Item
        {
            public Silence() { Choice = Tag.Silence; }
            protected override void EncodeSub(EncoderBuffer b) { }
            protected override void DecodeSub(DecoderBuffer b) { }
        }

        class Tone : Item
        {
            public long Hz;
            public Tone() { Choice = Tag.Tone; }
            protected override void EncodeSub(EncoderBuffer b) { b.AddINTEGER64(Tag.Size, Hz); }
            protected override void DecodeSub(DecoderBuffer b) { Hz = b.GetInteger64(Tag.Size, 0); }
        }

        class Pdu : CompoundTypeBase
        {
            public Kind Kind;
            public DateTime When;
            public Guid Id;
            public string Name;
            public List<FileIe> Files = new List<FileIe>();
            public Item Item;
            public int Count = -1;

            protected override void Encode(EncoderBuffer b)
            {
                b.AddENUM_BYTE(Tag.Kind, Kind);
                b.AddDATETIME(Tag.When, When);
                b.AddGUID(Tag.Id, Id);
                b.AddSTRING(Tag.Name, Name);
                foreach (var f in Files)
                    b.AddCompoundType(Tag.Files, f);
                b.AddCompoundType(Tag.Item, Item);
            }

            protected override void Decode(DecoderBuffer b)
            {
                Kind = (Kind)b.GetENUM_BYTE(Tag.Kind, Kind.None);
                When = b.GetDateTime(Tag.When, DateTime.MinValue);
                Id = b.GetGuid(Tag.Id, Guid.Empty);
                Name = b.GetString(Tag.Name, "");
                Count = b.GetInteger(Tag.Count, 120);
                for (int i = 0; i < b.GetItemCount(Tag.Files); i++)
                    Files.Add((FileIe)b.GetCompoundType(Tag.Files, typeof(FileIe), i));
                Item = b.GetCompoundType(Tag.Item, typeof(Silence)) as Item;
            }
        }

        static Pdu Sample()
        {
            return new Pdu
            {
                Kind = Kind.Video, When = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc), Id = Guid.NewGuid(), Name = "Zürich",
                Files = { new FileIe { Name = "a.wav" }, new FileIe { Name = "b.wav" } },
                Item = new Tone { Count = 3, Hz = 1000 }
            };
        }

        [Fact]
        public void PduRoundTripsWithListsSubTypesAndDefaults()
        {
            var sent = Sample();
            var back = new Pdu();
            Assert.True(back.Decode(Tag.Pdu, sent.Encode(Tag.Pdu).ToArray()));

            Assert.Equal(Kind.Video, back.Kind);
            Assert.Equal(sent.When, back.When);
            Assert.Equal(sent.Id, back.Id);
            Assert.Equal("Zürich", back.Name);
            Assert.Equal(new[] { "a.wav", "b.wav" }, back.Files.ConvertAll(f => f.Name));
            var tone = Assert.IsType<Tone>(back.Item);
            Assert.Equal(3, tone.Count);
            Assert.Equal(1000, tone.Hz);
            Assert.Equal(120, back.Count); // not sent: the decoder's default

            sent.Item = new Silence { Count = 1 };
            back = new Pdu();
            Assert.True(back.Decode(Tag.Pdu, sent.Encode(Tag.Pdu).ToArray()));
            Assert.IsType<Silence>(back.Item);
        }

        [Fact]
        public void ShortOrForeignDataDoesNotDecode()
        {
            var bytes = Sample().Encode(Tag.Pdu).ToArray();
            Assert.False(new Pdu().Decode(Tag.Pdu, bytes.Take(bytes.Length - 1).ToArray()));
            Assert.False(new Pdu().Decode(Tag.Pdu, new byte[] { 1, 0, 0 }));
            Assert.False(new Pdu().Decode(Tag.Invalid, bytes));
        }
    }
}
